/*
 * Offers to skip a rewarded video by spending currency. The option object is shown only while
 * currency covers m_Cost. This is rechecked on currency changes, on enable and disable, and when
 * the FSM enters m_PhaseReset, which also reopens m_Parent. Clicking logs an event, bypasses the
 * video for m_PhaseReward, deducts the cost and hides both objects.
 */
using TMPro;
using UnityEngine;

public class SkipRVByCurrencyButton : MonoBehaviour
{
    public GameObject m_Parent = default;
    public GameObject m_ABGO = default;
    public TextMeshProUGUI m_Text = default;
    public GamePhase m_PhaseReward = default;
    public GamePhase m_PhaseReset = default;

    /// <summary>
    /// Fixed price: with 49 currency the option stays hidden; with 50 it shows and reads "OR 50".
    /// </summary>
    private int m_Cost = 50;

    private AdsManager m_Ads = default;
    private UserInfo m_UserInfo = default;

    private void Awake()
    {
        m_Ads = SingletonMB<AdsManager>.Instance;
        m_UserInfo = SingletonMB<UserInfo>.Instance;

        m_UserInfo.OnCurrencyChange += OnCurrencyChange;

        FSMManager lFSM = SingletonMB<FSMManager>.Instance;
        lFSM.onGamePhaseChanged += OnGamePhaseChanged;
    }

    private void OnGamePhaseChanged(GamePhase _GamePhase)
    {
        if(_GamePhase == m_PhaseReset)
        {
            Refresh();
            m_Parent.SetActive(true);
        }
    }

    private void Start()
    {
        // Disabling runs OnDisable's refresh, and the explicit hide after it keeps the option off
        // until a later trigger.
        enabled = false;
        SetActive(false);
    }

    private void OnEnable()
    {
        Refresh();
    }

    private void OnDisable()
    {
        Refresh();
    }

    private void OnCurrencyChange(int _Value)
    {
        Refresh();
    }

    private void Refresh()
    {
        SetActive(m_Cost <= m_UserInfo.Currency);
    }

    public void OnClick()
    {
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("skipRV:" + m_Cost.ToString());
        m_Ads.BypassRV(m_PhaseReward);
        m_UserInfo.AddCurrency(-m_Cost, true, true);
        SetActive(false);
        m_Parent.SetActive(false);
    }

    private void SetActive(bool _Active)
    {
        m_ABGO.SetActive(_Active);
        if(_Active)
        {
            m_Text.text = "OR " + m_Cost.ToString();
        }
    }
}

/*
 * Drives a shop button that plays a rewarded video for a currency reward, and polls video
 * availability while the component is enabled. OnEnable restarts a single polling coroutine and
 * OnDisable stops it. When no video is ready, a poll shows the loading animation and blocks
 * clicks.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class CurrencyRVButton : MonoBehaviour
{
	public Button m_Button = default;

	public GameObject m_ABGO = default;

	public GameObject m_NonABGO = default;

	public TextMeshProUGUI m_Text = default;

	public Animator m_LoadingAnimator = default;

	private AdsManager m_Ads = default;

	private Coroutine m_CheckRVAvailabilityCoroutine = default;

	int m_Reward = 0;

	private void Awake()
	{
		m_Ads = AdsManager.Instance;
	}

	// Start is called before the first frame update
	void Start()
	{
		DalmevanSauce.GetPlayerCohort();
		// The displayed reward is set to 200, and SetActive below writes it into m_Text.
		m_Reward = 200;

		enabled = true;

		SetActive(true);
	}

	private void OnEnable()
	{
		// Stopping the old handle first keeps a single poller when the component is re-enabled.
		if (m_CheckRVAvailabilityCoroutine != null)
		{
			StopCoroutine(m_CheckRVAvailabilityCoroutine);
		}

		m_CheckRVAvailabilityCoroutine = StartCoroutine(CheckRVAvailability());
	}

	private void OnDisable()
	{
		if (m_CheckRVAvailabilityCoroutine != null)
		{
			StopCoroutine(m_CheckRVAvailabilityCoroutine);
		}
	}

	public void OnClick()
	{
		m_Ads.ShowRV(GamePhase.SHOP);
	}

	private void SetActive(bool _Active)
	{
		m_ABGO.SetActive(_Active);
		m_NonABGO.SetActive(!_Active);

		if (_Active)
		{
			m_Text.text = m_Reward.ToString();
		}
	}

	private void SetInteractable(bool _Interactable)
	{
		// Each poll also re-shows the active variant and rewrites the reward text.
		SetActive(true);
		m_LoadingAnimator.gameObject.SetActive(!_Interactable);
		m_Button.interactable = _Interactable;
	}

	private IEnumerator CheckRVAvailability()
	{
		while (isActiveAndEnabled)
		{
			SetInteractable(DalmevanSauce.IsRewardedVideoAvailable());
			// The realtime wait ignores Time.timeScale, so polling goes on while the game is
			// paused. Availability is checked on both sides of the wait, so each pass updates the
			// button twice.
			yield return new WaitForSecondsRealtime(1.5f);
			SetInteractable(DalmevanSauce.IsRewardedVideoAvailable());
		}

		SetActive(false);
	}
}

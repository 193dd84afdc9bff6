/*
 * Shows the player's currency count with its subscription and purchase buttons, and shows or hides
 * itself as the game phase changes. Awake caches the purchase and subscription singleton views and
 * this object's Animator, which later handlers use. SetCurrency either writes the new amount at
 * once or starts a coroutine that counts toward it in steps, stopping any earlier count first.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Dalmevan.LevelViews;

public class CurrencyView : View<CurrencyView> {
    [Header("Currency")]
    public Text m_CurrencyText;
    public GameObject m_SubscriptionButton;
    Animator m_CurrencyAnimator;
    IEnumerator m_SetCurrencyProgress;
    
    IAPView m_IAPView;
    SubscriptionView m_SubscriptionView;

    protected override void Awake() {
        base.Awake();
        m_IAPView = SingletonMB<IAPView>.Instance;
        m_SubscriptionView = SingletonMB<SubscriptionView>.Instance;
        m_CurrencyAnimator = GetComponent<Animator>();
    }

    void Start() {
        m_SubscriptionButton.SetActive(true);
    }

    /// <summary>
    /// Plays the Animator's "Earn" state when true and "Idle" otherwise.
    /// </summary>
    public void DisplayEarnCurrency(bool _IsDisplayed) {
        if(_IsDisplayed) {
            m_CurrencyAnimator.Play("Earn");
        }else {
            m_CurrencyAnimator.Play("Idle");
        }
    }
    
    public void ShowSubscriptionPopup() {
        m_SubscriptionView.Show();
    }
    
    protected override void OnGamePhaseChanged(GamePhase _Gamephase)
    {
        ShowSubscribeBtn(_Gamephase);
        switch(_Gamephase)
        {
            case GamePhase.MAIN_MENU:
                Show();
                break;
            case GamePhase.SHOP:
                Show();
                break;
            case GamePhase.SUCCESS:
                Show();
                break;
            case GamePhase.FAILURE:
                Show();
                break;
            case GamePhase.SUBSCRIPTION:
                Show();
                break;
            case GamePhase.GAME_MODE_BREAK:
                Show();
                break;
            // Any other phase hides the view, and only when it is visible.
            default:
                if(m_Visible) {
                    Hide();
                }
                break;
        }
    }

    void ShowSubscribeBtn(GamePhase _GamePhase) {
        // The button appears only in SHOP and MAIN_MENU, while the view itself shows in four more
        // phases.
        bool show = _GamePhase == GamePhase.SHOP || _GamePhase == GamePhase.MAIN_MENU;
        m_SubscriptionButton.SetActive(show);
    }
    
    public void SetCurrency(int _StartValue, int _NewValue, bool _ProgressAnim = false) {
        // A count-up still running would go on writing its own target over this one.
        if (m_SetCurrencyProgress != null)
            StopCoroutine(m_SetCurrencyProgress);
        m_SetCurrencyProgress = SetCurrencyProgress(_StartValue, _NewValue);
        if (_ProgressAnim) {
            StartCoroutine(m_SetCurrencyProgress);
        } else {
            m_CurrencyText.text = _NewValue.ToString();
        }
    }
    
    IEnumerator SetCurrencyProgress(int _StartValue, int _ValueToReach) {
        float progressTime = 1f;
        int valueToDisplay = _StartValue;
        int progressNumber = _ValueToReach - _StartValue ;
        // The step delay spreads the whole change over about one second, for example 0 to 500
        // gives 0.002 s.
        float delayBetweenUnits = Mathf.Abs(progressTime / progressNumber);
        bool isPositiveProgression = progressNumber > 0 ;
        // Steps smaller than 0.01 s are merged: 0 to 500 gives a tick of 5, so 100 steps; 0 to 50
        // gives 0.5, clamped to 1.
        int tick = (int)Mathf.Clamp(0.01f / delayBetweenUnits,1,100);
        progressNumber = Mathf.Abs(progressNumber);
        while ( progressNumber > 0) {
            m_CurrencyText.text = valueToDisplay.ToString();
            valueToDisplay += isPositiveProgression ? tick : -tick;
            progressNumber -= tick;
            // Realtime waits keep counting while Time.timeScale is zero.
            yield return new WaitForSecondsRealtime(delayBetweenUnits);
        }
        
        // Each loop pass shows the value before its step, so the exact target is written only
        // here.
        m_CurrencyText.text = _ValueToReach.ToString();
        yield return null;
    }
    
    public void OnIAPButton() {
        m_IAPView.Show();
    }
}

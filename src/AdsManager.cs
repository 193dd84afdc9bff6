/*
 * Shows the banner at startup and raises static events when the banner is shown or hidden. It also
 * listens to FSMManager phase changes so it can count rounds for one player cohort and relax the
 * interstitial conditions after three kickoffs. Rewarded videos go through ShowRV, which grants a
 * phase-specific reward only when the video was watched. BypassRV grants the same reward without a
 * video.
 */
using Managers;
using System;
using Dalmevan.LevelViews;
using UnityEngine;

/// <summary>
/// Manages all actions relative to Ads display
/// Holds all subscriptions relative to Banners
/// Manages RV Call Ons
/// </summary>
public class AdsManager : SingletonMB<AdsManager> {

    #region Event

    public static event Action OnBannerShowing;
    public static event Action OnBannerHiding;

     #endregion

    #region Private Fields

    private FSMManager m_FsmManager;
    private RankingManager m_RankingManager;
    private GameManager m_GameManager;
    private UserInfo m_UserInfo;
    /// <summary>
    /// Created only in Start, and only for the "With_NoAdsFirstGames" cohort. It stays null for
    /// everyone else, which is how OnGamePhaseChanged knows to skip counting.
    /// </summary>
    private PersistentVariable<int> m_NumberOfRoundsPlayed;

    #endregion

    #region Lifecycle

    private void Awake () {
        m_FsmManager = SingletonMB<FSMManager>.Instance;
        m_RankingManager = SingletonMB<RankingManager>.Instance;
        m_GameManager= SingletonMB<GameManager>.Instance;
        m_UserInfo = SingletonMB<UserInfo>.Instance;
        // The subscription is made in Awake but the counter is created in Start. A KICKOFF raised
        // in between is ignored by the null check in the handler.
        SingletonMB<FSMManager>.Instance.onGamePhaseChanged += new FSMManager.OnGamePhaseChanged(OnGamePhaseChanged);
    }

    private void Start () {
        ShowBanner ();
        if(DalmevanSauce.GetPlayerCohort()=="With_NoAdsFirstGames") {
            m_NumberOfRoundsPlayed = new PersistentVariable<int> ("adsNumberOfRoundsPlayed", 0);
            // The count is persisted under its key, so it carries over between sessions. Once a
            // player has reached 3, later sessions skip this call entirely.
            if(m_NumberOfRoundsPlayed.Value < 3) {
                // We force Interstitial ads to show only every 10 minutes until 3 games have been played for "With_NoAdsFirstGames" players 
                DalmevanSauce.SetInterstitialAdsDisplayConditions(600, 30, 3);
            }
        }
    }

    void OnGamePhaseChanged(GamePhase _GamePhase) {
        if(_GamePhase == GamePhase.KICKOFF) {
            if(m_NumberOfRoundsPlayed != null) {
                // Each KICKOFF adds one. For example, a stored 2 becomes 3 and applies the (30,
                // 30, 3) conditions. Every later kickoff keeps counting and reapplies the same
                // conditions.
                m_NumberOfRoundsPlayed.Value = m_NumberOfRoundsPlayed.Value + 1;
                if(m_NumberOfRoundsPlayed.Value >= 3) {
                    DalmevanSauce.SetInterstitialAdsDisplayConditions(30, 30, 3);
                }
            }
        }
    }

    #endregion

    #region BannerAds

    /// <summary>
    /// Banner Showing
    /// </summary>
    public void ShowBanner () {
        // OnBannerShowing is raised inside the SDK callback, so listeners hear it only when the
        // SDK reports the banner. The height argument is ignored.
        DalmevanSauce.ShowBanner (_Height => {
            OnBannerShowing?.Invoke();
        });
    }

    /// <summary>
    /// Banner Hiding
    /// </summary>
    public void HideBanner () {
        DalmevanSauce.HideBanner();
        // Unlike showing, the hiding event is raised straight after the call, without waiting for
        // any confirmation.
        OnBannerHiding?.Invoke();
    }

    #endregion

    #region SkippableLevelView

    /// <summary>
    /// Method called to Show AfterGame
    /// </summary>
    public void AfterGame () {
        m_FsmManager.AfterGame ();
    }

    #endregion

    #region RV

    /// <summary>
    /// Bypass RV on development
    /// </summary>
    public void BypassRV (GamePhase _GameState) {
        GetRewards (_GameState);
    }

    /// <summary>
    /// Act as called to REAL RV
    /// </summary>
    public void ShowRV (GamePhase _GameState) {
        // When the video is watched, the event is logged before the reward is granted. When it is
        // not watched, SuccessView's bonus button is shown again, whatever _GameState was.
        DalmevanSauce.ShowRewardedVideo(watched => {
            if (watched) {
                DalmevanVideo.SendEventToDataCollector("RVShown-Dalmevan");
                GetRewards(_GameState);
            } else {
                SingletonMB<Dalmevan.LevelViews.SuccessView>.Instance.ShowBonusButton();
            }
        });
    }

    /// <summary>
    /// Called when RV found successfull view and gained rewards
    /// </summary>
    private void GetRewards (GamePhase _GameState) {
        // Only FAILURE, SUCCESS and SHOP grant something and log a design event. GAME, KICKOFF and
        // any other phase grant nothing.
        switch (_GameState) {
            case GamePhase.FAILURE:
                SingletonMB<GameManager>.Instance.OnRVShownWhileFailure();
                GameAnalyticsSDK.GameAnalytics.NewDesignEvent ($"rvShown:failure");
                break;
            case GamePhase.SUCCESS:
                SingletonMB<RankingManager>.Instance.RefreshXP (_GameState);
                GameAnalyticsSDK.GameAnalytics.NewDesignEvent($"rvShown:doubleXp");
                break;
            case GamePhase.SHOP:
                int currencyGain = 200;
                m_UserInfo.AddCurrency(currencyGain, true, true);
                // The amount is built into the event name, giving "rvShown:currencyGain200". The
                // two true arguments above display the gain with animation.
                GameAnalyticsSDK.GameAnalytics.NewDesignEvent ($"rvShown:currencyGain{currencyGain.ToString ()}");
                break;
            case GamePhase.GAME:
                break;
            case GamePhase.KICKOFF:
                break;
        }
    }

    #endregion
}

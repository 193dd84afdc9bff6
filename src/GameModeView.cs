/*
 * Full-screen break view that shows at GAME_MODE_BREAK and hides at KICKOFF. Show turns on the
 * sub-view whose type matches the active mode; if the mode is none of the three, all stay hidden.
 * Skipping plays an interstitial, then ends the break and moves the state machine to KICKOFF,
 * whose phase handler hides this view again.
 */
using UnityEngine;
using Dalmevan.LevelViews;


public class GameModeView : View<GameModeView> 
{
    public TimeBreakSubView m_TimeBreakSubView;
    public BestOfSeriesSubView m_BestOfSeriesSubView;
    public WinStreakSubView m_WinStreakSubView;

    private GameModeManager m_GameModeManager;
    private AdsManager m_AdsManager;

    protected override void Awake()
    {
        base.Awake();

        m_GameModeManager = SingletonMB<GameModeManager>.Instance;
        m_AdsManager = SingletonMB<AdsManager>.Instance;
    }

	protected override void OnGamePhaseChanged(GamePhase _Gamephase)
    {
        base.OnGamePhaseChanged(_Gamephase);

	    // Other phases leave the view's visibility as it is.
	    switch (_Gamephase)
	    {
	        case GamePhase.KICKOFF:
                Hide();
	            break;
	        case GamePhase.GAME_MODE_BREAK:
	            Show();
	            break;
	    }
    }

    public override void Show()
    {
        base.Show();

        m_TimeBreakSubView.SetVisible(m_GameModeManager.GameMode is TimeBreakMode);
        m_BestOfSeriesSubView.SetVisible(m_GameModeManager.GameMode is BestOfSeriesMode);
        m_WinStreakSubView.SetVisible(m_GameModeManager.GameMode is TouchdownStreakMode);
	}

    public void OnSkip()
    {
        // Skip is handed over as a callback, so the break ends only once that call invokes it.
        DalmevanSauce.ShowInterstitial(Skip);
    }

    private void Skip()
    {
        // The mode is told the break has stopped before the phase change to KICKOFF triggers this
        // view's Hide.
        m_GameModeManager.GameMode.OnGameStopBreak();
        m_FsmManager.ChangePhase(GamePhase.KICKOFF);
    }

    public void OnRVButton()
    {
        m_AdsManager.ShowRV(GamePhase.FAILURE);
    }

    public void OnCurrencyRVButton()
    {

    }

}

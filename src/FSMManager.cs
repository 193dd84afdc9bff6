/*
 * Holds the current game phase and broadcasts every change through onGamePhaseChanged, which the
 * stage, bonus-round and other managers subscribe to. ChangePhase first makes cross-promo and
 * match tracking calls, then stores the phase and raises the event. Entering GAME chains on into
 * INTRO with a delayed KICKOFF, or straight into KICKOFF. AfterGame picks the next step after a
 * match.
 */
using Managers;
using UnityEngine;
using UnityEngine.SceneManagement;

public class FSMManager : SingletonMB<FSMManager>
{

    public delegate void OnGamePhaseChanged(GamePhase _GamePhase);
    public event OnGamePhaseChanged onGamePhaseChanged;

    private GamePhase m_CurrentPhase;

    public TournamentManager m_Tournament;

    private GameModeManager m_GameModeManager;
    private ActionDelayManager m_ActionDelayManager;



    public GamePhase currentPhase
    {
        get { return m_CurrentPhase; }
    }

    private void Awake()
    {
        m_Tournament = SingletonMB<TournamentManager>.Instance;
        m_GameModeManager = SingletonMB<GameModeManager>.Instance;
        m_ActionDelayManager = SingletonMB<ActionDelayManager>.Instance;

        // Asks Unity to render at 60 frames per second.
        Application.targetFrameRate = 60;
    }

    private void Start()
    {
        ChangePhase(GamePhase.MAIN_MENU);
        SingletonMB<IAPManager>.Instance.onInitSuccess += OnIAPManagerInit;
    }

    private void OnIAPManagerInit()
    {
        // The subscription popup appears only if IAP finishes initializing while the main menu is
        // still showing.
        if (m_CurrentPhase == GamePhase.MAIN_MENU)
            SingletonMB<SubManager>.Instance.ShowSubPopup();
    }

    public void ChangePhase(GamePhase _GamePhase)
    {

        if (_GamePhase == GamePhase.MAIN_MENU)
            DalmevanSauce.ShowCrossPromo();
        else
            DalmevanSauce.HideCrossPromo();
        
        switch (_GamePhase)
        {
            case GamePhase.GAME:
                DalmevanSauce.OnGameStarted();
                break;
            case GamePhase.SUCCESS:
                DalmevanSauce.OnGameFinished(true, SingletonMB<GameManager>.Instance.ScoreTeamA);
                SingletonMB<TrackingManager>.Instance.TrackMatchResult("MatchWon");
                break;
            case GamePhase.FAILURE:
                DalmevanSauce.OnGameFinished(false, SingletonMB<GameManager>.Instance.ScoreTeamA);
                SingletonMB<TrackingManager>.Instance.TrackMatchResult("MatchLost");
                break;
        }

        // The phase is stored before the event is raised, so handlers that read currentPhase
        // already see the new value.
        m_CurrentPhase = _GamePhase;

        if (onGamePhaseChanged != null)
        {
            onGamePhaseChanged(_GamePhase);
        }
        // Through recursion, subscribers receive GAME first and then INTRO or KICKOFF. With an
        // intro, KICKOFF follows after a 3-second delay.
        if (m_CurrentPhase == GamePhase.GAME)
        {
            if (m_GameModeManager.GameMode.IsIntroActive())
            {
                ChangePhase(GamePhase.INTRO);
                m_ActionDelayManager.DelayAction(3f, () => { ChangePhase(GamePhase.KICKOFF); }, true);
            }
            else
            {
                ChangePhase(GamePhase.KICKOFF);
            }
        }
    }

    public void AfterGame()
    {
        // Goes to the tournament overview only while a tournament is running, the match was not
        // lost and the tournament is not over. Otherwise an interstitial runs and its callback
        // loads the scene at build index 1.
        if (m_Tournament.m_State != TournamentManager.TOURNAMENT_STATES.NOT_IN_TOURNAMENT && currentPhase != GamePhase.FAILURE && !m_Tournament.IsOver())
        {
            ChangePhase(GamePhase.TOURNAMENT_OVERVIEW);
        }
        else
        {
            DalmevanSauce.ShowInterstitial(() =>
            {
                SceneManager.LoadScene(1);
            });
        }
    }
}

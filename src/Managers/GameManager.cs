/*
 * Runs a match: it keeps both team scores, runs a countdown coroutine from each KICKOFF until the
 * next phase change, and decides which phase follows a touchdown or the end of the clock.
 * Touchdowns from the ball and phase changes from the FSM reach it through the two handlers Awake
 * subscribes. A touchdown goes to the game mode and then to TransitionTo, which picks a regular
 * goal, a golden goal or the end of the match. When the clock runs out, TimerEnd asks the game
 * mode whether the match is over, and GameOver branches on MatchResult into overtime, extra time
 * or the result screen. Many follow-up phases are queued through the action delayer with two or
 * three second waits, so the phase that a call decides on is often entered later.
 */
using System.Collections;
using Managers;
using RemoteTool;
using UnityEngine;
using UnityEngine.Events;

namespace Managers
{
    /// <summary>
    /// this class is the core of the core, it manage the rules of the game and the timer
    /// </summary>
    public class GameManager : SingletonMB<GameManager>
    {
        /// <summary>
        /// Delegates to the current game mode and assumes the game mode manager and its game mode
        /// are set, unlike MatchResult, which checks both.
        /// </summary>
        public int GetXPGain(MatchResult _Result)
        {
            return m_GameModeManager.GameMode.GetRewardXP(_Result);
        }

        public MatchResult MatchResult
        {
            get
            {
                // Without a game mode the result falls back to the raw scores from team A's side,
                // e.g. 2 to 3 gives Defeat and 3 to 3 gives Draw.
                if (m_GameModeManager != null && m_GameModeManager.GameMode != null)
                {
                    return m_GameModeManager.GameMode.MatchResult;
                }
                // backup
                if (ScoreTeamA < ScoreTeamB)
                    return MatchResult.Defeat;
                else if (ScoreTeamA > ScoreTeamB)
                    return MatchResult.Success;
                else
                    return MatchResult.Draw;
            }
        }

        /// <summary>
        /// Setters and getters for the score of both team
        /// and broadcast change to OnScoreModified
        /// </summary>
        public int ScoreTeamA
        {
            get => m_ScoreTeamA;
            set
            {
                m_ScoreTeamA = value;
                // Fires on every assignment, even when the value is unchanged, so ResetScore
                // always notifies both teams.
                OnScoreModified.Invoke(Team.A, m_ScoreTeamA);
            }
        }

        public int ScoreTeamB
        {
            get => m_ScoreTeamB;
            set
            {
                m_ScoreTeamB = value;
                OnScoreModified.Invoke(Team.B, m_ScoreTeamB);
            }
        }

        public int GetScoreTeam(Team _Team)
        {
            // Any team other than A reads team B's score.
            return _Team == Team.A ? ScoreTeamA : ScoreTeamB;
        }

        /// <summary>
        /// Getter for the current countdown value
        /// </summary>
        public int TimeLeft
        {
            // m_CountDown counts elapsed game seconds, so with m_GameDuration 90 and m_CountDown
            // 30 this returns 60; in overtime the counter runs down, which makes TimeLeft grow.
            get => m_GameDuration - m_CountDown;
        }

        public bool OverTimeActive
        {
            // Both the serialized flag and the game mode must allow it; the game mode manager is
            // not null-checked here.
            get => m_OverTimeActive && m_GameModeManager.GameMode.IsOvertimeActive();
            set => m_OverTimeActive = value;
        }

        public bool ExtraTimeActive
        {
            get => m_ExtraTimeActive && m_GameModeManager.GameMode.IsExtraTimeActive();
            set => m_ExtraTimeActive = value;
        }

        /// <summary>
        /// Each event starts with an empty handler, so Invoke works before anything subscribes.
        /// </summary>
        public UnityAction<int> OnCountDownModified = _TimeLeft => { };
        public UnityAction OnGameOverCountDown = () => {};
        public UnityAction<Team, int> OnScoreModified = (_Scorer, _Score) => {};
        public UnityAction<GamePhase> OnGameOver = a => { };

        [SerializeField]
        private bool m_OverTimeActive = true;
        [SerializeField]
        private bool m_ExtraTimeActive = true;

        /// <summary>
        /// m_RealDuration is the real seconds a period lasts and m_GameDuration the seconds shown
        /// on the clock; their ratio sets the wait between ticks.
        /// </summary>
        [SerializeField]
        private int m_RealDuration;
        [SerializeField]
        private int m_GameDuration;
        [SerializeField]
        private int m_ExtraTimeDuration;
        [SerializeField]
        private int m_ScoreTeamA;
        [SerializeField]
        private int m_ScoreTeamB;

        /// <summary>
        /// Elapsed game seconds; SetTime writes it as m_GameDuration minus the wanted time left.
        /// </summary>
        private int m_CountDown;

        private Ball m_Ball;
        private PlayerManager m_PlayerManager;
        private FSMManager m_FsmManager;
        private UserInfo m_UserInfo;
        private CurrencyView m_CurrencyView;
        private GameModeManager m_GameModeManager;
        private ActionDelayManager m_ActionDelayer;

        /// <summary>
        /// m_IsOverTime makes the countdown run backwards and marks golden goal; m_IsExtraTime
        /// forces one-second ticks.
        /// </summary>
        private bool m_IsOverTime;
        private bool m_IsExtraTime;

        /// <summary>
        /// Set at kickoff and cleared by TimerEnd and OvertimeGoal; the countdown only calls
        /// TimerEnd while this is true.
        /// </summary>
        private bool m_Playing;

        private float m_FakeSecondMultiplier;

        /// <summary>
        /// Kept so a restart or stop can cancel the running countdown instead of stacking a second
        /// one.
        /// </summary>
        private Coroutine m_CountdownCoroutine;

        private void Awake()
        {
            // Caches the other singletons, whose Instance values must already exist when this
            // Awake runs.
            m_ActionDelayer = ActionDelayManager.Instance;
            m_FsmManager = FSMManager.Instance;
            m_Ball = Ball.Instance;
            m_PlayerManager = PlayerManager.Instance;
            m_UserInfo = UserInfo.Instance;
            m_CurrencyView = CurrencyView.Instance;
            m_GameModeManager = GameModeManager.Instance;

            // Passes the current currency back through SetCurrencyTo.
            m_UserInfo.SetCurrencyTo(m_UserInfo.Currency);

            // Touchdowns and phase changes drive the rest of the class through these two handlers.
            m_Ball.OnTouchDown += OnTouchDown;
            m_FsmManager.onGamePhaseChanged += OnGamePhaseChange;
        }

        public int GameDuration
        {
            get => m_GameDuration;
        }

        public float FakeSecondMultiplier
        {
            get => m_FakeSecondMultiplier;
        }

        private void SetCountDownTo(bool _IsOn)
        {
            if (_IsOn)
            {
                //Sets the countdown in game time
                m_FakeSecondMultiplier = (float)m_RealDuration / m_GameDuration;
                // A zero real duration gives 0, and 0 over 0 gives NaN; both fall back to one real
                // second per tick. With 60 real over 90 game seconds the multiplier is 0.667.
                if (Mathf.Approximately(m_RealDuration, 0f) || float.IsNaN(m_FakeSecondMultiplier))
                    m_FakeSecondMultiplier = 1f;

                // Stopping first keeps a single countdown alive when a new kickoff arrives.
                if (m_CountdownCoroutine != null)
                    StopCoroutine(m_CountdownCoroutine);
                m_CountdownCoroutine = StartCoroutine(CountDown());
            }
            else
            {
                if (m_CountdownCoroutine != null)
                    StopCoroutine(m_CountdownCoroutine);
            }
        }

        private void OnGamePhaseChange(GamePhase _Gamephase)
        {
            // For counting game modes the clock is started on KICKOFF and stopped by any other
            // phase change.
            if (m_GameModeManager.GameMode.IsCountDown())
            {
                SetCountDownTo(_Gamephase == GamePhase.KICKOFF);
            }

            switch (_Gamephase)
            {
                case GamePhase.KICKOFF:
                {
                    // Players are reset with true here, while the other resets pass false; then
                    // movement is allowed and the timer-end check is enabled.
                    m_PlayerManager.Reset(true);
                    m_PlayerManager.AllowPlayersMovement();
                    m_Playing = true;
                    break;
                }

                case GamePhase.GAME:
                {
                    // Entering GAME clears extra time and lets the game mode initialise.
                    m_IsExtraTime = false;
                    m_GameModeManager.GameMode.OnGameInit();
                    break;
                }

                case GamePhase.SUCCESS:
                case GamePhase.FAILURE:
                case GamePhase.OVERTIME:
                {
                    m_IsExtraTime = false;
                    break;
                }
            }
        }

        private void OnTouchDown(Team _ScoringTeam, Player _Player)
        {
            // The game mode records the touchdown before TransitionTo asks IsOver, so a deciding
            // touchdown can end the match.
            m_GameModeManager.GameMode.OnTouchDown(_ScoringTeam);
            TransitionTo(GamePhase.TOUCHDOWN);
        }

        /// <summary>
        /// Adds one point through the property setter so OnScoreModified fires, then returns the
        /// new total.
        /// </summary>
        private int ScoreTouchDown(Team _ScoringTeam)
        {
            if (_ScoringTeam == Team.A)
            {
                ScoreTeamA += 1;
                return ScoreTeamA;
            }
            else
            {
                ScoreTeamB += 1;
                return ScoreTeamB;
            }
        }

        /// <summary>
        /// coroutine which decreasing the countdown
        /// and setting the timer to 0 when finished 
        /// </summary>
        /// <returns></returns>
        private IEnumerator CountDown()
        {
            while (enabled)
            {
                // Regular time counts elapsed seconds up and overtime counts them down, so in
                // overtime the shown time rises and the end check below is skipped.
                m_CountDown += m_IsOverTime ? -1 : 1;
                OnCountDownModified.Invoke(TimeLeft);

                // TimerEnd clears m_Playing, so the loop can pass zero without calling it again.
                if (TimeLeft <= 0 && m_Playing && m_IsOverTime == false)
                {
                    TimerEnd();
                }

                // Extra time and the last five seconds tick in real seconds; otherwise each tick
                // waits the multiplier, e.g. 0.667 s for 60 real over 90 game seconds.
                yield return new WaitForSeconds((m_IsExtraTime || TimeLeft <= 5) ? 1 : m_FakeSecondMultiplier);
            }
        }

        public bool IsGoldenGoal()
        {
            // Overtime is played as golden goal: the next touchdown goes through OvertimeGoal.
            return m_IsOverTime;
        }

        /// <summary>
        /// called when the timer reach 0
        /// stop the game, check if it's an overtime game
        /// and change the current state of the FSM accordingly
        /// A small delay is here to wait for the last action
        /// still in progress
        /// </summary>
        public void TimerEnd()
        {
            // Clearing m_Playing stops the countdown from calling this again.
            m_Playing = false;

            m_GameModeManager.GameMode.OnGameOver();

            // Asked after OnGameOver so the game mode can settle its result first; if not over,
            // ENDTIME is shown and a game mode break follows two seconds later.
            if (m_GameModeManager.GameMode.IsOver())
            {
                GameOver();
            }
            else
            {
                m_FsmManager.ChangePhase(GamePhase.ENDTIME);
                m_ActionDelayer.DelayAction(2f, () => { TransitionTo(GamePhase.GAME_MODE_BREAK); });
            }
        }

        public void OvertimeGoal()
        {
            // Play stops and the goal is shown; IsOver is checked now, and three seconds later
            // either the match ends or a game mode break starts.
            m_Playing = false;

            m_FsmManager.ChangePhase(GamePhase.TOUCHDOWN);

            if (m_GameModeManager.GameMode.IsOver())
                m_ActionDelayer.DelayAction(3f, GameOver);
            else
                m_ActionDelayer.DelayAction(3f, () => { TransitionTo(GamePhase.GAME_MODE_BREAK); });
        }

        public void GameOver()
        {
            // A draw leads to overtime and a defeat to extra time when each is enabled; otherwise,
            // and for a success, the result screen loads.
            switch (MatchResult)
            {
                case MatchResult.Draw:
                {
                    if (OverTimeActive)
                    {
                        TransitionTo(GamePhase.OVERTIME);
                    }
                    else
                    {
                        LoadGameOver();
                    }
                    break;
                }

                case MatchResult.Defeat:
                {
                    if (ExtraTimeActive)
                    {
                        TransitionTo(GamePhase.EXTRATIME);
                    }
                    else
                    {
                        LoadGameOver();
                    }
                    break;
                }

                default:
                {
                    // After an overtime win the result loads at once; a regular win shows ENDTIME
                    // for two seconds first.
                    if (m_IsOverTime)
                    {
                        LoadGameOver();
                    }
                    else
                    {
                        m_FsmManager.ChangePhase(GamePhase.ENDTIME);
                        m_ActionDelayer.DelayAction(2f, LoadGameOver);
                    }
                    break;
                }
            }
        }

        private void TransitionTo(GamePhase _Phase)
        {
            switch (_Phase)
            {
                case GamePhase.OVERTIME:
                {
                    // The clock stays stopped until the kickoff three seconds later, where
                    // SetCountDownTo starts it again in reverse.
                    if (m_CountdownCoroutine != null)
                        StopCoroutine(m_CountdownCoroutine);
                    m_IsOverTime = true;
                    m_FsmManager.ChangePhase(GamePhase.OVERTIME);
                    // The golden goal kicks off three seconds later.
                    m_ActionDelayer.DelayAction(3f, LoadKickOff);
                    break;
                }

                case GamePhase.EXTRATIME:
                {
                    // ENDTIME is shown for two seconds before the phase becomes EXTRATIME.
                    m_FsmManager.ChangePhase(GamePhase.ENDTIME);
                    m_ActionDelayer.DelayAction(2f, () => { m_FsmManager.ChangePhase(GamePhase.EXTRATIME); });
                    break;
                }

                case GamePhase.TOUCHDOWN:
                {
                    Debug.Log("Transition to Touchdown");

                    // A match-ending goal takes precedence over golden goal, and only regular
                    // goals go through the interstitial before the next kickoff.
                    if (m_GameModeManager.GameMode.IsOver())
                    {
                        Debug.Log("Transition to Touchdown => IsOver");

                        m_FsmManager.ChangePhase(GamePhase.TOUCHDOWN);

                        m_ActionDelayer.DelayAction(3f, GameOver);
                    }
                    else if (m_IsOverTime)
                    {
                        OvertimeGoal();
                    }
                    else
                    {
                        m_FsmManager.ChangePhase(GamePhase.TOUCHDOWN);
                        // After a regular goal, the next kickoff is queued 3 seconds out and
                        // goes through an interstitial first.
                        m_ActionDelayer.DelayAction(3f, LoadKickOffAfterFS);
                    }

                    break;
                }

                case GamePhase.GAME_MODE_BREAK:
                {
                    // The game mode handles the break before the FSM announces the phase.
                    m_GameModeManager.GameMode.OnGameBreak();
                    m_FsmManager.ChangePhase(GamePhase.GAME_MODE_BREAK);
                    break;
                }
            }
        }

        public void LoadKickOffAfterFS()
        {
            // LoadKickOff is passed as the callback, so kickoff happens when ShowInterstitial
            // invokes it.
            DalmevanSauce.ShowInterstitial(LoadKickOff);
        }
        
        public void OnRVShownWhileFailure()
        {
            m_GameModeManager.GameMode.OnRVShownWhileFailure();
        }

        public void LoadExtraTime()
        {
            // The flag is set before kickoff so every extra-time tick lasts one real second.
            m_IsExtraTime = true;
            m_GameModeManager.GameMode.OnLoadExtraTime();

            // Leaves the extra-time duration plus two seconds on the clock, e.g. 30 gives 32.
            SetTime(m_ExtraTimeDuration + 2);

            // The old countdown stops here; for counting game modes the KICKOFF change below
            // starts a fresh one through OnGamePhaseChange.
            if (m_CountdownCoroutine != null)
                StopCoroutine(m_CountdownCoroutine);

            m_FsmManager.ChangePhase(GamePhase.KICKOFF);
        }

        public void ReloadTime()
        {
            SetTime(m_GameDuration);
        }

        public void SetTime(int _Time)
        {
            // Stored as elapsed time so TimeLeft equals _Time: with m_GameDuration 90 and _Time
            // 32, m_CountDown becomes 58. Overtime is also cleared.
            m_CountDown = m_GameDuration - _Time;
            m_IsOverTime = false;

            m_Ball.Reset();
            m_PlayerManager.Reset(false);
        }

        public void LoadKickOff()
        {
            m_Ball.Reset();
            m_PlayerManager.Reset(false);
            m_FsmManager.ChangePhase(GamePhase.KICKOFF);
        }

        public void LoadGameOver()
        {
            // The ball is released before the result phase is announced.
            m_Ball.Holder = null;
            // Taken from the raw scores, so a draw counts as FAILURE, unless the game mode declares
            // a Success; the phase shown, the XP refresh and OnGameOver all receive this value.
            GamePhase finalState = (m_ScoreTeamA > m_ScoreTeamB) ? GamePhase.SUCCESS : GamePhase.FAILURE;
            if (m_GameModeManager.GameMode.MatchResult == MatchResult.Success)
                finalState = GamePhase.SUCCESS;
            m_FsmManager.ChangePhase(finalState);

            RankingManager.Instance.RefreshXP(finalState);
            OnGameOver(finalState);
        }

        public void AddCurrency(int _Value)
        {
            // A negative _Value lowers the currency; no bound is applied here.
            m_UserInfo.SetCurrencyTo(m_UserInfo.Currency + _Value);
        }

        public void ChangeGameTime(int _RealTime)
        {
            // One argument makes real and game duration equal, so the tick multiplier becomes 1.
            ChangeGameTime(_RealTime, _RealTime);
        }

        public void ChangeGameTime(int _RealTime, int _GameTime)
        {
            // Only stored: the multiplier is recomputed at the next kickoff, while TimeLeft reads
            // the new game duration at once.
            m_RealDuration = _RealTime;
            m_GameDuration = _GameTime;
        }

        public void ResetScore()
        {
            // Each setter fires OnScoreModified for its team.
            ScoreTeamA = 0;
            ScoreTeamB = 0;
        }

        public void ForceGoldenGoal()
        {
            // Only sets the flag: the clock counts down and the next touchdown becomes a golden
            // goal, without the OVERTIME transition; SetTime clears it.
            m_IsOverTime = true;
        }

        public void GetGameProgress(out int _ScoreA, out int _ScoreB)
        {
            m_GameModeManager.GameMode.GetGameProgress(out _ScoreA, out _ScoreB);
        }

        private void Update()
        {
            // Physics steps by the frame's delta only when the phase is outside this list.
            GamePhase currentPhase = m_FsmManager.currentPhase;
            if (currentPhase != GamePhase.INGAME &&
                currentPhase != GamePhase.STARTSEQUENCE &&
                currentPhase != GamePhase.ENDSEQUENCE &&
                currentPhase != GamePhase.ENDTIME &&
                currentPhase != GamePhase.KICKOFF &&
                currentPhase != GamePhase.TOUCHDOWN &&
                currentPhase != GamePhase.STARTSEQUENCE)
                Physics.Simulate(Time.deltaTime);
        }
    }
}

/*
 * Gathers football statistics for the human player and for both teams during a match, and keeps
 * lifetime counters in static PersistentVariable instances keyed by preference strings. Awake
 * subscribes to phase changes, game over, team creation, touchdowns and ball-holder changes. A
 * GAME phase counts a match and creates fresh stat objects. Team creation hooks every player's
 * bump and intercept events and starts possession timing in Update. SUCCESS or FAILURE unhooks
 * those events, raises OnMatchStatsTracked with the three objects, and then adds the match totals
 * into the lifetime counters.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Holds the counters for one tracked side: the human player, team A or team B. Only the player
/// object gets m_Yards, and m_BallPossessionPercent is filled in by the stats subscriber rather
/// than here.
/// </summary>
[System.Serializable]
public class TrackedFootballEntity
{
    public int m_Bumps;
    public int m_Dodges;
    public int m_LostBalls;
    public int m_Interceptions;
    public int m_Touchdowns;
    public float m_Yards;
    public float m_BallPossessionPercent;
    public float m_BallPossessionTime;
}

public class GameTracker : SingletonMB<GameTracker>
{
	#region EXPOSED_FIELDS
#pragma warning disable 0649

    /// <summary>
    /// Gathers time during play when nobody holds the ball. Nothing in this class resets it, so it
    /// keeps adding up across matches.
    /// </summary>
    [SerializeField] private float m_BallOnCenter;
    /// <summary>
    /// These are serialized so the current values show in the inspector. InitTrackingData replaces
    /// all three on every GAME phase.
    /// </summary>
    [SerializeField] private TrackedFootballEntity m_PlayerTracking;
    [SerializeField] private TrackedFootballEntity m_TeamATracking;
    [SerializeField] private TrackedFootballEntity m_TeamBTracking;

#pragma warning restore 0649
    #endregion


    #region ATTRIBUTES

    /// <summary>
    /// TrackPlayers fetches this list again on every call, so unhooking acts on whatever players
    /// GetPlayers returns at match end.
    /// </summary>
    private List<Player> m_TrackedPlayers;
    /// <summary>
    /// Gates the possession timing in Update. It is set to true when a team is created and back to
    /// false when the match ends.
    /// </summary>
    private bool m_Playing;

    /// <summary>
    /// Hands back the live player object rather than a copy, so later changes during the match show
    /// through it. It returns false only when that object is null.
    /// </summary>
    public bool GetUserStats(out TrackedFootballEntity _UserStats)
    {
        _UserStats = null;
        if (m_PlayerTracking != null)
        {
            _UserStats = m_PlayerTracking;
            return true;
        }
        return false;
    }



    // Matches played
    const int c_DefaultNbMatchPlayed = 0;
    const string c_NbMatchPlayedPrefKey = "nbMatchPlayed";
    public static PersistentVariable<int> s_PersistentNbMatchPlayed;

    /// <summary>
    /// Counts rounds using the kickoff variable declared further down, and is incremented on each
    /// KICKOFF phase. Like the other counters, its getter creates the variable on first read, and
    /// ++ or += reads before writing.
    /// </summary>
    public int NbRoundPlayed
    {
        get
        {
            if (s_PersistentNbKickOff == null)
            {
                s_PersistentNbKickOff = new PersistentVariable<int>(c_NbKickOffPrefKey, c_DefaultNbKickOff);
            }

            return s_PersistentNbKickOff.Value;
        }
        set
        {

            s_PersistentNbKickOff.Value = value;
        }
    }

    /// <summary>
    /// Gives the percentage of rounds won, with -1 meaning no rounds yet. For example, 3 wins out
    /// of 12 rounds gives 25.
    /// </summary>
    public float RoundWinRate
    {
        get
        {
            if (NbRoundPlayed > 0)
            {
                return ((float)NbRoundVictory / (float)NbRoundPlayed) * 100;
            }

            return -1;
        }
    }

    // Matches victory
    const int c_DefaultNbMatchVictory = 0;
    const string c_NbMatchVictoryPrefKey = "nbMatchVictory";
    public static PersistentVariable<int> s_PersistentNbMatchVictory;

    // Victories
    const int c_DefaultNbVictory = 0;
    const string c_NbVictoryPrefKey = "nbVictory";
    public static PersistentVariable<int> s_PersistentNbVictory;

    /// <summary>
    /// Incremented in OnTouchDown each time team A scores, so it counts rounds won.
    /// </summary>
    public int NbRoundVictory
    {
        get
        {
            if (s_PersistentNbVictory == null)
            {
                s_PersistentNbVictory = new PersistentVariable<int>(c_NbVictoryPrefKey, c_DefaultNbVictory);
            }

            return s_PersistentNbVictory.Value;
        }
        set
        {

            s_PersistentNbVictory.Value = value;
        }
    }


    // Best win streak
    const int c_DefaultNbBestRoundWinStreak = 0;
    const string c_NbBestRoundWinStreakPrefKey = "nbBestRoundWinStreak";
    public static PersistentVariable<int> s_PersistentNbBestRoundWinStreak;

    /// <summary>
    /// Set from the current round streak whenever that streak goes higher, both when team A scores
    /// and just before a team B touchdown resets the streak.
    /// </summary>
    public int NbBestRoundWinStreak
    {
        get
        {
            if (s_PersistentNbBestRoundWinStreak == null)
            {
                s_PersistentNbBestRoundWinStreak = new PersistentVariable<int>(c_NbBestRoundWinStreakPrefKey, c_DefaultNbBestRoundWinStreak);
            }

            return s_PersistentNbBestRoundWinStreak.Value;
        }
        set
        {

            s_PersistentNbBestRoundWinStreak.Value = value;
        }
    }



    // Matches played
    public int NbMatchPlayed
    {
        get
        {
            if (s_PersistentNbMatchPlayed == null)
            {
                s_PersistentNbMatchPlayed = new PersistentVariable<int>(c_NbMatchPlayedPrefKey, c_DefaultNbMatchPlayed);
            }

            return s_PersistentNbMatchPlayed.Value;
        }
        set
        {

            s_PersistentNbMatchPlayed.Value = value;
        }
    }

    // Matches victory
    public int NbMatchVictory
    {
        get
        {
            if (s_PersistentNbMatchVictory == null)
            {
                s_PersistentNbMatchVictory = new PersistentVariable<int>(c_NbMatchVictoryPrefKey, c_DefaultNbMatchVictory);
            }

            return s_PersistentNbMatchVictory.Value;
        }
        set
        {

            s_PersistentNbMatchVictory.Value = value;
        }
    }

    // Best win streak
    const int c_DefaultNbBestMatchWinStreak = 0;
    const string c_NbBestMatchWinStreakPrefKey = "nbBestMatchWinStreak";
    public static PersistentVariable<int> s_PersistentNbBestMatchWinStreak;

    /// <summary>
    /// Raised to the current match streak in OnGameOver, on both success and failure.
    /// </summary>
    public int NbBestMatchWinStreak
    {
        get
        {
            if (s_PersistentNbBestMatchWinStreak == null)
            {
                s_PersistentNbBestMatchWinStreak = new PersistentVariable<int>(c_NbBestMatchWinStreakPrefKey, c_DefaultNbBestMatchWinStreak);
            }

            return s_PersistentNbBestMatchWinStreak.Value;
        }
        set
        {

            s_PersistentNbBestMatchWinStreak.Value = value;
        }
    }



    // Touchdowns
    const int c_DefaultNbTouchDownTeamScored = 0;
    const string c_NbTouchDownTeamScoredPrefKey = "nbTouchdownsTeamScored";
    public static PersistentVariable<int> s_PersistentNbTouchDownTeamScored;


    /// <summary>
    /// Adds up team A touchdowns from every finished match.
    /// </summary>
    public int NbTouchdownsTeamScored
    {
        get
        {
            if (s_PersistentNbTouchDownTeamScored == null)
            {
                s_PersistentNbTouchDownTeamScored = new PersistentVariable<int>(c_NbTouchDownTeamScoredPrefKey, c_DefaultNbTouchDownTeamScored);
            }

            return s_PersistentNbTouchDownTeamScored.Value;
        }
        set
        {

            s_PersistentNbTouchDownTeamScored.Value = value;
        }
    }

    // Touchdowns
    const int c_DefaultNbTouchDownTeamTaken = 0;
    const string c_NbTouchDownTeamTakenPrefKey = "nbTouchdownsTeamTaken";
    public static PersistentVariable<int> s_PersistentNbTouchDownTeamTaken;

    /// <summary>
    /// Adds up team B touchdowns from every finished match.
    /// </summary>
    public int NbTouchdownsTeamTaken
    {
        get
        {
            if (s_PersistentNbTouchDownTeamTaken == null)
            {
                s_PersistentNbTouchDownTeamTaken = new PersistentVariable<int>(c_NbTouchDownTeamTakenPrefKey, c_DefaultNbTouchDownTeamTaken);
            }

            return s_PersistentNbTouchDownTeamTaken.Value;
        }
        set
        {

            s_PersistentNbTouchDownTeamTaken.Value = value;
        }
    }

    // Touchdowns
    const int c_DefaultNbTouchDown = 0;
    const string c_NbTouchDownPrefKey = "nbTouchdowns";
    public static PersistentVariable<int> s_PersistentNbTouchDown;

    /// <summary>
    /// Adds up the human player's own touchdowns from every finished match.
    /// </summary>
    public int NbTouchdowns
    {
        get
        {
            if (s_PersistentNbTouchDown == null)
            {
                s_PersistentNbTouchDown = new PersistentVariable<int>(c_NbTouchDownPrefKey, c_DefaultNbTouchDown);
            }

            return s_PersistentNbTouchDown.Value;
        }
        set
        {

            s_PersistentNbTouchDown.Value = value;
        }
    }


    // Yards
    const int c_DefaultNbYards = 0;
    const string c_NbYardsPrefKey = "nbYards";
    public static PersistentVariable<int> s_PersistentNbYards;

    /// <summary>
    /// Stored as a whole number, because SavePersistentStats rounds the yards of each match before
    /// adding them.
    /// </summary>
    public int NbYards
    {
        get
        {
            if (s_PersistentNbYards == null)
            {
                s_PersistentNbYards = new PersistentVariable<int>(c_NbYardsPrefKey, c_DefaultNbYards);
            }

            return s_PersistentNbYards.Value;
        }
        set
        {

            s_PersistentNbYards.Value = value;
        }
    }


    // Tackles
    const int c_DefaultNbTackles = 0;
    const string c_NbTacklesPrefKey = "nbTackles";
    public static PersistentVariable<int> s_PersistentNbTackles;

    /// <summary>
    /// Fed by the human player's bumps; the lifetime stats have no separate tackle count.
    /// </summary>
    public int NbTackles
    {
        get
        {
            if (s_PersistentNbTackles == null)
            {
                s_PersistentNbTackles = new PersistentVariable<int>(c_NbTacklesPrefKey, c_DefaultNbTackles);
            }

            return s_PersistentNbTackles.Value;
        }
        set
        {

            s_PersistentNbTackles.Value = value;
        }
    }



    // Win Streak
    const int c_DefaultNbCurrentRoundWinStreak = 0;
    const string c_NbCurrentRoundWinStreakPrefKey = "nbCurrentRoundWinStreak";
    public static PersistentVariable<int> s_PersistentNbCurrentRoundWinStreak;

    /// <summary>
    /// Counts team A touchdowns in a row. A team B touchdown resets it to 0 after the best streak
    /// has been updated.
    /// </summary>
    public int NbCurrentRoundWinStreak
    {
        get
        {
            if (s_PersistentNbCurrentRoundWinStreak == null)
            {
                s_PersistentNbCurrentRoundWinStreak = new PersistentVariable<int>(c_NbCurrentRoundWinStreakPrefKey, c_DefaultNbCurrentRoundWinStreak);
            }

            return s_PersistentNbCurrentRoundWinStreak.Value;
        }
        set
        {

            s_PersistentNbCurrentRoundWinStreak.Value = value;
        }
    }

    const int c_DefaultNbCurrentMatchWinStreak = 0;
    const string c_NbCurrentMatchWinStreakPrefKey = "nbCurrentMatchWinStreak";
    public static PersistentVariable<int> s_PersistentNbCurrentMatchWinStreak;

    public int NbCurrentMatchWinStreak
    {
        get
        {
            if (s_PersistentNbCurrentMatchWinStreak == null)
            {
                s_PersistentNbCurrentMatchWinStreak = new PersistentVariable<int>(c_NbCurrentMatchWinStreakPrefKey, c_DefaultNbCurrentMatchWinStreak);
            }

            return s_PersistentNbCurrentMatchWinStreak.Value;
        }
        set
        {

            s_PersistentNbCurrentMatchWinStreak.Value = value;
        }
    }



    /// <summary>
    /// Gives the percentage of matches won, with -1 when no match has been played.
    /// </summary>
    public float MatchWinRate
    {
        get
        {
            if (NbMatchPlayed > 0)
            {
                return ((float)NbMatchVictory / (float)NbMatchPlayed) * 100;
            }

            return -1;
        }
    }

    /// <summary>
    /// Per-match averages, with -1 when no match has been played. For example, 7 touchdowns over 2
    /// matches gives 3.5.
    /// </summary>
    public float NbTouchdownPerMatch
    {
        get
        {
            if (NbMatchPlayed > 0)
            {
                return (float)NbTouchdowns / (float)NbMatchPlayed;
            }

            return -1;
        }
    }

    public float NbTacklePerMatch
    {
        get
        {
            if (NbMatchPlayed > 0)
            {
                return (float)NbTackles / (float)NbMatchPlayed;
            }

            return -1;
        }
    }

    public float NbYardsPerMatch
    {
        get
        {
            if (NbMatchPlayed > 0)
            {
                return (float)NbYards / (float)NbMatchPlayed;
            }

            return -1;
        }
    }

    /// <summary>
    /// The same averages per round, divided by the kickoff-based round count.
    /// </summary>
    public float NbTouchdownPerRound
    {
        get
        {
            if (NbRoundPlayed > 0)
            {
                return (float)NbTouchdowns / (float)NbRoundPlayed;
            }

            return -1;
        }
    }

    public float NbTacklePerRound
    {
        get
        {
            if (NbRoundPlayed > 0)
            {
                return (float)NbTackles / (float)NbRoundPlayed;
            }

            return -1;
        }
    }

    public float NbYardsPerRound
    {
        get
        {
            if (NbRoundPlayed > 0)
            {
                return (float)NbYards / (float)NbRoundPlayed;
            }

            return -1;
        }
    }

    /// <summary>
    /// DeleteAll clears every PlayerPrefs key in the project, not only the keys used by this class.
    /// </summary>
    [ContextMenu("Reset Player Prefs")]
    public void ResetUserStats()
    {
        PlayerPrefs.DeleteAll();
    }

    [ContextMenu("Set Matches Played to 6")]

    public void Play6Matches()
    {
        // Assigns both counters directly without reading them first.
        NbRoundPlayed = 6;
        NbMatchPlayed = 6;
    }

    // Kickoff
    const int c_DefaultNbKickOff = 0;
    const string c_NbKickOffPrefKey = "nbKickOff";
    public static PersistentVariable<int> s_PersistentNbKickOff;
	#endregion

	#region UNITY_CALLBACKS

    private Ball m_Ball;
    private float m_PickUpBallAt;

    /// <summary>
    /// Starts as an empty lambda so that Invoke works even when nobody has subscribed.
    /// </summary>
    public UnityAction<TrackedFootballEntity, TrackedFootballEntity, TrackedFootballEntity> OnMatchStatsTracked = (_Player, _TeamA, _TeamB) => { };

    private void Awake()
    {
        m_Ball = Ball.Instance;
        FSMManager.Instance.onGamePhaseChanged += OnGamePhaseChanged;
        Managers.GameManager.Instance.OnGameOver += OnGameOver;
        PlayerManager.Instance.OnTeamCreated += OnTeamCreated;
        m_Ball.OnTouchDown += OnTouchDown;
        m_Ball.OnBallHolderChange += OnBallHolderChange;
        m_Playing = false;
    }

    private void OnTeamCreated()
    {
        // Turns on event hooks and possession timing for the players of the new team.
        TrackPlayers(true);
    }
    /// <summary>
    /// Updates the match win streak. On success the streak grows first and the best is raised to
    /// match it; on failure the best is checked before the streak goes back to 0. For example, with
    /// a streak of 2 and a best of 2, a success makes both 3. Other phases are ignored.
    /// </summary>
    private void OnGameOver(GamePhase _GamePhase)
    {
        if (_GamePhase == GamePhase.SUCCESS)
        {
            NbCurrentMatchWinStreak++;
            if (NbBestMatchWinStreak < NbCurrentMatchWinStreak)
            {
                NbBestMatchWinStreak = NbCurrentMatchWinStreak;
            }
            NbMatchVictory++;
        }
        if (_GamePhase == GamePhase.FAILURE)
        {
            if (NbBestMatchWinStreak < NbCurrentMatchWinStreak)
            {
                NbBestMatchWinStreak = NbCurrentMatchWinStreak;
            }
            NbCurrentMatchWinStreak = 0;
        }
    }

    private void OnGamePhaseChanged(GamePhase _GamePhase)
    {
        switch (_GamePhase)
        {
            case GamePhase.GAME:
                {
                    // The match is counted before the stat objects are replaced, and every event
                    // after this writes into the new objects.
                    NbMatchPlayed++;
                    InitTrackingData();
                    break;
                }

            case GamePhase.KICKOFF:
                {
                    NbRoundPlayed++;

                    break;
                }

            case GamePhase.SUCCESS:
            case GamePhase.FAILURE:
                // Player events are unhooked first so nothing changes during the handoff.
                // Subscribers get the same objects before the lifetime totals are added from them.
                TrackPlayers(false);
                OnMatchStatsTracked.Invoke(m_PlayerTracking, m_TeamATracking, m_TeamBTracking);
                SavePersistentStats();
                break;
        }
    }

    /// <summary>
    /// The previous holder's team is charged a lost ball. If that holder was the human, the run is
    /// measured from the pickup point and clamped to 0–100. For example, a pickup at 30 and a loss
    /// at 55 adds 25 yards, while a loss at 20 adds 0.
    /// </summary>
    private void OnBallHolderChange(Player _Holder, Player _LastHolder, float _YardPosition)
    {

        if (_LastHolder != null)
        {
            GetTeam(_LastHolder.Team).m_LostBalls++;

            if (_LastHolder.PlayerType == PlayerType.Human)
            {
                m_PlayerTracking.m_LostBalls++;
                float yards = _YardPosition - m_PickUpBallAt;

                m_PlayerTracking.m_Yards += Mathf.Clamp(yards, 0, 100);
                // Resets the pickup point so the next run starts from 0 unless a new pickup sets
                // it.
                m_PickUpBallAt = 0;
            }
        }

        if (_Holder != null)
        {
            if (_Holder.PlayerType == PlayerType.Human)
            {
                // Remembers where the human took the ball; the loss or touchdown handlers measure
                // the run from here.
                m_PickUpBallAt = _YardPosition;
            }
        }
    }

    /// <summary>
    /// Credits the scoring team and, if the scorer is the human, the player. A touchdown also
    /// counts as one round for the round win streak.
    /// </summary>
    private void OnTouchDown(Team _Team, Player _Scorer)
    {
       

        GetTeam(_Team).m_Touchdowns++;
        if (_Scorer != null)
        {
            if (_Scorer.PlayerType == PlayerType.Human)
            {
                m_PlayerTracking.m_Touchdowns++;
            }
        }
        if (_Team == Team.A)
        {
            NbCurrentRoundWinStreak++;
            if (NbBestRoundWinStreak < NbCurrentRoundWinStreak)
            {
                NbBestRoundWinStreak = NbCurrentRoundWinStreak;
            }
            NbRoundVictory++;
        }
        if (_Team == Team.B)
        {
            if (NbBestRoundWinStreak < NbCurrentRoundWinStreak)
            {
                NbBestRoundWinStreak = NbCurrentRoundWinStreak;
            }
            NbCurrentRoundWinStreak = 0;
        }

        if (_Scorer != null && _Scorer.PlayerType == PlayerType.Human)
        {
            // A touchdown run ends at 100, so a pickup at 40 adds 60 yards. The pickup point is
            // then set to 50.
            float yards = 100 - m_PickUpBallAt;

            m_PlayerTracking.m_Yards +=  Mathf.Clamp(yards, 0, 100);
            m_PickUpBallAt = 50;
        }
    }


    /// <summary>
    /// Adds this match's counts to the lifetime counters. The player's bumps are added to the
    /// tackles total.
    /// </summary>
    void SavePersistentStats()
    {
        NbTouchdowns += m_PlayerTracking.m_Touchdowns;
        NbTouchdownsTeamScored += m_TeamATracking.m_Touchdowns;
        NbTouchdownsTeamTaken += m_TeamBTracking.m_Touchdowns;
        NbTackles += m_PlayerTracking.m_Bumps;
        NbYards += Mathf.RoundToInt(m_PlayerTracking.m_Yards);
    }

    #endregion

    private TrackedFootballEntity GetTeam(Team _Team)
    {
        // Any value other than Team.A maps to team B's stats.
        return _Team == Team.A ? m_TeamATracking : m_TeamBTracking;
    }

    private void InitTrackingData()
    {
        m_PlayerTracking = new TrackedFootballEntity();
        m_TeamATracking = new TrackedFootballEntity();
        m_TeamBTracking = new TrackedFootballEntity();
    }

    /// <summary>
    /// Subscribing and unsubscribing use the same handlers, so the true and false calls undo each
    /// other. m_Playing is set before the loop runs.
    /// </summary>
    private void TrackPlayers(bool _IsTracking)
    {
        m_TrackedPlayers = PlayerManager.Instance.GetPlayers();
        m_Playing = _IsTracking;

        for (int i = 0; i < m_TrackedPlayers.Count; i++)
        {
            if (_IsTracking)
            {
                m_TrackedPlayers[i].m_MoveSystem.OnInterceptBall += OnInterceptBall;
                m_TrackedPlayers[i].m_MoveSystem.OnBumpEnemy += OnBumpEnemy;
            }
            else
            {
                m_TrackedPlayers[i].m_MoveSystem.OnInterceptBall -= OnInterceptBall;
                m_TrackedPlayers[i].m_MoveSystem.OnBumpEnemy -= OnBumpEnemy;
            }
        }
    }

    private void Update()
    {
        if (m_Playing)
        {
            if (m_Ball.Holder != null)
            {
                // Time held by the human is added to both its team and the player. This makes the
                // player's possession a part of its team's possession.
                GetTeam(m_Ball.Holder.Team).m_BallPossessionTime += Time.deltaTime;
                if (m_Ball.Holder.PlayerType == PlayerType.Human)
                {
                    m_PlayerTracking.m_BallPossessionTime += Time.deltaTime;
                }
            }
            else
            {
                // Time with no ball holder goes into neither team's possession.
                m_BallOnCenter += Time.deltaTime;
            }
        }
    }

    private void OnBumpEnemy(Player _Player)
    {
        // A bump counts for the bumping player's team, and also for the human player when it is
        // the one bumping.
        GetTeam(_Player.Team).m_Bumps++;
        if (_Player.PlayerType == PlayerType.Human)
        {
            m_PlayerTracking.m_Bumps++;
        }
    }

    private void OnInterceptBall(Player _Player)
    {
        // An interception counts for the intercepting player's team, and also for the human player
        // when it is the one intercepting.
        GetTeam(_Player.Team).m_Interceptions++;
        if (_Player.PlayerType == PlayerType.Human)
        {
            m_PlayerTracking.m_Interceptions++;
        }
    }
}

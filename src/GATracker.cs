/*
 * Sends gameplay data to GameAnalytics as design events. Awake caches the inventory, game manager
 * and ball singletons and subscribes to phase changes and to GameTracker's end-of-match stats
 * event. Start reports the player cohort once, and entering the GAME phase reports the equipped
 * customization items. When GameTracker hands over the three stat objects at match end, the score
 * and each object's counters and possession share are sent.
 */
using GameAnalyticsSDK;
using UnityEngine;

public class GATracker : SingletonMB<GATracker>
{
    private Managers.GameManager m_GameManager;
    private Ball m_Ball;
    private InventoryManager m_Inventory;

    private TrackedFootballEntity m_PlayerTracking;
    private TrackedFootballEntity m_TeamATracking;
    private TrackedFootballEntity m_TeamBTracking;

    private void Awake()
    {
        m_Inventory = InventoryManager.Instance;
        m_GameManager = Managers.GameManager.Instance;
        m_Ball = Ball.Instance;
        FSMManager.Instance.onGamePhaseChanged += OnGamePhaseChanged;
        GameTracker.Instance.OnMatchStatsTracked += OnMatchStatsTracked;
    }

    private void Start()
    {
        // The cohort is sent as part of the event name, and is skipped when it is null or empty.
        if (!string.IsNullOrEmpty(DalmevanSauce.GetPlayerCohort()))
        {
            GameAnalytics.NewDesignEvent($"abTest:{DalmevanSauce.GetPlayerCohort()}");
        }
    }

    private void OnMatchStatsTracked(TrackedFootballEntity _Player, TrackedFootballEntity _TeamA, TrackedFootballEntity _TeamB)
    {
        // The references are stored before SendMatchStatistics runs, because that method reads
        // them from these fields.
        m_PlayerTracking = _Player;
        m_TeamATracking = _TeamA;
        m_TeamBTracking = _TeamB;
        SendMatchStatistics();
    }

    private void OnGamePhaseChanged(GamePhase _GamePhase)
    {
        switch (_GamePhase)
        {
            case GamePhase.GAME:
                SendCustomizationInformations();
                break;
            case GamePhase.OVERTIME:
                // Entering OVERTIME is reported as a single golden-goal event with no value.
                GameAnalytics.NewDesignEvent("game:goldenGoal");
                break;
        }
    }

    private void SendMatchStatistics()
    {
        GameAnalytics.NewDesignEvent("game:score", m_GameManager.ScoreTeamA);
        GameAnalytics.NewDesignEvent("game:enemyScore", m_GameManager.ScoreTeamB);

        // The total counts only time when one of the two teams held the ball. For example, team A
        // at 30 s and team B at 10 s gives 40 s, so A is 75% and B is 25%. The player's time is
        // also part of its team's time, so its share is never above that team's.
        var posessionTime = m_TeamATracking.m_BallPossessionTime + m_TeamBTracking.m_BallPossessionTime;
        // TrackedFootballEntity is a class, so the percentage written below lands on the same
        // objects that GameTracker passed in.
        SendTrackedStatistics(ref m_PlayerTracking, "player", posessionTime);
        SendTrackedStatistics(ref m_TeamATracking, "teamA", posessionTime);
        SendTrackedStatistics(ref m_TeamBTracking, "teamB", posessionTime);
    }

    private void SendTrackedStatistics(ref TrackedFootballEntity _Entity, string _Name, float _PossessionTime)
    {
        GameAnalytics.NewDesignEvent($"{_Name}:bumps", _Entity.m_Bumps);
        GameAnalytics.NewDesignEvent($"{_Name}:dodges", _Entity.m_Dodges);
        GameAnalytics.NewDesignEvent($"{_Name}:lostBalls", _Entity.m_LostBalls);
        GameAnalytics.NewDesignEvent($"{_Name}:interceptions", _Entity.m_Interceptions);
        GameAnalytics.NewDesignEvent($"{_Name}:touchdowns", _Entity.m_Touchdowns);

        // Mathf.Max keeps the divisor at 1 second or more, so a match with no possession gives 0
        // instead of dividing by zero. Below 1 second the shares no longer add to 100: 0.5 s of
        // possession out of 0.5 s gives 50.
        _Entity.m_BallPossessionPercent = _Entity.m_BallPossessionTime / Mathf.Max(_PossessionTime, 1) * 100;
        GameAnalytics.NewDesignEvent($"{_Name}:ballPossessionPercent", _Entity.m_BallPossessionPercent);
    }

    private void SendCustomizationInformations()
    {
        string prefix = "game";
        // Each item is sent twice: once as a value on a shared event, and once with its id in the
        // event name so that each id gets its own count.
        GameAnalytics.NewDesignEvent($"{prefix}:ballSkin", m_Inventory.GetBallSkin().SkinID);
        GameAnalytics.NewDesignEvent($"{prefix}:ballSkin:{m_Inventory.GetBallSkin().SkinID}");

        GameAnalytics.NewDesignEvent($"{prefix}:color", m_Inventory.GetEquippedID(ShopView.EShopCategory.COLOR));
        GameAnalytics.NewDesignEvent($"{prefix}:color:{m_Inventory.GetEquippedID(ShopView.EShopCategory.COLOR)}");

        // The celebration animation enum is sent as its integer value.
        GameAnalytics.NewDesignEvent($"{prefix}:celebration", (int)m_Inventory.GetCelebration().m_CelebrationAnim);
        GameAnalytics.NewDesignEvent($"{prefix}:celebration:{(int)m_Inventory.GetCelebration().m_CelebrationAnim}");

        GameAnalytics.NewDesignEvent($"{prefix}:playerSkin", m_Inventory.GetPlayerSkin().ID);
        GameAnalytics.NewDesignEvent($"{prefix}:playerSkin:{m_Inventory.GetPlayerSkin().ID}");

        var _PitchData = m_Inventory.GetPitch();
        // A missing pitch is reported as id 0.
        int _ID = _PitchData != null ? _PitchData.ID : 0;

        GameAnalytics.NewDesignEvent($"{prefix}:pitch", _ID);
        GameAnalytics.NewDesignEvent($"{prefix}:pitch:{_ID}");
    }

}

/*
 * Chooses the game mode and its timing for the next match. Awake installs a streak mode with value
 * 5 as a default. Start, after other managers' Awake, picks settings from the player cohort,
 * tutorial progress and bonus-round readiness, applies them through SetupGameMode and initializes
 * the chosen mode. Each assignment to GameMode raises OnGameModeChanged.
 */
using Managers;
using UnityEngine;

/// <summary>
/// Order 120 runs this script's callbacks after scripts left at the default order of 0.
/// </summary>
[DefaultExecutionOrder(120)]

public class GameModeManager : SingletonMB<GameModeManager>
{
    private GameMode m_CurrentGameMode;

    private GameManager m_GameManager;
    private TutorielManager m_TutorielManager;

    public int ModeValue { get; private set; }

    /// <summary>
    /// Starts as an empty delegate so the GameMode setter can call it without a null check.
    /// </summary>
    public UnityEngine.Events.UnityAction<GameMode> OnGameModeChanged = (GameMode _GameMode) => { };

    public GameMode GameMode
    {
        get { return m_CurrentGameMode; }

        set
        {
            m_CurrentGameMode = value;
            OnGameModeChanged(value);
        }
    }

    private void Awake()
    {
        GameMode = new TouchdownStreakMode();

        m_GameManager = SingletonMB<GameManager>.Instance;
        m_TutorielManager = SingletonMB<TutorielManager>.Instance;
        
        ModeValue = 5;

        // Game time stays at zero until Start applies the resolved settings.
        m_GameManager.ChangeGameTime(0);
    }

    private GameModeSettings GetGameModeSettings()
    {
        switch (DalmevanSauce.GetPlayerCohort())
        {
            case "With_AB_Tournament60s":
                // In this cohort a ready rush gives the bonus tackle round. Otherwise the break
                // leaves the switch and reaches the timed fallback at the end.
                if (SingletonMB<DiamondRushManager>.Instance.IsDiamondRushReady)
                    return new GameModeSettings(
                        new BonusModeTackle(),
                        0,
                        30,
                        30
                    );
                break;
            case "With_Control_V8":
                // Until the tutorial is completed, the current tutorial step provides the
                // settings. This cohort never gets the bonus round.
                if (!m_TutorielManager.IsTutorielCompleted)
                    return m_TutorielManager.GetCurrentTutorielStep();
                else
                {
                    return new GameModeSettings(
                    new TouchdownStreakMode(),
                        5,
                        0, 0
                    );
                }

            case "With_AB_OnboardingOnControl":
            case "With_AB_5StreakNoLose":
                if (!m_TutorielManager.IsTutorielCompleted)
                    return m_TutorielManager.GetCurrentTutorielStep();
                else
                {
                    if (SingletonMB<DiamondRushManager>.Instance.IsDiamondRushReady)
                        return new GameModeSettings(
                            new BonusModeTackle(),
                            0,
                            30,
                            30
                        );
                    else
                        return new GameModeSettings(
                        new TouchdownStreakMode(),
                            5,
                            0, 0
                        );
                }
            default:
                if (SingletonMB<DiamondRushManager>.Instance.IsDiamondRushReady)
                    return new GameModeSettings(
                        new BonusModeTackle(),
                        0,
                        30,
                        30
                    );
                else
                    return new GameModeSettings(
                    new TouchdownStreakMode(),
                        5,
                        0, 0
                    );
        }
        // Reached only from the first cohort case when the rush is not ready, since every other
        // case returns.
        return new GameModeSettings(
            new TimeBreakMode(),
            0,
            60,
            90
        );
    }

    private void Start()
    {
        // Settings are resolved in Start, so the tutorial and bonus-round state read by
        // GetGameModeSettings come from those managers after their own Awake.
        SetupGameMode(GetGameModeSettings());
        // Init runs on the mode just assigned by SetupGameMode, not on the Awake default.
        GameMode.Init();
    }

    private void SetupGameMode(GameModeSettings _Settings)
    {
        // The setter fires OnGameModeChanged here, before ModeValue and the game time are updated,
        // so listeners still see the previous values.
        GameMode = _Settings.GameMode;
        ModeValue = _Settings.ModeValue;
        m_GameManager.ChangeGameTime(_Settings.ModeDurationRealTime, _Settings.ModeDurationGameTime);
    }
}

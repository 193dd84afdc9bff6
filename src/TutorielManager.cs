using System.Collections.Generic;

/// <summary>
/// The three training matches, played in order until each was won once; the count of completed
/// steps is saved.
/// </summary>
public class TutorielManager : SingletonMB<TutorielManager>
{
    private const string c_StepCompletedPrefKey = "tutorielStepCompleted";

    private TutorielComposition m_Composition;
    private PersistentVariable<int> m_StepCompleted;

    public bool IsTutorielCompleted
    {
        get { return m_Composition.IsTutorielCompleted(m_StepCompleted.Value); }
    }

    private void Awake()
    {
        m_Composition = new TutorielComposition(new List<GameModeSettings>
        {
            new GameModeSettings(new Tutoriel1Mode(), 0, 0, 0),
            new GameModeSettings(new Tutoriel2Mode(), 0, 0, 0),
            new GameModeSettings(new Tutoriel3Mode(), 0, 0, 0),
        });
        m_StepCompleted = new PersistentVariable<int>(c_StepCompletedPrefKey, 0);

        SingletonMB<FSMManager>.Instance.onGamePhaseChanged += OnGamePhaseChanged;
    }

    public GameModeSettings GetCurrentTutorielStep()
    {
        return m_Composition.GetCurrentTutorielStep(m_StepCompleted.Value);
    }

    private void OnGamePhaseChanged(GamePhase _GamePhase)
    {
        // Only a success of the current step's own mode (the one GameModeManager took) counts.
        if (_GamePhase == GamePhase.SUCCESS && !IsTutorielCompleted
            && SingletonMB<GameModeManager>.Instance.GameMode == GetCurrentTutorielStep().GameMode)
        {
            m_StepCompleted.Value++;
        }
    }
}

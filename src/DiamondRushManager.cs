/*
 * Counts match wins toward a bonus round and keeps the count in a persistent variable so it
 * outlives the session. On each game-phase change, the player cohort decides which phases advance
 * or reset the count. IsDiamondRushReady reports when the count has reached the step target.
 */
using UnityEngine;

public class DiamondRushManager : SingletonMB<DiamondRushManager>
{
    private const int c_DefaultDiamondRushProgression = 0;
    private const string c_DiamondRushProgressionPrefKey = "diamondRushProgress";
    public static PersistentVariable<int> s_PersistentDiamondRushProgression;

    /// <summary>
    /// Limited to 2 or 3 in the Inspector. The default of 3 means three counted wins make the rush
    /// ready.
    /// </summary>
    [Range(2, 3)]
    [SerializeField] private int m_NbStepProgression = 3;

    private void Awake()
    {
        SingletonMB<FSMManager>.Instance.onGamePhaseChanged += OnGamePhaseChanged;
    }

    private void OnGamePhaseChanged(GamePhase _Gamephase)
    {
        switch (DalmevanSauce.GetPlayerCohort())
        {
            case "With_AB_Tournament60s":
                if (_Gamephase == GamePhase.SUCCESS && IsDiamondRushReady)
                    ResetProgression();
                else if (_Gamephase == GamePhase.TOURNAMENT_VICTORY)
                    DiamondRushProgression++;
                break;
            case "With_Control_V8":
            // nothing
                break;
            default:
                // Braceless nesting binds the else to the inner if. With 3 steps, wins take the
                // count from 0 to 1, 2 and 3, and the next win after it reaches 3 resets it to 0.
                if (_Gamephase == GamePhase.SUCCESS)
                    if (IsDiamondRushReady)
                        ResetProgression();
                    else
                        DiamondRushProgression++;
                break;
        }
    }

    public int DiamondRushProgression
    {
        get
        {
            // Created lazily on first read under the prefs key, starting at 0. The increments and
            // resets above read through this getter first.
            if (s_PersistentDiamondRushProgression == null)
            {
                s_PersistentDiamondRushProgression = new PersistentVariable<int>(
                    c_DiamondRushProgressionPrefKey,
                    c_DefaultDiamondRushProgression
                );
            }
            return s_PersistentDiamondRushProgression.Value;
        }
        set { s_PersistentDiamondRushProgression.Value = value; }
    }

    public int NbStepProgression { get { return m_NbStepProgression; } }

    public bool IsDiamondRushReady { get { return DiamondRushProgression >= m_NbStepProgression; } }

    public void ResetProgression()
    { DiamondRushProgression = 0; }

}

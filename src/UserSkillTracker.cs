/*
 * Keeps a persisted skill score whose level (0–4) is SkillPoint divided by SkillLevelStep.
 * Tracking is armed from outside through ActiveTracking(true). The first touchdown after arming
 * adjusts the score and disarms it again. A team A touchdown adds one point. A team B touchdown
 * raises the step and removes two points.
 */
using UnityEngine;

public class UserSkillTracker : SingletonMB<UserSkillTracker> {

    #region Serializable Fields

    [SerializeField]
    private int m_NbSkillMax;

    #endregion

    #region Private Fields

    #region SkillPoint

    private int skillPointMax;
    /// <summary>
    /// c_MaxLevelSteps caps SkillLevelStep and sizes skillPointMax. It is also the number of points
    /// removed on a team B touchdown.
    /// </summary>
    const int c_MaxLevelSteps = 2;
    #endregion

    #region IsWinningOnAverage

    const int c_StableLevelSteps = 2;
    /// <summary>
    /// Starts false and is reset in Awake. Only ActiveTracking changes it.
    /// </summary>
    private bool m_IsPromotionMatch = false;

    #endregion

    #region SkillLevelStep

    private const int c_DefaultSkillLevelStep = 1;
    private const string c_SkillLevelStepPrefKey = "userLevelStep";
    public static PersistentVariable<int> s_PersistentSkillLevelStep;
    #endregion

    #region SkillPoint

    private const int c_DefaultCurrentSkillLevelStep = 0;
    private const string c_CurrentSkillLevelStepPrefKey = "userCurrentLevelStep";
    public static PersistentVariable<int> s_PersistentCurrentSkillLevelStep;
    #endregion

    #endregion

    #region Properties

    public int SkillLevel => DefineSkill(SkillPoint);

    #region SkillLevelStep

    public int SkillLevelStep {
        get {
            if(s_PersistentSkillLevelStep == null) {
                s_PersistentSkillLevelStep = new PersistentVariable<int>(c_SkillLevelStepPrefKey, c_DefaultSkillLevelStep);
            }
            return s_PersistentSkillLevelStep.Value;
        }
        set {
            if(s_PersistentSkillLevelStep == null) {
                s_PersistentSkillLevelStep = new PersistentVariable<int>(c_SkillLevelStepPrefKey, c_DefaultSkillLevelStep);
            }
            s_PersistentSkillLevelStep.Value = Mathf.Clamp(value, 1, c_MaxLevelSteps);
        }
    }

    #endregion

    #region SkillPoint

    public int SkillPoint {
        get {
            if(s_PersistentCurrentSkillLevelStep == null) {
                s_PersistentCurrentSkillLevelStep = new PersistentVariable<int>(c_CurrentSkillLevelStepPrefKey, c_DefaultCurrentSkillLevelStep);
            }
            return s_PersistentCurrentSkillLevelStep.Value;
        }
        set { 
            if(s_PersistentCurrentSkillLevelStep == null) {
                s_PersistentCurrentSkillLevelStep = new PersistentVariable<int>(c_CurrentSkillLevelStepPrefKey, c_DefaultCurrentSkillLevelStep);
            }
            // The upper bound is skillPointMax, computed in Awake, so values are clamped against
            // it only once Awake has run.
            s_PersistentCurrentSkillLevelStep.Value = Mathf.Clamp(value, 0, skillPointMax); 
        }
    }

    #endregion

    #endregion

    #region Lifecycle

    private void Awake () {
        // For example, m_NbSkillMax = 5 gives (5 - 1) * 2 = 8 points at most.
        skillPointMax = (m_NbSkillMax-1) * c_MaxLevelSteps;
        ActiveTracking(false);
        SingletonMB<Ball>.Instance.OnTouchDown += OnTouchDown;
    }  

    #endregion

    #region Private Methods

    /// <summary>
    /// Change to skill value based on skillPoint and skillLevelStep
    /// </summary>
    private int DefineSkill(int _SkillPoint) {
        // The integer division truncates before RoundToInt sees the value. For example, 7 points
        // at step 2 give 3, while 7 points at step 1 give 7, clamped to 4.
        return Mathf.Clamp(Mathf.RoundToInt(_SkillPoint / SkillLevelStep), 0, 4);
    }

    #endregion

    #region Event

    private void OnTouchDown (Team _Team, Player _Scorer) {
        // Touchdowns are ignored unless tracking was armed.
        if (!m_IsPromotionMatch) {
            return;
        }

        if (_Team == Team.B) {
            // The step setter clamps to 1–2, so a later team B touchdown leaves it at 2. The point
            // setter keeps points at 0 or above.
            SkillLevelStep += 1;
            SkillPoint -= c_MaxLevelSteps;
        }

        if (_Team == Team.A) {
            SkillPoint += 1;
        }

        // Disarming here means each armed match changes the score at most once.
        ActiveTracking(false);
    }

    public void ActiveTracking(bool _IsActive) {
        m_IsPromotionMatch = _IsActive;
    }

    #endregion

    #region Debug

    /// <summary>
    /// Editor context-menu action that puts both persisted values back to their defaults.
    /// </summary>
    [ContextMenu("Reset UserSkill")]
    private void Reset () {
        SkillPoint = 0;
        SkillLevelStep = c_DefaultSkillLevelStep;
    }

    #endregion
}

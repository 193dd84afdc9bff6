using UnityEngine.UI;

namespace Dalmevan.LevelViews
{
    /// <summary>
    /// The match's display, shown while the match is played. Each match start and kickoff activates
    /// the displayers that the game mode uses and deactivates the others.
    /// </summary>
    public class ProgressionView : View<ProgressionView>
    {
        public Text m_DebugInfoText;
        public Text m_UserLevelText;

        private GameModeManager m_GameModeManager;

        protected override void Awake()
        {
            base.Awake();
            m_GameModeManager = SingletonMB<GameModeManager>.Instance;
        }

        protected override void OnGamePhaseChanged(GamePhase _GamePhase)
        {
            switch (_GamePhase)
            {
                case GamePhase.GAME:
                case GamePhase.KICKOFF:
                    // Each kickoff activates the displayers again, which refreshes the step shown;
                    // a repeated activation subscribes nothing twice.
                    Show();
                    foreach (DataDisplayer lDisplayer in GetComponentsInChildren<DataDisplayer>(true))
                    {
                        lDisplayer.Active(m_GameModeManager.GameMode.IsDataDisplayerActive(lDisplayer));
                    }
                    break;
                case GamePhase.INTRO:
                case GamePhase.TOUCHDOWN:
                case GamePhase.OVERTIME:
                case GamePhase.ENDTIME:
                    Show();
                    break;
                default:
                    Hide();
                    break;
            }
        }

        /// <summary>
        /// The opponent team that the matchmaking chose.
        /// </summary>
        public void DisplayDebugInfo(TeamData _Team)
        {
            m_DebugInfoText.text = _Team.name;
        }

        public void DisplayUserLevel()
        {
            m_UserLevelText.text = "Level " + SingletonMB<UserSkillTracker>.Instance.SkillLevel;
        }
    }
}

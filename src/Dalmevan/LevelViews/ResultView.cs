using Managers;
using UnityEngine;
using UnityEngine.UI;

namespace Dalmevan.LevelViews
{
    /// <summary>
    /// A match's results: the user's stats, the rank progress, the game mode's currency reward and
    /// continue (an interstitial, then back to the main menu).
    /// </summary>
    public abstract class ResultView<T> : View<T> where T : MonoBehaviour
    {
        public StatsDisplayer m_StatsDisplayer;
        public RankingProgress m_RankingProgress;
        public GameResultSubView m_GameResultSubView;
        public Text m_RewardText;

        protected AdsManager m_AdsManager;
        private GameModeManager m_GameModeManager;

        protected override void Awake()
        {
            base.Awake();
            m_AdsManager = SingletonMB<AdsManager>.Instance;
            m_GameModeManager = SingletonMB<GameModeManager>.Instance;
            SingletonMB<GameManager>.Instance.OnGameOver += OnGameOver;
        }

        public override void Show()
        {
            base.Show();
            m_StatsDisplayer.Active(true);
            m_GameResultSubView.SetVisible(true);
            m_RankingProgress.DisplayRank();
        }

        /// <summary>
        /// Raised once per result, after the result's phase and the match's XP: the shown view
        /// pays the reward and shows the new XP.
        /// </summary>
        private void OnGameOver(GamePhase _GamePhase)
        {
            if (m_Visible)
            {
                int lReward = m_GameModeManager.GameMode.GetRewardCurrency();
                m_RewardText.text = lReward.ToString();
                SingletonMB<UserInfo>.Instance.AddCurrency(lReward, true, true);
                m_RankingProgress.DisplayRank();
            }
        }

        public void OnContinueButton()
        {
            m_AdsManager.AfterGame();
        }
    }
}

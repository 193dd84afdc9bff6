using UnityEngine;

namespace Dalmevan.LevelViews
{
    /// <summary>
    /// The results of a won match, with a rewarded video for double XP.
    /// </summary>
    public class SuccessView : ResultView<SuccessView>
    {
        public GameObject m_BonusButton;

        protected override void OnGamePhaseChanged(GamePhase _GamePhase)
        {
            if (_GamePhase == GamePhase.SUCCESS)
            {
                ShowBonusButton();
                Show();
            }
            else
            {
                Hide();
            }
        }

        /// <summary>
        /// Also called back when the video was not watched.
        /// </summary>
        public void ShowBonusButton()
        {
            m_BonusButton.SetActive(true);
        }

        public void OnBonusButton()
        {
            m_BonusButton.SetActive(false);
            m_AdsManager.ShowRV(GamePhase.SUCCESS);
            m_RankingProgress.DisplayRank();
        }
    }
}

using Managers;
using UnityEngine;

namespace Dalmevan.LevelViews
{
    /// <summary>
    /// A lost match. In extra time it offers a rewarded video to play on, or giving up; then the
    /// results.
    /// </summary>
    public class FailureView : ResultView<FailureView>
    {
        /// <summary>
        /// The rewarded video and give-up buttons.
        /// </summary>
        public GameObject m_ExtraTimeOffer;
        /// <summary>
        /// The stats, rank, reward and continue button.
        /// </summary>
        public GameObject m_Result;

        protected override void OnGamePhaseChanged(GamePhase _GamePhase)
        {
            if (_GamePhase == GamePhase.EXTRATIME || _GamePhase == GamePhase.FAILURE)
            {
                m_ExtraTimeOffer.SetActive(_GamePhase == GamePhase.EXTRATIME);
                m_Result.SetActive(_GamePhase == GamePhase.FAILURE);
                Show();
            }
            else
            {
                Hide();
            }
        }

        public void OnRVButton()
        {
            m_AdsManager.ShowRV(GamePhase.FAILURE);
        }

        public void OnGiveUpButton()
        {
            SingletonMB<GameManager>.Instance.LoadGameOver();
        }
    }
}

using UnityEngine;

namespace Dalmevan.LevelViews
{
    /// <summary>
    /// A screen: its GameObject is active while it is shown. By default every phase change hides
    /// it; each view overrides OnGamePhaseChanged to show itself in its own phases.
    /// </summary>
    public abstract class View<T> : SingletonMB<T> where T : MonoBehaviour
    {
        protected FSMManager m_FsmManager;
        protected bool m_Visible;

        protected virtual void Awake()
        {
            m_FsmManager = SingletonMB<FSMManager>.Instance;
            m_FsmManager.onGamePhaseChanged += OnGamePhaseChanged;
        }

        protected virtual void OnGamePhaseChanged(GamePhase _GamePhase)
        {
            Hide();
        }

        public virtual void Show()
        {
            m_Visible = true;
            gameObject.SetActive(true);
        }

        public virtual void Hide()
        {
            m_Visible = false;
            gameObject.SetActive(false);
        }
    }
}

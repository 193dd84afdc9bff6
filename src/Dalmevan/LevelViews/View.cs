using UnityEngine;

namespace Dalmevan.LevelViews
{
    /// <summary>
    /// A screen: its CanvasGroup draws it and takes input while it is shown; its GameObject stays
    /// active, so its scripts start with the scene and run while it is hidden. By default every
    /// phase change hides it; each view overrides OnGamePhaseChanged to show itself in its own
    /// phases. Hiding a shown view hides its sub views.
    /// </summary>
    [RequireComponent(typeof(CanvasGroup))]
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
            SetDrawn(true);
        }

        public virtual void Hide()
        {
            if (m_Visible)
            {
                foreach (SubView lSubView in GetComponentsInChildren<SubView>())
                {
                    lSubView.Hide();
                }
            }
            m_Visible = false;
            SetDrawn(false);
        }

        private void SetDrawn(bool _Drawn)
        {
            CanvasGroup lCanvasGroup = GetComponent<CanvasGroup>();
            lCanvasGroup.alpha = _Drawn ? 1f : 0f;
            lCanvasGroup.interactable = _Drawn;
        }
    }
}

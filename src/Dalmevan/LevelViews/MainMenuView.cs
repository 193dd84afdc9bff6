namespace Dalmevan.LevelViews
{
    /// <summary>
    /// The main menu: play starts a match, shop opens the shop.
    /// </summary>
    public class MainMenuView : View<MainMenuView>
    {
        protected override void OnGamePhaseChanged(GamePhase _GamePhase)
        {
            if (_GamePhase == GamePhase.MAIN_MENU)
            {
                Show();
            }
            else
            {
                Hide();
            }
        }

        public override void Show()
        {
            base.Show();

            // The menu's displayers (the user's rank) show the current values.
            foreach (DataDisplayer lDisplayer in GetComponentsInChildren<DataDisplayer>(true))
            {
                lDisplayer.Active(true);
            }
        }

        public void OnPlayButton()
        {
            m_FsmManager.ChangePhase(GamePhase.GAME);
        }

        public void OnShopButton()
        {
            m_FsmManager.ChangePhase(GamePhase.SHOP);
        }
    }
}

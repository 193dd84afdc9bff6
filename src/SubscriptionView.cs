using Dalmevan.LevelViews;

/// <summary>
/// The subscription popup. Its purchase buttons go straight to IAPManager.Purchase.
/// </summary>
public class SubscriptionView : View<SubscriptionView>
{
    protected override void OnGamePhaseChanged(GamePhase _GamePhase)
    {
        if (_GamePhase == GamePhase.SUBSCRIPTION)
        {
            Show();
        }
        else
        {
            Hide();
        }
    }

    /// <summary>
    /// Opened by the SUBSCRIPTION phase, closing goes back to the main menu.
    /// </summary>
    public void OnCloseButton()
    {
        Hide();

        if (m_FsmManager.currentPhase == GamePhase.SUBSCRIPTION)
        {
            m_FsmManager.ChangePhase(GamePhase.MAIN_MENU);
        }
    }
}

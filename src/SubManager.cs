/// <summary>
/// The user's subscription, saved once purchased; offers the subscription popup to the others.
/// </summary>
public class SubManager : SingletonMB<SubManager>
{
    private const string c_SubscribedPrefKey = "subscribed";

    private PersistentVariable<bool> m_Subscribed;

    private void Awake()
    {
        Reload();
    }

    public void ShowSubPopup()
    {
        if (!m_Subscribed.Value)
        {
            SingletonMB<FSMManager>.Instance.ChangePhase(GamePhase.SUBSCRIPTION);
        }
    }

    public void PurchasedSubscriptionSuccess()
    {
        m_Subscribed.Value = true;
    }

    /// <summary>
    /// Reads the saved subscription again.
    /// </summary>
    public void Reload()
    {
        m_Subscribed = new PersistentVariable<bool>(c_SubscribedPrefKey, false);
    }
}

/*
 * Receives store callbacks through the purchase delegate interface and turns them into game
 * effects. Awake keeps the object across scene loads and registers it. Initialization success sets
 * a flag and raises onInitSuccess. Purchases are matched by product ID to a premium unlock, a
 * diamond pack or a subscription, and failures show a failed reward state. Subscription refreshes
 * reload the subscription manager.
 */
using Managers;
using UnityEngine;
using UnityEngine.Purchasing;
using Dalmevan.Sauce.Internal;

internal class IAPManager : SingletonMB<IAPManager>, IPurchaseDelegate
{
    private const string LOG_TAG = "IAPManager";

    public delegate void OnInitSuccess();
    public delegate void OnPremiumChanged();


    private bool m_Initialized;

    public bool initialized { get { return m_Initialized; } }

    public event OnPremiumChanged onPremiumChanged;
    public event OnInitSuccess onInitSuccess;

    void Awake()
    {
        // The object survives scene loads, such as the scene load after a match, so the delegate
        // registered next keeps pointing at this same object.
        DontDestroyOnLoad(gameObject);

        DalmevanSauce.RegisterPurchaseDelegate(this);
        DalmevanSauce.SubscriptionsRefreshed += RefreshSubscription;
    }

    void OnDestroy()
    {
        // Pairs with the subscription in Awake, so the event no longer references this object once
        // it is destroyed.
        DalmevanSauce.SubscriptionsRefreshed -= RefreshSubscription;
    }

    public void Purchase(string _ProductId)
    {
        DalmevanLog.Log(LOG_TAG, "Purchasing " + _ProductId + "...");
        DalmevanSauce.Purchase(_ProductId);
    }

    public void OnInitializeSuccess()
    {
        DalmevanLog.Log(LOG_TAG, "IAP Initialized");
        // The flag is set before the event, so listeners already see initialized as true.
        m_Initialized = true;
        if (onInitSuccess != null)
        {
            onInitSuccess();
        }
    }

    public void OnInitializeFailure(InitializationFailureReason reason)
    {
        // Failure only logs. initialized stays false and onInitSuccess is not raised.
        DalmevanLog.Log(LOG_TAG, "IAP Initialization failed");
    }

    public void OnPurchaseComplete(string productId)
    {
        // Sent for every completed purchase before the ID is checked. An ID matching no branch has
        // no other effect.
        DalmevanVideo.SendEventToDataCollector("Purchased-Dalmevan");
        if (productId.Equals("com.samplestudio.ballmayhem.noads"))
        {
            // The premium unlock enables premium, updates the reward view and hides the banner,
            // then notifies onPremiumChanged listeners.
            DalmevanSauce.EnablePremium();
            SingletonMB<RewardView>.Instance.SetNoAds();
            SingletonMB<AdsManager>.Instance.HideBanner();
            if (onPremiumChanged != null)
            {
                onPremiumChanged();
            }
        }
        else if (productId.Equals("com.samplestudio.ballmayhem.diamond1"))
        {
            // Each diamond pack adds its amount and shows the same figure in the reward view, from
            // 450 up to 17500.
            SingletonMB<GameManager>.Instance.AddCurrency(450);
            SingletonMB<RewardView>.Instance.SetReward(450);
        }
        else if (productId.Equals("com.samplestudio.ballmayhem.diamond2"))
        {
            SingletonMB<GameManager>.Instance.AddCurrency(1050);
            SingletonMB<RewardView>.Instance.SetReward(1050);
        }
        else if (productId.Equals("com.samplestudio.ballmayhem.diamond3"))
        {
            SingletonMB<GameManager>.Instance.AddCurrency(2250);
            SingletonMB<RewardView>.Instance.SetReward(2250);
        }
        else if (productId.Equals("com.samplestudio.ballmayhem.diamond4"))
        {
            SingletonMB<GameManager>.Instance.AddCurrency(7500);
            SingletonMB<RewardView>.Instance.SetReward(7500);
        }
        else if (productId.Equals("com.samplestudio.ballmayhem.diamond5"))
        {
            SingletonMB<GameManager>.Instance.AddCurrency(17500);
            SingletonMB<RewardView>.Instance.SetReward(17500);
        }
        else if (productId.Equals("com.samplestudio.ballmayhem.membershipweekly"))
        {
            // Both subscriptions reload subscription state and return to MAIN_MENU, which through
            // FSMManager shows cross-promo and notifies phase listeners. Only the monthly branch
            // also hides the banner.
            SingletonMB<SubManager>.Instance.PurchasedSubscriptionSuccess();
            RefreshSubscription();
            SingletonMB<FSMManager>.Instance.ChangePhase(GamePhase.MAIN_MENU);
            Debug.Log("ON PURCHASE SUB COMPLETE == WEEK");
        }
        else if (productId.Equals("com.samplestudio.ballmayhem.membershipmonthly"))
        {
            SingletonMB<SubManager>.Instance.PurchasedSubscriptionSuccess();
            RefreshSubscription();
            SingletonMB<FSMManager>.Instance.ChangePhase(GamePhase.MAIN_MENU);
            Debug.Log("ON PURCHASE SUB COMPLETE == MONTH");
            SingletonMB<AdsManager>.Instance.HideBanner();
        }
    }



    public void RefreshSubscription()
    {

        if (SingletonMB<SubManager>.Instance != null)
        {
            SingletonMB<SubManager>.Instance.Reload();
        }
    }

    /// <summary>
    /// Called when a purchase fails.
    /// </summary>
    public void OnPurchaseFailure(string productId, PurchaseFailureReason reason)
    {
        DalmevanLog.LogW(LOG_TAG, string.Format("Error while purchasing. Bundle id provided: {0}, reason: {1}", productId, reason));
        // After the warning, the reward view switches to its failed state.
        SingletonMB<RewardView>.Instance.SetFailed();
    }
}

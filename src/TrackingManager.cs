using GameAnalyticsSDK;

/// <summary>
/// Sends match results and equipped items as analytics design events.
/// </summary>
public class TrackingManager : SingletonMB<TrackingManager>
{
    public void TrackMatchResult(string _Result)
    {
        GameAnalytics.NewDesignEvent($"match:{_Result}");
    }

    public void TrackEquipItem(UnlockableData _Item, ShopView.EShopCategory _Category)
    {
        GameAnalytics.NewDesignEvent($"equip:{_Category}:{_Item.ID}");
    }
}

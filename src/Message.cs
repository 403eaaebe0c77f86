/// <summary>
/// Names of the notifications that observers register for with NotificationCenter: ad and purchase
/// events.
/// </summary>
public enum Message
{
    AdsManager_Ads_WatchFinished,
    AdsManager_Ads_RequestFinished,
    Purchaser_Initialized,
    Purchaser_Purchase_Completed
}

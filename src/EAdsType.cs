/// <summary>
/// The ad kinds, Interstitial or RewardedVideo, that AdZoneIdType pairs with zones.
/// </summary>
public enum EAdsType
{
    Interstitial,
    RewardedVideo
}

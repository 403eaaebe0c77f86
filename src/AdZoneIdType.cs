/// <summary>
/// Holds an ad zone id together with the EAdsType it is for.
/// </summary>
public class AdZoneIdType
{
    public string zoneId;
    public EAdsType adType;

    public AdZoneIdType(string zoneId, EAdsType adType)
    {
        this.zoneId = zoneId;
        this.adType = adType;
    }
}

/// <summary>
/// How an ad ended: Finished, Skipped or Failed.
/// </summary>
public enum EAdsResult
{
    Finished,
    Skipped,
    Failed
}

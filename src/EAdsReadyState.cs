/// <summary>
/// The two readiness states an ad can report: Ready or NotReady.
/// </summary>
public enum EAdsReadyState
{
    Ready,
    NotReady
}

/// <summary>
/// An ad network's contract: readiness checks, showing and loading, each with an optional
/// placement.
/// </summary>
public interface IAdsPlatform
{
    string Name { get; }

    bool IsReady();

    bool IsReady(string placementId);

    void Show();

    void Show(string placement);

    void Load(string placementId);
}

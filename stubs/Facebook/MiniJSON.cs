// Stand-in for Facebook.Unity.MiniJSON: only the namespace, which a script names in an unused using.
namespace Facebook.Unity.MiniJSON
{
    internal static class Empty
    {
    }
}

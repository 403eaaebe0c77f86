// Stand-in for GoogleMobileAds.Api's MobileAds: no ad network; a test may set FailLoads to make every load fail.
namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static bool FailLoads;

        public static void Initialize(string appId)
        {
        }
    }
}

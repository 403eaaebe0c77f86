// Stand-in for GoogleMobileAds.Api's InterstitialAd: a load answers at the end of the frame, a success unless MobileAds.FailLoads; Show opens, then closes.
namespace GoogleMobileAds.Api
{
    public class InterstitialAd : AdBase
    {
        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            Load();
        }
    }
}

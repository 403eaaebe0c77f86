// Stand-in for GoogleMobileAds.Api's RewardBasedVideoAd: a load answers at the end of the frame, a success unless MobileAds.FailLoads; Show rewards, then closes.
using System;

namespace GoogleMobileAds.Api
{
    public class RewardBasedVideoAd : AdBase
    {
        private static RewardBasedVideoAd _instance;

        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;

        public static RewardBasedVideoAd Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new RewardBasedVideoAd();
                }
                return _instance;
            }
        }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            this.adUnitId = adUnitId;
            Load();
        }

        protected override void OnShown()
        {
            OnAdStarted?.Invoke(this, EventArgs.Empty);
            OnAdRewarded?.Invoke(this, new Reward { Type = "Reward", Amount = 1 });
        }
    }
}

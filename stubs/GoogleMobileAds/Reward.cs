// Stand-in for GoogleMobileAds.Api's Reward: what a watched rewarded video grants.
using System;

namespace GoogleMobileAds.Api
{
    public class Reward : EventArgs
    {
        public string Type { get; set; }
        public double Amount { get; set; }
    }
}

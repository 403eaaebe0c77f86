// Stand-in for GoogleMobileAds.Api's AdFailedToLoadEventArgs: the failure message.
using System;

namespace GoogleMobileAds.Api
{
    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }
}

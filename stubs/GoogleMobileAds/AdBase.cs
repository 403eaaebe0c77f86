// Stand-in for what GoogleMobileAds.Api's ad formats share: a load answers at the end of the frame, a success unless MobileAds.FailLoads; a shown ad is used up.
using System;

namespace GoogleMobileAds.Api
{
    public class AdBase
    {
        private bool _loaded;

        public string adUnitId;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        protected void Load()
        {
            bool fails = MobileAds.FailLoads;
            UnityEngine.EngineHost._nextFrame.Add(() =>
            {
                _loaded = !fails;
                if (_loaded)
                {
                    OnAdLoaded?.Invoke(this, EventArgs.Empty);
                }
                else
                {
                    OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No fill" });
                }
            });
        }

        public bool IsLoaded()
        {
            return _loaded;
        }

        /// <summary>
        /// Opens a loaded ad, runs what the format shows, then closes it.
        /// </summary>
        public void Show()
        {
            if (!_loaded)
            {
                return;
            }
            _loaded = false;
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            OnShown();
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnShown()
        {
        }
    }
}

// Stand-in for the Google Mobile Ads SDK, an ad service that is not rebuilt here: what the
// interstitial and the rewarded ad share. A load is answered at once.
using System;

namespace GoogleMobileAds.Api
{
    public abstract class AdClient
    {
        protected bool loaded;

        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdClosed;

        public void LoadAd(AdRequest request)
        {
            loaded = MobileAds.Fill();
            if (!loaded)
            {
                OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No fill" });
            }
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        protected void Close()
        {
            loaded = false;
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}

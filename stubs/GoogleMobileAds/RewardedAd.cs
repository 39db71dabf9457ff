// Stand-in for the Google Mobile Ads SDK, an ad service that is not rebuilt here: showing a
// rewarded ad prints one line, grants the reward, then closes.
using System;

namespace GoogleMobileAds.Api
{
    public class RewardedAd
    {
        private bool loaded;

        public RewardedAd(string adUnitId)
        {
        }

        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnUserEarnedReward;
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

        public void Show()
        {
            loaded = false;
            Console.WriteLine("[ads] rewarded ad shown");
            OnUserEarnedReward?.Invoke(this, EventArgs.Empty);
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}

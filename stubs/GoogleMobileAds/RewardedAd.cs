// Stand-in for the Google Mobile Ads SDK, an ad service that is not rebuilt here: showing a
// rewarded ad prints one line, grants the reward, then closes.
using System;

namespace GoogleMobileAds.Api
{
    public class RewardedAd : AdClient
    {
        public RewardedAd(string adUnitId)
        {
        }

        public event EventHandler<EventArgs> OnUserEarnedReward;

        public void Show()
        {
            Console.WriteLine("[ads] rewarded ad shown");
            OnUserEarnedReward?.Invoke(this, EventArgs.Empty);
            Close();
        }
    }
}

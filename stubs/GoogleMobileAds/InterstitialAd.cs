// Stand-in for the Google Mobile Ads SDK, an ad service that is not rebuilt here: showing an
// interstitial prints one line, then closes.
namespace GoogleMobileAds.Api
{
    public class InterstitialAd : AdClient
    {
        public InterstitialAd(string adUnitId)
        {
        }

        public void Show()
        {
            System.Console.WriteLine("[ads] interstitial ad shown");
            Close();
        }
    }
}

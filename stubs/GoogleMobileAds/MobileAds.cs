// Stand-in for the Google Mobile Ads SDK, an ad service that is not rebuilt here. A load is
// answered at once: an ad is ready, except while ADS_NO_FILL is set, when it fails with "No fill".
namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId)
        {
        }

        internal static bool Fill()
        {
            return System.Environment.GetEnvironmentVariable("ADS_NO_FILL") == null;
        }
    }
}

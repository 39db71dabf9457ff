// Stand-in for the Google Mobile Ads SDK, an ad service that is not rebuilt here: event arguments.
namespace GoogleMobileAds.Api
{
    public class AdFailedToLoadEventArgs : System.EventArgs
    {
        public string Message { get; set; }
    }

    public class CustomNativeEventArgs : System.EventArgs
    {
    }
}

using GoogleMobileAds.Api;
using System;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// LoadAd returns nothing, so its outcome arrives only through these events. Handlers should be
    /// attached before calling it.
    /// </summary>
    public interface IAdLoaderClient
    {
        // 摘要:
        //     Called when an ad request failed.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // 摘要:
        //     Called when a native Template ad is received.
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        // 摘要:
        //     Loads an ad.
        //
        // 引数:
        //   request:
        //     Request.
        void LoadAd(AdRequest request);
    }
}

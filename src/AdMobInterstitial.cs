/*
 * Keeps one interstitial ad loaded: Start initialises the SDK and requests one, each close
 * requests a fresh one, and ShowInterstitial shows the ad when loaded or else requests again.
 */
using GoogleMobileAds.Api;
using UnityEngine;

/// <summary>
/// Interstitial ad shown between stages.
/// </summary>
public class AdMobInterstitial : MonoBehaviour
{
    [SerializeField]
    private string adUnitId;

    private InterstitialAd interstitial;

    void Start()
    {
        MobileAds.Initialize(adUnitId);
        RequestInterstitial();
    }

    // 広告を読み込む.
    private void RequestInterstitial()
    {
        interstitial = new InterstitialAd(adUnitId);
        interstitial.OnAdFailedToLoad += (sender, args) => Debug.Log("Interstitial failed to load: " + args.Message);
        // 閉じたら次の広告を読み込む.
        interstitial.OnAdClosed += (sender, args) => RequestInterstitial();
        interstitial.LoadAd(new AdRequest.Builder().Build());
    }

    public void ShowInterstitial()
    {
        // When nothing is loaded, no ad shows this time, and a new instance replaces the old one.
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
        else
        {
            RequestInterstitial();
        }
    }
}

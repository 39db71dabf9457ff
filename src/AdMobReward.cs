using GoogleMobileAds.Api;
using UnityEngine;

/// <summary>
/// Rewarded ad for hints: ShowAdMob calls its first action when the reward is granted, or its
/// second when no ad is loaded.
/// </summary>
public class AdMobReward : MonoBehaviour
{
    [SerializeField]
    private string adUnitId;

    private RewardedAd rewardedAd;
    private System.Action onRewarded;

    void Start()
    {
        MobileAds.Initialize(adUnitId);
        RequestReward();
    }

    // 広告を読み込む.
    private void RequestReward()
    {
        rewardedAd = new RewardedAd(adUnitId);
        rewardedAd.OnAdFailedToLoad += (sender, args) => Debug.Log("Reward failed to load: " + args.Message);
        rewardedAd.OnUserEarnedReward += (sender, args) => onRewarded();
        // 閉じたら次の広告を読み込む.
        rewardedAd.OnAdClosed += (sender, args) => RequestReward();
        rewardedAd.LoadAd(new AdRequest.Builder().Build());
    }

    public void ShowAdMob(System.Action rewarded, System.Action failed)
    {
        if (rewardedAd.IsLoaded())
        {
            onRewarded = rewarded;
            rewardedAd.Show();
        }
        else
        {
            failed();
            RequestReward();
        }
    }
}

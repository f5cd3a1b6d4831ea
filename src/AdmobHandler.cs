using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Google Mobile Ads: a bottom banner that LevelManager shows on pause and crash, an interstitial
/// between restarts and a rewarded video that pays balloons.
/// </summary>
public class AdmobHandler : MonoBehaviour
{
    public const string rewardUnitId = "ca-app-pub-3940256099942544/5224354917";
    const string bannerUnitId = "ca-app-pub-3940256099942544/6300978111";
    const string interstitialUnitId = "ca-app-pub-3940256099942544/1033173712";

    BannerView bannerView;
    InterstitialAd interstitial;
    RewardBasedVideoAd rewardBasedVideo;

    void Start ()
    {
        // A loaded banner appears at once, so it is hidden until it is asked for.
        bannerView = new BannerView(bannerUnitId, AdSize.Banner, AdPosition.Bottom);
        bannerView.LoadAd(new AdRequest.Builder().Build());
        bannerView.Hide();

        RequestInterstitial();

        rewardBasedVideo = RewardBasedVideoAd.Instance;
        rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        RequestRewardVideo();
    }

    public void ShowBanner ()
    {
        bannerView.Show();
    }

    public void HideBanner ()
    {
        bannerView.Hide();
    }

    public void ShowInterstitial ()
    {
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
    }

    public void RequestInterstitial ()
    {
        interstitial = new InterstitialAd(interstitialUnitId);
        interstitial.LoadAd(new AdRequest.Builder().Build());
    }

    public void ShowRewardVideo ()
    {
        if (rewardBasedVideo.IsLoaded())
        {
            rewardBasedVideo.Show();
        }

        RequestRewardVideo();
    }

    void RequestRewardVideo ()
    {
        rewardBasedVideo.LoadAd(new AdRequest.Builder().Build(), rewardUnitId);
    }

    void HandleRewardBasedVideoRewarded (object sender, Reward args)
    {
        rewardPlayer((int)args.Amount, args.Type);
    }

    /// <summary>
    /// Only a reward of type Balloons is paid, into CollectableCount.
    /// </summary>
    public void rewardPlayer (int rewardValue, string rewardType)
    {
        if (rewardType == "Balloons")
        {
            PlayerPrefs.SetInt("CollectableCount", PlayerPrefs.GetInt("CollectableCount") + rewardValue);
            PlayerPrefs.Save();
        }
    }
}

// Stand-in for Google Mobile Ads (GoogleMobileAds.Api), an ad service that is not rebuilt. Loads
// succeed at once. Showing or hiding prints one line. A shown rewarded video raises its reward
// event with the reward that UnitRewards sets up for its ad unit. AdPosition is the vendored enum
// in src/, so a banner takes its position as an Enum.
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    // A banner on screen that is shown again, or hidden when it is hidden, changes nothing.
    public class BannerView
    {
        readonly Enum position;
        bool loaded, shown;

        public BannerView(string adUnitId, AdSize adSize, Enum position) => this.position = position;

        public void LoadAd(AdRequest request) => loaded = true;

        public void Show()
        {
            if (loaded && !shown) Console.WriteLine("banner shown at " + position);
            shown = loaded;
        }

        public void Hide()
        {
            if (shown) Console.WriteLine("banner hidden");
            shown = false;
        }
    }

    public class InterstitialAd
    {
        bool loaded;

        public InterstitialAd(string adUnitId) { }

        public void LoadAd(AdRequest request) => loaded = true;

        public bool IsLoaded() => loaded;

        // An interstitial shows once.
        public void Show()
        {
            if (loaded) Console.WriteLine("interstitial shown");
            loaded = false;
        }
    }

    public class Reward : EventArgs
    {
        public string Type;
        public double Amount;
    }

    public class RewardBasedVideoAd
    {
        public static readonly Dictionary<string, Reward> UnitRewards = new Dictionary<string, Reward>();
        string loadedUnit;

        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();

        public event EventHandler<Reward> OnAdRewarded;

        public void LoadAd(AdRequest request, string adUnitId) => loadedUnit = adUnitId;

        public bool IsLoaded() => loadedUnit != null;

        public void Show()
        {
            if (loadedUnit == null) return;
            Console.WriteLine("rewarded video shown");
            if (UnitRewards.TryGetValue(loadedUnit, out Reward reward)) OnAdRewarded?.Invoke(this, reward);
            loadedUnit = null;
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs { }

    public class CustomNativeEventArgs : EventArgs { }
}

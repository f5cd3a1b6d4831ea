using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Platform side of the native ad loader. Results come back through the two events, not from
    /// LoadAd.
    /// </summary>
    public interface IAdLoaderClient
    {
        /// <summary>
        /// Gets or sets the OnAdFailedToLoad callback for the adLoaderClient.
        /// </summary>
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        /// <summary>
        /// Gets or sets the CustomNativeTemplateAdLoaded callback for the adLoaderClient.
        /// </summary>
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        /// <summary>
        /// Loads a Native ad.
        /// </summary>
        void LoadAd(AdRequest request);
    }
}

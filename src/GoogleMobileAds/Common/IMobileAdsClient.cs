namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Per-platform backend for SDK-wide calls; the volume and mute settings apply to video ad
    /// assets.
    /// </summary>
    public interface IMobileAdsClient
    {
        /// <summary>
        /// Initialize the Mobile Ads SDK.
        /// </summary>
        void Initialize(string appId);

        /// <summary>
        /// Set the volume for video assets if the application's audio is muted or unmuted. .
        /// </summary>
        void SetApplicationVolume(float volume);

        /// <summary>
        /// Set if the application's audio is muted or unmuted. .
        /// </summary>
        void SetApplicationMuted(bool muted);
    }
}

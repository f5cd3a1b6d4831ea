namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The single value, so default(NativeAdType) is CustomTemplate.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// Custom native template ad.
        /// </summary>
        CustomTemplate
    }
}

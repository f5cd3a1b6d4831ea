using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Platform bridge for one loaded custom template ad. Asset keys are the names from
    /// GetAvailableAssetNames. PerformClick and RecordImpression report to the ads backend.
    /// </summary>
    public interface ICustomNativeTemplateClient
    {
        /// <summary>
        /// Gets the template id corresponding to the custom native template ad.
        /// </summary>
        string GetTemplateId();

        /// <summary>
        /// Gets the image byte array corresponding to the key.
        /// </summary>
        byte[] GetImageByteArray(string key);

        /// <summary>
        /// Gets the list of available assets in this native ad.
        /// </summary>
        List<string> GetAvailableAssetNames();

        /// <summary>
        /// Gets the string corresponding to the key.
        /// </summary>
        string GetText(string key);

        /// <summary>
        /// Simulates a click.
        /// </summary>
        void PerformClick(string assetName);

        /// <summary>
        /// Records the impression to the Google MobileAds backend.
        /// </summary>
        void RecordImpression();
    }
}

/*
 * Contract for reading one loaded custom native template ad. It gives the template id, the asset
 * names, and text or image bytes looked up by asset key. It also reports clicks on a named asset
 * and records an impression when the ad is shown.
 */
using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    internal interface ICustomNativeTemplateClient
    {
        // Returns the ID for the custom native template ad format being implemented.
        string GetTemplateId();

        // Returns a byte array for the image corresponding to the key.
        byte[] GetImageByteArray(string key);

        // Returns the available custom template ad asset names.
        List<string> GetAvailableAssetNames();

        // Returns the text for the given key.
        string GetText(string key);

        // Performs a click on the native template ad with the given asset.
        void PerformClick(string assetName);

        // Records that the template view was displayed.
        void RecordImpression();
    }
}

using GoogleMobileAds.Api;

using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    // Provides an interface to receive ICustomNativeTemplate delegates and to call
    // ICustomNativeTemplateAd methods.
    public interface ICustomNativeTemplateClient
    {
        // Returns the corresponding templateId.
        string GetTemplateId();

        // Returns byte[] representation of Image corresponding to given key.
        byte[] GetImageByteArray(string key);

        // Returns configured assets keys in the binded CustomNativeTemplate ad.
        List<string> GetAvailableAssetNames();

        // Return the string value for the given key.
        string GetText(string key);

        // Performs a click action on the corresponding asset view.
        void PerformClick(string assetName);

        // Records the corresponding impression event.
        void RecordImpression();
    }
}

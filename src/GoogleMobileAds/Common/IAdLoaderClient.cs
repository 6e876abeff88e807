using GoogleMobileAds.Api;

using System;

namespace GoogleMobileAds.Common
{
    // Client for <c>AdLoader</c>.
    // AdLoader loads ads. In the current version, only native ads may be loaded
    // with AdLoader.
    public interface IAdLoaderClient
    {
        // This event is raised when a native ad has finished loading.
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        // This event is raised when an ad loading, exception has occured.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Loads an instance of AdLoader with GADRequest.
        void LoadAd(AdRequest request);
    }
}

using System;

namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;

    /// <summary>
    /// The only success event is for custom template ads, matching NativeAdType's single
    /// CustomTemplate member.
    /// </summary>
    internal interface IAdLoaderClient
    {
        // OnAdFailedToLoad is called when an ad request failed to load for a native ad.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // OnCustomNativeTemplateAdLoaded is called when an ad request successfully loaded
        // a native custom template type ad request.
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        // Loads an ad.
        void LoadAd(AdRequest request);
    }
}

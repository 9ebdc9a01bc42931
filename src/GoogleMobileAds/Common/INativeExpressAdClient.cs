using System;

namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;

    // Interface for managing NativeExpressAdView.
    internal interface INativeExpressAdClient
    {
        // OnAdLoaded is called when an ad request has successfully loaded an ad.
        event EventHandler<EventArgs> OnAdLoaded;

        // OnAdFailedToLoad is called when an ad request failed to load.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // OnAdOpening is called when an ad opened an overlay that covers the screen.
        event EventHandler<EventArgs> OnAdOpening;

        // OnAdClosed is called when the user is about to return to the application after tapping on
        // an ad.
        event EventHandler<EventArgs> OnAdClosed;

        // OnAdLeavingApplication is called before the user is about to leave the app (i.e. to go
        // to the Google Play as a result of tap to install).
        event EventHandler<EventArgs> OnAdLeavingApplication;

        // Creates a NativeExpressAdView.
        void CreateNativeExpressAdView(string adUnitId, AdSize adSize, AdPosition position);

        // Loads an ad.
        void LoadAd(AdRequest request);

        // Shows NativeExpressAdView.
        void ShowNativeExpressAdView();

        // Hides NativeExpressAdView.
        void HideNativeExpressAdView();

        // Destroys NativeExpressAdView and frees memory.
        void DestroyNativeExpressAdView();
    }
}

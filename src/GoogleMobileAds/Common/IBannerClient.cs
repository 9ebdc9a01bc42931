using System;

namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;

    /// <summary>
    /// Internal, so only code in the same assembly can implement or call it. LoadAd returns void,
    /// so results arrive only through OnAdLoaded or OnAdFailedToLoad.
    /// </summary>
    internal interface IBannerClient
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

        // Creates a BannerView.
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        // Loads an ad.
        void LoadAd(AdRequest request);

        // Shows BannerView.
        void ShowBannerView();

        // Hides BannerView.
        void HideBannerView();

        // Destroys BannerView and frees memory.
        void DestroyBannerView();
    }
}

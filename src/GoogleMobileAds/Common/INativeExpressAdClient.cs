using GoogleMobileAds.Api;
using System;

namespace GoogleMobileAds.Common
{
    // The ad client interface for NativeExpressAdView.
    internal interface INativeExpressAdClient
    {
        // Occurs when an native express ad is received successfully.
        event EventHandler<EventArgs> OnAdLoaded;

        // Occurs when an ad request failed.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Occurs when an native express ad opened an overlay that covers the screen.
        event EventHandler<EventArgs> OnAdOpening;

        // Occurs when the user exits the native express ad and returns to the application.
        event EventHandler<EventArgs> OnAdClosed;

        // Occurs when an native express ad leaves the application
        event EventHandler<EventArgs> OnAdLeavingApplication;

        // Creates a native express ad view.
        void CreateNativeExpressAdView(string adUnitId, AdSize adSize, AdPosition position);

        // Creates a native express ad view.
        void CreateNativeExpressAdView(string adUnitId, AdSize adSize, int x, int y);

        // Loads a native express ad.
        void LoadAd(AdRequest request);

        // Shows the native express ad view.
        void ShowNativeExpressAdView();

        // Hides the native express ad view.
        void HideNativeExpressAdView();

        // Destroys the native express ad view.
        void DestroyNativeExpressAdView();
    }
}

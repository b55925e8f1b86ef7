using GoogleMobileAds.Api;
using System;

namespace GoogleMobileAds.Common
{
    // Provides callback methods for receiving notifications for a standard ad view.
    internal interface IBannerClient
    {
        // Occurs when an ad is received successfully.
        event EventHandler<EventArgs> OnAdLoaded;

        // Occurs when an ad request failed.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Occurs when an ad opened an overlay that covers the screen.
        event EventHandler<EventArgs> OnAdOpening;

        // Occurs when the user exits the ad and returns to the application.
        event EventHandler<EventArgs> OnAdClosed;

        // Occurs when an ad leaves the application
        event EventHandler<EventArgs> OnAdLeavingApplication;

        // Creates a banner view.
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        // Creates a banner view.
        void CreateBannerView(string adUnitId, AdSize adSize, int x, int y);

        // Loads an ad.
        void LoadAd(AdRequest request);

        // Shows the banner view.
        void ShowBannerView();

        // Hides the banner view.
        void HideBannerView();

        // Destroys the banner view.
        void DestroyBannerView();
    }
}

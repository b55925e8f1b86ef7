using GoogleMobileAds.Api;
using System;

namespace GoogleMobileAds.Common
{
    // Provides callback methods for receiving notifications for an interstitial.
    internal interface IInterstitialClient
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

        // Creates an interstitial ad.
        void CreateInterstitialAd(string adUnitId);

        // Loads an ad.
        void LoadAd(AdRequest request);

        // Checks if the interstitial is loaded already.
        bool IsLoaded();

        // Show the interstitial
        void ShowInterstitial();

        // Destroys the interstitial ad.
        void DestroyInterstitial();
    }
}

/*
 * Contract for a platform ad loader: callers subscribe to the failure and custom-template-loaded
 * events, then call LoadAd, and the result arrives through one of those two events.
 */
using GoogleMobileAds.Api;
using System;

namespace GoogleMobileAds.Common
{
    internal interface IAdLoaderClient
    {
        // Occurs when the ad loader has failed to receive an ad.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Occurs when a custom native ad template is loaded.
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        // Loads the ad.
        void LoadAd(AdRequest request);
    }
}

/*
 * Stand-in for the ad plugin's Api classes (no ad service here): an ad loads at once with no
 * server, an interstitial shows only once loaded, then closes and is no longer loaded, and a
 * banner shows and hides. Compiled into the game's assembly beside AdPosition.
 */
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
    }

    public class CustomNativeEventArgs : EventArgs
    {
    }

    public class InterstitialAd
    {
        bool loaded;
        bool destroyed;

        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId)
        {
        }

        public void LoadAd(AdRequest request)
        {
            loaded = !destroyed;
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            if (loaded)
            {
                loaded = false;
                if (OnAdClosed != null)
                {
                    OnAdClosed(this, EventArgs.Empty);
                }
            }
        }

        public void Destroy()
        {
            loaded = false;
            destroyed = true;
        }
    }

    public class BannerView
    {
        bool destroyed;
        bool shown;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
        }

        public void LoadAd(AdRequest request)
        {
            shown = !destroyed;
        }

        public void Show()
        {
            shown = !destroyed;
        }

        public void Hide()
        {
            shown = false;
        }

        public void Destroy()
        {
            shown = false;
            destroyed = true;
        }
    }
}

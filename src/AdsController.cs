/*
 * Loads a bottom banner and two full-screen ads when the scene starts, and shows a full-screen ad
 * only once it has loaded. The second full-screen ad is rebuilt and reloaded each time it closes,
 * while the first is loaded only once. destroyAds releases all three.
 */
using System;
using UnityEngine;

using GoogleMobileAds.Api;

public class AdsController : MonoBehaviour
{
    BannerView bv;
    InterstitialAd interstitial;
    InterstitialAd interstitial2;
    // Use this for initialization
    void Start()
    {
        showBanner();
        CreateInter();
        CreateInter2();
    }

    public void ShowInter()
    {
        if(interstitial.IsLoaded())
            interstitial.Show();
    }

    public void ShowInter2()
    {
        if (interstitial2.IsLoaded())
            interstitial2.Show();
    }
    
    /// <summary>
    /// Runs when the second full-screen ad closes, destroying it and replacing it with a newly built
    /// and loading ad so that ShowInter2 can show again.
    /// </summary>
    void onInterClosed(object sender, EventArgs e)
    {
        interstitial2.Destroy();
        CreateInter2();
    }

    void showBanner()
    {
        bv = new BannerView("ca-app-pub-XXXXXXXXXXXXXXXX/BANNER_AD_UNIT_ID", AdSize.SmartBanner, AdPosition.Bottom);
        AdRequest ar = new AdRequest.Builder().Build();
        bv.LoadAd(ar);
    }

    void CreateInter()
    {
        interstitial = new InterstitialAd("ca-app-pub-XXXXXXXXXXXXXXXX/INTERSTITIAL_AD_UNIT_ID");
        AdRequest ar = new AdRequest.Builder().Build();
        interstitial.LoadAd(ar);
    }

    void CreateInter2()
    {
        interstitial2 = new InterstitialAd("ca-app-pub-XXXXXXXXXXXXXXXX/INTERSTITIAL2_AD_UNIT_ID");
        interstitial2.OnAdClosed += this.onInterClosed;
        AdRequest ar = new AdRequest.Builder().Build();
        interstitial2.LoadAd(ar);
    }

    /// <summary>
    /// Start must have run first, since it sets all three fields.
    /// </summary>
    public void destroyAds()
    {
        bv.Destroy();
        interstitial.Destroy();
        interstitial2.Destroy();
    }
}

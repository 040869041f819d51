// Stand-in for the Google Mobile Ads (AdMob) plug-in, an ad service that is not rebuilt: every
// request is filled, and a shown ad is only written to the console.
using System;
using UnityEngine;

namespace GoogleMobileAds.iOS { }

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public Builder AddTestDevice(string deviceId) { return this; }

            public Builder AddKeyword(string keyword) { return this; }

            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class InterstitialAd
    {
        readonly string adUnitId;

        public event EventHandler<EventArgs> OnAdLoaded, OnAdFailedToLoad, OnAdOpening, OnAdClosed,
            OnAdLeavingApplication;

        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

        /// <summary>As with the plug-in, the load ends on a later frame.</summary>
        public void LoadAd(AdRequest request)
        {
            Engine.nextFrame.Add(() => { if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty); });
        }

        /// <summary>Displays the ad, which the player then closes.</summary>
        public void Show()
        {
            Debug.Log("[AdMob] interstitial shown: " + adUnitId);
            if (OnAdOpening != null) OnAdOpening(this, EventArgs.Empty);
            if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty);
        }
    }

    public enum AdSize { Banner }

    public enum AdPosition { Bottom }

    public class BannerView
    {
        readonly string adUnitId;
        bool loaded;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { this.adUnitId = adUnitId; }

        public void LoadAd(AdRequest request) { loaded = true; }

        public void Show()
        {
            if (loaded) Debug.Log("[AdMob] banner shown: " + adUnitId);
        }

        public void Hide() { Debug.Log("[AdMob] banner hidden"); }
    }
}

/*
 * Stand-in for the ad service's plug-in (GoogleMobileAds.Api): no ads are fetched. Loading always
 * succeeds; showing prints what is shown; a rewarded video, shown once loaded, is watched to the
 * end and must be loaded again before it can be shown again.
 */
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class AdFailedToLoadEventArgs : EventArgs { }

    public class CustomNativeEventArgs : EventArgs { }

    public class Reward : EventArgs { }

    public class BannerView
    {
        readonly string adUnitId;
        readonly AdPosition position;
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { this.adUnitId = adUnitId; this.position = position; }
        public void LoadAd(AdRequest request) => Engine.output("ad: banner shown at " + position + " (" + adUnitId + ")");
        public void Destroy() => Engine.output("ad: banner destroyed");
    }

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;
        public event EventHandler<EventArgs> OnAdLoaded;
        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }
        public void LoadAd(AdRequest request)
        {
            loaded = true;
            Engine.output("ad: interstitial loaded (" + adUnitId + ")");
            // OnAdLoaded is raised inside LoadAd, before it returns, so only handlers added before
            // LoadAd run. The real plug-in raises it later, once the ad has loaded over the
            // network.
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }
        public bool IsLoaded() => loaded;
        public void Show() => Engine.output("ad: interstitial shown");
        public void Destroy() => Engine.output("ad: interstitial destroyed");
    }

    public class RewardBasedVideoAd
    {
        public static readonly RewardBasedVideoAd Instance = new RewardBasedVideoAd();
        bool loaded;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            loaded = true;
            Engine.output("ad: rewarded video loaded (" + adUnitId + ")");
        }
        public bool IsLoaded() => loaded;
        public void Show()
        {
            loaded = false;
            Engine.output("ad: rewarded video shown and watched to the end");
            OnAdRewarded?.Invoke(this, new Reward());
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}

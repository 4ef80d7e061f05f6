// Plain stand-in for the Google Mobile Ads SDK for Unity, not the SDK: no ad network is reached.
// A load succeeds unless the device is offline; showing a loaded ad prints it and raises its
// events in order, and a rewarded video is always watched to the end.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId) => Debug.Log("[Ads] SDK started for " + appId);
    }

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

    public enum AdPosition { Bottom }

    /// <summary>What the three kinds of ad share in this stand-in.</summary>
    public class AdBase
    {
        public event EventHandler<EventArgs> OnAdLoaded, OnAdFailedToLoad;
        protected string unit;
        protected bool loaded;

        public bool IsLoaded() => loaded;

        protected void Load(string adUnitId)
        {
            // Loading finishes inside this call and raises its event before LoadAd returns, while
            // the SDK loads asynchronously and raises the event later.
            loaded = Application.internetReachability != NetworkReachability.NotReachable;
            Debug.Log($"[Ads] {GetType().Name} {adUnitId} " + (loaded ? "loaded" : "failed to load: offline"));
            (loaded ? OnAdLoaded : OnAdFailedToLoad)?.Invoke(this, EventArgs.Empty);
        }

        protected bool TakeForShow()
        {
            if (!loaded)
                return false;
            loaded = false;
            Debug.Log($"[Ads] {GetType().Name} {unit} shown");
            return true;
        }
    }

    public class BannerView : AdBase
    {
        bool destroyed;

        public BannerView(string adUnitId, AdSize adSize, AdPosition adPosition) { unit = adUnitId; }

        public void LoadAd(AdRequest request)
        {
            if (!destroyed)
                Load(unit);
        }

        public void Show()
        {
            if (!destroyed)
                Debug.Log("[Ads] banner shown");
        }

        public void Destroy()
        {
            destroyed = true;
            Debug.Log("[Ads] banner destroyed");
        }
    }

    public class InterstitialAd : AdBase
    {
        public event EventHandler<EventArgs> OnAdOpening, OnAdClosed;

        public InterstitialAd(string adUnitId) { unit = adUnitId; }

        public void LoadAd(AdRequest request) => Load(unit);

        public void Show()
        {
            if (!TakeForShow())
                return;
            // Both events fire within Show, where the SDK raises OnAdClosed only when the user
            // closes the ad.
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class RewardBasedVideoAd : AdBase
    {
        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();
        public event EventHandler<EventArgs> OnAdStarted, OnAdRewarded, OnAdClosed;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            unit = adUnitId;
            Load(adUnitId);
        }

        public void Show()
        {
            if (!TakeForShow())
                return;
            OnAdStarted?.Invoke(this, EventArgs.Empty);
            // OnAdRewarded carries plain EventArgs here, not the SDK's Reward with its type and
            // amount.
            OnAdRewarded?.Invoke(this, EventArgs.Empty);
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}

// Plain stand-in for the MoPub SDK for Unity, not the SDK: starting it prints the unit and its
// mediation settings and reports the unit started; plug-ins and consent calls do nothing.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MoPubBase
{
    public class SdkConfiguration
    {
        public string AdUnitId;
        public MediationSetting[] MediationSettings;
    }

    public class MediationSetting : Dictionary<string, object>
    {
        public class AdMob : MediationSetting { }
    }

    public class Consent
    {
        public enum Status { Unknown, Denied, Consented }
    }
}

public class MoPubAndroid : MoPubBase
{
    public static void InitializeSdk(string anyAdUnitId) => InitializeSdk(new SdkConfiguration { AdUnitId = anyAdUnitId });

    public static void InitializeSdk(SdkConfiguration config)
    {
        var settings = (config.MediationSettings ?? new MediationSetting[0]).SelectMany(s => s).Select(s => s.Key + "=" + s.Value);
        Debug.Log($"[MoPub] SDK started for {config.AdUnitId} {string.Join(" ", settings)}");
        // The event fires before InitializeSdk returns, while the SDK raises it once its
        // asynchronous start has finished.
        MoPubManager.RaiseSdkInitialized(config.AdUnitId);
    }

    public static void LoadBannerPluginsForAdUnits(string[] bannerAdUnitIds) { }
    public static void LoadInterstitialPluginsForAdUnits(string[] interstitialAdUnitIds) { }
    public static void LoadRewardedVideoPluginsForAdUnits(string[] rewardedVideoAdUnitIds) { }

    public static class PartnerApi
    {
        public static void GrantConsent() { }
        public static void RevokeConsent() { }
    }
}

public static class MoPubManager
{
    public static event Action<string> OnSdkInitializedEvent;

    internal static void RaiseSdkInitialized(string adUnitId) => OnSdkInitializedEvent?.Invoke(adUnitId);
}

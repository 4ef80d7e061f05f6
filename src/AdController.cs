using UnityEngine;
using System;
using UnityEngine.UI;
using GoogleMobileAds.Api;

public class AdController : Singleton<AdController>
{
	/// <summary>
	/// Never set in this class.
	/// </summary>
	public static bool isGameLoaded;
	/// <summary>
	/// Copied into TimerManager.AdTimer when a "SecondChance" reward is paid. ShowInterstitial
	/// resets that timer to 0 instead.
	/// </summary>
	public int IntrestitialDelay;
	/// <summary>
	/// This flag and RewardedVideoAvailable are set only by the ad event handlers below. They are
	/// true from a successful load until the ad is shown, closed or fails.
	/// </summary>
	public bool interstitialAvailable;
	public bool RewardedVideoAvailable;
	/// <summary>
	/// Must be set before ShowRewardedVideo. Matched against exact strings, and any other value,
	/// including null, pays nothing.
	/// </summary>
	public string RewardType;
	/// <summary>
	/// Read only when RewardType is "CarReward".
	/// </summary>
	public int CarId;
    /// <summary>
    /// Set true on every shown interstitial and never cleared in this class.
    /// </summary>
    public bool DifferentRuleApplied;
    public bool BannerLoaded;
    public bool FireBaseReady;

    // Android units
    private readonly string bannerAdUnit = "YOUR_MOPUB_BANNER_AD_UNIT_ID";
    private readonly string interstitialAdUnit = "YOUR_MOPUB_INTERSTITIAL_AD_UNIT_ID";
    private readonly string rewardedVideoAdUnit = "YOUR_MOPUB_REWARDED_VIDEO_AD_UNIT_ID";

    [HideInInspector]
    public bool isPremiumUser = false;


    private readonly string adsBannerAndroid = "YOUR_ADMOB_BANNER_AD_UNIT_ID";
    private readonly string adsInterstitialVideoAndroid = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";
    private readonly string adsVideoreWardAndroid = "YOUR_ADMOB_REWARDED_VIDEO_AD_UNIT_ID";

    BannerView bannerView;
    InterstitialAd interstitial;
    RewardBasedVideoAd rewardBasedVideo;

    private void Awake()
    {
        string appId = "YOUR_ADMOB_APP_ID";

        // Runs before the ad objects are created below, so they are built on an initialized SDK.
        MobileAds.Initialize(appId);

        this.rewardBasedVideo = RewardBasedVideoAd.Instance;

        interstitial = new InterstitialAd(adsInterstitialVideoAndroid);
        // Created in Awake because OnEnable runs right after it and subscribes to these objects.
        // If creation moved to Start, OnEnable would hit null references.
        bannerView = new BannerView(adsBannerAndroid, AdSize.Banner, AdPosition.Bottom);

        // Only the value 1 counts. A missing key reads as 0, so a fresh install is not premium.
        if (PlayerPrefs.GetInt("NoAdsPurchased", 0) == 1)
        {
            isPremiumUser = true;
        }


        // Keeps one instance, with its ad objects and subscriptions, across scene loads.
        DontDestroyOnLoad(this.gameObject);
    }

    private void OnEnable()
    {
        MoPubManager.OnSdkInitializedEvent += this.OnSdkInitializedEvent;
        bannerView.OnAdLoaded += this.OnAdLoadedEvent;
        bannerView.OnAdFailedToLoad += this.OnAdFailedEvent;

        // Called when an ad request has successfully loaded.
        interstitial.OnAdLoaded += this.OnInterstitialLoadedEvent;
        // Called when an ad request failed to load.
        interstitial.OnAdFailedToLoad += this.OnInterstitialFailedEvent;
        // Called when an ad is shown.
        interstitial.OnAdOpening += this.OnInterstitialShownEvent;
        // Called when the ad is closed.
        interstitial.OnAdClosed += this.OnInterstitialDismissedEvent;


        interstitial.OnAdClosed += this.OnInterstitialExpiredEvent;

        // Called when an ad request has successfully loaded.
        this.rewardBasedVideo.OnAdLoaded += this.OnRewardedVideoLoadedEvent;
        // Called when an ad request failed to load.
        this.rewardBasedVideo.OnAdFailedToLoad += this.OnRewardedVideoFailedEvent;
        // Called when an ad is shown.
        this.rewardBasedVideo.OnAdStarted += this.OnRewardedVideoShownEvent;
        // Called when the user should be rewarded for interacting with the ad.
        this.rewardBasedVideo.OnAdRewarded += this.OnRewardedVideoReceivedRewardEvent;
        // Called when the ad is closed.
        this.rewardBasedVideo.OnAdClosed += this.OnRewardedVideoClosedEvent;

    }

    /// <summary>
    /// Mirrors OnEnable. Each += needs a matching -=, or handlers would fire once more after every
    /// re-enable.
    /// </summary>
    private void OnDisable()
    {
        MoPubManager.OnSdkInitializedEvent -= this.OnSdkInitializedEvent;
        bannerView.OnAdLoaded -= this.OnAdLoadedEvent;
        bannerView.OnAdFailedToLoad -= this.OnAdFailedEvent;

        // Called when an ad request has successfully loaded.
        interstitial.OnAdLoaded -= this.OnInterstitialLoadedEvent;
        // Called when an ad request failed to load.
        interstitial.OnAdFailedToLoad -= this.OnInterstitialFailedEvent;
        // Called when an ad is shown.
        interstitial.OnAdOpening -= this.OnInterstitialShownEvent;
        // Called when the ad is closed.
        interstitial.OnAdClosed -= this.OnInterstitialDismissedEvent;


        interstitial.OnAdClosed -= this.OnInterstitialExpiredEvent;


        this.rewardBasedVideo.OnAdLoaded -= this.OnRewardedVideoLoadedEvent;
        // Called when an ad request failed to load.
        this.rewardBasedVideo.OnAdFailedToLoad -= this.OnRewardedVideoFailedEvent;
        // Called when an ad is shown.
        this.rewardBasedVideo.OnAdStarted -= this.OnRewardedVideoShownEvent;
        // Called when the user should be rewarded for interacting with the ad.
        this.rewardBasedVideo.OnAdRewarded -= this.OnRewardedVideoReceivedRewardEvent;
        // Called when the ad is closed.
        this.rewardBasedVideo.OnAdClosed -= this.OnRewardedVideoClosedEvent;


    }
    void MoPubManager_OnInterstitialExpiredEvent(string obj)
    {

    }

    private void Start()
    {
        bool consentStatus = false;
        // A missing key counts as no consent. Any non-zero value counts as consent.
        if (PlayerPrefs.GetInt("isPersonalizedContentallowed", 0) == 0)
        {
            consentStatus = false;
        }
        else
        {
            consentStatus = true;
        }
        InitMopub(consentStatus);
    }

    void OnGDPRVerifiedEvent(bool status)
    {
        if (status)
        {
            MoPubAndroid.PartnerApi.GrantConsent();
        }
        else
        {
            MoPubAndroid.PartnerApi.RevokeConsent();
        }
    }

    private void InitMopub(bool consentStatus)
    {
        if (consentStatus)
        {
            // With consent, each unit is initialized separately with default settings.
            MoPubAndroid.InitializeSdk(bannerAdUnit);
            MoPubAndroid.InitializeSdk(interstitialAdUnit);
            MoPubAndroid.InitializeSdk(rewardedVideoAdUnit);
        }
        else
        {
            // Without consent, only the banner unit is initialized, with the AdMob "npa" flag
            // requesting non-personalized ads.
            MoPubBase.SdkConfiguration config = new MoPubBase.SdkConfiguration
            {
                AdUnitId = bannerAdUnit,
                MediationSettings = new[]
                {
                        new MoPubBase.MediationSetting.AdMob { { "npa", "1"} }
                }
        };
            MoPubAndroid.InitializeSdk(config);
        }
    }

    private void OnSdkInitializedEvent(string adUnitId)
    {
        MoPubAndroid.LoadBannerPluginsForAdUnits(new[] { bannerAdUnit });
        MoPubAndroid.LoadInterstitialPluginsForAdUnits(new[] { interstitialAdUnit });
        MoPubAndroid.LoadRewardedVideoPluginsForAdUnits(new[] { rewardedVideoAdUnit });

        if (!isPremiumUser)
        {
            // Invoke calls by method name, so renaming a target method silently stops these calls.
            // Premium users never load a banner, but interstitials and rewarded videos still load.
            Invoke("LoadBanner", 0.1f);
        }
        Invoke("LoadInterstitials", 0.1f);
        Invoke("LoadRewardedVideo", 0.1f);
    }

    #region BannerAd
    private void LoadBanner()
    {
        bannerView.LoadAd(new AdRequest.Builder().Build());
    }

    public void ShowBanner()
    {
            bannerView.Show();
    }

    public void RemoveBannerAd()
    {
        bannerView.Destroy();
    }
    #endregion

    #region InterstitialAd
    private void LoadInterstitials()
    {
        interstitial.LoadAd(new AdRequest.Builder().Build());
    }

    public void ShowInterstitial()
    {
        // Does nothing when no ad is loaded or the user is premium. Callers get no signal either
        // way.
        if (interstitial.IsLoaded())
        {
            if (!isPremiumUser)
            {
                DifferentRuleApplied = true;
                TimerManager.Instance.AdTimer = 0;
                interstitial.Show();
            }
        }
    }

    #endregion

    #region RewardedVideo
    private void LoadRewardedVideo()
    {
        rewardBasedVideo.LoadAd(new AdRequest.Builder().Build(), adsVideoreWardAndroid);
    }

    public void ShowRewardedVideo()
    {
        // If nothing is loaded, no reward event fires, so RewardType stays set and nothing is
        // paid.
        if (rewardBasedVideo.IsLoaded())
        {
            rewardBasedVideo.Show();
        }
    }



    #endregion
    #region MoPub Base
    private void OnFirebaseRemoteConfigServiceReadyEvent()
    {
    }

    private void OnConsentStatusChangedEvent(MoPubBase.Consent.Status oldStatus, MoPubBase.Consent.Status newStatus, bool canCollectPersonalInfo)
    {

    }

    private void OnConsentDialogLoadedEvent()
    {

    }

    private void OnConsentDialogFailedEvent(string err)
    {

    }

    private void OnConsentDialogShownEvent()
    {
    }
    #endregion

    #region EventListeners
    private void OnAdLoadedEvent(object sender, EventArgs args)
    {
        BannerLoaded = true;
        // Checked again here so a banner finishing its load after a purchase is not shown.
        if (!isPremiumUser)
        {
            ShowBanner();
        }
    }
    // Listen to all Banner ad request failures. This can sometimes occur when the user is not connected to the internet
    private void OnAdFailedEvent(object sender, EventArgs args)
    {
        if (!isPremiumUser)
        {
            // Retries every 3 seconds until a load succeeds. Premium users stop the loop.
            Invoke("LoadBanner", 3);
        }
    }

    private void OnInterstitialLoadedEvent(object sender, EventArgs args)
    {
        interstitialAvailable = true;
    }
    private void OnInterstitialFailedEvent(object sender, EventArgs args)
    {
        interstitialAvailable = false;
        Invoke("LoadInterstitials", 1);
    }
    private void OnInterstitialShownEvent(object sender, EventArgs args)
    {
        interstitialAvailable = false;
    }
    private void OnInterstitialExpiredEvent(object sender, EventArgs args)
    {
        interstitialAvailable = false;
        Invoke("LoadInterstitials", 1);
    }
    private void OnInterstitialDismissedEvent(object sender, EventArgs args)
    {
        interstitialAvailable = false;
        Invoke("LoadInterstitials", 1);
    }


    private void OnRewardedVideoLoadedEvent(object sender, EventArgs args)
    {
        RewardedVideoAvailable = true;
    }

    // Listen to all Rewarded Video ad request failures. This can sometimes occur when the user is not connected to the internet
    private void OnRewardedVideoFailedEvent(object sender, EventArgs args)
    {
        RewardedVideoAvailable = false;
        Invoke("LoadRewardedVideo", 1);
    }

    private void OnRewardedVideoShownEvent(object sender, EventArgs args)
    {
        RewardedVideoAvailable = false;
        // Reloads as soon as the video opens, so the next one can be ready by the time this one
        // closes.
        LoadRewardedVideo();
    }

    // This event fires when a video has failed to play. If you receive this event, you must re-request your Rewarded Video ad.
    private void OnRewardedVideoFailedToPlayEvent(string adUnitId, string error)
    {
        RewardedVideoAvailable = false;
        Invoke("LoadRewardedVideo", 1);
    }

    // This event fires when a video has expired. If you receive this event, you must re-request your Rewarded Video ad.
    private void OnRewardedVideoExpiredEvent(string adUnitId)
    {
        RewardedVideoAvailable = false;
        LoadRewardedVideo();
    }

    // Listen to whether the video finished and what rewards were given
    private void OnRewardedVideoReceivedRewardEvent(object sender, EventArgs args)
    {
        switch (RewardType)
        {
            case "SecondChance":
                TimerManager.Instance.AdTimer = AdController.Instance.IntrestitialDelay;
                GameManager.Instance.GiveSecondChance();
                break;
            case "Give2XMoney":
                GameOverPanelControl.Instance.Give2XMoney();
                break;
            case "GiveMoney100":
                // Adds to the stored cash, then refreshes only the panels whose instance exists in
                // the current scene.
                GiveDollar(100);
                if (HomePanelControl.Instance)
                {
                    HomePanelControl.Instance.CheckForButtonState();
                }
                if (GarageControl.Instance)
                {
                    GarageControl.Instance.GiveDollar(100);
                }
                break;

            case "CarReward":
                GarageControl.Instance.OnReceivedCarReward(CarId);
                break;
            default:
                break;
        }

    }

    private void GiveDollar(int amount)
    {
        // A missing "Cash" key reads as 0. Example: 250 stored plus 100 gives 350. Int addition is
        // unchecked, so a sum past int.MaxValue wraps negative.
        int amountHold = PlayerPrefs.GetInt("Cash");
        amountHold += amount;

        PlayerPrefs.SetInt("Cash", amountHold);
    }

    private void OnRewardedVideoClosedEvent (object sender, EventArgs args)
    {
        RewardedVideoAvailable = false;
        LoadRewardedVideo();
    }
    #endregion

    #region IAP

    public void PurchaseNoAds()
    {
        isPremiumUser = true;
        // Only this path sets "SubsPaidOnePeriod". PurchaseNoAdsVIP does not.
        PlayerPrefs.SetInt("SubsPaidOnePeriod", 1);
        PlayerPrefs.SetInt("NoAdsPurchased", 1);

        // Destroys the banner object, which no code in this class recreates.
        RemoveBannerAd();

        if (HomePanelControl.Instance)
        {
            HomePanelControl.Instance.CheckForButtonState();
        }
    }

    public void PurchaseNoAdsVIP()
    {
        isPremiumUser = true;
        PlayerPrefs.SetInt("NoAdsPurchased", 1);

        RemoveBannerAd();

        if (HomePanelControl.Instance)
        {
            HomePanelControl.Instance.CheckForButtonState();
        }
    }

    #endregion
}

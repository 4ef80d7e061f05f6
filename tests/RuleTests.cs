/*
 * Pins down the edge cases and branches that the feature tests rely on: angle folding, ignored
 * input during animations, seeding of stored counts, unknown reward types, ad retries for premium
 * and no-ads players, and offline or last-step unlocks. Each test shares the fresh engine and
 * captured output set up by EngineTest.
 */
using UnityEngine;
using Xunit;

/// <summary>The rules and branches that the jobs rest on.</summary>
public class RuleTests : EngineTest
{
    [Fact]
    public void ShadowFoldsPositiveAnglesByQuadrant()
    {
        var shadow = Shadow();
        // Angles above 180° fold by subtracting 360°, so 225° places the shadow like -135°. 100°
        // is left as it is.
        foreach (var (positive, folded) in new[] { (100f, 100f), (225f, -135f), (300f, -60f), (400f, 40f) })
            Assert.Equal(ShadowAt(shadow, folded), ShadowAt(shadow, positive));
    }

    [Fact]
    public void SettingsPressesWhileTheMenuAnimatesAreIgnored()
    {
        StartGame();
        var s = SettingsPanelControl.Instance;
        s.OnSettingsButtonPressed();
        Host.Run(0.2f);
        // A second press while the menu is animating is ignored, so the menu still finishes
        // opening, and closing works the same way. The count of 2 shows that ignored presses play
        // no sound.
        s.OnSettingsButtonPressed();
        Host.Run(0.35f);
        Assert.Equal((true, 1f), (s.CloseOrOpen, s.GDPRButton.transform.localScale.x));
        s.OnSettingsButtonPressed();
        Host.Run(0.2f);
        s.OnSettingsButtonPressed();
        Host.Run(0.35f);
        Assert.Equal((false, 0f), (s.CloseOrOpen, s.AudioButton.transform.localScale.x));
        Assert.Equal(2, Count("plays Button once"));
    }

    [Fact]
    public void VideoCountStartsAtFourOnlyWhenNoneIsStored()
    {
        PlayerPrefs.SetInt("VideoRemained4", 2);
        PlayerPrefs.SetInt("VideoCar5", 1);
        StartGame();
        Assert.Equal(("locked 2", "unlocked"), (State(Car(1, 0)), State(Car(1, 1))));
        // The stored count of 2 is kept. An owned video car gets no count seeded and shows no
        // number.
        Assert.Equal((2, 0), (PlayerPrefs.GetInt("VideoRemained4"), PlayerPrefs.GetInt("VideoRemained5")));
    }

    [Fact]
    public void UnknownRewardTypePaysNothing()
    {
        StartGame();
        PlayerPrefs.SetInt("Cash", 200);
        Host.Run(0.2f);
        var ads = AdController.Instance;
        // Matching is case-sensitive: "giveMoney100" and null both show the ad but pay nothing.
        foreach (string type in new[] { "giveMoney100", null })
        {
            ads.RewardType = type;
            ads.ShowRewardedVideo();
        }
        Assert.Equal(2, Count("RewardBasedVideoAd YOUR_ADMOB_REWARDED_VIDEO_AD_UNIT_ID shown"));
        Assert.Equal(200, PlayerPrefs.GetInt("Cash"));
    }

    [Fact]
    public void BannerRetriesOnlyForNonPremiumAndPremiumGetsNoInterstitial()
    {
        Application.internetReachability = NetworkReachability.NotReachable;
        StartGame();
        Host.Run(3.2f);
        // While offline, 3.2 s give two failed banner loads. After isPremiumUser is set, 6 more
        // seconds add only one.
        Assert.Equal(2, Count("BannerView YOUR_ADMOB_BANNER_AD_UNIT_ID failed to load"));
        AdController.Instance.isPremiumUser = true;
        Host.Run(6);
        Assert.Equal(3, Count("BannerView YOUR_ADMOB_BANNER_AD_UNIT_ID failed to load"));

        Restart();
        PlayerPrefs.SetInt("NoAdsPurchased", 1);
        StartGame();
        Host.Run(0.2f);
        var ads = AdController.Instance;
        Assert.True(ads.interstitialAvailable);
        ads.ShowInterstitial();
        // A player who bought no-ads gets no banner output at all, and a loaded interstitial is
        // not shown.
        Assert.Equal((0, false, 0), (Count("BannerView"), ads.DifferentRuleApplied, Count("InterstitialAd YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID shown")));
    }

    [Fact]
    public void RandomUnlockOfTheLastLockedCarNeedsNoFlashes()
    {
        PlayerPrefs.SetInt("NormalCar2", 1);
        PlayerPrefs.SetInt("Cash", 1000);
        StartGame();
        GarageControl.Instance.SubGarages[0].UnlockRandomCar();
        // With NormalCar2 owned, NormalCar3 is the only car in the draw. The unlock happens
        // without any frames and takes exactly 1000, leaving 0.
        Assert.Equal((1, 3, 0), (PlayerPrefs.GetInt("NormalCar3"), PlayerPrefs.GetInt("CarId"), PlayerPrefs.GetInt("Cash")));
        Assert.Equal("unlocked selected", State(Car(0, 3)));
    }

    [Fact]
    public void InstagramUnlockOfflineChangesNothing()
    {
        Application.internetReachability = NetworkReachability.NotReachable;
        StartGame();
        Car(0, 1).OnButtonPressed();
        Host.Run(0.6f);
        // Offline, the press stores nothing and opens no page.
        Assert.Equal((0, 0, 0), (PlayerPrefs.GetInt("NormalCar1"), PlayerPrefs.GetInt("CarId"), Count("opens")));
        Assert.Equal("locked", State(Car(0, 1)));
    }

    [Fact]
    public void CarRewardOnTheLastVideoUnlocksAndSelectsTheCar()
    {
        PlayerPrefs.SetInt("VideoRemained5", 1);
        StartGame();
        Host.Run(0.2f);
        Car(1, 1).OnButtonPressed();
        // When the last remaining video is watched, VideoCar5 becomes owned and selected, and the
        // default car loses its frame.
        Assert.Equal((1, "VideoCar", 5), (PlayerPrefs.GetInt("VideoCar5"), PlayerPrefs.GetString("CarType"), PlayerPrefs.GetInt("CarId")));
        Assert.Equal(("unlocked selected", "unlocked"), (State(Car(1, 1)), State(Car(0, 0))));
    }
}

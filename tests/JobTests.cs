/*
 * Drives each game feature through the engine host. Each test builds the game scene with StartGame
 * or wires bare GameObjects by hand, advances simulated time with Host.Frame or Host.Run, and then
 * checks object state, PlayerPrefs values and how often a line appears in the captured console
 * output. xUnit creates a new instance per test, and the EngineTest constructor resets the host
 * and clears the output, so counts and prefs start empty each time; Restart repeats that reset
 * partway through a test. PlayerPrefs that the scene reads when it starts must be set before
 * StartGame, which is why several tests write them first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>One test for each job of the game, started where the engine or the player starts it.</summary>
public class JobTests : EngineTest
{
    [Fact]
    public void StartSceneHidesTheSplashesAndLoadsScene1()
    {
        // Maps scene index 1 to the game scene builder, so the start scene's load of scene 1 can
        // build the garage that the last assertion finds.
        Host.Scenes[1] = Program.BuildGameScene;
        Image[] splashes = Program.BuildStartScene();
        Assert.All(splashes, s => Assert.False(s.gameObject.activeSelf));
        // One frame is enough for the start scene to finish. Assert.False on a UnityEngine.Object
        // relies on its bool conversion, which is false once the object is destroyed.
        Host.Frame(Step);
        Assert.False(Object.FindObjectOfType<StartSceneControl>());
        Assert.All(splashes, s => Assert.False(s));
        Assert.True(GarageControl.Instance);
    }

    [Fact]
    public void VersionLabelShowsTheApplicationVersion()
    {
        StartGame();
        Assert.Equal("1.0.0", Object.FindObjectOfType<AppVersion>().txtVersion.text);
    }

    [Fact]
    public void OnlyTheFirstUICameraSurvives()
    {
        Host.Scenes[1] = Program.BuildGameScene;
        StartGame();
        UICameraControl first = UICameraControl.Instance;
        var second = new GameObject("Second Camera").AddComponent<UICameraControl>();
        // No frame runs before this check, so a duplicate UICameraControl must remove its own
        // GameObject as soon as it is added.
        Assert.False(second.gameObject);
        // Reloading scene 1 builds another camera, but the first instance must survive and remain
        // the only one found.
        SceneManager.LoadScene(1);
        Host.Frame(Step);
        Assert.True(first);
        Assert.Same(first, Object.FindObjectOfType<UICameraControl>());
    }

    [Fact]
    public void SettingsMenuOpensAndClosesStaggered()
    {
        StartGame();
        var s = SettingsPanelControl.Instance;
        Image[] buttons = { s.AudioButton, s.VibrationButton, s.RestorePurchaseButton, s.GDPRButton };
        s.OnSettingsButtonPressed();
        // At 0.15 s only the first two buttons have begun to scale up, which shows the reveal is
        // staggered. By 0.55 s in total, every part has reached its open pose.
        Host.Run(0.15f);
        Assert.Equal(new[] { true, true, false, false }, buttons.Select(b => b.transform.localScale.x != 0));
        Host.Run(0.4f);
        Assert.Equal(-90, s.settingsButton.transform.eulerAngles.z, 3);
        Assert.Equal(1, s.SettingsBG.transform.localScale.x, 3);
        Assert.All(buttons, b => Assert.Equal(1, b.transform.localScale.y, 3));
        s.OnSettingsButtonPressed();
        Host.Run(0.15f);
        // Closing follows the same order: at 0.15 s the first two buttons have left scale 1 and
        // the last two have not.
        Assert.Equal(new[] { false, false, true, true }, buttons.Select(b => b.transform.localScale.x != 1));
        Host.Run(0.4f);
        Assert.Equal(0, s.settingsButton.transform.eulerAngles.z, 3);
        Assert.Equal(0, s.SettingsBG.transform.localScale.x, 3);
        Assert.All(buttons, b => Assert.Equal(0, b.transform.localScale.y, 3));
        s.OnGDPRButtonPressed();
        s.OnRestoreButtonPressed();
        // The count of 4 comes from two settings presses plus one GDPR press and one restore
        // press, each playing the button sound once.
        Assert.Equal(4, Count("plays Button once"));
    }

    [Fact]
    public void AudioButtonTurnsSoundOffAndOn()
    {
        StartGame();
        var s = SettingsPanelControl.Instance;
        AudioSource music = AudioManager.Instance.MusicSource;
        Assert.True(music.isPlaying);
        s.OnAudioButtonPressed();
        // Pref 1 means audio is off: the button is dimmed to alpha 0.5 and the music stops. The
        // sound count is still 1 after the second press, so only one of the two presses prints the
        // button sound.
        Assert.Equal((1, 0.5f, false, false, 1), (PlayerPrefs.GetInt("Audio"), s.AudioButton.color.a, s.AudioOn, music.isPlaying, Count("plays Button once")));
        s.OnAudioButtonPressed();
        Assert.Equal((0, 1f, true, true, 1), (PlayerPrefs.GetInt("Audio"), s.AudioButton.color.a, s.AudioOn, music.isPlaying, Count("plays Button once")));
    }

    [Fact]
    public void VibrationButtonTurnsVibrationOffAndOn()
    {
        StartGame();
        var s = SettingsPanelControl.Instance;
        s.OnVibrationButtonPressed();
        // Uses the same encoding as audio: pref 1 is off with the button dimmed, and 0 is on with
        // full alpha.
        Assert.Equal((1, 0.5f, false), (PlayerPrefs.GetInt("Vibration"), s.VibrationButton.color.a, s.VibrationOn));
        s.OnVibrationButtonPressed();
        Assert.Equal((0, 1f, true), (PlayerPrefs.GetInt("Vibration"), s.VibrationButton.color.a, s.VibrationOn));
    }

    [Fact]
    public void HidingSettingsFadesThenDeactivatesThePanel()
    {
        StartGame();
        var s = SettingsPanelControl.Instance;
        s.DisableSettingButton();
        Host.Run(0.3f);
        Image[] images = { s.settingsButton, s.SettingsBG, s.AudioButton, s.VibrationButton, s.RestorePurchaseButton, s.GDPRButton };
        // At 0.3 s every image has faded to alpha 0 but the panel is still active. It is
        // deactivated only by 0.55 s, after the fade.
        Assert.All(images, i => Assert.Equal(0, i.color.a));
        Assert.True(s.gameObject.activeSelf);
        Host.Run(0.25f);
        Assert.False(s.gameObject.activeSelf);
    }

    [Fact]
    public void GarageShowsEachCarFromThePrefs()
    {
        StartGame();
        // Lists the eight cars section by section: four normal cars, two video cars (ids 4 and 5)
        // and two in the VIP section. With empty prefs only car 0 is owned and selected, and each
        // video car shows 4 remaining videos.
        Assert.Equal(new[] { "unlocked selected", "locked", "locked", "locked", "locked 4", "locked 4", "locked", "locked" }, AllCars());
        // The starting count of 4 is also written to the prefs on the first start.
        Assert.Equal(4, PlayerPrefs.GetInt("VideoRemained5"));
    }

    [Fact]
    public void PickingAnOwnedCarSelectsOnlyIt()
    {
        // Sets ownership and the selected car before the scene starts, so the garage builds from
        // them. Car(1, 0) is VideoCar id 4.
        PlayerPrefs.SetInt("NormalCar2", 1);
        PlayerPrefs.SetInt("VideoCar4", 1);
        PlayerPrefs.SetString("CarType", "VideoCar");
        PlayerPrefs.SetInt("CarId", 4);
        StartGame();
        Assert.Equal("unlocked selected", State(Car(1, 0)));
        Car(0, 2).OnButtonPressed();
        Assert.Equal(("NormalCar", 2), (PlayerPrefs.GetString("CarType"), PlayerPrefs.GetInt("CarId")));
        // Selection is exclusive across all sections: the video car loses its frame, and because
        // it is owned it shows no video count.
        Assert.Equal(new[] { "unlocked", "locked", "unlocked selected", "locked", "unlocked", "locked 4", "locked", "locked" }, AllCars());
    }

    [Fact]
    public void InstagramCarOpensThePageAndUnlocks()
    {
        StartGame();
        Car(0, 1).OnButtonPressed();
        Assert.Equal(1, Count("opens https://www.instagram.com/"));
        // Ownership and selection are stored as soon as the button is pressed.
        Assert.Equal((1, "NormalCar", 1), (PlayerPrefs.GetInt("NormalCar1"), PlayerPrefs.GetString("CarType"), PlayerPrefs.GetInt("CarId")));
        // The button keeps showing "locked" for at least 0.45 s and only shows the new state by
        // 0.55 s, enlarged above scale 1.
        Host.Run(0.45f);
        Assert.Equal("locked", State(Car(0, 1)));
        Host.Run(0.1f);
        Assert.Equal("unlocked selected", State(Car(0, 1)));
        Assert.True(Car(0, 1).transform.localScale.x > 1);
    }

    [Fact]
    public void VideoCarTakesOneVideoPerWatchedAd()
    {
        // While offline, the press neither spends a video nor shows an ad. The count stays at 4.
        Application.internetReachability = NetworkReachability.NotReachable;
        StartGame();
        Host.Run(0.2f);
        Car(1, 0).OnButtonPressed();
        Assert.Equal((4, 0), (PlayerPrefs.GetInt("VideoRemained4"), Count("RewardBasedVideoAd YOUR_ADMOB_REWARDED_VIDEO_AD_UNIT_ID shown")));
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        // Back online, 1.1 s of frames are enough for a rewarded video to become available. The
        // second press then goes from 4 to 3 videos, and the label follows.
        Host.Run(1.1f);
        Car(1, 0).OnButtonPressed();
        Assert.Equal(3, PlayerPrefs.GetInt("VideoRemained4"));
        Assert.Equal("locked 3", State(Car(1, 0)));
    }

    [Fact]
    public void VipCarOpensTheVipPanelUntilVip()
    {
        StartGame();
        Car(2, 1).OnButtonPressed();
        // Without the VIP pref, pressing the VIP car (global id 7) only opens the panel.
        Assert.True(Car(2, 1).SGC.VIPPanel.activeSelf);
        PlayerPrefs.SetInt("VIP", 1);
        Car(2, 1).OnButtonPressed();
        Assert.Equal(("VIPCar", 7), (PlayerPrefs.GetString("CarType"), PlayerPrefs.GetInt("CarId")));
        // Once VIP is set, both cars in that section show as unlocked and only car 7 is selected.
        Assert.Equal(new[] { "unlocked", "unlocked selected" }, new[] { State(Car(2, 0)), State(Car(2, 1)) });
    }

    [Fact]
    public void RandomUnlockFlashesTheLockedCarsAndBuysOne()
    {
        // Cash of 1500 covers the price: the result of 500 below shows that one unlock costs 1000,
        // and the random unlock button is visible.
        PlayerPrefs.SetInt("Cash", 1500);
        StartGame();
        var home = HomePanelControl.Instance;
        Assert.True(home.RandomUnlockButton.activeSelf);
        GarageControl.Instance.SubGarages[0].UnlockRandomCar();
        var flashed = new HashSet<int>();
        // Runs 120 frames of 1/60 s, which is two simulated seconds, for the draw to play out.
        for (int frame = 0; frame < 120; frame++)
        {
            Host.Frame(Step);
            // Records which locked cars grow above scale 1 only while CarId is still 0, so the
            // winner's enlargement after it is bought does not count as a flash. Index 1 is left
            // out because the Instagram car is not part of the draw.
            for (int i = 2; i < 4 && PlayerPrefs.GetInt("CarId") == 0; i++)
                if (Car(0, i).transform.localScale.x > 1)
                    flashed.Add(i);
        }
        int won = PlayerPrefs.GetInt("CarId");
        Assert.Equal(new[] { 2, 3 }, flashed.OrderBy(i => i));
        Assert.Contains(won, flashed);
        Assert.Equal(new[] { "unlocked", "locked", won == 2 ? "unlocked selected" : "locked", won == 3 ? "unlocked selected" : "locked" }, AllCars().Take(4));
        // After the purchase the cash label shows the new total, the unlock button is hidden and
        // the unlock sound has played once.
        Assert.Equal((500, "500", false, 1), (PlayerPrefs.GetInt("Cash"), home.CashText.text, home.RandomUnlockButton.activeSelf, Count("plays Unlock once")));
    }

    [Fact]
    public void AdsStartAndLoadWithOrWithoutConsent()
    {
        StartGame();
        // With no consent pref stored, the SDK start line carries npa=1.
        Assert.Equal(1, Count("[MoPub] SDK started for YOUR_MOPUB_BANNER_AD_UNIT_ID npa=1"));
        Host.Run(0.2f);
        var ads = AdController.Instance;
        // After 0.2 s the banner, interstitial and rewarded video have all loaded, and the banner
        // has been shown once.
        Assert.True(ads.BannerLoaded && ads.interstitialAvailable && ads.RewardedVideoAvailable);
        Assert.Equal(1, Count("banner shown"));
        Restart();
        PlayerPrefs.SetInt("isPersonalizedContentallowed", 1);
        StartGame();
        // Setting the consent pref before a fresh start gives three start lines, and none of them
        // contains npa.
        Assert.Equal((3, 0), (Count("[MoPub] SDK started for"), Count("npa")));
    }

    [Fact]
    public void InterstitialShowsAndTheNextOneLoads()
    {
        StartGame();
        Host.Run(0.5f);
        var ads = AdController.Instance;
        // AdTimer grows with frame time, so after 0.5 s it is above 0.4.
        Assert.True(TimerManager.Instance.AdTimer > 0.4f);
        ads.ShowInterstitial();
        // Showing the interstitial sets DifferentRuleApplied, resets AdTimer to 0 and uses up the
        // loaded ad. 1.1 s of frames then load the next one.
        Assert.Equal((true, 0f, false, 1), (ads.DifferentRuleApplied, TimerManager.Instance.AdTimer, ads.interstitialAvailable, Count("InterstitialAd YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID shown")));
        Host.Run(1.1f);
        Assert.True(ads.interstitialAvailable);
    }

    [Fact]
    public void RewardedVideoPaysItsRewardType()
    {
        StartGame();
        // The GameManager and the game-over panel give the rewards something to act on. The panel
        // has earned 50 and the wallet holds 200.
        new GameObject("Game").AddComponent<GameManager>();
        var over = new GameObject("Game Over").AddComponent<GameOverPanelControl>();
        over.CashText = new GameObject("Cash Text").AddComponent<Text>();
        over.CashEarned = 50;
        PlayerPrefs.SetInt("Cash", 200);
        Host.Run(0.2f);
        var ads = AdController.Instance;
        ads.RewardType = "SecondChance";
        ads.ShowRewardedVideo();
        // SecondChance sets AdTimer to 30 and hides the game-over panel.
        Assert.Equal((30f, false), (TimerManager.Instance.AdTimer, over.gameObject.activeSelf));
        ads.RewardType = "Give2XMoney";
        ads.ShowRewardedVideo();
        // Give2XMoney adds the earned 50 again (200 becomes 250), and the panel shows the doubled
        // amount of 100.
        Assert.Equal((250, "100"), (PlayerPrefs.GetInt("Cash"), over.CashText.text));
        ads.RewardType = "GiveMoney100";
        ads.ShowRewardedVideo();
        // GiveMoney100 adds 100 (250 becomes 350), and both the home and garage cash labels show
        // the new total.
        Assert.Equal((350, "350", "350"), (PlayerPrefs.GetInt("Cash"), HomePanelControl.Instance.CashText.text, GarageControl.Instance.CashText.text));
    }

    [Fact]
    public void BuyingNoAdsRemovesTheAds()
    {
        StartGame();
        Host.Run(0.2f);
        var ads = AdController.Instance;
        ads.PurchaseNoAdsVIP();
        // The VIP purchase sets NoAdsPurchased but leaves SubsPaidOnePeriod at 0. The plain
        // purchase then sets it to 1.
        Assert.Equal((1, 0), (PlayerPrefs.GetInt("NoAdsPurchased"), PlayerPrefs.GetInt("SubsPaidOnePeriod")));
        ads.PurchaseNoAds();
        Assert.Equal((1, 1), (PlayerPrefs.GetInt("NoAdsPurchased"), PlayerPrefs.GetInt("SubsPaidOnePeriod")));
        // Each of the two purchases destroys the banner, which gives the count of 2, and the
        // no-ads button is hidden.
        Assert.Equal((2, false), (Count("banner destroyed"), HomePanelControl.Instance.NoAdsButton.activeSelf));
        ads.ShowInterstitial();
        // After buying, ShowInterstitial neither shows an ad nor sets DifferentRuleApplied.
        Assert.Equal((false, 0), (ads.DifferentRuleApplied, Count("InterstitialAd YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID shown")));
    }

    [Fact]
    public void FirebaseStartsOnlineOrWhenAskedOffline()
    {
        int initialized = 0, remoteConfigReady = 0;
        // The counters subscribe to static events, which outlive both this test instance and
        // Restart. That is why the finally block removes them.
        Action onInitialized = () => initialized++, onReady = () => remoteConfigReady++;
        FirebaseController.OnFirebaseInitialized += onInitialized;
        FirebaseController.OnFirebaseRemoteConfigServiceReady += onReady;
        try
        {
            StartGame();
            var firebase = FirebaseController.Instance;
            Assert.True(FirebaseController.remoteConfig);
            Host.Run(0.2f);
            // SpinWait.SpinUntil waits in real time, up to the timeout, for the flag, because
            // Host.Run alone does not prove that initialization has finished.
            Assert.True(SpinWait.SpinUntil(() => firebase.isFirebaseInitialized, 2000));
            Assert.Equal(1, initialized);
            Restart();
            Application.internetReachability = NetworkReachability.NotReachable;
            StartGame();
            firebase = FirebaseController.Instance;
            Host.Run(1);
            // While offline, initialization is attempted but does not finish even after 1 s of
            // frames and a 200 ms wait.
            Assert.False(SpinWait.SpinUntil(() => firebase.isFirebaseInitialized, 200));
            Assert.True(firebase.isInitializedCalled);
            // Asking for the delayed start while still offline brings initialization to completion
            // within 0.6 s of frames.
            firebase.EnableFireBaseOnDelay();
            Host.Run(0.6f);
            Assert.True(SpinWait.SpinUntil(() => firebase.isFirebaseInitialized, 2000));
            firebase.OnFirebaseRemoteConfigServiceReadyStatus();
            // initialized counts one completion per run, which gives 2. remoteConfigReady comes
            // only from the direct call.
            Assert.Equal((2, 1), (initialized, remoteConfigReady));
        }
        finally
        {
            FirebaseController.OnFirebaseInitialized -= onInitialized;
            FirebaseController.OnFirebaseRemoteConfigServiceReady -= onReady;
        }
    }

    [Fact]
    public void TrainsArePooledPlacedByRotationAndRespawned()
    {
        // The template train stays inactive, and spawned trains are made from it. Fixing both
        // spawn rates at 1 s makes the later timing exact.
        var train = new GameObject("Train");
        train.SetActive(false);
        train.AddComponent<EnemyCarControl>();
        var container = new GameObject("Trains");
        var spawner = new GameObject("Spawner").AddComponent<TrainSpwaner>();
        spawner.train = train;
        spawner.EnemyCarsContainer = container;
        spawner.spawnRateMin = spawner.SpawnRateMax = 1;
        spawner.transform.position = new Vector3(1, 2, 0);
        GameObject last = null;
        // Each train appears 6 units from the spawner at (1, 2) in the direction set by its
        // rotation: 90 gives +x to (7, 2), -90 gives (-5, 2), 0 gives (1, -4) and 180 gives (1,
        // 8).
        foreach (var (rotation, at) in new[] { (90, new Vector3(7, 2, 0)), (-90, new Vector3(-5, 2, 0)), (0, new Vector3(1, -4, 0)), (180, new Vector3(1, 8, 0)) })
        {
            spawner.rotation = rotation;
            spawner.transform.eulerAngles = new Vector3(0, 0, rotation);
            spawner.SpawnTrain();
            // Only two trains are pooled, and each spawn reuses slot (spawnCounter - 1) % 2. Four
            // spawns therefore cycle through two objects, and this index always picks the latest
            // one.
            last = spawner.Trains[(spawner.spawnCounter - 1) % 2];
            Assert.Equal(at, last.transform.position);
            Assert.InRange(last.GetComponent<EnemyCarControl>().speed, 4, 6);
        }
        Assert.Equal(2, spawner.Trains.Count);
        Assert.All(spawner.Trains, t => Assert.Same(container.transform, t.transform.parent));
        spawner.StopSpawnTrain();
        Host.Run(0.5f);
        // The last train was spawned at rotation 180 and keeps moving after spawning stops. In 0.5
        // s it falls by half its speed from y = 8.
        Assert.Equal(8 - 0.5f * last.GetComponent<EnemyCarControl>().speed, last.transform.position.y, 2);
        spawner.SpawnTrain();
        // Four spawns left the counter at 4. One direct spawn and one timed spawn at 1 s bring it
        // to 6, and stopping holds it there for the next 2 s.
        Host.Run(1.05f);
        Assert.Equal(6, spawner.spawnCounter);
        spawner.StopSpawnTrain();
        Host.Run(2);
        Assert.Equal(6, spawner.spawnCounter);
    }

    [Fact]
    public void StartLineFadesWhenACarCrosses()
    {
        var line = new GameObject("Start Line");
        line.AddComponent<SpriteRenderer>();
        var text = new GameObject("Text");
        text.AddComponent<TextMesh>();
        text.transform.parent = line.transform;
        var fade = new GameObject("Fade");
        fade.AddComponent<SpriteRenderer>();
        line.AddComponent<StartLineControl>().FadeObject = fade;
        // A trigger entry from a collider tagged "Car" starts the fade. SendMessage delivers it as
        // the engine would.
        line.SendMessage("OnTriggerEnter2D", new GameObject("Car") { tag = "Car" }.AddComponent<Collider2D>());
        Host.Run(0.55f);
        // Within 0.55 s the line, the fade object and the text all reach alpha 0, and the text
        // shrinks to scale 0.25.
        Assert.Equal((0f, 0f, 0f), (line.GetComponent<SpriteRenderer>().color.a, fade.GetComponent<SpriteRenderer>().color.a, text.GetComponent<TextMesh>().color.a));
        Assert.Equal(0.25f, text.transform.localScale.x, 3);
    }

    [Fact]
    public void SpriteDisablerHidesBobsAndFadesOnACar()
    {
        SpriteDisabler Sprite(float x, float scale)
        {
            var go = new GameObject("Sprite");
            go.AddComponent<SpriteRenderer>();
            go.transform.localPosition = new Vector3(x, 0, 0);
            go.transform.localScale = new Vector3(scale, scale, 1);
            return go.AddComponent<SpriteDisabler>();
        }
        // A sprite without disableOnColllide gets its renderer disabled, while flagged sprites
        // stay visible.
        var hidden = Sprite(0, 1);
        var small = Sprite(-1, 0.25f);
        small.disableOnColllide = small.UpdownAnimationX = true;
        var big = Sprite(0, 2);
        big.disableOnColllide = big.UpdownAnimationY = true;
        Host.Run(0.5f);
        Assert.Equal((false, true), (hidden.GetComponent<SpriteRenderer>().enabled, small.GetComponent<SpriteRenderer>().enabled));
        // The bob offset is 0.3: the small sprite moves from x -1 to -1.3 at 0.5 s and is back at
        // -1 at 1 s. The big sprite reaches y 0.3 at 0.5 s.
        Assert.Equal(-1.3f, small.transform.localPosition.x, 1);
        Assert.Equal(0.3f, big.transform.localPosition.y, 1);
        Host.Run(0.5f);
        Assert.Equal(-1f, small.transform.localPosition.x, 1);
        var car = new GameObject("Car") { tag = "Car" }.AddComponent<Collider2D>();
        small.gameObject.SendMessage("OnTriggerEnter2D", car);
        big.gameObject.SendMessage("OnTriggerEnter2D", car);
        Host.Run(0.55f);
        // After a car touches them, both sprites fade to alpha 0 within 0.55 s and grow: 0.25
        // becomes 0.5 and 2 becomes 3.2.
        Assert.Equal((0f, 0f), (small.GetComponent<SpriteRenderer>().color.a, big.GetComponent<SpriteRenderer>().color.a));
        Assert.Equal((0.5f, 3.2f), (small.transform.localScale.x, big.transform.localScale.x));
    }

    [Fact]
    public void ShadowSitsByTheCarRotation()
    {
        var shadow = Shadow();
        // The offset is linear in angle within each quarter turn, not trigonometric. For example,
        // 45° gives -0.125 on each axis, half of the 0.25 offset, and -200° gives 20/90 and 70/90
        // of 0.25, which is -0.0556 and 0.1944.
        foreach (var (rotation, x, y) in new[] { (0f, 0f, -0.25f), (45f, -0.125f, -0.125f), (135f, -0.125f, 0.125f), (-200f, -0.0556f, 0.1944f) })
        {
            Vector3 at = ShadowAt(shadow, rotation);
            Assert.Equal(x, at.x, 4);
            Assert.Equal(y, at.y, 4);
        }
    }

    [Fact]
    public void WalkAnimationCyclesAndStops()
    {
        var walker = new GameObject("Walker");
        var renderer = walker.AddComponent<SpriteRenderer>();
        var idle = renderer.sprite = new Sprite();
        var animator = walker.AddComponent<SpriteAnimator>();
        Sprite[] frames = animator.sprites = new[] { new Sprite(), new Sprite(), new Sprite() };
        animator.FPS = 10;
        // The first frame runs before the animation starts, so the sprite set before the animator
        // was added is still showing.
        Host.Frame(0.1f);
        animator.PlayWalkingAnimation();
        var shown = new List<Sprite> { renderer.sprite };
        for (int i = 0; i < 3; i++)
        {
            Host.Frame(0.1f);
            shown.Add(renderer.sprite);
        }
        // At 10 FPS with 0.1 s frames, the first sprite appears at once and each frame advances
        // one sprite, wrapping back to frames[0] after the third.
        Assert.Equal(new[] { frames[0], frames[1], frames[2], frames[0] }, shown);
        animator.StopWalkingAnimation();
        Host.Frame(0.1f);
        // Stopping the animation restores the sprite that was showing before it played.
        Assert.Same(idle, renderer.sprite);
    }

    [Fact]
    public void SpriteChangerShowsItsSprite()
    {
        var go = new GameObject("Sprite");
        go.AddComponent<SpriteRenderer>();
        var changer = go.AddComponent<SpriteChanger>();
        changer.sprite = new Sprite();
        changer.ChangeSprite();
        Assert.Same(changer.sprite, go.GetComponent<SpriteRenderer>().sprite);
    }
}

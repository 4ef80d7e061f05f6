// The program's start. It does the engine's part only: it builds the objects that scenes 0 and 1
// would hold, wired as a scene wires them, with blank placeholder sprites, then runs about three
// seconds of frames and prints what a player would see.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    public static void Main()
    {
        // The builder is registered before anything runs. Frame looks scene 1 up with the
        // dictionary indexer when a load is pending, and it would throw KeyNotFoundException
        // without this entry.
        Host.Scenes[1] = BuildGameScene;
        // Scene 0 is built directly rather than loaded, so its objects wake at once and start on
        // the first frame.
        BuildStartScene();
        // Three seconds at the default 1/60 s gives Math.Round(3 / (1/60f)) = 180 frames.
        Host.Run(3);

        Console.WriteLine();
        // Scene 1 counts as loaded only when no live StartSceneControl is found and
        // GarageControl.Instance converts to true. A destroyed or unset instance converts to
        // false.
        bool loaded = !Object.FindObjectOfType<StartSceneControl>() && GarageControl.Instance;
        Console.WriteLine(loaded ? "Scene 1 is loaded, scene 0 is gone" : "Scene 0 is still loaded");
        Console.WriteLine("Version: " + Object.FindObjectOfType<AppVersion>().txtVersion.text);
        // Prints one line per car button, section by section. A button is locked or selected when
        // its lock or frame object is active, and its video count is shown only while VideoText is
        // not empty.
        foreach (SubGarageControl sub in GarageControl.Instance.SubGarages)
            foreach (ButtonControl button in sub.CarButtons)
                Console.WriteLine($"{sub.name} car {button.CarId}: {(button.LockIcon.activeSelf ? "locked" : "unlocked")}"
                    + (button.SelectedFrame.activeSelf ? ", selected" : "")
                    + (button.isVideoButton && button.VideoText.text != "" ? $", {button.VideoText.text} videos remaining" : ""));
        AdController ads = AdController.Instance;
        Console.WriteLine("Banner: " + (ads.BannerLoaded && !ads.isPremiumUser ? "shown" : "hidden"));
        Console.WriteLine("Music: " + (AudioManager.Instance.MusicSource.isPlaying ? "playing" : "stopped"));
    }

    /// <summary>
    /// Objects made by Add wait here, inactive, until Activate turns them on. Activate clears the
    /// list, so building scene 1 does not switch scene 0's objects on again.
    /// </summary>
    static readonly List<GameObject> built = new List<GameObject>();

    /// <summary>
    /// An object that stays inactive until the scene is complete, so its fields are set before
    /// its Awake, as a scene's are.
    /// </summary>
    static T Add<T>(string name) where T : Component
    {
        var go = new GameObject(name);
        // The object is made inactive before AddComponent because AddComponent runs Host.Sync,
        // which would otherwise send Awake at once to a MonoBehaviour on an active object.
        go.SetActive(false);
        built.Add(go);
        return go.AddComponent<T>();
    }

    /// <summary>
    /// In this file views hold only Text or Image components, which Sync never wakes, so they can
    /// be active from the start.
    /// </summary>
    static T View<T>(string name) where T : Component => new GameObject(name).AddComponent<T>();

    static void Activate()
    {
        // Each SetActive runs a Sync, so Awake runs object by object in the order Add created
        // them. An Awake that reads another class's Instance sees only objects that were added
        // earlier.
        foreach (GameObject go in built)
            go.SetActive(true);
        built.Clear();
    }

    /// <summary>Scene 0; returns its three splash images.</summary>
    public static Image[] BuildStartScene()
    {
        var start = Add<StartSceneControl>("StartScene");
        var splashes = new List<Image>();
        // The scene sets the private serialized fields.
        foreach (string field in new[] { "splash_iPhoneX", "splash_iPhone", "splash_iPad" })
        {
            splashes.Add(View<Image>(field));
            // If StartSceneControl had no field of that name, GetField would return null and
            // SetValue would throw. splashes[^1] is the image just added.
            typeof(StartSceneControl).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(start, splashes[^1]);
        }
        Activate();
        return splashes.ToArray();
    }

    /// <summary>Scene 1: the home, settings and garage of the game.</summary>
    public static void BuildGameScene()
    {
        Add<UICameraControl>("UICamera");
        Add<AppVersion>("Version").txtVersion = View<Text>("Version Text");

        var audio = Add<AudioManager>("Audio");
        // The AudioSource goes on the same inactive object. It is a Behaviour, not a
        // MonoBehaviour, so Sync sends it no messages.
        audio.MusicSource = audio.gameObject.AddComponent<AudioSource>();
        audio.MusicSource.clip = new AudioClip { name = "Music" };
        audio.Clips = new[] { new AudioClip { name = "Button" }, new AudioClip { name = "Unlock" } };

        Add<TimerManager>("Timer");
        Add<AdController>("Ads").IntrestitialDelay = 30;
        Add<FirebaseController>("Firebase");

        var home = Add<HomePanelControl>("Home");
        home.CashText = View<Text>("Cash Text");
        home.NoAdsButton = new GameObject("No Ads Button");
        home.RandomUnlockButton = new GameObject("Random Unlock Button");

        var settings = Add<SettingsPanelControl>("Settings");
        settings.settingsButton = View<Image>("Settings Button");
        settings.SettingsBG = View<Image>("Settings Background");
        settings.AudioButton = View<Image>("Audio Button");
        settings.VibrationButton = View<Image>("Vibration Button");
        settings.RestorePurchaseButton = View<Image>("Restore Button");
        settings.GDPRButton = View<Image>("GDPR Button");
        // The menu starts closed: background folded, buttons at scale 0.
        settings.SettingsBG.transform.localScale = new Vector3(0, 1, 1);
        foreach (Image button in new[] { settings.AudioButton, settings.VibrationButton, settings.RestorePurchaseButton, settings.GDPRButton })
            button.transform.localScale = new Vector3(0, 0, 0);

        var garage = Add<GarageControl>("Garage");
        garage.CashText = View<Text>("Garage Cash Text");
        var panel = Add<SelectedCarPanelControl>("Selected Car Panel");
        var vipPanel = new GameObject("VIP Panel");
        vipPanel.SetActive(false);
        // Each section covers indices from its minimum up to, but not including, its maximum. That
        // gives 4, 2 and 2 buttons, covering indices 0 to 7 with no gap.
        garage.SubGarages = new[] { Section("Normal", 0, 4), Section("Video", 4, 6), Section("Legendary", 6, 8) };
        foreach (SubGarageControl sub in garage.SubGarages)
        {
            // Section cannot set these, because the garage, the panel and the shared, inactive VIP
            // panel are made outside it. The sections are still inactive, so these fields are in
            // place before Activate wakes them.
            sub.Garage = garage;
            sub.SCPC = panel;
            sub.VIPPanel = vipPanel;
        }
        garage.SubGarages[0].Normal = true;
        garage.SubGarages[1].Video = true;
        garage.SubGarages[2].Legendary = true;
        // When Frame builds this scene for a pending load, the build happens before Frame's Start
        // pass, so every object here also gets Start in that same frame.
        Activate();
    }

    static SubGarageControl Section(string name, int indexMin, int indexMax)
    {
        var sub = Add<SubGarageControl>(name);
        sub.IndexMin = indexMin;
        sub.IndexMax = indexMax;
        sub.UnlockedCar = new List<int>();
        sub.LockedCar = new List<int>();
        // For example, Section("Video", 4, 6) gives count 2, with sprites named Car 4 and Car 5 in
        // slots 0 and 1.
        int count = indexMax - indexMin;
        sub.CarButtons = new ButtonControl[count];
        sub.CarSprites = new Sprite[count];
        sub.CarShadowSprites = new Sprite[count];
        for (int i = 0; i < count; i++)
        {
            sub.CarSprites[i] = new Sprite { name = "Car " + (indexMin + i) };
            sub.CarShadowSprites[i] = new Sprite { name = "Car Shadow " + (indexMin + i) };
            var button = Add<ButtonControl>(name + " Car Button " + i);
            button.CarImage = View<Image>("Car Image");
            // The lock, frame and view objects are not parented to the button, so they stay active
            // while the button waits inactive.
            button.LockIcon = new GameObject("Lock");
            button.SelectedFrame = new GameObject("Selected Frame");
            button.VideoText = View<Text>("Videos Remaining");
            sub.CarButtons[i] = button;
        }
        return sub;
    }
}

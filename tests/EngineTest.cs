using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

// The engine's state (PlayerPrefs, live objects, the console) is shared: one test at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a fresh engine and reads what the console printed.</summary>
public abstract class EngineTest
{
    protected const float Step = 1 / 60f;
    readonly StringWriter output = new StringWriter();

    protected EngineTest()
    {
        Console.SetOut(output);
        Restart();
    }

    protected void Restart()
    {
        Host.Reset();
        output.GetStringBuilder().Clear();
    }

    protected int Count(string printed) => Regex.Matches(output.ToString(), Regex.Escape(printed)).Count;

    /// <summary>Scene 1 as the example builds it, after its first frame.</summary>
    protected static void StartGame()
    {
        Program.BuildGameScene();
        Host.Frame(Step);
    }

    protected static ButtonControl Car(int section, int index) => GarageControl.Instance.SubGarages[section].CarButtons[index];

    /// <summary>What the player sees on a car button.</summary>
    protected static string State(ButtonControl b) =>
        (b.LockIcon.activeSelf ? "locked" : "unlocked") + (b.SelectedFrame.activeSelf ? " selected" : "")
        + (b.isVideoButton && b.VideoText.text != "" ? " " + b.VideoText.text : "");

    protected static string[] AllCars() => GarageControl.Instance.SubGarages.SelectMany(s => s.CarButtons).Select(State).ToArray();

    protected static ShadowControl Shadow()
    {
        var car = new GameObject("Car");
        car.AddComponent<Rigidbody2D>();
        var shadow = car.AddComponent<ShadowControl>();
        shadow.CarShadow = new GameObject("Shadow");
        return shadow;
    }

    protected static Vector3 ShadowAt(ShadowControl shadow, float rotation)
    {
        shadow.GetComponent<Rigidbody2D>().rotation = rotation;
        Host.Frame(Step);
        return shadow.CarShadow.transform.localPosition;
    }
}

using System;
using System.IO;
using System.Linq;
using ChartboostSDK;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty world with its own data folder and runs the game through the
/// host, as a player would; what the game and the stand-ins print is kept.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly string folder = Path.Combine(Path.GetTempPath(), "xc-tests-" + Guid.NewGuid().ToString("N"));
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected GameTest()
    {
        Directory.CreateDirectory(folder);
        Console.SetOut(output);
        Engine.Reset(folder);
        MobileAds.Reset();
        Chartboost.Reset();
        Advertisement.Reset();
        RCC_Settings.Reset();
        UnityPurchasing.AnswerPaid(false);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Directory.Delete(folder, true);
        Assert.DoesNotContain("Exception", output.ToString());
    }

    /// <summary>
    /// Starts the game at the menu and runs the commands; returns what they printed.
    /// </summary>
    protected string Start(params string[] commands)
    {
        return Calls(Host.Start) + Do(commands);
    }

    protected string Do(params string[] commands)
    {
        return Calls(() => Array.ForEach(commands, Host.Run));
    }

    /// <summary>
    /// From the menu's main panel into challenge N, its Start run.
    /// </summary>
    protected string PlayLevel(int level)
    {
        return Do("click PlayBtn", "click SelectVehicleBtn", "click Level" + level, "wait 1.6");
    }

    /// <summary>
    /// A saved game where challenges up to N are open, started and taken straight into N.
    /// </summary>
    protected void StartWithLevelOpen(int level)
    {
        PlayerPrefs.SetInt("Level", level);
        Start();
        PlayLevel(level);
    }

    protected string Calls(Action call)
    {
        int from = output.GetStringBuilder().Length;
        call();
        return output.ToString().Substring(from);
    }

    protected bool AdsRemovedFlag
    {
        get { return File.ReadAllBytes(Path.Combine(folder, "ExtremeChallengesData.WelneVex")).Single() == 1; }
    }

    /// <summary>
    /// The object of that name, shown or not.
    /// </summary>
    protected static GameObject Named(string name)
    {
        return Engine.Objects.First(o => o.name == name);
    }

    protected static bool Shown(string name)
    {
        return GameObject.Find(name) != null;
    }

    protected static T Part<T>(string name)
    {
        return Named(name).GetComponent<T>();
    }

    protected static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.True((expected - actual).magnitude < 0.01f, "expected " + expected + ", was " + actual);
    }

    protected static bool Turned(Quaternion actual, Quaternion expected)
    {
        return Math.Abs(expected.x * actual.x + expected.y * actual.y + expected.z * actual.z + expected.w * actual.w) > 0.9999f;
    }

    protected static void Facing(Quaternion expected, Quaternion actual)
    {
        Assert.True(Turned(actual, expected), "the rotation differs");
    }
}

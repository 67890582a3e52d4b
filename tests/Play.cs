using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the start's scenes as a player does, through the engine stand-in's host members.</summary>
static class Play
{
    /// <summary>A fresh world with the start's build list and the scene loaded; no frame run yet.</summary>
    public static void Fresh(string scene = "title")
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Host.Reset();
        Scenes.Register();
        Host.Load(scene);
    }

    public static void Frames(int n = 1)
    {
        for (int i = 0; i < n; i++) Host.Frame();
    }

    public static void Click(string name)
    {
        Assert.True(Host.Click(name), name + " is not on the screen:\n" + Host.Printout());
        Frames(2);
    }

    public static void Swipe(float fromX, float toX, float y = 360)
    {
        Host.Touch(fromX, y);
        Host.Frame();
        Host.Move(toX, y);
        Host.Frame();
        Host.Release();
        Frames(2);
    }

    /// <summary>From a fresh title: Play, then the frames the loading view takes.</summary>
    public static void ToGarage()
    {
        Frames();
        Click("Play");
        Frames(2);
        Assert.Equal("garage", Application.loadedLevelName);
        Frames();
    }

    /// <summary>From the garage: the level menu, the level's row and Play.</summary>
    public static void ToLevel(int level = 1)
    {
        Click("Play");
        for (int i = 1; i < level; i++) Click("Right");
        Click("Play");
        Frames(2);
        Assert.Equal(level, Application.loadedLevel);
        Frames();
    }

    /// <summary>Holds the gas pedal until the win panel shows, or the frames run out.</summary>
    public static void DriveToFinish(int frames = 400)
    {
        Host.Touch(1200, 650);
        for (int i = 0; i < frames && !Shown.Contains("Retry"); i++) Host.Frame();
        Host.Release();
        Frames();
    }

    public static T Find<T>(string tag) where T : Component
    {
        return GameObject.FindGameObjectWithTag(tag).GetComponent<T>();
    }

    public static string Shown { get { return Host.Printout(); } }

    public static int Printed(string text)
    {
        return Host.Log.Count(l => l.Contains(text));
    }
}

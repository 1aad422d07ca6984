using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static, as in Unity: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a new run of the program would and plays the host's own scenes with its commands.
/// </summary>
public abstract class Played
{
    protected static readonly string[] ThroughScene2 =
        { "load Scene2", "run 1", "drive BusStop1", "run 5", "drive BusStop2", "run 5", "drive School", "run 8" };

    // The player's log (Debug.Log) of this test.
    protected readonly StringWriter Log = new StringWriter();

    protected Played()
    {
        Console.SetError(Log);
        PlayerPrefs.DeleteAll();
        reward.DollarsCount = 0;
        levelSelection.restart = false;
        GamesInstruction.LetsStart = false;
        Application.quitting = false;
        Time.timeScale = 1;
        foreach (var tag in admob.Admob.Instance().banners.ToList()) admob.Admob.Instance().removeNativeBanner(tag);
    }

    // Plays the commands and returns what they printed.
    protected static string Play(params string[] commands)
    {
        var screen = new StringWriter();
        var console = Console.Out;
        Console.SetOut(screen);
        try { foreach (var command in commands) Host.Command(command); }
        finally { Console.SetOut(console); }
        return screen.ToString();
    }

    protected static GameObject Object(string name) => PlayerLoop.Objects.First(o => o.name == name);

    protected static bool Shown(string name) => GameObject.Find(name) != null;

    protected static Vector3 At(string name) => Object(name).transform.position;

    protected static string Paint(string name) => Object(name).GetComponent<Renderer>().material.mainTexture.name;
}

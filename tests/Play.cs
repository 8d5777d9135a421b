using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The scripts share static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a new run of the program would: saved data in a file of its own, time running,
/// nothing held, on a desktop; it loads its scene through the host's own scene builders.
/// </summary>
public abstract class Play : IDisposable
{
    static readonly string desktop = SystemInfo.operatingSystem;

    protected Play()
    {
        PlayerPrefs.path = Path.GetTempFileName();
        Time.timeScale = 1;
        Input.keys.Clear();
        Input.touches.Clear();
        SystemInfo.operatingSystem = desktop;
        Application.quitting = false;
        GarageController.buyON = 0;
    }

    public void Dispose() => File.Delete(PlayerPrefs.path);

    protected static void Save(string key, int value) => PlayerPrefs.SetInt("CityDriftRacing_" + key, value);
    protected static int Saved(string key) => PlayerPrefs.GetInt("CityDriftRacing_" + key);

    protected static void Open(string scene) => Program.Start(scene);
    protected static void Wait(float seconds) => Program.Wait(seconds);
    protected static void Click(string text) => Assert.True(Program.Click(text), "no button " + text);

    protected static void Hold(params string[] keys) => Program.Hold(keys);

    protected static void WaitFor(Func<bool> condition)
    {
        for (int frame = 0; frame < 10000 && !condition(); frame++) Wait(Program.Step);
        Assert.True(condition());
    }

    protected static List<string> Labels => GUI.drawn.Where(item => item.kind == "label").Select(item => item.text).ToList();
    protected static int FontSize(string label) => GUI.drawn.Last(item => item.text == label).fontSize;

    protected static Transform Find(string name) => GameObject.Find(name).transform;
    protected static bool Playing(string sound) => GameObject.Find(sound).audio.isPlaying;
    protected static List<GameObject> Roots(string name) => GameObject.roots.Where(obj => obj.name.StartsWith(name)).ToList();

    /// <summary>From the start of a chase, full speed for 3 s, then the drift of the README's sample (175 pts).</summary>
    protected static void Drift()
    {
        Wait(2.1f);
        Hold("z");
        Wait(3);
        Hold("z", "left");
        Wait(0.3f);
        Hold("z");
        Wait(0.8f);
        Hold("z", "right");
        Wait(1.4f);
        Hold("z");
    }

    /// <summary>Lets go and waits for the Game Over panel.</summary>
    protected static void GameOver()
    {
        Hold();
        WaitFor(() => GameController.gameMode == 3);
    }
}

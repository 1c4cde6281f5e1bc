using System;
using System.IO;
using System.Linq;
using System.Reflection;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The engine stand-in is global: one test at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a new process does, with empty PlayerPrefs, and plays through the host: its
/// scenes, its commands, and the log the game writes.
/// </summary>
public abstract class Play : IDisposable
{
    static Play() => Scenes.Register();

    readonly TextWriter console = Console.Out;
    readonly StringWriter log = new StringWriter();

    protected Play()
    {
        Console.SetOut(log);
        PlayerPrefs.Open(null);
        // The ad plugin's shared video, with no handlers and nothing loaded, as at a process's start.
        foreach (var f in typeof(RewardBasedVideoAd).GetFields(BindingFlags.NonPublic | BindingFlags.Instance))
            f.SetValue(RewardBasedVideoAd.Instance, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
        Time.timeScale = 1;
        Input.mouseX = 0;
        Input.tiltX = null;
    }

    public void Dispose() => Console.SetOut(console);

    protected string Log => log.ToString();

    protected static string Scene => SceneManager.GetActiveScene().name;

    /// <summary>Saved data from an earlier start.</summary>
    protected static void Saved(params (string key, int value)[] prefs)
    {
        PlayerPrefs.SetInt("Ini", 1);
        foreach (var (key, value) in prefs) PlayerPrefs.SetInt(key, value);
    }

    protected static int Pref(string key) => PlayerPrefs.GetInt(key);

    /// <summary>The host's start: the menu loaded and one frame run.</summary>
    protected static void Menu()
    {
        Engine.Load(0);
        Engine.Frame();
    }

    /// <summary>A normal game started from the menu, its intro running.</summary>
    protected static void Game()
    {
        Menu();
        Do("click Menu empezarJuego", "wait 2.1");
    }

    /// <summary>Playing, after the intro was skipped and the wave text has faded.</summary>
    protected static void Playing()
    {
        Game();
        Do("click Player saltarEscena", "wait 7");
    }

    protected static void Do(params string[] commands)
    {
        foreach (var c in commands) Program.Run(c);
    }

    protected static GameObject Find(string name) => Engine.Objects.FirstOrDefault(g => g.name == name);

    protected static GameObject Obj(string name) => Find(name) ?? throw new ArgumentException(name);

    protected static T Get<T>(string name) => Obj(name).GetComponent<T>();

    protected static string Text(string name) => Get<Text>(name).text;

    protected static PlayerController Player => Get<PlayerController>("Player");

    protected static LevelsController Levels => Get<LevelsController>("Player");

    protected static BurbleChatFalls[] Pieces => Engine.Objects.Select(g => g.GetComponent<BurbleChatFalls>()).Where(p => p != null).ToArray();
}

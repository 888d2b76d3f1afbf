using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the game afresh: the scenes the start builds, an empty PlayerPrefs
/// file of its own, the game's static state as a new run has it.</summary>
public abstract class GameTest : IDisposable
{
    static bool registered;
    readonly string prefs = Path.GetTempFileName();

    protected GameTest()
    {
        if (!registered) { Scenes.Register(); registered = true; }
        Engine.Output = line => { };
        File.Delete(prefs);
        Engine.Reset(prefs);
        MusicPlayer.created = false;
        MainMenu.ambienceVolume = MainMenu.sfxVolume = 1;
        GameManagerScript.gravity = 0;
        ShipCheckPoint.currentCheckpointPlayer1 = ShipCheckPoint.currentCheckpointPlayer2 = 0;
        ShipCheckPoint.currentLapPlayer1 = ShipCheckPoint.currentLapPlayer2 = 0;
        ProfilesManager.profilesDic.Clear();
        ScreenResolution.cachedRes = false;
    }

    public void Dispose()
    {
        Assert.Empty(Engine.Exceptions);
        File.Delete(prefs);
    }

    protected static void Load(object scene) { Engine.LoadScene(scene.ToString()); }
    protected static void Wait(float seconds) { Engine.RunFrames((int)Math.Round(seconds * 60)); }
    protected static void Hold(KeyCode key) { Input.SetKey(key, true); }
    protected static void Release(KeyCode key) { Input.SetKey(key, false); }
    protected static void Press(KeyCode key) { Hold(key); Engine.Frame(); Release(key); Engine.Frame(); }
    protected static void Type(string text) { Input.Type(text); Engine.Frame(); }
    protected static GameObject Obj(string name) { return Engine.FindAny(name); }
    protected static T Get<T>(string name) where T : Component { return Obj(name).GetComponent<T>(); }
    protected static bool Drawn(string text) { return Engine.LastGui.Any(l => l.Contains(text)); }

    protected static ShipController Ship(int n) { return Get<ShipController>("Player" + n); }

    /// <summary>A match with ranked matches off, the ships under control, their weapon menus open.</summary>
    protected static void Match(int scene)
    {
        PlayerPrefs.SetInt("TurboRanking", 0);
        Load(scene);
        Wait(2.1f);
    }

    /// <summary>Closes player 1's weapon menu and flies it up off its pad.</summary>
    protected static void TakeOff()
    {
        Press(KeyCode.F);
        Hold(KeyCode.W);
        Wait(0.3f);
        Release(KeyCode.W);
        Wait(0.2f);
    }

    protected static int Count<T>() where T : Component { return UnityEngine.Object.FindObjectsOfType(typeof(T)).Length; }
}

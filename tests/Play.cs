using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Boots the scripts on the stand-in engine with a fresh data folder, as a player would start the game.</summary>
public abstract class Play : IDisposable
{
    protected readonly string data = Path.Combine(Path.GetTempPath(), "play-" + Guid.NewGuid().ToString("N"));

    protected Play()
    {
        Host.SceneBuilder = Scenes.Build;
        Directory.CreateDirectory(data);
    }

    public void Dispose() => Directory.Delete(data, true);

    /// <summary>Starts the program: the menu, scene 0, after its first frames.</summary>
    protected void Boot(int frames = 10)
    {
        Host.Boot(data);
        Frames(frames);
    }

    /// <summary>Starts the program and goes to level scene n with the given prefs set.</summary>
    protected T Level<T>(int n, params (string key, int value)[] prefs) where T : MonoBehaviour
    {
        Boot(1);
        foreach (var (key, value) in prefs) PlayerPrefs.SetInt(key, value);
        SceneManager.LoadScene(n);
        Frames(10);
        return (T)Scenes.script;
    }

    protected static void Frames(int n, float seconds = 0.02f)
    {
        for (int i = 0; i < n; i++) Host.Frame(seconds);
    }

    /// <summary>A tap on the object, then a frame for the flags it raises.</summary>
    protected static void Tap(GameObject o)
    {
        Host.Tap(o);
        Host.Frame();
    }

    protected string SaveFile => Path.Combine(data, "SaveData.xml");
}

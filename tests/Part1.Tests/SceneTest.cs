using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityStub;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts part 1 at Startup on the example's scenes, with its own PlayerPrefs folder.</summary>
public abstract class SceneTest : IDisposable
{
    readonly string data = Path.Combine(Path.GetTempPath(), "part1-" + Guid.NewGuid().ToString("N"));

    protected SceneTest() { Begin(); }

    /// <summary>A new run of the game after this one closed: what was saved is read back, everything else starts over.</summary>
    protected void Restart()
    {
        PlayerPrefs.Save();
        Begin();
    }

    void Begin()
    {
        Engine.Reset(data, 7);
        Part1Scenes.Add();
        Application.LoadLevel("Startup");
        Engine.Step();
    }

    protected static void Do(params string[] commands)
    {
        foreach (string c in commands) CommandLoop.Execute(c.Split(' '), TextWriter.Null);
    }

    protected static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }
    protected static GameObject[] Named(string name) { return Engine.Live<Transform>().Select(t => t.gameObject).Where(g => g.name == name).ToArray(); }
    protected static string[] Labels() { return Engine.Gui.Select(g => g.text).ToArray(); }

    /// <summary>Stores the prefs as a saved game and starts it from the Startup scene's continue button.</summary>
    protected void Continue(int level, int levelEndScore)
    {
        PlayerPrefs.SetInt("Level", level);
        PlayerPrefs.SetInt("LevelEndScore", levelEndScore);
        Restart();
        Do("press continue", "wait 0.05");
    }

    public void Dispose()
    {
        if (Directory.Exists(data)) Directory.Delete(data, true);
    }
}

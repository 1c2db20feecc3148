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

    protected static GameController Game { get { return Find<GameController>(); } }

    /// <summary>Swipes the waiting ball toward a world point, the way a player aims at a bottle on screen.</summary>
    protected static void Throw(Vector3 target)
    {
        Vector3 to = Camera.main.WorldToScreenPoint(target);
        Do("swipe 640 173 " + to.x + " " + to.y);
    }

    protected static void Throw(int bottle) { Throw(Game.BottlePlane[bottle].transform.position); }

    /// <summary>Runs frames until an object of that name is up, for at most the given seconds.</summary>
    protected static GameObject WaitFor(string name, float seconds)
    {
        for (int i = 0; i < seconds * 60 && Named(name).Length == 0; i++) Engine.Step();
        return Named(name).FirstOrDefault();
    }

    protected static void Load(string scene)
    {
        Application.LoadLevel(scene);
        Engine.Step();
    }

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

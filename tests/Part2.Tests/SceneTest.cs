using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using UnityStub;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts part 2 at Main on the example's scenes, with its own PlayerPrefs folder.</summary>
public abstract class SceneTest : IDisposable
{
    readonly string data = Path.Combine(Path.GetTempPath(), "part2-" + Guid.NewGuid().ToString("N"));

    protected SceneTest()
    {
        Advertisement.ready = true;
        Advertisement.result = ShowResult.Finished;
        Begin("Main");
    }

    /// <summary>A new run of the game after this one closed: what was saved is read back, everything else starts over.</summary>
    protected void Restart(string scene = "Main")
    {
        PlayerPrefs.Save();
        Begin(scene);
    }

    void Begin(string scene)
    {
        Engine.Reset(data, 7);
        Part2Scenes.Add();
        Application.LoadLevel(scene);
        Engine.Step();
    }

    protected static void Do(params string[] commands)
    {
        foreach (string c in commands) CommandLoop.Execute(c.Split(' '), TextWriter.Null);
    }

    protected static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }
    protected static GameObject Named(string name) { return GameObject.Find(name); }
    protected static string TextOf(string name) { return Named(name).GetComponent<Text>().text; }
    protected static float Alpha(string menu) { return Named(menu).GetComponent<CanvasGroup>().alpha; }

    public void Dispose()
    {
        if (Directory.Exists(data)) Directory.Delete(data, true);
    }
}

// Stand-in for the Unity engine's services (UnityEngine, UnityEngine.SceneManagement): time, screen,
// application, PlayerPrefs kept in a file, Resources read from the part's Resources/ folder,
// the log, random numbers and scene loading, as far as the project's scripts call them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityStub;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        /// <summary>
        /// Returns the raw deltaTime without smoothing, whereas Unity's smoothDeltaTime averages it
        /// over recent frames.
        /// </summary>
        public static float smoothDeltaTime { get { return deltaTime; } }
        public static float realtimeSinceStartup { get; private set; }
        public static float timeSinceLevelLoad { get; internal set; }
        public static int frameCount { get; private set; }

        internal static void Reset()
        {
            timeScale = 1;
            time = deltaTime = realtimeSinceStartup = timeSinceLevelLoad = 0;
            frameCount = 0;
        }

        internal static void Advance(float unscaled)
        {
            deltaTime = unscaled * timeScale;
            time += deltaTime;
            timeSinceLevelLoad += deltaTime;
            realtimeSinceStartup += unscaled;
            frameCount++;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720 in this stub, while Unity reports the real window or screen size.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }

    public static class QualitySettings
    {
        public static int vSyncCount;
    }

    public static class Application
    {
        // The smallest PNG: one transparent pixel, the blank placeholder a screenshot writes.
        static readonly byte[] blankPng = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==");

        public static string persistentDataPath { get { return Engine.DataPath; } }
        public static string dataPath { get { return Path.Combine(AppContext.BaseDirectory, "Data"); } }
        public static string loadedLevelName { get { return Engine.SceneName; } }
        public static void LoadLevel(string name) { Engine.Load(name); }
        public static AsyncOperation LoadLevelAsync(string levelName) { return Engine.Load(levelName, true); }
        /// <summary>
        /// This stub only writes the address to the log; Unity hands it to the browser or system
        /// handler.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
        /// <summary>
        /// Writes the fixed blank bytes at once and ignores superSize, whereas Unity captures the
        /// rendered frame, enlarged by superSize.
        /// </summary>
        public static void CaptureScreenshot(string filename, int superSize) { File.WriteAllBytes(filename, blankPng); }

        /// <summary>Writes the PlayerPrefs and ends the run after this frame.</summary>
        public static void Quit()
        {
            PlayerPrefs.Save();
            Engine.Quitting = true;
            Debug.Log("Application.Quit");
        }
    }

    public sealed class AsyncOperation
    {
        public bool isDone { get; internal set; }
        public float progress { get { return isDone ? 1 : 0.9f; } }
    }

    /// <summary>Values in memory; Save() writes them to PlayerPrefs.txt under Application.persistentDataPath, and Engine.Reset reads them back.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        static string FilePath { get { return Path.Combine(Engine.DataPath, "PlayerPrefs.txt"); } }

        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0) { return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteAll() { values.Clear(); }

        /// <summary>The stored keys and values, for the example and the tests to read.</summary>
        public static IEnumerable<KeyValuePair<string, object>> All { get { return values.OrderBy(v => v.Key, StringComparer.Ordinal); } }

        public static void Save()
        {
            Directory.CreateDirectory(Engine.DataPath);
            File.WriteAllLines(FilePath, values.Select(v => (v.Value is int ? "i" : v.Value is float ? "f" : "s") + "\t"
                + Uri.EscapeDataString(v.Key) + "\t" + Uri.EscapeDataString(Convert.ToString(v.Value, CultureInfo.InvariantCulture))));
        }

        internal static void Load()
        {
            values.Clear();
            if (!File.Exists(FilePath)) return;
            foreach (string line in File.ReadAllLines(FilePath))
            {
                string[] p = line.Split('\t');
                string text = Uri.UnescapeDataString(p[2]);
                values[Uri.UnescapeDataString(p[1])] = p[0] == "i" ? int.Parse(text, CultureInfo.InvariantCulture)
                    : p[0] == "f" ? (object)float.Parse(text, CultureInfo.InvariantCulture) : text;
            }
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; private set; }
    }

    public static class Resources
    {
        /// <summary>Reads Resources/path.* beside the assembly as a TextAsset, or null when there is none.</summary>
        public static Object Load(string path)
        {
            string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string folder = Path.GetDirectoryName(full);
            string file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(full) + ".*").FirstOrDefault() : null;
            // Any file comes back as a TextAsset here, while Unity returns the type the asset was
            // imported as.
            return file == null ? null : new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Log.Add(message == null ? "Null" : message.ToString()); }
        public static void LogError(object message) { Log("Error: " + message); }
        /// <summary>Draws only in the editor's scene view, which the stand-in has not.</summary>
        public static void DrawLine(Vector3 start, Vector3 end) { }
    }

    public static class Random
    {
        public static int Range(int min, int max) { return Engine.random.Next(min, Math.Max(min, max)); }
        public static float Range(float min, float max) { return min + (float)Engine.random.NextDouble() * (max - min); }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Engine.Load(sceneName); }
        public static void LoadScene(int sceneBuildIndex) { Engine.Load(sceneBuildIndex); }
        public static AsyncOperation LoadSceneAsync(string sceneName) { return Engine.Load(sceneName, true); }
    }
}

// Stand-in for the Unity engine (UnityEngine): Time, Application, PlayerPrefs, Debug, Input, Screen
// and the attributes the scripts carry. PlayerPrefs live in memory and in the file named by the
// environment variable PLAYERPREFS (default playerprefs.txt).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale { get; set; } = 1f;
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get { return 1f / 60f; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float time { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; }

        public static int loadedLevel { get { return SceneManager.loadedIndex; } }

        public static event Action quitting;

        public static void LoadLevel(string name) { SceneManager.LoadScene(name); }

        public static void LoadLevel(int index) { SceneManager.LoadScene(index); }

        public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }

        public static void Quit()
        {
            PlayerPrefs.Save();
            quitting?.Invoke();
        }
    }

    public static class PlayerPrefs
    {
        private static Dictionary<string, object> prefs;

        private static string FilePath { get { return Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt"; } }

        private static Dictionary<string, object> Prefs
        {
            get
            {
                if (prefs == null)
                {
                    prefs = new Dictionary<string, object>();
                    if (File.Exists(FilePath))
                        foreach (var parts in File.ReadAllLines(FilePath).Select(line => line.Split('\t')).Where(p => p.Length == 3))
                            prefs[parts[0]] = parts[1] == "f" ? (object)float.Parse(parts[2], CultureInfo.InvariantCulture) : int.Parse(parts[2]);
                }
                return prefs;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) { return Prefs.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0f) { return Prefs.TryGetValue(key, out var v) && v is float f ? f : defaultValue; }
        public static void SetInt(string key, int value) { Prefs[key] = value; }
        public static void SetFloat(string key, float value) { Prefs[key] = value; }
        public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
        public static void DeleteAll() { Prefs.Clear(); }

        public static void Save()
        {
            File.WriteAllLines(FilePath, Prefs.Select(p => p.Key + "\t" + (p.Value is float ? "f" : "i") + "\t"
                + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public enum KeyCode
    {
        U = 117,
        LeftShift = 304
    }

    public static class Input
    {
        private static readonly HashSet<KeyCode> queued = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

        /// <summary>For the host: the key goes down on the next frame.</summary>
        public static void QueueKeyDown(KeyCode key) { queued.Add(key); }

        internal static void NextFrame()
        {
            down.Clear();
            down.UnionWith(queued);
            queued.Clear();
        }

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
    }

    public static class Screen
    {
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public RequireComponent(Type type) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>Holds the host's scene builders in build order; a load happens at the end of the frame.</summary>
    public static class SceneManager
    {
        private static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        private static int pending = -1;
        internal static int loadedIndex = -1;

        /// <summary>For the host: adds a scene at the next build index.</summary>
        public static void AddScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }

        public static void LoadScene(string name) { pending = scenes.FindIndex(s => s.Key == name); }

        public static void LoadScene(int index) { pending = index; }

        internal static void LoadPending()
        {
            if (pending < 0 || pending >= scenes.Count)
                return;
            loadedIndex = pending;
            pending = -1;
            EngineLoop.Build(scenes[loadedIndex].Value);
        }
    }
}

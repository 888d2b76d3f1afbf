// Stand-in for the Unity engine's application services: Application (scene loads, Quit), Time,
// Screen (1280 x 720 at first, a fixed list of resolutions), QualitySettings (six named levels),
// PlayerPrefs (Unity's defaults, kept in a text file, written on every change) and Debug.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        public static string loadedLevelName { get; internal set; }
        public static void LoadLevel(int index) { Engine.RequestLoad(index); }
        public static void LoadLevel(string name)
        {
            int index = Engine.SceneIndex(name);
            if (index < 0) Debug.Log("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
            else Engine.RequestLoad(index);
        }
        public static void Quit() { Engine.HasQuit = true; }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float time { get { return (float)Engine.time; } }
        /// <summary>
        /// This stub always gives a sixtieth of a second times timeScale, unlike Unity, where
        /// deltaTime follows the real length of each frame.
        /// </summary>
        public static float deltaTime { get { return Engine.FrameTime * timeScale; } }
    }

    public struct Resolution
    {
        public int width, height;
        public override string ToString() { return width + " x " + height; }
    }

    public static class Screen
    {
        public static readonly Resolution[] resolutions = new[] { R(800, 600), R(1024, 768), R(1152, 648), R(1280, 720), R(1280, 1024), R(1366, 768), R(1600, 900), R(1920, 1080) };
        public static int width { get; private set; }
        public static int height { get; private set; }
        public static Resolution currentResolution { get; private set; }
        public static bool showCursor, lockCursor;

        static Screen() { Reset(); }
        static Resolution R(int w, int h) { return new Resolution { width = w, height = h }; }
        internal static void Reset() { SetResolution(1280, 720, false); showCursor = true; lockCursor = false; }
        /// <summary>
        /// This stub ignores the full argument, unlike Unity, where it also sets full-screen mode.
        /// </summary>
        public static void SetResolution(int w, int h, bool full)
        {
            width = w; height = h;
            currentResolution = R(w, h);
        }
    }

    public static class QualitySettings
    {
        public static readonly string[] names = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
        static int level = 3;
        internal static void Reset() { level = 3; }
        public static int GetQualityLevel() { return level; }
        public static void SetQualityLevel(int index) { level = Mathf.Clamp(index, 0, names.Length - 1); }
        public static void IncreaseLevel(bool applyExpensiveChanges) { SetQualityLevel(level + 1); }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Print(message == null ? "Null" : message.ToString()); }
    }

    /// <summary>Saved settings: one line a key (name, type, value), rewritten on every change.</summary>
    public static class PlayerPrefs
    {
        static string file;
        static Dictionary<string, object> values = new Dictionary<string, object>();

        internal static void Open(string path)
        {
            file = path;
            values = new Dictionary<string, object>();
            if (path == null || !File.Exists(path)) return;
            foreach (string line in File.ReadAllLines(path))
            {
                string[] p = line.Split(new[] { '\t' }, 3);
                if (p.Length < 3) continue;
                string key = Unescape(p[0]);
                if (p[1] == "int") values[key] = int.Parse(p[2], CultureInfo.InvariantCulture);
                else if (p[1] == "float") values[key] = float.Parse(p[2], CultureInfo.InvariantCulture);
                else values[key] = Unescape(p[2]);
            }
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }
        static string Unescape(string s) { return s.Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\\\", "\\"); }

        static void Save()
        {
            if (file == null) return;
            File.WriteAllLines(file, values.Select(kv => Escape(kv.Key) + "\t" +
                (kv.Value is int ? "int\t" + ((int)kv.Value).ToString(CultureInfo.InvariantCulture)
                : kv.Value is float ? "float\t" + ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture)
                : "string\t" + Escape((string)kv.Value))));
        }

        static T Get<T>(string key, T fallback)
        {
            object v;
            return values.TryGetValue(key, out v) && v is T ? (T)v : fallback;
        }
        static void Set(string key, object value) { values[key] = value; Save(); }

        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static int GetInt(string key) { return Get(key, 0); }
        public static float GetFloat(string key) { return Get(key, 0f); }
        public static string GetString(string key) { return Get(key, ""); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }
        public static void DeleteKey(string key) { if (values.Remove(key)) Save(); }
    }
}

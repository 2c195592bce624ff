// Stand-in for the game engine's time, saved preferences, resources, scene loading, application,
// and quality settings.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine {
    public static class Time {
        public const float FixedStep = 0.02f;
        public static float timeScale = 1;
        /// <summary>
        /// Every frame lasts a fixed 0.02 seconds scaled by timeScale, whereas Unity's deltaTime is
        /// the measured frame time. realtimeSinceStartup likewise advances by 0.02 per frame, not
        /// by the wall clock.
        /// </summary>
        public static float deltaTime => FixedStep * timeScale;
        public static float time { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        internal static void Advance() { time += deltaTime; realtimeSinceStartup += FixedStep; }
        internal static void Reset() { time = 0; realtimeSinceStartup = 0; timeScale = 1; }
    }

    /// <summary>Saved preferences, kept in a file: path from the setting PLAYERPREFS, default playerprefs.txt.</summary>
    public static class PlayerPrefs {
        static Dictionary<string, object> values;
        static string path;
        public static string Path {
            get => path ??= Environment.GetEnvironmentVariable("PLAYERPREFS") is string p && p != "" ? p : "playerprefs.txt";
            set { path = value; values = null; }
        }
        static Dictionary<string, object> Values {
            get {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (File.Exists(Path))
                    foreach (string line in File.ReadAllLines(Path)) {
                        string[] f = line.Split('\t');
                        if (f.Length < 3) continue;
                        string key = Unescape(f[1]), v = Unescape(f[2]);
                        values[key] = f[0] == "i" ? int.Parse(v, CultureInfo.InvariantCulture) : f[0] == "f" ? float.Parse(v, CultureInfo.InvariantCulture) : (object)v;
                    }
                return values;
            }
        }
        static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n");
        static string Unescape(string s) => s.Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\\\", "\\");

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteKey(string key) => Values.Remove(key);
        public static void DeleteAll() => Values.Clear();
        public static int GetInt(string key, int d = 0) => Values.TryGetValue(key, out object v) && v is int i ? i : d;
        public static float GetFloat(string key, float d = 0) => Values.TryGetValue(key, out object v) && v is float f ? f : d;
        public static string GetString(string key, string d = "") => Values.TryGetValue(key, out object v) && v is string s ? s : d;
        public static void SetInt(string key, int v) => Values[key] = v;
        public static void SetFloat(string key, float v) => Values[key] = v;
        public static void SetString(string key, string v) => Values[key] = v;
        public static IEnumerable<string> Keys => Values.Keys.OrderBy(k => k, StringComparer.Ordinal);
        public static object Raw(string key) => Values.TryGetValue(key, out object v) ? v : null;
        public static void Save() {
            if (values == null) return;
            File.WriteAllLines(Path, values.OrderBy(p => p.Key, StringComparer.Ordinal).Select(p =>
                (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t" + Escape(p.Key) + "\t" +
                Escape(Convert.ToString(p.Value, CultureInfo.InvariantCulture) ?? "")));
        }
    }

    public static class Resources {
        /// <summary>The prefab the host registered under this path (case-insensitive): the template, not in the scene.</summary>
        public static Object Load(string path) => Engine.Prefab(path);
    }

    public static class Application {
        public static void Quit() { Engine.QuitRequested = true; }
    }

    public static class QualitySettings {
        public static string[] names = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
        public static int level { get; private set; } = 5;
        public static void SetQualityLevel(int index) { level = index; }
    }
}

namespace UnityEngine.SceneManagement {
    public static class SceneManager {
        /// <summary>Loads the scene at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => Engine.RequestScene(sceneName);
    }
}

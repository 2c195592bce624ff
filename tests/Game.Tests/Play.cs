using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests {
    /// <summary>A game started as the host starts it, with its own save file, driven by typed commands.</summary>
    public sealed class Play : IDisposable {
        readonly string folder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        public readonly Shell Shell = new Shell();
        public readonly List<string> Log = new List<string>();

        public Play(string scene, params (string key, object value)[] prefs) {
            CultureInfo.CurrentCulture = new CultureInfo("en-US");
            Directory.CreateDirectory(folder);
            Engine.Reset();
            UnityEngine.Random.InitState(1);
            PlayerPrefs.Path = Path.Combine(folder, "playerprefs.txt");
            Steamworks.SteamAPI.StatsPath = Path.Combine(folder, "steamstats.txt");
            Debug.Sink = Log.Add;
            Scenes.Register();
            Save(prefs);
            Engine.LoadSceneNow(scene);
        }

        public static void Save(params (string key, object value)[] prefs) {
            foreach (var (key, value) in prefs) {
                if (value is int i) PlayerPrefs.SetInt(key, i);
                else if (value is float f) PlayerPrefs.SetFloat(key, f);
                else PlayerPrefs.SetString(key, (string)value);
            }
        }

        /// <summary>Runs the commands; fails on any error the host prints.</summary>
        public string Do(params string[] commands) {
            string output = string.Join("\n", commands.Select(Shell.Run).Where(o => o != ""));
            Assert.DoesNotContain("error:", output);
            return output;
        }

        /// <summary>Runs frames until the condition holds, at most the given number; fails if it never does.</summary>
        public void Until(Func<bool> done, int frames) {
            for (int i = 0; i < frames && !done(); i++) Do("frames 1");
            Assert.True(done());
        }

        public static GameObject Object(string name) => Shell.Find(name);
        public static T Get<T>(string name) => Shell.Find(name).GetComponent<T>();
        public static string Text(string name) => Get<UnityEngine.UI.Text>(name).text;

        /// <summary>Quits and starts the program again on the same save, at the given scene.</summary>
        public void Restart(string scene) {
            Engine.Quit();
            Engine.Reset();
            PlayerPrefs.Path = PlayerPrefs.Path;
            Engine.LoadSceneNow(scene);
        }

        public void Dispose() {
            Engine.Quit();
            Debug.Sink = Console.WriteLine;
            Assert.Empty(Engine.Exceptions);
            try { Directory.Delete(folder, true); } catch (IOException) { }
        }
    }
}

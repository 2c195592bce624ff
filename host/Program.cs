// THE START: plays the engine's part. Registers the game's scenes and prefabs, loads the first
// scene and runs the frame loop, taking the player's typed commands from standard input.
using System;
using System.Globalization;
using UnityEngine;

namespace Host {
    public static class Program {
        public static void Main() {
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = new CultureInfo("en-US");
            Scenes.Register();
            Engine.LoadSceneNow("splash");
            Shell shell = new Shell();
            string line;
            while (!Engine.QuitRequested && (line = Console.ReadLine()) != null) {
                string output = shell.Run(line);
                if (output != "") Console.WriteLine(output);
            }
            if (!Engine.QuitRequested) Engine.Quit();
        }
    }
}

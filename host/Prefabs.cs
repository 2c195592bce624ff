// The game's prefabs (every Resources.Load path), built in code in their plainest working form.
using UnityEngine;
using UnityEngine.UI;
using static Host.Build;

namespace Host {
    public static partial class Prefabs {
        public static void Register() {
            RegisterScores();
            RegisterBuildings();
            RegisterStaff();
            RegisterFactory();
            RegisterEvents();
            RegisterDetails();
        }

        static partial void RegisterScores();
        static partial void RegisterBuildings();
        static partial void RegisterStaff();
        static partial void RegisterFactory();
        static partial void RegisterEvents();
        static partial void RegisterDetails();
    }
}

// Stand-in for the Steam client API (Steamworks): starting and stopping the API and delivering
// queued callbacks. Everything runs locally; nothing talks to a Steam client.
using System;
using System.Collections.Generic;

namespace Steamworks {
    public static class SteamAPI {
        static readonly Queue<Action> pending = new Queue<Action>();
        // Forgets every registered callback: the program that registered them has ended.
        internal static event Action OnShutdown;

        internal static bool Initialized { get; private set; }

        /// <summary>File that keeps the achieved names, one per line; "steamstats.txt" in the working folder.</summary>
        public static string StatsPath { get; set; } = "steamstats.txt";

        public static bool Init() {
            if (Initialized)
                return true;
            SteamUserStats.Load();
            Initialized = true;
            return true;
        }

        /// <summary>Delivers the callbacks queued before this call to the registered handlers.
        /// Callbacks queued by a handler wait for the next call.</summary>
        public static void RunCallbacks() {
            if (!Initialized)
                return;
            int count = pending.Count;
            for (int i = 0; i < count && Initialized; i++)
                pending.Dequeue()();
        }

        public static void Shutdown() {
            if (!Initialized)
                return;
            Initialized = false;
            pending.Clear();
            OnShutdown?.Invoke();
            SteamUserStats.Clear();
        }

        internal static void Post<T>(T value) where T : struct {
            pending.Enqueue(() => Callback<T>.Dispatch(value));
        }
    }
}

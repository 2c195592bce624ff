// Stand-in for the Steam client API (Steamworks): callback registration and the callback structs.
// The API calls queue callbacks; SteamAPI.RunCallbacks delivers them.
using System;
using System.Collections.Generic;

namespace Steamworks {
    public sealed class Callback<T> where T : struct {
        public delegate void DispatchDelegate(T param);

        static readonly List<Callback<T>> registered = new List<Callback<T>>();
        readonly DispatchDelegate func;

        static Callback() {
            SteamAPI.OnShutdown += registered.Clear;
        }

        Callback(DispatchDelegate func) {
            this.func = func;
        }

        /// <summary>Registers func for callbacks of type T. Registering the same method of the
        /// same object again replaces the earlier registration, so it is not called twice.</summary>
        public static Callback<T> Create(DispatchDelegate func) {
            if (func == null)
                throw new ArgumentNullException(nameof(func));
            registered.RemoveAll(c => c.func == func);
            Callback<T> callback = new Callback<T>(func);
            registered.Add(callback);
            return callback;
        }

        internal static void Dispatch(T value) {
            foreach (Callback<T> callback in registered.ToArray())
                callback.func(value);
        }
    }

    public struct UserStatsReceived_t {
        public ulong m_nGameID;
        public EResult m_eResult;
    }

    public struct UserStatsStored_t {
        public ulong m_nGameID;
        public EResult m_eResult;
    }

    public struct UserAchievementStored_t {
        public ulong m_nGameID;
        public string m_rgchAchievementName;
        public uint m_nCurProgress;
        public uint m_nMaxProgress;
    }
}

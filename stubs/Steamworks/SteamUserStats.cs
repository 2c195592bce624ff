// Stand-in for the Steam client API (Steamworks): achievements, kept in a local file
// (SteamAPI.StatsPath) instead of on Steam's servers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Steamworks {
    public static class SteamUserStats {
        // Achieved names, including ones set since the last store.
        static readonly HashSet<string> achieved = new HashSet<string>(StringComparer.Ordinal);
        // Achieved names as last written to the file.
        static readonly HashSet<string> stored = new HashSet<string>(StringComparer.Ordinal);

        internal static void Load() {
            Clear();
            string path = SteamAPI.StatsPath;
            if (!File.Exists(path))
                return;
            foreach (string line in File.ReadAllLines(path)) {
                string name = line.Trim();
                if (name.Length > 0) {
                    achieved.Add(name);
                    stored.Add(name);
                }
            }
        }

        internal static void Clear() {
            achieved.Clear();
            stored.Clear();
        }

        static ulong GameId {
            get { return (ulong)new CGameID(SteamUtils.GetAppID()); }
        }

        /// <summary>Queues a UserStatsReceived_t for this game with k_EResultOK.</summary>
        public static bool RequestCurrentStats() {
            if (!SteamAPI.Initialized)
                return false;
            UserStatsReceived_t received = new UserStatsReceived_t();
            received.m_nGameID = GameId;
            received.m_eResult = EResult.k_EResultOK;
            SteamAPI.Post(received);
            return true;
        }

        public static bool GetAchievement(string name, out bool isAchieved) {
            isAchieved = false;
            if (!SteamAPI.Initialized || string.IsNullOrEmpty(name))
                return false;
            isAchieved = achieved.Contains(name);
            return true;
        }

        public static bool SetAchievement(string name) {
            if (!SteamAPI.Initialized || string.IsNullOrEmpty(name))
                return false;
            achieved.Add(name);
            return true;
        }

        /// <summary>"name" gives the api name; any other key gives "".</summary>
        public static string GetAchievementDisplayAttribute(string name, string key) {
            if (!SteamAPI.Initialized || string.IsNullOrEmpty(name))
                return "";
            return key == "name" ? name : "";
        }

        /// <summary>Writes the achieved names to the file, then queues a UserStatsStored_t and a
        /// UserAchievementStored_t for each achievement stored for the first time.</summary>
        public static bool StoreStats() {
            if (!SteamAPI.Initialized)
                return false;
            UserStatsStored_t result = new UserStatsStored_t();
            result.m_nGameID = GameId;
            List<string> names = achieved.OrderBy(n => n, StringComparer.Ordinal).ToList();
            try {
                File.WriteAllLines(SteamAPI.StatsPath, names);
            } catch (Exception e) when (e is IOException || e is UnauthorizedAccessException) {
                result.m_eResult = EResult.k_EResultFail;
                SteamAPI.Post(result);
                return true;
            }
            result.m_eResult = EResult.k_EResultOK;
            SteamAPI.Post(result);
            foreach (string name in names) {
                if (stored.Add(name)) {
                    UserAchievementStored_t ach = new UserAchievementStored_t();
                    ach.m_nGameID = GameId;
                    ach.m_rgchAchievementName = name;
                    SteamAPI.Post(ach);
                }
            }
            return true;
        }
    }
}

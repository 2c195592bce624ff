// Stand-in for the Steam client API (Steamworks): the local user, their persona name and the app.
using System;

namespace Steamworks {
    public static class SteamUser {
        /// <summary>The local player's fixed id; it is not one of the ids the game treats as
        /// special.</summary>
        public const ulong LocalSteamId = 76561190000000001;

        public static CSteamID GetSteamID() {
            return new CSteamID(SteamAPI.Initialized ? LocalSteamId : 0);
        }
    }

    public static class SteamFriends {
        /// <summary>The setting STEAM_PERSONA, default "Player".</summary>
        public static string GetPersonaName() {
            if (!SteamAPI.Initialized)
                return "";
            string name = Environment.GetEnvironmentVariable("STEAM_PERSONA");
            return string.IsNullOrEmpty(name) ? "Player" : name;
        }
    }

    public static class SteamUtils {
        public const uint LocalAppId = 100000;

        public static AppId_t GetAppID() {
            return new AppId_t(SteamAPI.Initialized ? LocalAppId : 0);
        }
    }
}

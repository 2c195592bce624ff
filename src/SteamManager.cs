using UnityEngine;
using Steamworks;

/// <summary>
/// Starts the Steam API once for the whole game, runs its callbacks every frame so that the stats
/// and achievement answers reach SteamData, and shuts the API down when the game quits.
/// </summary>
public class SteamManager : MonoBehaviour {
    static bool initialized;

    public static bool Initialized {
        get { return initialized; }
    }

    void Awake() {
        if (!initialized) {
            initialized = SteamAPI.Init();
        }
    }

    void Update() {
        if (initialized) {
            SteamAPI.RunCallbacks();
        }
    }

    void OnApplicationQuit() {
        if (initialized) {
            SteamAPI.Shutdown();
            initialized = false;
        }
    }
}

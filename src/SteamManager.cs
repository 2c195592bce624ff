using UnityEngine;
using Steamworks;

/// <summary>
/// Starts the Steam API once, runs its callbacks every frame so that the stats and achievement
/// answers reach SteamData, and shuts the API down when its scene ends or the game quits.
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
        Shutdown();
    }

    // Each scene holds its own SteamManager, so the API lives as long as the scene does.
    void OnDestroy() {
        Shutdown();
    }

    static void Shutdown() {
        if (initialized) {
            SteamAPI.Shutdown();
            initialized = false;
        }
    }
}

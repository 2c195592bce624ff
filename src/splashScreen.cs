using UnityEngine;
using UnityEngine.SceneManagement;

public class splashScreen : MonoBehaviour {

    /// <summary>
    /// Counts frames, not seconds.
    /// </summary>
    int timer;


    // Update is called once per frame
    void Update()
    {
        timer++;

        // Loads after 81 frames, about 1.35 s at 60 fps, so the delay depends on frame rate.
        if (timer > 80)
            SceneManager.LoadScene("menu");
    }
}

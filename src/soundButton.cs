/*
 * Toggles mute on a given AudioSource and labels the button with the music's new state.
 */
using UnityEngine;
using UnityEngine.UI;

public class soundButton : MonoBehaviour {
    public Text text;
    bool sound;

    public void OnOff(AudioSource music) {
        sound = !sound;
        // sound true means muted, which the label shows as MUSIC OFF.
        music.mute = sound;
        if (sound == false) {
            text.text = ("MUSIC ON");
        } else {
            text.text = ("MUSIC OFF");
        }
    }
}

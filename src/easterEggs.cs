/*
 * Counts menu clicks and, once neededClicks is reached, shows EasterEggWindow and records this in
 * PlayerPrefs under the window's name.
 */
using UnityEngine;

public class easterEggs : MonoBehaviour {

    public GameObject EasterEggWindow;
    public int neededClicks;
    int clicks = 0;

    public void MenuClicks() {
        // While that key exists, clicks are no longer counted.
        if (!PlayerPrefs.HasKey(EasterEggWindow.name)) {
            clicks++;
            if (clicks >= neededClicks) {
                EasterEggWindow.SetActive(true);
                PlayerPrefs.SetInt(EasterEggWindow.name, 1);
            }
        }

    }
}

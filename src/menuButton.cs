/*
 * Toggles menu panels from UI buttons, with both methods sharing one menu flag.
 */
using UnityEngine;

public class menuButton : MonoBehaviour {

    bool menu;
    public GameObject buildHeight;

    public void OpenClose(GameObject menuUI) {
        menu = !menu;
        menuUI.SetActive(menu);

        // buildHeight is shown while the menu is open and hidden when it closes.
        if (menu) {
            buildHeight.SetActive(true);
        } else {
            buildHeight.SetActive(false);
        }
    }

    /// <summary>
    /// The same toggle, without touching buildHeight.
    /// </summary>
    public void OpenCloseMenu(GameObject menuUI) {
        menu = !menu;
        menuUI.SetActive(menu);
    }

}

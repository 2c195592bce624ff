using UnityEngine;

public class gamemode : MonoBehaviour {

    private bool mode;  // the current mode

    /// <summary>
    /// Stores 2 under CompanyMode for on.
    /// </summary>
    public void setModeOn () {   // when pressed sets the mode to true
        mode = true;
        PlayerPrefs.SetInt("CompanyMode", 2);
	}

    /// <summary>
    /// Stores 1 under CompanyMode for off.
    /// </summary>
    public void setModeOff () {   // when pressed sets the mode to false
        mode = false;
        PlayerPrefs.SetInt("CompanyMode", 1);
    }
}

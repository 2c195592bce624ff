/*
 * Shows the button only while the company name text is non-empty, rechecked every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class createGame : MonoBehaviour {

    public Text companyName;
    public GameObject button;

	void Update () {

        if (companyName.text != string.Empty)
        {
            button.SetActive(true);
        }
        else
        {
            button.SetActive(false);
        }
	}
}

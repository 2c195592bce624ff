/*
 * Toggles or closes the message window, keeping a flag in step with its active state.
 */
using UnityEngine;

public class messages : MonoBehaviour {
	public GameObject messageWindow;
	private bool opened;

	public void OpenClose () {
		opened = !opened;
		messageWindow.SetActive (opened);
	}

	public void CloseWindow () {
		opened = false;
		messageWindow.SetActive (opened);
	}
}

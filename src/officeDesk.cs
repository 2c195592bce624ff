/*
 * Marks a desk as broken or repaired by toggling its first child's collider and its second child's
 * object.
 */
using UnityEngine;

public class officeDesk : MonoBehaviour {
	public bool broken;
	public bool taken;
	public bool workerAtOffice;

	void Start () {
		// The key includes the position, so each desk's broken state is saved separately; a moved
		// desk will not find its old key.
		if (PlayerPrefs.HasKey ("OfficeBroken" + transform.position)) {
			BreakOffice ();
		}
	}

	public void BreakOffice () {
		transform.GetChild (0).GetComponent<BoxCollider> ().enabled = false;
		transform.GetChild (1).gameObject.SetActive (true);
		PlayerPrefs.SetInt ("OfficeBroken" + transform.position, 1);
		broken = true;
	}

	public void RepairOffice () {
		transform.GetChild (0).GetComponent<BoxCollider> ().enabled = true;
		PlayerPrefs.DeleteKey ("OfficeBroken" + transform.position);
		transform.GetChild (1).gameObject.SetActive (false);
		broken = false;
	}
}

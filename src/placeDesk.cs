/*
 * Places an office desk with a cursor-following preview. click loads a translucent desk preview
 * and sets isPlacing. Each frame Update raycasts from the mouse and moves and tints the preview. A
 * left click over a slot tagged OfficeDeskLeft or OfficeDeskRight spawns the real desk and
 * destroys the preview. No money is checked or spent here. Update reads temp only while isPlacing
 * is true, and every path that clears isPlacing also destroys temp.
 */
using UnityEngine;

public class placeDesk : MonoBehaviour {

    GameObject box;
    GameObject temp;
	RaycastHit hit = new RaycastHit();

	bool isPlacing = false;
	bool locked = false;

	public void click(){
		// The preview starts at the point of the last raycast from Update, so before the first
		// frame it may be the zero vector. A second click while placing keeps the one preview.
		if (isPlacing) return;
		temp = Instantiate (Resources.Load("temp/officeDesk")as GameObject, hit.point, Quaternion.identity);
		temp.transform.rotation = Quaternion.Euler(0,180,0);
		isPlacing = true;	
	}

	void Update () {
		hit = new RaycastHit ();
		if (Physics.Raycast (Camera.main.ScreenPointToRay(Input.mousePosition), out hit)) {
			if (isPlacing && hit.collider.tag != "OfficeDeskLeft" && hit.collider.tag != "OfficeDeskRight") {
				// Away from a slot, the preview sits 0.32 above the raw hit point and is tinted
				// half-transparent red, so a click there does nothing.
				temp.transform.position = new Vector3(hit.point.x, hit.point.y + 0.32f, hit.point.z);
				temp.GetComponent<MeshRenderer> ().material.color = new Color (1f, 0f, 0f, 0.5f);
			} else if (isPlacing  && hit.collider.tag == "OfficeDeskLeft") {
					// Over a left slot, the preview snaps to the slot object's own position rather
					// than the hit point, turns 180 degrees about Y and is tinted green.
					temp.transform.position = new Vector3 (hit.transform.position.x, hit.transform.position.y + 0.32f, hit.transform.position.z);
					temp.transform.rotation = Quaternion.Euler (0, 180, 0);
					temp.GetComponent<MeshRenderer> ().material.color = new Color (0f, 1f, 0f, 0.5f);
					if (Input.GetMouseButtonDown (0) && isPlacing) {
						// The real desk takes the preview's snapped position. Its rotation is set
						// after Instantiate to match the left-slot facing.
						box = Instantiate (Resources.Load ("buildings/Placements/officeDesk") as GameObject, temp.transform.position, Quaternion.identity);
						box.transform.rotation = Quaternion.Euler (0, 180, 0);
						isPlacing = false;
						Destroy (temp);
					}
			}else if (isPlacing && hit.collider.tag == "OfficeDeskRight") {
				temp.transform.position = new Vector3 (hit.transform.position.x, hit.transform.position.y + 0.32f, hit.transform.position.z);
				// A right slot uses the same snap with zero rotation, so the desk faces the other
				// way from a left-slot desk.
				temp.transform.rotation = Quaternion.Euler (0, 0, 0);
				temp.GetComponent<MeshRenderer> ().material.color = new Color (0f, 1f, 0f, 0.5f);
				if (Input.GetMouseButtonDown (0) && isPlacing) {
					box = Instantiate (Resources.Load ("buildings/Placements/officeDesk") as GameObject, temp.transform.position, Quaternion.identity);
					box.transform.rotation = Quaternion.Euler (0, 0, 0);
					isPlacing = false;
					Destroy (temp);
				}
			}
		}
		// Escape or a right click cancels placing and removes the preview.
		if (Input.GetKeyDown (KeyCode.Escape) && isPlacing == true) {
			isPlacing = false;
			Destroy (temp);
		} else if (Input.GetMouseButtonDown (1) && isPlacing == true) {
			isPlacing = false;
			Destroy (temp);
		}
	}
}

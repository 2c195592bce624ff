/*
 * Buys an elevator for a building. While placing, Update raycasts each frame and snaps the preview
 * onto one of two elevator slots held by the hit object's officeData. This happens only while the
 * hit's root building has no elevator. A left click with enough money switches that slot on, calls
 * enableElevator on the building, shows a cost popup and charges the price. Hits tagged Building,
 * BuildingTop, or Office (except objects named Floor0) take identical branch bodies. Other hits
 * drag the preview in red, and the price label and cancel keys follow money and input as in
 * Update.
 */
using UnityEngine;
using UnityEngine.UI;

public class placeElevator : MonoBehaviour {

	GameObject elevator;
	GameObject temp;

	RaycastHit hit = new RaycastHit();
    /// <summary>
    /// Cost of one elevator, checked with &gt;= at click time and shown as currency with no
    /// decimals in the popup.
    /// </summary>
    int price = 15000;

	bool isPlacing = false;
	bool priceGreen = false;
	bool locked = false;

	public resources money;
	public Text priceText;
    public AudioClip buySound;

	public void click(){
		if (!isPlacing) {
			temp = Instantiate (Resources.Load ("temp/Elevator") as GameObject, hit.point, Quaternion.identity);
			temp.transform.rotation = Quaternion.Euler (-90, 0, -180);
			isPlacing = true;
		}
	}

	void Update () {
		if (money.money < price && priceGreen == true) {
			priceText.color = new Color (1f, 0f, 0f);
			priceGreen = false;
		} else if (money.money >= price && priceGreen == false) {
			priceText.color = new Color (0f, 1f, 0f);
			priceGreen = true;
		}
	
		hit = new RaycastHit ();
		if (Physics.Raycast (Camera.main.ScreenPointToRay (Input.mousePosition), out hit)) {
			// Office hits match this test too, so they are first moved here and then re-snapped by
			// the Office branch below in the same frame.
			if (isPlacing && hit.collider.tag != "Building" && hit.collider.tag != "BuildingTop") {
				temp.transform.position = hit.point;
				temp.GetComponent<MeshRenderer> ().material.color = new Color (1f, 0f, 0f, 0.5f);
			}
			if (isPlacing && hit.collider.tag == "Building") {
				building hitBuilding = hit.transform.root.gameObject.GetComponent<building> ();
				// Once hasElevator is true, nothing in this branch runs. The preview keeps its
				// last position and clicks do nothing.
				if (hitBuilding.hasElevator == false) {
					// The hit object's local Z angle picks the slot: below 100, for example 90,
					// uses elevator[0]; above 100, for example 270, uses elevator[1]. A Z of
					// exactly 100 matches neither branch, so the preview is not moved.
					if (hit.transform.localEulerAngles.z < 100) {
						temp.transform.position = hit.transform.GetComponent<officeData> ().elevator [0].transform.position;
						temp.transform.rotation = hit.transform.GetComponent<officeData> ().elevator [0].transform.rotation;
					} else if (hit.transform.localEulerAngles.z > 100) {
						temp.transform.position = hit.transform.GetComponent<officeData> ().elevator [1].transform.position;
						temp.transform.rotation = hit.transform.GetComponent<officeData> ().elevator [1].transform.rotation;
					}
					if (money.money >= price) {
						temp.GetComponent<MeshRenderer> ().material.color = new Color (0f, 1f, 0f, 0.5f);
					}
					if (Input.GetMouseButtonDown (0) && isPlacing && money.money >= price) {
						if (hit.transform.localEulerAngles.z < 100) {
							// The slot object already exists under officeData and is only switched
							// on; no elevator object is instantiated.
							hit.transform.GetComponent<officeData> ().elevator [0].gameObject.SetActive (true);
						} else if (hit.transform.localEulerAngles.z > 100) {
							hit.transform.GetComponent<officeData> ().elevator [1].gameObject.SetActive (true);
						}
						// Placing ends before the building is told, so the next frame's Update no
						// longer touches the slots or the preview.
						isPlacing = false;
						Destroy (temp);
						hitBuilding.enableElevator ();
						// The cost popup appears at the slot that was activated.
						GameObject textPopup = Instantiate (Resources.Load ("buyItemText") as GameObject, hit.transform.GetComponent<officeData> ().elevator [hit.transform.localEulerAngles.z < 100 ? 0 : 1].transform.position, Quaternion.identity);
						textPopup.GetComponent<TextMesh> ().text = "- " + price.ToString ("C0");
                        money.GetComponent<AudioSource>().PlayOneShot(buySound);
                        money.buy(price);
					} else if (money.money < price) {
						temp.GetComponent<MeshRenderer> ().material.color = new Color (1f, 1f, 0f, 0.5f);
						if (Input.GetMouseButtonDown (0)) {
							GameObject textPopup = Instantiate (Resources.Load ("NotEnoughMoney") as GameObject, new Vector3 (temp.transform.position.x, temp.transform.position.y + 1.5f, temp.transform.position.z), Quaternion.identity);
						}
					}
				}
			} else if (isPlacing && hit.collider.tag == "BuildingTop") {
				// BuildingTop hits run the same slot choice, purchase and popup as the Building
				// branch.
				building hitBuilding = hit.transform.root.gameObject.GetComponent<building> ();
				if (hitBuilding.hasElevator == false) {
					if (hit.transform.localEulerAngles.z < 100) {
						temp.transform.position = hit.transform.GetComponent<officeData> ().elevator [0].transform.position;
						temp.transform.rotation = hit.transform.GetComponent<officeData> ().elevator [0].transform.rotation;
					} else if (hit.transform.localEulerAngles.z > 100) {
						temp.transform.position = hit.transform.GetComponent<officeData> ().elevator [1].transform.position;
						temp.transform.rotation = hit.transform.GetComponent<officeData> ().elevator [1].transform.rotation;
					}
					if (money.money >= price) {
						temp.GetComponent<MeshRenderer> ().material.color = new Color (0f, 1f, 0f, 0.5f);
					}
					if (Input.GetMouseButtonDown (0) && isPlacing && money.money >= price) {
						if (hit.transform.localEulerAngles.z < 100) {
							hit.transform.GetComponent<officeData> ().elevator [0].gameObject.SetActive (true);
						} else if (hit.transform.localEulerAngles.z > 100) {
							hit.transform.GetComponent<officeData> ().elevator [1].gameObject.SetActive (true);
						}
						isPlacing = false;
						Destroy (temp);
						hitBuilding.enableElevator ();
						GameObject textPopup = Instantiate (Resources.Load ("buyItemText") as GameObject, hit.transform.GetComponent<officeData> ().elevator [hit.transform.localEulerAngles.z < 100 ? 0 : 1].transform.position, Quaternion.identity);
						textPopup.GetComponent<TextMesh> ().text = "- " + price.ToString ("C0");
                        money.GetComponent<AudioSource>().PlayOneShot(buySound);
                        money.buy(price);
					} else if (money.money < price) {
						temp.GetComponent<MeshRenderer> ().material.color = new Color (1f, 1f, 0f, 0.5f);
						if (Input.GetMouseButtonDown (0)) {
							GameObject textPopup = Instantiate (Resources.Load ("NotEnoughMoney") as GameObject, new Vector3 (temp.transform.position.x, temp.transform.position.y + 1.5f, temp.transform.position.z), Quaternion.identity);
						}
					}
				}
			} else if (isPlacing && hit.collider.tag == "Office" && hit.transform.name != "Floor0") {
				// Office hits also read the building from the root, but here a root without a
				// building component is skipped instead of being dereferenced.
				building hitBuilding = hit.transform.root.gameObject.GetComponent<building> ();
				if (hitBuilding != null && hitBuilding.hasElevator == false) {
					if (hit.transform.localEulerAngles.z < 100) {
						temp.transform.position = hit.transform.GetComponent<officeData> ().elevator [0].transform.position;
						temp.transform.rotation = hit.transform.GetComponent<officeData> ().elevator [0].transform.rotation;
					} else if (hit.transform.localEulerAngles.z > 100) {
						temp.transform.position = hit.transform.GetComponent<officeData> ().elevator [1].transform.position;
						temp.transform.rotation = hit.transform.GetComponent<officeData> ().elevator [1].transform.rotation;
					}
					if (money.money >= price) {
						temp.GetComponent<MeshRenderer> ().material.color = new Color (0f, 1f, 0f, 0.5f);
					}
					if (Input.GetMouseButtonDown (0) && isPlacing && money.money >= price) {
						if (hit.transform.localEulerAngles.z < 100) {
							hit.transform.GetComponent<officeData> ().elevator [0].gameObject.SetActive (true);
						} else if (hit.transform.localEulerAngles.z > 100) {
							hit.transform.GetComponent<officeData> ().elevator [1].gameObject.SetActive (true);
						}
						isPlacing = false;
						Destroy (temp);
						hitBuilding.enableElevator ();
						GameObject textPopup = Instantiate (Resources.Load ("buyItemText") as GameObject, hit.transform.GetComponent<officeData> ().elevator [hit.transform.localEulerAngles.z < 100 ? 0 : 1].transform.position, Quaternion.identity);
						textPopup.GetComponent<TextMesh> ().text = "- " + price.ToString ("C0");
                        money.GetComponent<AudioSource>().PlayOneShot(buySound);
                        money.buy(price);
					} else if (money.money < price) {
						temp.GetComponent<MeshRenderer> ().material.color = new Color (1f, 1f, 0f, 0.5f);
						if (Input.GetMouseButtonDown (0)) {
							GameObject textPopup = Instantiate (Resources.Load ("NotEnoughMoney") as GameObject, new Vector3 (temp.transform.position.x, temp.transform.position.y + 1.5f, temp.transform.position.z), Quaternion.identity);
						}
					}
				}
			}
		}
		// Escape or a right click cancels placing and removes the preview without charging.
		if (Input.GetKeyDown (KeyCode.Escape) && isPlacing == true) {
			isPlacing = false;
			Destroy (temp);
		} else if (Input.GetMouseButtonDown (1) && isPlacing == true) {
			isPlacing = false;
			Destroy (temp);
		}
	}

	/// <summary>
	/// Ends placing from outside this script, the same way Escape does in Update.
	/// </summary>
	public void StopPlace(){
		isPlacing = false;
		Destroy (temp);
	}
}

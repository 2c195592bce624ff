/*
 * Hires an electrician at an office desk. click spawns a worker preview. Update keeps the price
 * label coloured against money.money and moves the preview beside any object tagged OfficeDesk. A
 * left click with enough money spawns a randomly chosen male or female worker and binds it to the
 * desk with SetOffice. It then disables the desk's collider and charges the price through the
 * shared resources object. The employee list row is built afterwards by AddWorkerList, which reads
 * the worker field. Escape, a right click or StopPlace end placing by destroying the preview.
 */
using UnityEngine;
using UnityEngine.UI;

public class placeElectrician : MonoBehaviour {

	GameObject worker;
	GameObject temp;

	RaycastHit hit = new RaycastHit();

	/// <summary>
	/// Cost of one hire. It drives the label colour, the preview tint, the click check and the
	/// popup text, which ToString("C0") formats as currency with no decimals.
	/// </summary>
	int price = 2650;

	bool isPlacing = false;
	bool priceGreen = false;
	bool locked = false;

	public resources money;
	public Text priceText;
	public AudioClip hireSound;

	public void click(){
		if (!isPlacing) {
			temp = Instantiate (Resources.Load ("temp/worker") as GameObject, hit.point, Quaternion.identity);
			temp.transform.rotation = Quaternion.Euler (-90, 0, 0);
			isPlacing = true;
		}
	}

	void Update () {
		// The label only changes when priceGreen flips, so the colour is not re-set every frame.
		// Money equal to the price turns it green, as hiring allows.
		if (money.money < price && priceGreen == true) {
			priceText.color = new Color(1f,0f,0f);
			priceGreen = false;
		} else if (money.money >= price && priceGreen == false) {
			priceText.color = new Color(0f,1f,0f);
			priceGreen = true;
		}
	
		hit = new RaycastHit ();
		if (Physics.Raycast (Camera.main.ScreenPointToRay(Input.mousePosition), out hit)) {
			if (isPlacing && hit.collider.tag != "OfficeDesk") {
				// Off a desk, the preview lies at a fixed -90 Z angle, 0.28 above the hit point,
				// tinted red.
				temp.transform.rotation = Quaternion.Euler (-90, 0, -90);
				temp.transform.position = new Vector3 (hit.point.x, hit.point.y + 0.28f, hit.point.z);
				temp.GetComponent<MeshRenderer> ().material.color = new Color (1f, 0f, 0f, 0.5f);
			} else if (isPlacing && hit.collider.tag == "OfficeDesk") {
				// Over a desk, the preview copies the desk's local Z angle. It is then shifted 0.3
				// along X to one side of the desk; the side depends on the desk's Z angle and its
				// building.
				temp.transform.rotation = Quaternion.Euler (-90, 0, hit.transform.localEulerAngles.z);
				// There are three cases: a Floor0 desk whose root is not at Euler (270,90,0), a
				// Floor0 desk whose root is at that angle, and a desk on any other floor. Unity
				// compares Vector3 approximately. A local Z strictly between 80 and 91, such as
				// 90, gives +0.3 in the first and third cases and -0.3 in the second. Any other Z,
				// such as 270, flips the sign.
				if (hit.transform.root.localEulerAngles != new Vector3(270,90,0) && hit.transform.parent.name == "Floor0") {
					if (hit.transform.localEulerAngles.z < 91 && hit.transform.localEulerAngles.z > 80) {
						temp.transform.position = new Vector3 (hit.transform.position.x + 0.3f, hit.transform.position.y + 0.24f, hit.transform.position.z);
					} else {
						temp.transform.position = new Vector3 (hit.transform.position.x - 0.3f, hit.transform.position.y + 0.24f, hit.transform.position.z);
					}
				} else if (hit.transform.root.localEulerAngles == new Vector3(270,90,0) && hit.transform.parent.name == "Floor0") {
					if (hit.transform.localEulerAngles.z < 91 && hit.transform.localEulerAngles.z > 80) {
						temp.transform.position = new Vector3 (hit.transform.position.x - 0.3f, hit.transform.position.y + 0.24f, hit.transform.position.z);
					} else {
						temp.transform.position = new Vector3 (hit.transform.position.x + 0.3f, hit.transform.position.y + 0.24f, hit.transform.position.z);
					}
				} else if (hit.transform.parent.name != "Floor0") {
					if (hit.transform.localEulerAngles.z < 91 && hit.transform.localEulerAngles.z > 80) {
						temp.transform.position = new Vector3 (hit.transform.position.x + 0.3f, hit.transform.position.y + 0.24f, hit.transform.position.z);
					} else {
						temp.transform.position = new Vector3 (hit.transform.position.x - 0.3f, hit.transform.position.y + 0.24f, hit.transform.position.z);
					}
				}
				// Green is applied only when affordable. A short balance gets the yellow tint in
				// the else branch below instead.
				if (money.money >= price) {
					temp.GetComponent<MeshRenderer> ().material.color = new Color (0f, 1f, 0f, 0.5f);
				}
				if (Input.GetMouseButtonDown (0) && isPlacing && money.money >= price) {
					// A row still waiting for the last hire is made now, before worker changes.
					if (IsInvoking ("AddWorkerList")) { CancelInvoke ("AddWorkerList"); AddWorkerList (); }
					// Random.Range with int bounds excludes the upper one, so random is 0 or 1 with
					// equal odds.
					int random = Random.Range (0, 2);
					if (random == 1) {
						// The preview has no parent, so its localPosition equals its world
						// position.
						worker = Instantiate (Resources.Load ("workers/electrician_female") as GameObject, new Vector3 (temp.transform.localPosition.x, temp.transform.localPosition.y, temp.transform.localPosition.z), Quaternion.identity);
					} else {
						worker = Instantiate (Resources.Load ("workers/electrician_male") as GameObject, new Vector3 (temp.transform.localPosition.x, temp.transform.localPosition.y, temp.transform.localPosition.z), Quaternion.identity);
					}
					// The same three cases then nudge the worker 0.02 along X, against the
					// preview's 0.3 offset, and lift it 0.1. The worker faces the desk's Z angle
					// minus 180, except in the mirrored Floor0 case, which uses the Z angle
					// unchanged.
					if (hit.transform.root.localEulerAngles != new Vector3 (270, 90, 0) && hit.transform.parent.name == "Floor0") {
						if (hit.transform.localEulerAngles.z < 91 && hit.transform.localEulerAngles.z > 80) {
							worker.transform.position = new Vector3 (temp.transform.localPosition.x - 0.02f, temp.transform.localPosition.y + 0.1f, temp.transform.localPosition.z);
						} else {
							worker.transform.position = new Vector3 (temp.transform.localPosition.x + 0.02f, temp.transform.localPosition.y + 0.1f, temp.transform.localPosition.z);
						}
						worker.transform.rotation = Quaternion.Euler (0, hit.transform.localEulerAngles.z - 180f, 0);
					} else if (hit.transform.root.localEulerAngles == new Vector3 (270, 90, 0) && hit.transform.parent.name == "Floor0") {
						if (hit.transform.localEulerAngles.z < 91 && hit.transform.localEulerAngles.z > 80) {
							worker.transform.position = new Vector3 (temp.transform.localPosition.x + 0.02f, temp.transform.localPosition.y + 0.1f, temp.transform.localPosition.z);
						} else {
							worker.transform.position = new Vector3 (temp.transform.localPosition.x - 0.02f, temp.transform.localPosition.y + 0.1f, temp.transform.localPosition.z);
						}
						worker.transform.rotation = Quaternion.Euler (0, hit.transform.localEulerAngles.z, 0);
					} else if (hit.transform.parent.name != "Floor0") {
						if (hit.transform.localEulerAngles.z < 91 && hit.transform.localEulerAngles.z > 80) {
							worker.transform.position = new Vector3 (temp.transform.localPosition.x - 0.02f, temp.transform.localPosition.y + 0.1f, temp.transform.localPosition.z);
						} else {
							worker.transform.position = new Vector3 (temp.transform.localPosition.x + 0.02f, temp.transform.localPosition.y + 0.1f, temp.transform.localPosition.z);
						}
						worker.transform.rotation = Quaternion.Euler (0, hit.transform.localEulerAngles.z - 180f, 0);
					}
					// Desks off Floor0 pass the building's current offices.Count as the second
					// SetOffice argument; Floor0 desks pass 0.
					if (hit.transform.parent.name != "Floor0") {
						worker.GetComponent<worker> ().SetOffice (hit.transform.gameObject, hit.transform.root.GetComponent<building> ().offices.Count);
					} else {
						worker.GetComponent<worker> ().SetOffice (hit.transform.gameObject, 0);
					}
					// A disabled collider is ignored by Physics.Raycast, so this desk can no
					// longer be hit and picked for another hire.
					hit.transform.GetComponent<BoxCollider> ().enabled = false;
					isPlacing = false;
					Destroy (temp);
					GameObject textPopup = Instantiate (Resources.Load ("buyItemText") as GameObject, worker.transform.position, Quaternion.identity);
					textPopup.GetComponent<TextMesh> ().text = "- " + price.ToString ("C0");
					money.GetComponent<AudioSource> ().PlayOneShot (hireSound);
					// The click check uses >=, so a balance exactly equal to 2650 is enough to
					// hire.
					money.buy (price);
					money.AddWorker ();
                    money.hiredWorkers.Add(worker);
					// The employee list entry is built 0.2 seconds later. It reads the worker
					// field at that moment, so a second hire inside that delay makes it first.
					Invoke ("AddWorkerList", 0.2f);
				} else if (money.money < price) {
					// Short of money, the preview turns yellow and stays in placing mode. Each
					// left click drops a NotEnoughMoney popup 0.8 above the preview.
					temp.GetComponent<MeshRenderer> ().material.color = new Color (1f, 1f, 0f, 0.5f);
					if (Input.GetMouseButtonDown (0)) {
						GameObject textPopup = Instantiate (Resources.Load ("NotEnoughMoney") as GameObject, new Vector3 (temp.transform.position.x, temp.transform.position.y + 0.8f, temp.transform.position.z), Quaternion.identity);
					}
				}
			}
		}
		if (Input.GetKeyDown (KeyCode.Escape) && isPlacing == true) {
			isPlacing = false;
			Destroy (temp);
		} else if (Input.GetMouseButtonDown (1) && isPlacing == true) {
			isPlacing = false;
			Destroy (temp);
		}
	}

	public void AddWorkerList(){
		// Creates one row at the employee content object's position and fills it from the current
		// worker. It then moves the row under that content object and records it in
		// money.workerList.
		GameObject employee = Instantiate (Resources.Load ("Menu/employeeInfo") as GameObject, new Vector3 (money.employeeContent.transform.position.x, money.employeeContent.transform.position.y  , money.employeeContent.transform.position.z), Quaternion.identity);
		employee.GetComponent<employeeInfo> ().loadInfo (worker);
		// Setting transform.parent keeps the row's world position, so it starts where the content
		// object is.
		employee.transform.parent = money.employeeContent.transform;
		money.workerList.Add(employee);
	}

	/// <summary>
	/// Ends placing from outside this script, the same way Escape does in Update.
	/// </summary>
	public void StopPlace(){
		isPlacing = false;
		Destroy (temp);
	}
}

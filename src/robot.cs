/*
 * Runs a spawned robot worker from arrival to explosion. It walks until it reaches a free,
 * unbroken office desk, then snaps beside it, saves its position under Robot-numbered PlayerPrefs
 * keys, freezes its physics and schedules RobotExplode for 200 seconds later. A robot still
 * without a desk after 300 seconds explodes through DestroyRobot instead. While seated it mirrors
 * the desk's broken flag in its animation, earns money from button clicks and opens the robot
 * window on right-click. StartRobotDance makes every worker dance for 25 seconds to swapped camera
 * music, then explodes the robot, breaking its desk and restoring the music.
 */
using UnityEngine;
using UnityEngine.UI;
using RAIN.Core;

public class robot : MonoBehaviour {

	public AudioClip[] moneySound, buttonSound, promoted, picked, dropped;
	public AudioClip Exploded;
	public AudioClip RobotMusic;
	/// <summary>
	/// RobotExplode puts this clip back on the camera. It holds the inspector value unless a dance
	/// has captured the clip that was playing.
	/// </summary>
	public AudioClip GameMusic;
	private string workerName = "I AM ROBOT";
	public AIRig AIsystem;
	/// <summary>
	/// Forms the PlayerPrefs keys Robot{n}x, y, z and Rotation, and stays 0 unless LoadWorker sets
	/// it.
	/// </summary>
	private int hiredNumber;
	private bool working,rightSide,dancing;
	private bool pickedUp;
	/// <summary>
	/// office stays null until a desk is taken; DestroyRobot, Update and clickButton use that to
	/// tell a seated robot from a wandering one.
	/// </summary>
	private GameObject office, path;
	private dayNight workTime;
	private resources player;

	// Use this for initialization
	void Start () {
		workTime = GameObject.FindGameObjectWithTag ("Sun").GetComponent<dayNight> ();
		player = GameObject.FindGameObjectWithTag ("Player").GetComponent<resources> ();
		GetComponent<Animator> ().SetBool ("walk", true);
		// If the robot has sat down by then, DestroyRobot does nothing and the 200-second
		// explosion set in OnTriggerEnter takes over.
		Invoke ("DestroyRobot", 300);
	}

	void DestroyRobot()
	{
		if (office == null) {
			GameObject explode = (GameObject)Instantiate (Resources.Load ("Effects/Explosion"), transform.position, Quaternion.identity);
			explode.transform.parent = null;
			PlayerPrefs.DeleteKey ("Robot" + hiredNumber + "x");
			PlayerPrefs.DeleteKey ("Robot" + hiredNumber + "y");
			PlayerPrefs.DeleteKey ("Robot" + hiredNumber + "z");
			PlayerPrefs.DeleteKey ("Robot" + hiredNumber + "Rotation");
			Destroy (this.gameObject);
		}
	}

	// Update is called once per frame
	void Update () {
			// The working flag makes the animator change only on transitions: a broken desk
			// switches the robot to idle, and a repaired one switches it back to work.
			if (office != null) {
			if (office.transform.GetChild (0).GetComponent<officeDesk> ().broken&&working) {
					GetComponent<Animator> ().SetBool ("idle", true);
					GetComponent<Animator> ().SetBool ("work", false);
					working = false;
				} else if (!working && !office.transform.GetChild (0).GetComponent<officeDesk> ().broken) {
					GetComponent<Animator> ().SetBool ("idle", false);
					GetComponent<Animator> ().SetBool ("work", true);
                working = true;
				}
			}
	}

	private void StartWork(){
		GetComponent<Animator> ().SetBool ("idle", false);
		GetComponent<Animator> ().SetBool ("work", true);
	}

	private void StopLanding()
	{
		GetComponent<Animator> ().SetBool ("landed", false);
	}

	void OnMouseOver()
	{
		// Right-click opens the robot window for this robot only while it is working, not dancing,
		// and no robot window is already open.
		if (Input.GetMouseButtonDown (1)) {
			if (working) {
				if (!player.robotWindow.activeSelf) {
					if (!dancing) {
						player.robotWindow.SetActive (true);
						player.robotWindow.GetComponent<robotWindow> ().Robot (this.gameObject);
					}
				}
			}
		}
	}

	public void PickUpWorker()
	{
		// A working robot cannot be picked up; picking one up disables the RAIN AI rig.
		if (!working) {
			AIsystem.enabled = false;
			pickedUp = true;
		}
	}

	public void PutDownWorker()
	{
		if (!working) {
			pickedUp = false;
		}
	}

	public void StartRobotDance() {
		// Every object tagged Worker dances and is marked lost until StopRobotDance.
		GameObject[] workers = GameObject.FindGameObjectsWithTag ("Worker");
		for (int i = 0; i < workers.Length; i++) {
			workers[i].GetComponent<Animator>().SetBool ("Dance", true);
			workers[i].GetComponent<worker>().lost = true;
		}
		// Clicks the music button when its label reads MUSIC OFF; unlike resources, this ignores
		// the music flag.
		if (player.musicButton.transform.GetChild (0).GetComponent<Text> ().text == "MUSIC OFF") {
			player.musicButton.GetComponent<Button> ().onClick.Invoke ();
		}
		dancing = true;
		player.danceLightImage.SetActive (true);
		GetComponent<Animator> ().SetBool ("Dance", true);
		// The dance's end sets off the explosion instead of the 200-second timer.
		CancelInvoke ("RobotExplode");
		GameObject cam = GameObject.FindGameObjectWithTag("MainCamera");
		// The current camera clip is saved before the swap so RobotExplode can restore it.
		GameMusic = cam.GetComponent<AudioSource> ().clip;
		cam.GetComponent<AudioSource> ().clip = RobotMusic;
		cam.GetComponent<AudioSource> ().Play ();
		Invoke ("StopRobotDance", 25);
	}

	public void StopRobotDance()
	{
		GameObject[] workers = GameObject.FindGameObjectsWithTag ("Worker");
		for (int i = 0; i < workers.Length; i++) {
			workers[i].GetComponent<Animator>().SetBool ("Dance", false);
			workers[i].GetComponent<worker>().lost = false;
		}
		dancing = false;
		player.danceLightImage.SetActive (false);
		GetComponent<Animator> ().SetBool ("Dance", false);
		// Each dance ends in the explosion.
		RobotExplode ();
	}

	void RobotExplode()
	{
		GameObject cam = GameObject.FindGameObjectWithTag ("MainCamera");
		// Requires office to be set; the 200-second invoke is only scheduled after a desk is
		// taken. The desk is broken and its collider re-enabled, undoing the disable done on
		// arrival.
		office.transform.GetChild (0).GetComponent<officeDesk> ().BreakOffice ();
		cam.GetComponent<AudioSource> ().clip = GameMusic;
		office.GetComponent<BoxCollider> ().enabled = true;
		cam.GetComponent<AudioSource> ().Play ();
		GameObject explode = (GameObject)Instantiate (Resources.Load ("Effects/Explosion"), transform.position, Quaternion.identity);
		explode.transform.parent = null;
		// Removing the Robot keys drops this robot's saved position.
		PlayerPrefs.DeleteKey ("Robot" + hiredNumber + "x");
		PlayerPrefs.DeleteKey ("Robot" + hiredNumber + "y");
		PlayerPrefs.DeleteKey ("Robot" + hiredNumber + "z");
		PlayerPrefs.DeleteKey ("Robot" + hiredNumber + "Rotation");
		Destroy (this.gameObject);
	}

	public void LoadWorker(int number)
	{
		// Looks up the same references as Start, so they are ready if this is called before Start
		// runs.
		workTime = GameObject.FindGameObjectWithTag ("Sun").GetComponent<dayNight> ();
		player = GameObject.FindGameObjectWithTag ("Player").GetComponent<resources> ();
		hiredNumber = number;
	}

	public void clickButton(GameObject button)
	{
		// Only a seated robot that is not dancing earns from buttons: each click has a 1 in 3
		// chance of $1 through AddMoney, which also adds 10 score and day income. moneySound needs
		// at least three clips.
		if (office != null) {
			if (!dancing) {
				if (Random.Range (0, 3) == 1) {
					button.GetComponent<AudioSource> ().PlayOneShot (buttonSound [0]);
					player.AddMoney (1);
					GameObject moneyText = (GameObject)Instantiate (Resources.Load ("IncomeText"), button.transform.position, Quaternion.identity);
					// C0 formats 1 as currency with no decimals in the current culture.
					moneyText.GetComponent<TextMesh> ().text = 1.ToString ("C0");
					GetComponent<AudioSource> ().PlayOneShot (moneySound [Random.Range (0, 3)]);
				}
			}
		}
	}

	void OnTriggerEnter(Collider other) {

		// Finds the office and sets the destructions etc
		if (other.gameObject.tag == "OfficeDesk") {
			// Only a free, unbroken desk is taken. The sound and the position save happen only
			// when this robot's keys are not yet written.
			if (!other.transform.GetChild (0).GetComponent<officeDesk> ().taken) {
				if (!other.transform.GetChild (0).GetComponent<officeDesk> ().broken) {
					if (!PlayerPrefs.HasKey ("Robot" + hiredNumber + "x")) {
						GetComponent<AudioSource> ().PlayOneShot (GetComponent<AudioSource>().clip);
						PlayerPrefs.SetFloat ("Robot" + hiredNumber + "x", transform.position.x);
						PlayerPrefs.SetFloat ("Robot" + hiredNumber + "y", transform.position.y);
						PlayerPrefs.SetFloat ("Robot" + hiredNumber + "z", transform.position.z);
						PlayerPrefs.SetFloat ("Robot" + hiredNumber + "Rotation",transform.eulerAngles.y);
					}
						working = true;
						StartWork ();
					office = other.gameObject;
					office.GetComponent<BoxCollider> ().enabled = false;

					// Skipped when the robot is already a child of this desk, so its position is
					// not recomputed.
					if (transform.parent != other.transform) {
						// The robot sits 0.27 to one side of the desk and 0.266 above it, facing
						// by the desk's local z angle. On Floor0 under a root not at (270, 90, 0),
						// and on other floors, a z angle strictly between 80 and 91 gives +0.27 x
						// and anything else gives -0.27, with yaw z - 180. Under a root at (270,
						// 90, 0) on Floor0 the signs flip and yaw is z. Example: z 90 on another
						// floor gives x + 0.27 and yaw -90.
						if (other.transform.root.localEulerAngles != new Vector3(270,90,0) && other.transform.parent.name == "Floor0") {
							if (other.transform.localEulerAngles.z < 91) {
								if (other.transform.localEulerAngles.z > 80) {
									transform.position = new Vector3 (other.transform.position.x + 0.27f, other.transform.position.y + 0.2660023f, other.transform.position.z);
								}else{
									transform.position = new Vector3 (other.transform.position.x - 0.27f, other.transform.position.y + 0.2660023f, other.transform.position.z);
								}
							}else{
								transform.position = new Vector3 (other.transform.position.x - 0.27f, other.transform.position.y + 0.2660023f, other.transform.position.z);
							}
							transform.rotation = Quaternion.Euler (0, other.transform.localEulerAngles.z-180, 0);
							} else if (other.transform.root.localEulerAngles == new Vector3(270,90,0) && other.transform.parent.name == "Floor0") {
							if (other.transform.localEulerAngles.z < 91) {
								if (other.transform.localEulerAngles.z > 80) {
									transform.position = new Vector3 (other.transform.position.x - 0.27f, other.transform.position.y + 0.2660023f, other.transform.position.z);
								}else{
									transform.position = new Vector3 (other.transform.position.x + 0.27f, other.transform.position.y + 0.2660023f, other.transform.position.z);
								}
							}else{
								transform.position = new Vector3 (other.transform.position.x + 0.27f, other.transform.position.y + 0.2660023f, other.transform.position.z);
								}
							transform.rotation = Quaternion.Euler (0, other.transform.localEulerAngles.z, 0);
						}else if (other.transform.parent.name != "Floor0") {
							if (other.transform.localEulerAngles.z < 91) {
								if (other.transform.localEulerAngles.z > 80) {
									transform.position = new Vector3 (other.transform.position.x + 0.27f, other.transform.position.y + 0.2660023f, other.transform.position.z);
								}else{
									transform.position = new Vector3 (other.transform.position.x - 0.27f, other.transform.position.y + 0.2660023f, other.transform.position.z);
								}
							}else{
								transform.position = new Vector3 (other.transform.position.x - 0.27f, other.transform.position.y + 0.2660023f, other.transform.position.z);
							}
							transform.rotation = Quaternion.Euler (0, other.transform.localEulerAngles.z - 180, 0);
						}
						transform.parent = other.transform;
					}


						// With gravity off and kinematic on, the robot stays where it was placed
						// while it is parented to the desk.
						GetComponent<Rigidbody> ().useGravity = false;
						GetComponent<Rigidbody> ().isKinematic = true;
					GetComponent<pickupObjects> ().Reset ();
					GetComponent<pickupObjects> ().robot = false;
					// Clearing the tag removes the robot from lookups by its previous tag.
					gameObject.tag = "Untagged";

					office.GetComponent<BoxCollider> ().enabled = false;


				Invoke("RobotExplode",200f);
				}
			}
		}

		// Stops walking at the idle waypoint
		if (other.gameObject.tag == "IdleWaypoint") {
			GetComponent<Animator> ().SetBool ("walk", false);
		}

		// Sends the robot to the waypoint next to it.
		if (other.gameObject.tag == "Left") {
			path = GameObject.Find ("LeftIdleWaypoint");
			AIsystem.AI.WorkingMemory.SetItem<GameObject> ("moveTarget",path);
		} else if (other.gameObject.tag == "Right") {
			path = GameObject.Find ("RightIdleWaypoint");
			AIsystem.AI.WorkingMemory.SetItem<GameObject> ("moveTarget", path);
			
		}
	}
}

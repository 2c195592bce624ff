/*
 * Sends the janitor to empty every object tagged "Trash" that shares a root with the worker's
 * office, one bin at a time. StartCleaning builds TrashToClean and walks the RAIN agent toward the
 * last entry by writing its parent into the "moveTarget" working-memory item. OnTriggerEnter
 * detects arrival, empties the bin and schedules CleanedTrash for the next entry or Finished when
 * none remain. Targets on a floor other than 0 are reached by teleporting to 0.4 above the bin's
 * office object; Update, OnTriggerEnter and CleanedTrash share the goUp and hasTeleported flags
 * for this.
 */
using System.Collections.Generic;
using UnityEngine;
using RAIN;
using RAIN.Action;
using RAIN.Core;
using RAIN.Entities;
using RAIN.Navigation;
using RAIN.Perception;
using RAIN.Representation;

public class janitor : MonoBehaviour {

	public Animator animator;
	public AIRig AISystem;
	public worker workerSystem;
	public GameObject[] RecycleBins;
	public List<GameObject> TrashToClean = new List<GameObject>();
	private GameObject entrence, path;

	/// <summary>
	/// Index of the current target in TrashToClean. It counts down, and a value below zero means no
	/// bins remain.
	/// </summary>
	private int amount = 1;
	/// <summary>
	/// goUp is true while the current target is on an upper floor. hasTeleported keeps Update from
	/// repeating the jump every frame.
	/// </summary>
	private bool goUp, finished, cleaning, hasTeleported;

	void Update () {
		if (goUp && !hasTeleported) {
			// The object three parents above a bin is the one that carries officeData, so the
			// janitor lands 0.4 units above that office.
			transform.position = new Vector3(TrashToClean [amount].transform.parent.parent.parent.position.x, 
				TrashToClean [amount].transform.parent.parent.parent.position.y + 0.4f, 
				TrashToClean [amount].transform.parent.parent.parent.position.z);
			hasTeleported = true;
		}
	}

	public void StartCleaning () {
		cleaning = true;
		RecycleBins = GameObject.FindGameObjectsWithTag ("Trash");
		if (RecycleBins.Length > 0) {
			for (int i = 0; i < RecycleBins.Length; i++) {
				// Comparing roots keeps only bins in the same hierarchy as the worker's office.
				if (RecycleBins [i].transform.root.gameObject == workerSystem.office.transform.root.gameObject) {
					TrashToClean.Add(RecycleBins[i]);
				}
			}
			if (TrashToClean.Count > 0) {
				// Starting from the last entry means that after RemoveAt(amount) and amount--,
				// amount again points at the new last entry.
				amount = TrashToClean.Count-1;
				if (TrashToClean [amount].transform.parent.parent.parent.GetComponent<officeData> ().officeFloor == 0) {
					path = TrashToClean [amount].transform.parent.gameObject;
				} else {
					entrence = TrashToClean [amount].transform.root.FindChild ("FrontDoors").gameObject;
					path = TrashToClean [amount].transform.parent.gameObject;
					goUp = true;
				}
				AISystem.enabled = true;
				animator.SetBool ("walk", true);
				AISystem.AI.WorkingMemory.SetItem<GameObject> ("moveTarget", path);
			} else {
				// When nothing matches, Finished still runs, after 0.1 seconds.
				Invoke ("Finished", 0.1f);
			}
		} else {
			Invoke ("Finished", 0.1f);
		}
	}

	void OnTriggerEnter (Collider other) {
		if (cleaning) {
			// Touching an office entrance while heading upstairs moves the janitor back onto the
			// upper-floor target.
			if (other.gameObject.tag == "OfficeEntrence" && goUp && !finished) {
				transform.position = new Vector3(TrashToClean [amount].transform.parent.parent.parent.position.x, 
					TrashToClean [amount].transform.parent.parent.parent.position.y + 0.4f, 
					TrashToClean [amount].transform.parent.parent.parent.position.z);
			} else if (other.gameObject.tag == "Trash" && !finished && other.transform.parent.gameObject == path) {
				path.GetComponent<recycleBin>().Empty();
				workerSystem.AddTotalIncome();
				// With three bins, amount starts at 2. Removing index 2 and decrementing leaves 1,
				// the new last index, and the third clean makes it -1, which selects Finished.
				TrashToClean.RemoveAt(amount);
				AISystem.enabled = false;
				animator.SetBool ("walk", false);
				amount--;
				if (amount >= 0) {
					Invoke ("CleanedTrash", 2.0f);
				} else {
					Invoke ("Finished", 2.0f);
				}
			} else if (other.gameObject.tag == "RecycleBin" && !finished && !other.GetComponent<recycleBin> ().filled) {
				if (other.gameObject == path) {
					AISystem.enabled = false;
					animator.SetBool ("walk", false);
					amount--;
					if (amount >= 0) {
						Invoke ("CleanedTrash", 2.0f);
					} else {
						Invoke ("Finished", 2.0f);
					}
				}
			} else if (other.gameObject.tag == "OutOfOffice" && finished && other.gameObject == workerSystem.office) {
				workerSystem.TeleportToOffice ();
			} else if (other.gameObject.tag == "OutOfOffice" && amount < 0 && other.gameObject == workerSystem.office) {
				workerSystem.TeleportToOffice ();
			}
		} else if (other.gameObject.tag == "OutOfOffice" && finished) {
			workerSystem.TeleportToOffice ();
		}
	}

	void OnTriggerStay (Collider other) {
		// Once finished, any other office's exit zone also sends the worker home, unless the
		// worker has already teleported.
		if (other.gameObject.tag == "OutOfOffice" && finished && other.gameObject != workerSystem.office && !workerSystem.hasTeleported) {
			workerSystem.TeleportToOffice ();
		}
	}

	private void CleanedTrash () {
		if(cleaning){
			// A ground-floor target after an upper-floor one first moves the janitor to the saved
			// front doors and clears both flags.
			if (TrashToClean[amount].transform.parent.parent.parent.GetComponent<officeData>().officeFloor == 0) {
				path = TrashToClean [amount].transform.parent.gameObject;
				if(goUp){
					transform.position = entrence.transform.position;
					hasTeleported = false;
					goUp = false;
				}
			} else {
				entrence = TrashToClean [amount].transform.root.FindChild ("FrontDoors").gameObject;
				path = TrashToClean [amount].transform.parent.gameObject;
				if (hasTeleported) {
					hasTeleported = false;
				}
				// Teleports straight to an upper-floor office only when the previous target was on
				// the ground floor; otherwise the janitor just walks.
				if (!goUp && !hasTeleported) {
					transform.position = new Vector3(TrashToClean [amount].transform.parent.parent.parent.position.x, 
						TrashToClean [amount].transform.parent.parent.parent.position.y + 0.4f, 
						TrashToClean [amount].transform.parent.parent.parent.position.z);
					hasTeleported = true;
					goUp = true;
				}
			}
			AISystem.enabled = true;
			animator.SetBool ("walk", true);
			AISystem.AI.WorkingMemory.SetItem<GameObject> ("moveTarget", path);
		}
	}

	/// <summary>
	/// Marks the run as finished so later trigger checks for the office exit still send the worker
	/// back.
	/// </summary>
	private void Finished () {
		RecycleBins = null;
		cleaning = false;
		finished = true;
		workerSystem.TeleportToOffice ();
	}

	/// <summary>
	/// Clearing the list and flags lets StartCleaning run again; the worker is paid first.
	/// </summary>
	public void Reset () {
		workerSystem.Pay ();
		RecycleBins = null;
		TrashToClean.Clear ();
		cleaning = false;
		finished = false;
	}
}

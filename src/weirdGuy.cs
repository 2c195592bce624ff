/*
 * Runs a character steered by a RAIN AI rig that, on entering an office trigger, picks a random
 * target in that building and either breaks a desk or sets a plant on fire. Which of the two it
 * does is fixed once in Start. Arriving at the target snaps it beside the target, acts on it and
 * calls GoBack after 3 seconds. GoBack points it at its car, or first at RightIdleWaypoint, and
 * reaching CarSpawn tells the car to go home, clears its lists and deactivates it at its Awake
 * position. The shared fields path, back and goUp decide which trigger branch may run, and back
 * being true blocks any new office or desk action.
 */
using UnityEngine;
using System.Collections.Generic;
using RAIN.Core;

public class weirdGuy : MonoBehaviour {
	public AIRig AISystem;
	public Animator animator;
	public AudioClip scream;

	public GameObject[] targets;
	public GameObject car;
	public List<GameObject> offices = new List<GameObject>();
	public List<GameObject> targetObject = new List<GameObject>();

	/// <summary>
	/// entrence is set only when the target is on an upper floor; guard holds the last Guard
	/// trigger touched, which TriggerGuard uses later.
	/// </summary>
	private GameObject entrence, path, guard;
	/// <summary>
	/// goUp marks an upper-floor target reached through OfficeEntrence; back marks that it is
	/// heading to the car and gates most trigger branches.
	/// </summary>
	private bool goUp, back;
	private bool fire;
	private int choice;
	/// <summary>
	/// Spawn position, restored on every reset and on a failed target search.
	/// </summary>
	private Vector3 pos;


	/// <summary>
	/// Captured in Awake, before Start or any trigger can move the character.
	/// </summary>
	void Awake(){
		pos = transform.position;
	}

	void Start () {
		// If no office has been entered after 3 seconds, it leaves.
		Invoke("CheckOffices", 3);

		// Random.Range with ints excludes the maximum, so choice is 1 to 5; only 2 selects fire,
		// giving one chance in five, and the other four values select desks.
		choice = Random.Range(1,6);

		if(choice == 2){
			fire = true;
		}

		// With an empty offices list, the AI is switched off and the run animation is stopped
		// until an office trigger turns them on again.
		if(offices.Count == 0){
			AISystem.enabled = false;
			animator.SetBool("run", false);
		}
	}

	void Update(){
		// GameObject.Find runs every frame; while the target is RightIdleWaypoint, this forces the
		// run animation back on if it is off.
		if(path == GameObject.Find("RightIdleWaypoint") && !animator.GetBool("run")){
			animator.SetBool("run", true);
		}
	}

	void CheckOffices(){
		if(offices.Count <= 0){
			GoBack();
		}
	}

	void TriggerGuard(){
		// The guard trigger's parent carries the worker component that is sent back.
		guard.transform.parent.GetComponent<worker>().GoBack ();
	}
	
	void OnTriggerEnter(Collider other){
		// Reached the car spawn on the way back: the car is told to go home and all state is
		// cleared. The position is reset after deactivation, so the next activation starts at pos.
		if(other.gameObject.tag == "CarSpawn" && back == true){
			car.GetComponent<weirdGuyCar>().GoHome();
			back = false;
			offices.Clear();
			targetObject.Clear();
			targets = null;
			gameObject.SetActive(false);
			transform.position = pos;
		}
		if(other.gameObject.tag == "Guard"){
			GetComponent<AudioSource>().PlayOneShot(scream);
			guard = other.gameObject;
			// It screams and flees at once, while the guard is sent back 1.4 s later.
			Invoke("TriggerGuard", 1.4f);
			GoBack();
		}
		if(other.gameObject.tag == "IdleWaypoint"){
			// From the idle waypoint, the car becomes the final target.
			path = car;
			back = true;
			AISystem.AI.WorkingMemory.SetItem<GameObject>("moveTarget", path);
		}
		if(other.gameObject.tag == "Office" && back == false){
			offices.Add(other.gameObject);
			// Candidates come from this office alone, not from one passed before.
			targetObject.Clear();
			if(!fire){
				// FindGameObjectsWithTag searches the whole scene, so the candidates are filtered
				// to this office below.
				targets = GameObject.FindGameObjectsWithTag("Desk");
			}else{
				targets = GameObject.FindGameObjectsWithTag("Plant");
			}
			if(targets.Length > 0){
				// get desks part of parent
				if(!fire){
					for(var i = 0; i < targets.Length; i++){
						// A desk counts only if it shares its root with the office trigger and is
						// neither broken nor occupied by a worker.
						if(targets[i].transform.root.gameObject == other.transform.root.gameObject){
							if(targets[i].GetComponent<officeDesk>().broken == false && targets[i].GetComponent<officeDesk>().workerAtOffice == false){
								targetObject.Add (targets[i]);
							}
						}
					}

					if(targetObject.Count > 0){
						// An int Random.Range gives a valid index; with three candidates it
						// returns 0, 1 or 2.
						int trgt = Random.Range(0,targetObject.Count);
						// On floor 0, it walks straight to the desk's parent. On higher floors, it
						// also records the building's FrontDoors and sets goUp, so arrival is
						// handled by the OfficeEntrence branch and GoBack exits through those
						// doors.
						if(targetObject[trgt].transform.parent.parent.GetComponent<officeData>().officeFloor == 0){
							path = targetObject[trgt].transform.parent.gameObject;
						}else{
							entrence = targetObject[trgt].transform.root.FindChild("FrontDoors").gameObject;	//		Found the entrence
							path = targetObject[trgt].transform.parent.gameObject;								// Found the desk to burst corn
							goUp = true;
						}
						AISystem.enabled = true;
						animator.SetBool("run", true);
						AISystem.AI.WorkingMemory.SetItem<GameObject>("moveTarget", path);					// find desk
					}else{																							// move
							// No free desk: it marks itself as going back, jumps to its spawn
							// position, stops, and calls GoBack after 3 seconds.
							back = true;																			// somwhere 				
							transform.position = pos;
							AISystem.enabled = false;																// else
							animator.SetBool("run", false);															// do nothing
							Invoke("GoBack", 3);																	// and leave
						}
				}else{
					for(var j = 0; j < targets.Length; j++){
						// Plants are matched differently from desks: a plant's root must equal the
						// office trigger's parent, and the plant must not already be burning.
						if(targets[j].transform.root.gameObject == other.transform.parent.gameObject){
							if(targets[j].GetComponent<fireObject>().OnFire == false){
								targetObject.Add (targets[j]);
							}
						}
					}

					if(targetObject.Count > 0){
						bool foundPlant = false;
						// foundPlant is true if any collected candidate still carries the Plant
						// tag at this point.
						for(var k = 0; k < targetObject.Count; k++){
							if(targetObject[k].gameObject.tag == "Plant"){
								foundPlant = true;
							}
						}
						if(foundPlant){
						int newTrgt = Random.Range(0,targetObject.Count);
						if(targetObject[newTrgt].transform.parent.parent.GetComponent<officeData>().officeFloor == 0){
							// Unlike a desk, the plant itself becomes the target, not its parent.
							path = targetObject[newTrgt].gameObject;
						}else{
							entrence = targetObject[newTrgt].transform.root.FindChild("FrontDoors").gameObject;	//		Found the entrence
							path = targetObject[newTrgt].gameObject;											// Found the plant to set on fire
							goUp = true;
						}
						AISystem.enabled = true;
						animator.SetBool("run", true);
						AISystem.AI.WorkingMemory.SetItem<GameObject>("moveTarget", path);					// find plant
						}else{
							back = true;																		// somewhere 				
							transform.position = pos;
							AISystem.enabled = false;															// else
							animator.SetBool("run", false);														// do nothing
							Invoke("GoBack", 3);																// and leave						
						}
					}else{																						// move
						back = true;																			// somwhere 				
						transform.position = pos;
						AISystem.enabled = false;																// else
						animator.SetBool("run", false);															// do nothing
						Invoke("GoBack", 3);																				// and leave
					}
				}
			}else{																								// move
				// With no desks or plants anywhere in the scene, it only schedules GoBack and does
				// not reset its position.
				Invoke("GoBack", 3);																			// somwhere 
			}																									// else
		}																										// do nothing
																												// and leave
		if(other.gameObject.tag == "OfficeEntrence" && goUp == true && path != car && back == false){
			if(!fire){
				// Placement depends on whether the root's local rotation equals (270,90,0) and
				// whether the desk sits under "Floor0". The desk's local z angle picks the side:
				// above 80 and below 91 gives +0.27 on x, anything else gives -0.27. So z = 90
				// gives +0.27 and z = 45 or 180 gives -0.27, always 0.2660023 above the desk.
				if(path.transform.root.localEulerAngles != new Vector3(270,90,0) && path.transform.parent.name == "Floor0"){			// check which way the desk is facing
					if((path.transform.localEulerAngles.z) < 91){
						if((path.transform.localEulerAngles.z) > 80){
							transform.position = new Vector3((path.transform.position.x+0.27f), 
															 (path.transform.position.y+0.2660023f),
															  path.transform.position.z);
						}else{
							transform.position = new Vector3((path.transform.position.x-0.27f), 
															 (path.transform.position.y+0.2660023f),
															  path.transform.position.z);
						}																										//	+ position size = .27 * -1 (side) and .2660023+ floor (height)
					}else{
						transform.position = new Vector3((path.transform.position.x-0.27f), 
														 (path.transform.position.y+0.2660023f),
														  path.transform.position.z);
					}																											//	+rotation to face the desk
					// It faces the desk with yaw = z - 180; for example, z = 90 gives yaw -90.
					transform.rotation = Quaternion.Euler (new Vector3(0,(path.transform.localEulerAngles.z)-180, 0));
					
				}else if(path.transform.root.localEulerAngles == new Vector3(270,90,0) && path.transform.parent.name == "Floor0"){//  check which way the desk is facing if its upside down
					if((path.transform.localEulerAngles.z) < 91){
						if((path.transform.localEulerAngles.z) > 80){
							transform.position = new Vector3((path.transform.position.x-0.27f), 						//		+ position size = .27 * +1 (side) and .2660023+ floor (height)
															 (path.transform.position.y+0.2660023f),
															  path.transform.position.z);
						}else{
							transform.position = new Vector3((path.transform.position.x+0.27f), 
															 (path.transform.position.y+0.2660023f),
															  path.transform.position.z);
						}
					}else{
						transform.position = new Vector3((path.transform.position.x+0.27f), 
														 (path.transform.position.y+0.2660023f),
														  path.transform.position.z);
					}
					transform.rotation = Quaternion.Euler (new Vector3(0,(path.transform.localEulerAngles.z), 0));
				}else if(path.transform.parent.name != "Floor0"){																	// its not on the ground floor 
					if((path.transform.localEulerAngles.z) < 91){
						if((path.transform.localEulerAngles.z) > 80){
							transform.position = new Vector3((path.transform.position.x+0.27f), 
															 (path.transform.position.y+0.2660023f),
															  path.transform.position.z);
						}else{																									//	+ different position values for the 4 wall sides and angles of the walls
							transform.position = new Vector3((path.transform.position.x-0.27f), 
															 (path.transform.position.y+0.2660023f),
															  path.transform.position.z);
						}
					}else{
						transform.position = new Vector3((path.transform.position.x-0.27f), 
														 (path.transform.position.y+0.2660023f),
														  path.transform.position.z);
					}
					transform.rotation = Quaternion.Euler (new Vector3(0,(path.transform.localEulerAngles.z)-180, 0));
				}
			}else{
				// Fire targets are not snapped beside the plant; the character stands on the
				// entrance trigger instead.
				transform.position = other.transform.position;
			}
			AISystem.enabled = false;
			if(!fire){
				// The desk is broken through its first child's officeDesk. The target's
				// BoxCollider stays off until GoBack turns it back on.
				path.transform.GetChild(0).GetComponent<officeDesk>().BreakOffice();
			}else{
				path.GetComponent<fireObject>().SetOnFire();
			}
			path.GetComponent<BoxCollider>().enabled = false;
			animator.SetBool("run", false);
			Invoke("GoBack", 3); // then go back
		}else if(other.gameObject.tag == "OutOfOffice" && goUp == false && path != car && back == false && !fire){
			if(path.transform.root.localEulerAngles != new Vector3(270,90,0) && path.transform.parent.name == "Floor0"){			// the same as above but this is for out of offices
				if((path.transform.localEulerAngles.z) < 91){																	//    some positions are different but 
					if((path.transform.localEulerAngles.z) > 80){															//	  it still applies to the same properties
						transform.position = new Vector3((path.transform.position.x+0.27f), 
						                                 (path.transform.position.y+0.2660023f),
														  path.transform.position.z);
					}else{
						transform.position = new Vector3((path.transform.position.x-0.27f), 
						                                 (path.transform.position.y+0.2660023f),
														  path.transform.position.z);
					}
				}else{
					transform.position = new Vector3((path.transform.position.x-0.27f), 
					                                 (path.transform.position.y+0.2660023f),
													  path.transform.position.z);
				}
				transform.rotation = Quaternion.Euler (new Vector3(0,(path.transform.localEulerAngles.z)-180, 0));
				
			}else if(path.transform.root.localEulerAngles == new Vector3(270,90,0) && path.transform.parent.name == "Floor0"){		
				if((path.transform.localEulerAngles.z) < 91){	
					if((path.transform.localEulerAngles.z) > 80){
						transform.position = new Vector3((path.transform.position.x-0.27f), 
						                                 (path.transform.position.y+0.2660023f),
														  path.transform.position.z);
					}else{
						transform.position = new Vector3((path.transform.position.x+0.27f), 
						                                 (path.transform.position.y+0.2660023f),
														  path.transform.position.z);
					}
				}else{
					transform.position = new Vector3((path.transform.position.x+0.27f), 
					                                 (path.transform.position.y+0.2660023f),
													  path.transform.position.z);
				}
				transform.rotation = Quaternion.Euler (new Vector3(0,(path.transform.localEulerAngles.z), 0));
			}else if(path.transform.parent.name != "Floor0"){																
				if((path.transform.localEulerAngles.z) < 91){	
					if((path.transform.localEulerAngles.z) > 80){
						transform.position = new Vector3((path.transform.position.x+0.27f), 
						                                 (path.transform.position.y+0.2660023f),
														  path.transform.position.z);
					}else{
						transform.position = new Vector3((path.transform.position.x-0.27f), 
						                                 (path.transform.position.y+0.2660023f),
														  path.transform.position.z);
					}
				}else{
					transform.position = new Vector3((path.transform.position.x-0.27f), 
					                                 (path.transform.position.y+0.2660023f),
													  path.transform.position.z);
				}
				transform.rotation = Quaternion.Euler (new Vector3(0,(path.transform.localEulerAngles.z)-180, 0));
			}
			AISystem.enabled = false;														
			path.transform.GetChild(0).GetComponent<officeDesk>().BreakOffice();
			path.GetComponent<BoxCollider>().enabled = false;
			animator.SetBool("run", false);
			Invoke("GoBack", 3); // and then go back
		}else if(other.gameObject.tag == "OfficeDesk" && goUp == false && path != car && back == false && !fire){
			if(path.transform.root.localEulerAngles != new Vector3(270,90,0) && path.transform.parent.name == "Floor0"){
				if((path.transform.localEulerAngles.z) < 91){
					if((path.transform.localEulerAngles.z) > 80){
						transform.position = new Vector3((path.transform.position.x+0.27f), 
						                                 (path.transform.position.y+0.2660023f),
														  path.transform.position.z);
					}else{
						transform.position = new Vector3((path.transform.position.x-0.27f), 
						                                 (path.transform.position.y+0.2660023f),
														  path.transform.position.z);
					}
				}else{
					transform.position = new Vector3((path.transform.position.x-0.27f), 
					                                 (path.transform.position.y+0.2660023f),
													  path.transform.position.z);
				}
				transform.rotation = Quaternion.Euler (new Vector3(0,(path.transform.localEulerAngles.z)-180, 0));
				
			}else if(path.transform.root.localEulerAngles == new Vector3(270,90,0) && path.transform.parent.name == "Floor0"){
				if((path.transform.localEulerAngles.z) < 91){
					if((path.transform.localEulerAngles.z) > 80){
						transform.position = new Vector3((path.transform.position.x-0.27f), 
						                                 (path.transform.position.y+0.2660023f),			//	break office works the same as above
														  path.transform.position.z);
					}else{
						transform.position = new Vector3((path.transform.position.x+0.27f), 
						                                 (path.transform.position.y+0.2660023f),			
														  path.transform.position.z);
					}
				}else{
					transform.position = new Vector3((path.transform.position.x+0.27f), 
					                                 (path.transform.position.y+0.2660023f),
													  path.transform.position.z);
				}
				transform.rotation = Quaternion.Euler (new Vector3(0,(path.transform.localEulerAngles.z), 0));
			}else if(path.transform.parent.name != "Floor0"){
				if((path.transform.localEulerAngles.z) < 91){
					if((path.transform.localEulerAngles.z) > 80){
						transform.position = new Vector3((path.transform.position.x+0.27f), 
						                                 (path.transform.position.y+0.2660023f),
														  path.transform.position.z);
					}else{
						transform.position = new Vector3((path.transform.position.x-0.27f), 
						                                 (path.transform.position.y+0.2660023f),
														  path.transform.position.z);
					}
				}else{
					transform.position = new Vector3((path.transform.position.x-0.27f), 
					                                 (path.transform.position.y+0.2660023f),
													  path.transform.position.z);
				}
				transform.rotation = Quaternion.Euler (new Vector3(0,(path.transform.localEulerAngles.z)-180, 0));
			}
			AISystem.enabled = false;
			path.transform.GetChild(0).GetComponent<officeDesk>().BreakOffice();
			path.GetComponent<BoxCollider>().enabled = false;
			animator.SetBool("run", false);
			Invoke("GoBack", 3); // then go back
		}else if(other.gameObject.tag == "Plant" && goUp == false && path != car && back == false && fire){
			// A ground-floor plant is lit 1 s after contact by Stop, unless GoBack cancels it
			// first.
			Invoke("Stop", 1.0f);
		}
	}

	void OnTriggerStay(Collider other){
		// Resets like the CarSpawn branch of OnTriggerEnter but tests path == car, so it also
		// fires while already standing in the trigger. When the car's right flag is set, path is
		// RightIdleWaypoint until the IdleWaypoint trigger sets it to the car.
		if(other.gameObject.tag == "CarSpawn" && path == car){
			car.GetComponent<weirdGuyCar>().GoHome();
			back = false;
			offices.Clear();
			targetObject.Clear();
			targets = null;
			gameObject.SetActive(false);
			transform.position = pos;
			transform.position = pos;
		}
	}

	void Stop () {
		// Same ending as the desk branches: stop the AI, light the plant, turn off its BoxCollider
		// and leave after 3 seconds.
		AISystem.enabled = false;
		path.GetComponent<fireObject>().SetOnFire();
		path.GetComponent<BoxCollider>().enabled = false;
		animator.SetBool("run", false);
		Invoke("GoBack", 3f);
	}

	void GoBack(){
		// A plant not yet lit by Stop stays unlit: path is no longer the plant.
		CancelInvoke("Stop");
		if(path != null){
			// Turns back on the target collider disabled when it was acted on; path is null only
			// if no target was ever chosen.
			path.GetComponent<BoxCollider>().enabled = true;
		}
		// For an upper-floor target, it jumps to the FrontDoors position recorded when the desk or
		// plant was chosen, then heads out.
		if(goUp == true && entrence != null){
			path = car;
			transform.position = entrence.transform.position;	// if we need to find the way out
			goUp = false;										// find the new position of the escape point
		}else{													// simple refined if statment
			path = car;
		}
		// Cars with right set are reached via RightIdleWaypoint first; the IdleWaypoint trigger
		// then retargets the car.
		if(car.GetComponent<weirdGuyCar>().right){
			path = GameObject.Find("RightIdleWaypoint");
			AISystem.AI.WorkingMemory.SetItem<GameObject>("moveTarget", path);
		}
		// start moving towards worker car
		AISystem.enabled = true;
		AISystem.AI.WorkingMemory.SetItem<GameObject>("moveTarget", path);
		animator.SetBool("run", true);
		// From here on, office, desk and plant triggers are ignored until a CarSpawn reset clears
		// back.
		back = true;
	}
}

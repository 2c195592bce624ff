/*
 * Hires janitors by letting the player move a translucent preview onto an object tagged OfficeDesk
 * and click. click() spawns the preview. Update raycasts from the mouse each frame, places the
 * preview beside a hovered desk or at the cursor elsewhere, and tints it by validity and funds. A
 * funded left click spawns a random male or female janitor, assigns it to the desk, disables the
 * desk's collider, charges the shared resources object and schedules AddWorkerList. The sideways
 * offsets for the preview and the janitor depend on the desk's local z angle, on whether its
 * parent is named Floor0, and on the building root's orientation. Escape, right click or StopPlace
 * cancel.
 */
using UnityEngine;
using UnityEngine.UI;

public class placeJanitor : MonoBehaviour {

    public AudioClip hireSound;
    public resources money;
    public Text priceText;
    GameObject worker;
    GameObject temp;
    RaycastHit hit;
    bool isPlacing;
    bool priceGreen;
    bool locked;
    /// <summary>
    /// Cost of one janitor. The label only turns green once money is strictly above this amount.
    /// </summary>
    int price = 320;

    public void click()
    {
	    if (isPlacing == false) {
		    // hit holds the last frame's raycast here, so the preview starts at the last hit point
		    // until Update moves it.
		    temp = (GameObject)Instantiate(Resources.Load("temp/worker"), hit.point, Quaternion.identity);
		    temp.transform.rotation = Quaternion.Euler (-90, 0, 0);
		    isPlacing = true;

            
	    }
    }

    void Update () 
    {
        // priceGreen tracks the label colour so it is only rewritten when affordability changes.
        if (money.money < price && priceGreen == true)
        {
            priceText.color = new Color(1f, 0f, 0f);
            priceGreen = false;
        }
        else if (money.money > price && priceGreen == false)
        {
            priceText.color = new Color(0f, 1f, 0f);
            priceGreen = true;
        }

        hit = new RaycastHit ();

        if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit))
        {
		// Anywhere except a desk, the preview trails the hit point 0.28 units up in
		// half-transparent red.
		if (isPlacing && hit.collider.tag != "OfficeDesk" ) {                                                               /*Base position in-motion*/
			temp.transform.rotation = Quaternion.Euler (-90f, 0, -90f);
			temp.transform.position = new Vector3 (hit.point.x, hit.point.y+0.28f, hit.point.z);
			temp.GetComponent<MeshRenderer>().material.color = new Color(1, 0, 0, 0.5f);
		}
		else if (isPlacing && hit.collider.tag == "OfficeDesk")                                                                    /*Base position in-motion at the desk*/ 
        {
			// The preview copies the desk's local z angle unchanged, then one of three branches
			// below shifts it 0.3 units along world x.
			temp.transform.rotation = Quaternion.Euler(-90f, 0, hit.transform.localEulerAngles.z);
		
				// A local z angle above 80 and below 91 picks one side, and every other angle
				// picks the other. Worked example: a Floor0 desk at z 90 in a root not at (270,
				// 90, 0) goes to x + 0.3, while the same desk in a root at (270, 90, 0) goes to x
				// - 0.3.
				if (hit.transform.root.localEulerAngles != new Vector3 (270, 90, 0) && hit.transform.parent.name == "Floor0") { 
					if (hit.transform.localEulerAngles.z < 91 && hit.transform.localEulerAngles.z > 80) {
						temp.transform.position = new Vector3 (hit.transform.position.x+0.3f, hit.transform.position.y+0.24f, hit.transform.position.z);
					}
					else {
						temp.transform.position = new Vector3 (hit.transform.position.x-0.3f, hit.transform.position.y+0.24f, hit.transform.position.z);
					}
				} 
				else if (hit.transform.root.localEulerAngles == new Vector3 (270, 90, 0) && hit.transform.parent.name == "Floor0") { 
					if (hit.transform.localEulerAngles.z < 91 && hit.transform.localEulerAngles.z > 80) {
						temp.transform.position = new Vector3 (hit.transform.position.x-0.3f, hit.transform.position.y+0.24f, hit.transform.position.z);
					}
					else {
						temp.transform.position = new Vector3 (hit.transform.position.x+0.3f, hit.transform.position.y+0.24f, hit.transform.position.z);
					}
				}else if (hit.transform.parent.name != "Floor0") {
					if (hit.transform.localEulerAngles.z < 91 && hit.transform.localEulerAngles.z > 80) {
						temp.transform.position = new Vector3 (hit.transform.position.x+0.3f, hit.transform.position.y+0.24f, hit.transform.position.z);
					}
					else {
						temp.transform.position = new Vector3 (hit.transform.position.x-0.3f, hit.transform.position.y+0.24f, hit.transform.position.z);
					}
				}
                

                // Green only marks affordability. When money is short, the yellow branch below
                // paints over it in the same frame.
                if (money.money >= price)
                {
                    temp.GetComponent<MeshRenderer>().material.color = new Color(0, 1, 0, 0.5f);
                }

			if (Input.GetMouseButtonDown(0) && isPlacing && money.money >= price) {
				// The integer Random.Range gives 0 or 1, so male and female janitors are equally
				// likely.
				int random = Random.Range(0,2);
                    if (random == 1)
                    {
                        worker = (GameObject)Instantiate(Resources.Load("workers/janitor_female"), temp.transform.localPosition, Quaternion.identity);
                    }
                    else
                    {
                        worker = (GameObject)Instantiate(Resources.Load("workers/janitor_male"), temp.transform.localPosition, Quaternion.identity);
                    }
                
					/*Base position angle controller*/
					if (hit.transform.root.localEulerAngles != new Vector3 (270, 90, 0) && hit.transform.parent.name == "Floor0") { 
						// The janitor spawns 0.1 above the preview and is nudged 0.02 back toward
						// the desk. Worked example: a desk at z 90 puts the preview at x + 0.3 and
						// the janitor at x + 0.28, with yaw 90 - 180 = -90.
						if (hit.transform.localEulerAngles.z < 91 && hit.transform.localEulerAngles.z > 80) {
							worker.transform.position = new Vector3 (temp.transform.localPosition.x-0.02f, temp.transform.localPosition.y+0.1f, temp.transform.localPosition.z);
						}
						else {
							worker.transform.position = new Vector3 (temp.transform.localPosition.x+0.02f, temp.transform.localPosition.y+0.1f, temp.transform.localPosition.z);
						}
						worker.transform.rotation = Quaternion.Euler (0, hit.transform.localEulerAngles.z - 180, 0);
					} 
					else if (hit.transform.root.localEulerAngles == new Vector3 (270, 90, 0) && hit.transform.parent.name == "Floor0") {
						// With the root at (270, 90, 0), both nudges swap direction and the yaw
						// equals the desk's z angle with no 180 offset.
						if (hit.transform.localEulerAngles.z < 91 && hit.transform.localEulerAngles.z > 80) {
							worker.transform.position = new Vector3 (temp.transform.localPosition.x+0.02f, temp.transform.localPosition.y+0.1f, temp.transform.localPosition.z);
						}
						else {
							worker.transform.position = new Vector3 (temp.transform.localPosition.x-0.02f, temp.transform.localPosition.y+0.1f, temp.transform.localPosition.z);
						}
						worker.transform.rotation = Quaternion.Euler (0, hit.transform.localEulerAngles.z, 0);
					}
                    else if (hit.transform.parent.name != "Floor0")
                    {
                        // Off Floor0 the position and yaw rules match the first Floor0 case.
                        if (hit.transform.localEulerAngles.z < 91 && hit.transform.localEulerAngles.z > 80)
                        {
                            worker.transform.position = new Vector3(temp.transform.localPosition.x - 0.02f, temp.transform.localPosition.y + 0.1f, temp.transform.localPosition.z);
                        }
                        else
                        {
                            worker.transform.position = new Vector3(temp.transform.localPosition.x + 0.02f, temp.transform.localPosition.y + 0.1f, temp.transform.localPosition.z);
                        }
                        worker.transform.rotation = Quaternion.Euler(0, hit.transform.localEulerAngles.z - 180, 0);
                    }
                
                // Desks off Floor0 pass the root building's current offices count as SetOffice's
                // second argument, which needs a building component on the root. Floor0 desks pass
                // 0.
                if (hit.transform.parent.name != "Floor0")
                {
                    worker.GetComponent<worker>().SetOffice(hit.transform.gameObject, hit.transform.root.GetComponent<building>().offices.Count);
                }
                else
                {
                    worker.GetComponent<worker>().SetOffice(hit.transform.gameObject, 0);
                }
                
                // Disabling the desk's collider hides it from later raycasts, so no second janitor
                // can be placed at the same desk.
                hit.transform.GetComponent<BoxCollider>().enabled = false;
				isPlacing = false;
				Destroy (temp);

                GameObject newBuyText = (GameObject)Instantiate(Resources.Load("buyItemText"), worker.transform.position, Quaternion.identity);
                newBuyText.GetComponent<TextMesh>().text =  "- " + price.ToString("C0");

                money.GetComponent<AudioSource>().PlayOneShot(hireSound);
                money.buy(price);
                money.AddWorker();
                money.hiredWorkers.Add(worker);
                // AddWorkerList runs by name after 0.2 seconds, reading worker, which is set just
                // above.
                Invoke("AddWorkerList", 0.2f);
				}
                else if (money.money < price)
                {
                    // Yellow marks an affordable-looking spot the player cannot pay for. A click
                    // there only shows a NotEnoughMoney popup 0.8 units up.
                    temp.GetComponent<MeshRenderer>().material.color = new Color(1, 1, 0, 0.5f);

                    if (Input.GetMouseButtonDown(0))
                    {
                        GameObject notEnough = (GameObject)Instantiate(Resources.Load("NotEnoughMoney"), new Vector3(temp.transform.position.x, temp.transform.position.y + 0.8f, temp.transform.position.z), Quaternion.identity);
                    }
                }
		}
        }
        
        // The cancel inputs are checked after any purchase, so a click that already hired this
        // frame leaves nothing to cancel.
        if (Input.GetKeyDown (KeyCode.Escape) && isPlacing == true) {
		isPlacing = false;
		Destroy (temp);
			
	} 
        else if (Input.GetMouseButtonDown (1) && isPlacing == true) {
		isPlacing = false;
		Destroy (temp);
	}
    }

    /// <summary>
    /// The new entry is parented under money.employeeContent and also kept in money.workerList.
    /// </summary>
    public void AddWorkerList()
    {
        GameObject newEmployee = (GameObject)Instantiate(Resources.Load("Menu/employeeInfo"), money.employeeContent.transform.position, Quaternion.identity);
        newEmployee.GetComponent<employeeInfo>().loadInfo(worker);
        newEmployee.transform.parent = money.employeeContent.transform;
        money.workerList.Add(newEmployee);
    }

    /// <summary>
    /// Cancels placement from outside, matching Escape and right click.
    /// </summary>
    public void StopPlace()
    {
        isPlacing = false;
        Destroy(temp);
    }
}

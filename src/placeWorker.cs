/*
 * Hires an office worker onto a desk, chosen at random between a female and a male prefab. click
 * spawns a ghost, and each Update moves, turns and tints it according to whether the mouse is over
 * an OfficeDesk and whether the balance covers the price. A left click on an affordable desk
 * spawns the worker beside the desk, hands it the desk through SetOffice, disables the desk's
 * collider, charges the shared resources object and schedules the roster row 0.2 s later from the
 * worker field. Escape, a right click or StopPlace discard the ghost without any charge.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Same flow as the researcher placer, but it hires a regular worker for 250. The hire is
/// recorded in money.workerList.
/// </summary>
public class placeWorker : MonoBehaviour {
    /// <summary>
    /// Played once per hire through the AudioSource on the money object.
    /// </summary>
    public AudioClip hireSound;
    /// <summary>
    /// Shared resources object: its balance gates hiring, and its hiredWorkers, workerList and
    /// employeeContent receive the new worker and its roster row.
    /// </summary>
    public resources money;
    public Text priceText;
    /// <summary>
    /// worker keeps the latest hire until the next one, because AddWorkerList reads it after a
    /// delay; temp is the placement ghost.
    /// </summary>
    GameObject worker, temp;
    RaycastHit hit;
    /// <summary>
    /// isPlacing is true exactly while temp holds a live ghost.
    /// </summary>
    bool isPlacing, priceGreen, locked;
    /// <summary>
    /// Price of one hire, compared with money.money each frame and shown after a hire in text such
    /// as "- $250".
    /// </summary>
    int price = 250;
	

	/// <summary>
	/// Spawns the ghost at the point of the latest raycast, or at zero if that raycast missed, and
	/// enters placing mode; a second call while placing does nothing.
	/// </summary>
	public void click()
    {
        if (!isPlacing)
        {
            temp = Instantiate(Resources.Load("temp/worker"), hit.point, Quaternion.identity) as GameObject;
            temp.transform.rotation = Quaternion.Euler(-90, 0, 0);
            isPlacing = true;
        }
    }
	
    /// <summary>
    /// Each frame runs the price colour, then the raycast and placement, then the cancel keys. A
    /// hire in this frame has already cleared isPlacing, so the cancel checks skip it.
    /// </summary>
    void Update()
    {
        // At 250 or more the colour is green, as hiring allows. Only crossing the price flips it.
        if (money.money < price && priceGreen == true)
        {
            priceText.color = new Color(1,0,0);
            priceGreen = false;
        }
        else if (money.money >= price && priceGreen == false)
        {
            priceText.color = new Color(0, 1, 0);
            priceGreen = true;
        }
        hit = new RaycastHit();
        // Nothing below runs when the mouse is over empty space, so the ghost keeps its last
        // position and colour.
        if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit))
        {
            // Any collider not tagged OfficeDesk is an invalid spot: the ghost rides 0.28 above
            // the hit point, turned to z -90, in half-transparent red.
            if (isPlacing == true && hit.collider.tag != "OfficeDesk")
            {
                temp.transform.rotation = Quaternion.Euler(-90, 0, -90);
                temp.transform.position = new Vector3(hit.point.x, hit.point.y + 0.28f, hit.point.z);
                temp.GetComponent<MeshRenderer>().material.color = new Color(1, 0, 0, 0.5f);
            }
            else if (isPlacing == true && hit.collider.tag == "OfficeDesk")
            {
                // On a desk the ghost takes the desk's local z angle and snaps beside it, ignoring
                // where on the desk the ray landed.
                temp.transform.rotation = Quaternion.Euler(-90, 0, hit.transform.localEulerAngles.z);
                // The side of the 0.3 x offset depends on whether the desk's parent is Floor0,
                // whether the root's angles equal (270, 90, 0) by Unity's approximate Vector3
                // equality, and whether the desk's z is strictly between 80 and 91. Example: desk
                // z 85 under Floor0 with root at (0, 0, 0) puts the ghost at desk x + 0.3, and
                // desk z 0 there gives x - 0.3. Both cases lift it 0.24.
                if (hit.transform.root.localEulerAngles != new Vector3(270f, 90f, 0) && hit.transform.parent.name == "Floor0")
                {
                    if (hit.transform.localEulerAngles.z < 91 && hit.transform.localEulerAngles.z > 80)
                    {
                        temp.transform.position = new Vector3(hit.transform.position.x + 0.3f, hit.transform.position.y + 0.24f, hit.transform.position.z);
                    }
                    else
                    {
                        temp.transform.position = new Vector3(hit.transform.position.x - 0.3f, hit.transform.position.y + 0.24f, hit.transform.position.z);
                    }
                }
                else if(hit.transform.root.localEulerAngles == new Vector3(270f, 90f, 0f) && hit.transform.parent.name == "Floor0")
                {
                    if (hit.transform.localEulerAngles.z < 91 && hit.transform.localEulerAngles.z > 80)
                    {
                        temp.transform.position = new Vector3(hit.transform.position.x - 0.3f, hit.transform.position.y + 0.24f, hit.transform.position.z);
                    }
                    else
                    {
                        temp.transform.position = new Vector3(hit.transform.position.x + 0.3f, hit.transform.position.y + 0.24f, hit.transform.position.z);
                    }
                }
                else if (hit.transform.parent.name != "Floor0")
                {
                    if (hit.transform.localEulerAngles.z < 91 && hit.transform.localEulerAngles.z > 80)
                    {
                        temp.transform.position = new Vector3(hit.transform.position.x + 0.3f, hit.transform.position.y + 0.24f, hit.transform.position.z);
                    }
                    else
                    {
                        temp.transform.position = new Vector3(hit.transform.position.x - 0.3f, hit.transform.position.y + 0.24f, hit.transform.position.z);
                    }
                }
                // Affordable desks show green; a short balance falls through to the yellow branch
                // below.
                if (money.money >= price)
                {
                    temp.GetComponent<MeshRenderer>().material.color = new Color(0, 1, 0, 0.5f);
                }
                // Hiring requires the left button to go down this frame while placing, and a
                // balance of at least 250.
                if (Input.GetMouseButtonDown(0) && isPlacing == true && money.money >= price)
                {
                    // A row still waiting for the last hire is made now, before worker changes.
                    if (IsInvoking("AddWorkerList")) { CancelInvoke("AddWorkerList"); AddWorkerList(); }
                    // random is 0 or 1 because integer Random.Range excludes its maximum; 1 picks
                    // the female prefab.
                    int random = Random.Range(0, 2);
                    if (random == 1)
                    {
                        worker = Instantiate(Resources.Load("workers/worker_female"), temp.transform.localPosition, Quaternion.identity) as GameObject;
                    }
                    else
                    {
                        worker = Instantiate(Resources.Load("workers/worker_male"), temp.transform.localPosition, Quaternion.identity) as GameObject;
                    }
                    // The worker sits 0.1 above the ghost and moves 0.02 along x opposite the
                    // ghost's 0.3 offset, so it is nudged back toward the desk.
                    if (hit.transform.root.localEulerAngles != new Vector3(270f, 90f, 0) && hit.transform.parent.name == "Floor0")
                    {
                        if (hit.transform.localEulerAngles.z < 91 && hit.transform.localEulerAngles.z > 80)
                        {
                            worker.transform.position = new Vector3(temp.transform.localPosition.x - 0.02f, temp.transform.localPosition.y + 0.1f, temp.transform.localPosition.z);
                        }
                        else
                        {
                            worker.transform.position = new Vector3(temp.transform.localPosition.x + 0.02f, temp.transform.localPosition.y + 0.1f, temp.transform.localPosition.z);
                        }
                        // Facing is the desk's z angle minus 180, so desk z 270 gives a yaw of 90.
                        worker.transform.rotation = Quaternion.Euler(0, hit.transform.localEulerAngles.z - 180f, 0);
                    }
                    else if (hit.transform.root.localEulerAngles == new Vector3(270f, 90f, 0f) && hit.transform.parent.name == "Floor0")
                    {
                        if (hit.transform.localEulerAngles.z < 91 && hit.transform.localEulerAngles.z > 80)
                        {
                            worker.transform.position = new Vector3(temp.transform.localPosition.x + 0.02f, temp.transform.localPosition.y + 0.1f, temp.transform.localPosition.z);
                        }
                        else
                        {
                            worker.transform.position = new Vector3(temp.transform.localPosition.x - 0.02f, temp.transform.localPosition.y + 0.1f, temp.transform.localPosition.z);
                        }
                        // Under a (270, 90, 0) root the yaw equals the desk's z angle with no
                        // half-turn.
                        worker.transform.rotation = Quaternion.Euler(0, hit.transform.localEulerAngles.z, 0);
                    }
                    else if(hit.transform.parent.name != "Floor0")
                    {
                        if (hit.transform.localEulerAngles.z < 91 && hit.transform.localEulerAngles.z > 80)
                        {
                            worker.transform.position = new Vector3(temp.transform.localPosition.x - 0.02f, temp.transform.localPosition.y + 0.1f, temp.transform.localPosition.z);
                        }
                        else
                        {
                            worker.transform.position = new Vector3(temp.transform.localPosition.x + 0.02f, temp.transform.localPosition.y + 0.1f, temp.transform.localPosition.z);
                        }
                        worker.transform.rotation = Quaternion.Euler(0, hit.transform.localEulerAngles.z - 180f, 0);
                    }

                    // The second SetOffice argument is the office count of the building on the
                    // desk's root for desks off Floor0, and 0 for Floor0 desks.
                    if (hit.transform.parent.name != "Floor0")
                    {
                        worker.GetComponent<worker>().SetOffice(hit.transform.gameObject, hit.transform.root.GetComponent<building>().offices.Count);
                    }
                    else
                    {
                        worker.GetComponent<worker>().SetOffice(hit.transform.gameObject, 0);
                    }
                    
                    // Physics.Raycast skips a disabled BoxCollider, so this desk can no longer be
                    // picked for another hire.
                    hit.transform.GetComponent<BoxCollider>().enabled = false;
                    isPlacing = false;
                    Destroy(temp);
                    // A floating price text spawns at the worker, formatted by C0 as currency with
                    // no decimals for the current culture.
                    GameObject number = Instantiate(Resources.Load("buyItemText"), worker.transform.position, Quaternion.identity) as GameObject;
                    number.GetComponent<TextMesh>().text = "- " + price.ToString("C0");
                    money.GetComponent<AudioSource>().PlayOneShot(hireSound);
                    // The price goes to buy, then AddWorker and hiredWorkers.Add register the hire
                    // on the shared object.
                    money.buy(price);
                    money.AddWorker();
                    money.hiredWorkers.Add(worker);
                    // After the 0.2 s delay, the roster row is built from the worker field; a
                    // hire before then makes this row first.
                    Invoke("AddWorkerList", 0.2f);
                }
                else if (money.money < price)
                {
                    // Short of money over a desk, the ghost turns yellow, and a click only spawns
                    // NotEnoughMoney 0.8 above it without leaving placing mode.
                    temp.GetComponent<MeshRenderer>().material.color = new Color(1, 1, 0, 0.5f);
                    if (Input.GetMouseButtonDown(0))
                    {
                        GameObject number = Instantiate(Resources.Load("NotEnoughMoney"), new Vector3(temp.transform.position.x, temp.transform.position.y + 0.8f, temp.transform.position.z), Quaternion.identity) as GameObject;
                    }
                }
            }
        }
        // Escape wins over a right click in the same frame; either one discards the ghost without
        // charging.
        if (Input.GetKeyDown(KeyCode.Escape) && isPlacing == true)
        {
            isPlacing = false;
            Destroy(temp);
        }
        else if (Input.GetMouseButtonDown(1) && isPlacing == true)
        {
            isPlacing = false;
            Destroy(temp);
        }
    }

    /// <summary>
    /// Makes one roster row for whatever worker holds at call time, either on the delayed Invoke or
    /// when a new hire runs it early.
    /// </summary>
    public void AddWorkerList()
    {
        GameObject employee = Instantiate(Resources.Load("Menu/employeeInfo"), money.employeeContent.transform.position, Quaternion.identity) as GameObject;
        employee.GetComponent<employeeInfo>().loadInfo(worker);
        // Assigning transform.parent keeps the row's world position at employeeContent.
        employee.transform.parent = money.employeeContent.transform;
        // The row is also stored in workerList, so it is tracked alongside hiredWorkers.
        money.workerList.Add(employee);
    }

    /// <summary>
    /// Cancels placement from another component; it destroys temp without checking isPlacing first.
    /// </summary>
    public void StopPlace()
    {
        isPlacing = false;
        Destroy(temp);
    }
}

/*
 * Lets the player drag a semi-transparent researcher ghost over the scene and hire a researcher
 * onto an office desk for 850. click spawns the ghost and turns on placing mode. Each Update then
 * raycasts from the mouse, moves and tints the ghost, and on a left click over an affordable desk
 * spawns the researcher, charges the shared resources object and disables that desk's collider.
 * The roster row is built later by AddWorkerList through a 0.2 s Invoke that reads the worker
 * field, so that field must still hold this hire when the row is made. Escape, a right click or
 * StopPlace end placing by destroying the ghost.
 */
using UnityEngine;
using UnityEngine.UI;

public class placeResearcher : MonoBehaviour {
    /// <summary>
    /// Clip played once through the AudioSource on the money object for each hire.
    /// </summary>
    public AudioClip hireSound;
    /// <summary>
    /// Shared resources object: its balance is read and passed to buy, and its hiredWorkers,
    /// workerList and employeeContent receive the hire and its roster row.
    /// </summary>
    public resources money;
    public Text priceText;
    /// <summary>
    /// worker holds the latest hired researcher and is read later by AddWorkerList; temp is the
    /// placement ghost and exists only while isPlacing is true.
    /// </summary>
    GameObject worker, temp;
    /// <summary>
    /// Result of this frame's mouse raycast, reset each Update, so after a miss it holds default
    /// values and click reads a zero point from it.
    /// </summary>
    RaycastHit hit;
    /// <summary>
    /// priceGreen starts false, so on the first frame the label is written only if the balance
    /// already meets the price.
    /// </summary>
    bool isPlacing, priceGreen, locked;
    /// <summary>
    /// Cost of one hire, passed to money.buy and shown in the floating "- " text.
    /// </summary>
    int price = 850;
	

	/// <summary>
	/// Starts placement by spawning the ghost at the last raycast point, tilted -90 on x; the
	/// isPlacing guard stops a second click from spawning another ghost while one exists.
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
    /// Steps run in a fixed order each frame: price colour, raycast and placement, then cancel
    /// keys. A hire in this frame has already cleared isPlacing, so the cancel checks do nothing
    /// after it.
    /// </summary>
    void Update()
    {
        // Money at the price is affordable and turns the text green, as hiring allows. The
        // priceGreen flag limits colour writes to threshold crossings.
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
        // Everything below needs the ray to hit a collider; over empty space the ghost keeps its
        // last position and colour.
        if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit))
        {
            // Off a desk the ghost follows the exact hit point, raised 0.28, turned to z -90 and
            // tinted half-transparent red, and no hire is possible there.
            if (isPlacing == true && hit.collider.tag != "OfficeDesk")
            {
                temp.transform.rotation = Quaternion.Euler(-90, 0, -90);
                temp.transform.position = new Vector3(hit.point.x, hit.point.y + 0.28f, hit.point.z);
                // Reading .material gives this renderer its own material instance, so the tint
                // changes only the ghost.
                temp.GetComponent<MeshRenderer>().material.color = new Color(1, 0, 0, 0.5f);
            }
            else if (isPlacing == true && hit.collider.tag == "OfficeDesk")
            {
                // Over a desk the ghost copies the desk's local z angle and snaps beside the desk
                // instead of following the cursor.
                temp.transform.rotation = Quaternion.Euler(-90, 0, hit.transform.localEulerAngles.z);
                // The 0.3 x offset is chosen in three cases: a desk under Floor0 whose root is not
                // at (270, 90, 0), one under Floor0 whose root is, and a desk under any other
                // parent. The root test uses Unity's approximate Vector3 equality. Within each
                // case, a desk z strictly between 80 and 91 picks one side. Example: desk z 90
                // under Floor0 with root at (0, 0, 0) puts the ghost at desk x + 0.3, y + 0.24,
                // and desk z 270 there gives x - 0.3.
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
                // Green marks a desk that can be hired at; when the balance is short, the yellow
                // branch below sets the colour instead.
                if (money.money >= price)
                {
                    temp.GetComponent<MeshRenderer>().material.color = new Color(0, 1, 0, 0.5f);
                }
                // A hire needs the left button to go down this frame, placing mode and a balance
                // of at least 850.
                if (Input.GetMouseButtonDown(0) && isPlacing == true && money.money >= price)
                {
                    // A row still waiting for the last hire is made now, before worker changes.
                    if (IsInvoking("AddWorkerList")) { CancelInvoke("AddWorkerList"); AddWorkerList(); }
                    // Integer Random.Range excludes its upper bound, so random is 0 or 1, giving
                    // an even chance of the female or male prefab.
                    int random = Random.Range(0, 2);
                    if (random == 1)
                    {
                        // The researcher spawns at the ghost, which was instantiated without a
                        // parent, so its localPosition equals its world position.
                        worker = Instantiate(Resources.Load("workers/researcher_female"), temp.transform.localPosition, Quaternion.identity) as GameObject;
                    }
                    else
                    {
                        worker = Instantiate(Resources.Load("workers/researcher_male"), temp.transform.localPosition, Quaternion.identity) as GameObject;
                    }
                    // The researcher's offset mirrors the ghost's: where the ghost sat at desk x +
                    // 0.3 it moves 0.02 back toward the desk, and where the ghost sat at x - 0.3
                    // it moves +0.02. In every case it is raised 0.1.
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
                        // Yaw is the desk's z angle minus 180, so a desk at z 90 gives the
                        // researcher a yaw of -90.
                        worker.transform.rotation = Quaternion.Euler(0, hit.transform.localEulerAngles.z - 180f, 0);
                    }
                    else if (hit.transform.root.localEulerAngles == new Vector3(270f, 90f, 0) && hit.transform.parent.name == "Floor0")
                    {
                        if (hit.transform.localEulerAngles.z < 91 && hit.transform.localEulerAngles.z > 80)
                        {
                            worker.transform.position = new Vector3(temp.transform.localPosition.x + 0.02f, temp.transform.localPosition.y + 0.1f, temp.transform.localPosition.z);
                        }
                        else
                        {
                            worker.transform.position = new Vector3(temp.transform.localPosition.x - 0.02f, temp.transform.localPosition.y + 0.1f, temp.transform.localPosition.z);
                        }
                        // Under a root at (270, 90, 0) the yaw is the desk's z angle with no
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
                    // For desks outside Floor0, SetOffice receives the desk and the current office
                    // count of the building on the desk's root; Floor0 desks pass 0.
                    if (hit.transform.parent.name != "Floor0")
                    {
                        worker.GetComponent<worker>().SetOffice(hit.transform.gameObject, hit.transform.root.GetComponent<building>().offices.Count);
                    }
                    else
                    {
                        worker.GetComponent<worker>().SetOffice(hit.transform.gameObject, 0);
                    }
                    // Physics.Raycast skips disabled colliders, so this desk can no longer be hit
                    // and picked for another hire.
                    hit.transform.GetComponent<BoxCollider>().enabled = false;
                    // Placement ends and the ghost is removed before the feedback and bookkeeping,
                    // so the next frame starts outside placing mode.
                    isPlacing = false;
                    Destroy(temp);
                    GameObject number = Instantiate(Resources.Load("buyItemText"), worker.transform.position, Quaternion.identity) as GameObject;
                    // C0 formats the price as currency with no decimals for the current culture,
                    // for example "- $850".
                    number.GetComponent<TextMesh>().text = "- " + price.ToString("C0");
                    money.GetComponent<AudioSource>().PlayOneShot(hireSound);
                    // The price goes to buy, then AddWorker and hiredWorkers.Add register the new
                    // researcher on the shared object.
                    money.buy(price);
                    money.AddWorker();
                    money.hiredWorkers.Add(worker);
                    // The roster entry is added after 0.2 s. AddWorkerList reads the worker field
                    // at that moment; a hire before then makes this entry first.
                    Invoke("AddWorkerList", 0.2f);
                }
                else if (money.money < price)
                {
                    // A desk the balance cannot pay for turns the ghost yellow, and a click only
                    // spawns a NotEnoughMoney popup 0.8 above the ghost while placing mode stays
                    // on.
                    temp.GetComponent<MeshRenderer>().material.color = new Color(1, 1, 0, 0.5f);
                    if (Input.GetMouseButtonDown(0))
                    {
                        GameObject number = Instantiate(Resources.Load("NotEnoughMoney"), new Vector3(temp.transform.position.x, temp.transform.position.y + 0.8f, temp.transform.position.z), Quaternion.identity) as GameObject;
                    }
                }
            }
        }
        // Escape is checked before a right click, but both end placing the same way, by destroying
        // the ghost without any charge.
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
    /// Builds one roster row from whatever worker holds at call time, either on the delayed Invoke
    /// or when a new hire runs it early. It spawns the employeeInfo prefab at employeeContent,
    /// fills it with loadInfo, parents it there and adds it to money.workerList.
    /// </summary>
    public void AddWorkerList()
    {
        GameObject employee = Instantiate(Resources.Load("Menu/employeeInfo"), money.employeeContent.transform.position, Quaternion.identity) as GameObject;
        employee.GetComponent<employeeInfo>().loadInfo(worker);
        // Setting transform.parent keeps the row's world position, which already matches
        // employeeContent.
        employee.transform.parent = money.employeeContent.transform;
        money.workerList.Add(employee);
    }

    /// <summary>
    /// Ends placing from another component the same way Escape does; it destroys temp without
    /// checking isPlacing first.
    /// </summary>
    public void StopPlace()
    {
        isPlacing = false;
        Destroy(temp);
    }
}

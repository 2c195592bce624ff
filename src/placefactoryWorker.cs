/*
 * Lets the player hire a factory worker by placing it on a desk. click() spawns a half-transparent
 * preview and sets isPlacing. While placing, Update moves the preview with the mouse raycast and
 * snaps it onto any collider tagged "FactoryDesk". A left click there with enough money spawns a
 * worker, charges the price, disables that desk's box collider and records the worker. The
 * employee-list row is built 0.2 s later by AddWorkerList, which reads the shared worker field.
 * Escape, right click or StopPlace cancel and destroy the preview, and each frame the price
 * label's colour follows the money total.
 */
using UnityEngine;
using UnityEngine.UI;

public class placefactoryWorker : MonoBehaviour {

    public Button placeWorkerButton;
    public AudioClip hireSound;
    /// <summary>
    /// The most recently hired worker. A pending AddWorkerList call reads it, so a new hire must
    /// not overwrite it before that row is built.
    /// </summary>
    GameObject worker;
    public resources money;
    public Text priceText;
    /// <summary>
    /// One price drives the label, the affordability checks, money.buy and the floating cost text.
    /// </summary>
    int price = 650;
    /// <summary>
    /// The preview instance; it exists only while isPlacing is true and is destroyed when placement
    /// ends.
    /// </summary>
    GameObject temp;
    /// <summary>
    /// Filled by the raycast in each Update; click() spawns the preview at the point from the last
    /// frame's raycast.
    /// </summary>
    RaycastHit hit;
    bool isPlacing;
    /// <summary>
    /// Lets Update change the label colour only when money crosses the price, not on every frame.
    /// </summary>
    bool priceGreen;
    bool locked;

    /// <summary>
    /// Only the red cases are set here; an affordable price starts uncoloured and turns green on
    /// the first Update, because priceGreen starts false.
    /// </summary>
    void Start()
    {
        if(placeWorkerButton.interactable == false)
        {
            priceText.color = new Color(1f, 0f, 0f); 
            priceText.text = "LOCKED";
        }
        else if (money.money < price)
        {
            priceText.color = new Color(1f, 0f, 0f); 
            priceText.text = price.ToString("$#,##0");
        }
    }

    public void click()
    {
       // Ignored while a preview exists, so repeated clicks never stack previews.
       if(!isPlacing)
       {
           temp = (GameObject)Instantiate(Resources.Load("temp/worker"), hit.point, Quaternion.identity);
           temp.transform.rotation = Quaternion.Euler(-90, 0, 0);
           isPlacing = true;
       }
    }

    void Update()
    {
        // Money equal to the price turns the label green, as placement accepts it.
        if (money.money < price && priceGreen == true)
        {
            priceText.color = new Color(1f, 0f, 0f);
            priceGreen = false;
        }
        else if (money.money >= price && priceGreen == false && placeWorkerButton.interactable == true)
        {
            priceText.color = new Color(0f, 1f, 0f);
            priceText.text = price.ToString("$#,##0");
            priceGreen = true;
        }
        else if (money.money < price && priceText.text == "LOCKED" && placeWorkerButton.interactable == true)
        {
            priceText.text = price.ToString("$#,##0");
        }
       hit = new RaycastHit();

        if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit))
        {
            // Away from a desk the preview sits 0.28 above the hit point, turned flat, tinted red.
            if (isPlacing == true && hit.collider.tag != "FactoryDesk")
            {
                temp.transform.rotation = Quaternion.Euler(-90, 0, -90);
                temp.transform.position = new Vector3(hit.point.x, hit.point.y + 0.28f, hit.point.z);
                temp.GetComponent<MeshRenderer>().material.color = new Color(1f, 0f, 0f, 0.5f);
            }
            else if (isPlacing == true && hit.collider.tag == "FactoryDesk")
            {
                // On a desk the preview snaps to the desk's own position, 0.24 up, and takes its z
                // angle, wherever on the desk the mouse is.
                temp.transform.rotation = Quaternion.Euler(-90, 0, hit.transform.localEulerAngles.z);
                temp.transform.position = new Vector3(hit.transform.position.x, hit.transform.position.y + 0.24f, hit.transform.position.z);
                if (money.money >= price)
                {
                    temp.GetComponent<MeshRenderer>().material.color = new Color(0f, 1f, 0f, 0.5f);
                }
                if (Input.GetMouseButtonDown(0) && isPlacing == true && money.money >= price)
                {
                    // A row still waiting for the last hire is made now, before worker changes.
                    if (IsInvoking("AddWorkerList")) { CancelInvoke("AddWorkerList"); AddWorkerList(); }
                    // The int overload of Random.Range excludes its maximum, so this yields 0 or 1
                    // with even odds; 1 picks the female model.
                    int temporaryNumber = Random.Range(0, 2);
                    if(temporaryNumber == 1)
                    {
                        worker = (GameObject)Instantiate(Resources.Load("workers/factoryWorker_female"), temp.transform.localPosition, Quaternion.identity);
                    }
                    else
                    {
                         worker = (GameObject)Instantiate(Resources.Load("workers/factoryWorker_male"), temp.transform.localPosition, Quaternion.identity);
                    }
                    
                    // Root angles other than (270, 0, 0) get the -0.02 x nudge and face desk z
                    // minus 180; a factory at (270, 0, 0) gets the +0.02 nudge and faces desk z.
                    if (hit.transform.root.localEulerAngles != new Vector3(270, 0, 0))
                    {
                        worker.transform.position = new Vector3(temp.transform.localPosition.x - 0.02f, temp.transform.localPosition.y + 0.1f, temp.transform.localPosition.z);
                        worker.transform.rotation = Quaternion.Euler(0, hit.transform.localEulerAngles.z - 180, 0);
                    }
                    else if (hit.transform.root.localEulerAngles == new Vector3(270, 0, 0))
                    {
                        worker.transform.position = new Vector3(temp.transform.localPosition.x + 0.02f, temp.transform.localPosition.y + 0.1f, temp.transform.localPosition.z);
                        worker.transform.rotation = Quaternion.Euler(0, hit.transform.localEulerAngles.z, 0);
                    }
                    // Hands the worker the desk object it was placed on.
                    worker.GetComponent<worker>().SetOffice(hit.transform.gameObject, 0);

                    // With its box collider off, this desk no longer answers the placement raycast
                    // as a "FactoryDesk" hit.
                    hit.transform.GetComponent<BoxCollider>().enabled = false;

                    // Placement ends after one hire; another hire needs a new click().
                    isPlacing = false;
                    Destroy(temp);
                    // A floating "- $650" style label at the worker, not the UI price.
                    GameObject buyText = (GameObject)Instantiate(Resources.Load("buyItemText"), worker.transform.position, Quaternion.identity);
                    buyText.GetComponent<TextMesh>().text = "- " + price.ToString("C0");

                    // The sound plays through the AudioSource on the money object.
                    money.GetComponent<AudioSource>().PlayOneShot(hireSound);
                    money.buy(price);
                    money.AddWorker();
                    money.hiredWorkers.Add(worker);
                    // The delay lets the new worker finish setting up before its info row reads
                    // it; another hire within 0.2 s makes this row first.
                    Invoke("AddWorkerList", 0.2f);
                }
                else if (money.money < price)
                {
                    // Yellow marks a desk that is free but unaffordable; a click only spawns a
                    // warning 0.8 above the preview, and placement goes on.
                    temp.GetComponent<MeshRenderer>().material.color = new Color(1f, 1f, 0f, 0.5f);
                    if (Input.GetMouseButtonDown(0))
                    {
                        GameObject warning = (GameObject)Instantiate(Resources.Load("NotEnoughMoney"), new Vector3(temp.transform.position.x, temp.transform.position.y + 0.8f, temp.transform.position.z), Quaternion.identity);
                    }
                }
            }
        }
       // Checked after the raycast block, so a hire and a cancel in the same frame both run, the
       // hire first.
       if(Input.GetKeyDown(KeyCode.Escape) && isPlacing == true)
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
    /// Spawns a row at the content object's position and loads it from the worker field. Assigning
    /// transform.parent keeps that world position, and the row is also stored in money.workerList.
    /// </summary>
    public void AddWorkerList()
    {
        GameObject infoRow = (GameObject)Instantiate(Resources.Load("Menu/employeeInfo"), money.employeeContent.transform.position, Quaternion.identity);
        infoRow.GetComponent<employeeInfo>().loadInfo(worker);

        infoRow.transform.parent = money.employeeContent.transform;
        money.workerList.Add(infoRow);
    }
    /// <summary>
    /// Cancels placement from outside this class, in the same way as Escape.
    /// </summary>
    public void StopPlace()
    {
        isPlacing = false;
        Destroy(temp);
    }    
}

/*
 * Lets the player hire a guard by moving a translucent preview onto an object tagged GuardArea and
 * clicking. click() spawns the preview and sets isPlacing. Update then raycasts from the mouse
 * each frame: it snaps the preview to a hovered guard area or lets it follow the cursor elsewhere,
 * and tints it to show whether the spot is valid and affordable. A funded left click on a guard
 * area spawns a randomly chosen male or female guard, links it to that area and charges the shared
 * resources object. About 0.2 seconds later AddWorkerList adds an employee entry. Escape, right
 * click or StopPlace cancel and destroy the preview.
 */
using UnityEngine;
using UnityEngine.UI;

public class placeGuard : MonoBehaviour {

    /// <summary>
    /// If this button starts non-interactable, Start shows a red "Coming soon." label and Update
    /// never turns the price green.
    /// </summary>
    public Button placeGuardButton;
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
    /// Cost of one guard, checked against money.money every frame and passed to money.buy on a
    /// successful hire.
    /// </summary>
    int price = 4500;

    void Start()
    {
        if(placeGuardButton.interactable == false)
        {
            priceText.color = new Color(1f, 0f, 0f);
            priceText.text = "Coming soon.";
        }
    }

    public void click()
    {
	    if (isPlacing == false) {
		    // hit still holds the last frame's raycast, so the preview first appears where the
		    // cursor last hit a collider, and Update moves it on the next frame.
		    temp = (GameObject)Instantiate(Resources.Load("temp/worker"), hit.point, Quaternion.identity);
		    temp.transform.rotation = Quaternion.Euler (-90, 0, 0);
		    isPlacing = true;
	    }
    }

    void Update ()
    {
        // priceGreen remembers the label's current colour, so the colour is only reassigned when
        // affordability flips.
        if (money.money < price && priceGreen == true)
        {
            priceText.color = new Color(1f, 0f, 0f);
            priceGreen = false;
        }
        else if (money.money > price && priceGreen == false && placeGuardButton.interactable == true)
        {
            priceText.color = new Color(0f, 1f, 0f);
            priceGreen = true;
        }

        hit = new RaycastHit ();

        if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit))
        {
		// Off any guard area the preview follows the hit point, raised 0.28 units, in
		// half-transparent red.
		if (isPlacing && hit.collider.tag != "GuardArea") {
			temp.transform.rotation = Quaternion.Euler (-90f, 0, -90f);
			temp.transform.position = new Vector3 (hit.point.x, hit.point.y+0.28f, hit.point.z);
			temp.GetComponent<MeshRenderer>().material.color = new Color(1, 0, 0, 0.5f);
		}
		else if (isPlacing && hit.collider.tag == "GuardArea")
        {
			// Over a guard area the preview jumps to the area's own position and yaw, ignoring
			// where on the area the ray struck.
			temp.transform.rotation = Quaternion.Euler(-90f, 0, hit.transform.localEulerAngles.z - 90);
			temp.transform.position = new Vector3 (hit.transform.position.x, hit.transform.position.y, hit.transform.position.z);

                if (money.money >= price)
                {
                    temp.GetComponent<MeshRenderer>().material.color = new Color(0, 1, 0, 0.5f);
                }

                if (Input.GetMouseButtonDown(0) && isPlacing && money.money >= price)
                {
                    // The integer overload of Random.Range excludes its upper bound, so random is
                    // 0 or 1, and each model has an even chance.
                    int random = Random.Range(0,2);
                    if (random == 1)
                    {
                        worker = (GameObject)Instantiate(Resources.Load("workers/guard_female"), temp.transform.localPosition, Quaternion.identity);
                    }
                    else
                    {
                        worker = (GameObject)Instantiate(Resources.Load("workers/guard_male"), temp.transform.localPosition, Quaternion.identity);
                    }
                    
                    worker.transform.position = new Vector3(temp.transform.localPosition.x, temp.transform.localPosition.y, temp.transform.localPosition.z);
			    // For an area at local z 90, the guard's yaw is 360 when the building root is not
			    // at (270, 90, 0) and -180 when it is.
			    if (hit.transform.root.localEulerAngles != new Vector3(270, 90, 0)) {
					worker.transform.rotation = Quaternion.Euler (0, hit.transform.localEulerAngles.z + 270, 0);
			    }
			    else if (hit.transform.root.localEulerAngles == new Vector3(270, 90, 0)) {
					worker.transform.rotation = Quaternion.Euler (0, hit.transform.localEulerAngles.z - 270, 0);
			    }
			
			
			    // Turning off the area's collider stops later raycasts from finding it, so the
			    // same spot cannot take a second guard.
			    worker.GetComponent<worker>().SetGuardOffice(hit.transform.gameObject); hit.transform.GetComponent<BoxCollider>().enabled = false;
			
			
			    isPlacing = false;
			    Destroy (temp);

                GameObject newBuyText = (GameObject)Instantiate(Resources.Load("buyItemText"), worker.transform.position, Quaternion.identity);
                newBuyText.GetComponent<TextMesh>().text = "- "+price.ToString("C0");

                money.GetComponent<AudioSource>().PlayOneShot(hireSound);
                money.buy(price);
                money.AddWorker();
                money.hiredWorkers.Add(worker);
                // Invoke calls AddWorkerList by name after 0.2 seconds, so renaming that method
                // breaks the call silently.
                Invoke("AddWorkerList",0.2f);
		    }
                else if (money.money < price)
                {
                    // Yellow marks a valid spot the player cannot afford. Clicking there only
                    // spawns a NotEnoughMoney popup 0.8 units above the preview.
                    temp.GetComponent<MeshRenderer>().material.color = new Color(1, 1, 0, 0.5f);

                    if(Input.GetMouseButtonDown(0))
                    {
                        GameObject notEnough = (GameObject)Instantiate(Resources.Load("NotEnoughMoney"), new Vector3(temp.transform.position.x, temp.transform.position.y + 0.8f, temp.transform.position.z), Quaternion.identity);
                    }
                }
	    }
        }

        // Escape is checked first, and both cancel inputs act only while a preview exists.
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
    /// Builds the list entry from the worker field, so it shows whichever guard was hired last.
    /// </summary>
    public void AddWorkerList()
    {
        GameObject newEmployee = (GameObject)Instantiate(Resources.Load("Menu/employeeInfo"), money.employeeContent.transform.position, Quaternion.identity);
        newEmployee.GetComponent<employeeInfo>().loadInfo(worker);
        newEmployee.transform.parent = money.employeeContent.transform;

        money.workerList.Add(newEmployee);
    }

    /// <summary>
    /// Lets other code cancel placement the same way Escape or a right click does.
    /// </summary>
    public void StopPlace()
    {
        isPlacing = false;
        Destroy(temp);
    }
}

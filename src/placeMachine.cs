/*
 * Buys and places soda machines. click() spawns a translucent machine preview. Update then
 * raycasts from the mouse each frame, snapping the preview onto a PlantArea or SodaBox spot, or
 * letting it follow the cursor elsewhere, and tints it red, green or yellow. A funded left click
 * spawns the real machine with the spot's yaw and charges the shared resources object. It then
 * writes a placed flag, the yaw and the world position to PlayerPrefs under keys built from
 * identifiers of the spot. The two spot tags share placement and payment steps and differ only in
 * how the save keys are built. Escape, right click or StopPlace cancel.
 */
using UnityEngine;
using UnityEngine.UI;

public class placeMachine : MonoBehaviour {

    public resources money;
    public AudioClip buySound;
    public Text priceText;
    GameObject machine;
    GameObject temp;
    RaycastHit hit;
    bool isPlacing;
    bool priceGreen;
    bool locked;
    /// <summary>
    /// Cost of one machine. Here the label turns green at exactly this amount, because the check is
    /// &gt;=.
    /// </summary>
    int price = 3200;

    public void click()
    {
	    if (isPlacing == false) {
		    // hit holds the previous frame's raycast, so the preview starts there before Update
		    // repositions it.
		    temp = (GameObject)Instantiate(Resources.Load("temp/Soda_machine"), hit.point, Quaternion.identity);
		    temp.transform.rotation = Quaternion.Euler (-90, 0, -90);
		    isPlacing = true;
	    }
    }

    void Update ()
    {
        // priceGreen tracks the label colour so the colour is only set when affordability flips.
        if (money.money < price && priceGreen == true)
        {
            priceText.color = new Color(1f, 0f, 0f);
            priceGreen = false;
        }
        else if (money.money >= price && priceGreen == false)
        {
            priceText.color = new Color(0f, 1f, 0f);
            priceGreen = true;
        }

        hit = new RaycastHit ();

        if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit))
        {                           
            // Any collider without one of the two spot tags makes the preview follow the raw hit
            // point in red.
            if (isPlacing && hit.collider.tag != "PlantArea" && hit.collider.tag != "SodaBox")
            {
			    temp.transform.position = hit.point;
			    temp.GetComponent<MeshRenderer>().material.color = new Color(1, 0, 0, 0.5f);
		    }
		    else if (isPlacing && hit.collider.tag == "PlantArea")
            {
			    // The preview sits 0.55 units below the spot's origin, and the bought machine
			    // spawns at this same position.
			    temp.transform.position = new Vector3 (hit.transform.position.x, hit.transform.position.y-0.55f, hit.transform.position.z);

                if (money.money >= price)
                {
                    temp.GetComponent<MeshRenderer>().material.color = new Color(0f, 1f, 0f, 0.5f);
                }

                // A click spawns the real machine only with the cursor on a spot and enough money.
                if (Input.GetMouseButtonDown(0) && isPlacing && money.money >= price)
                {
                    machine = (GameObject)Instantiate(Resources.Load("buildings/Placements/Soda_machine"), temp.transform.position, Quaternion.identity);
				    // The machine keeps the preview's -90 x tilt and takes the spot's world y
				    // angle as its yaw.
				    machine.transform.rotation = Quaternion.Euler (-90, hit.transform.eulerAngles.y, 0);
                    
				    isPlacing = false;
				    Destroy (temp);

                    GameObject newBuyText = (GameObject)Instantiate(Resources.Load("buyItemText"), machine.transform.position, Quaternion.identity);
                    newBuyText.GetComponent<TextMesh>().text = "- "+price.ToString("C0");

                    money.GetComponent<AudioSource>().PlayOneShot(buySound);
                    // Money is deducted before the save keys are written, so a missing component
                    // on the spot would stop the saving but not the purchase.
                    money.buy(price);

                    // The save keys join floor, spot ID and building officeID as text with no
                    // separator; each is one digit (floors 0-7, spots 1-2, plates 0-8), so no two
                    // spots share a key. Whatever loads these must build keys the same way.
                    PlayerPrefs.SetInt("PlacedMachine" + hit.transform.parent.GetComponent<officeData>().officeFloor + hit.collider.GetComponent<PlaceAreaID>().ID + hit.transform.root.GetComponent<building>().officeID, 1);
                    // Worked example: floor 2, spot 1 and building officeID 5 give the key
                    // "PlacedMachineRotationY215".
                    PlayerPrefs.SetFloat("PlacedMachineRotationY" + hit.collider.transform.parent.GetComponent<officeData>().officeFloor + hit.collider.GetComponent<PlaceAreaID>().ID + hit.transform.root.GetComponent<building>().officeID, machine.transform.eulerAngles.y);
                    // Position is saved one world axis per key, so all three keys are needed to
                    // restore the machine.
                    PlayerPrefs.SetFloat("PlacedMachinePositionX" + hit.collider.transform.parent.GetComponent<officeData>().officeFloor + hit.collider.GetComponent<PlaceAreaID>().ID + hit.transform.root.GetComponent<building>().officeID, machine.transform.position.x);
                    PlayerPrefs.SetFloat("PlacedMachinePositionY" + hit.collider.transform.parent.GetComponent<officeData>().officeFloor + hit.collider.GetComponent<PlaceAreaID>().ID + hit.transform.root.GetComponent<building>().officeID, machine.transform.position.y);
                    PlayerPrefs.SetFloat("PlacedMachinePositionZ" + hit.collider.transform.parent.GetComponent<officeData>().officeFloor + hit.collider.GetComponent<PlaceAreaID>().ID + hit.transform.root.GetComponent<building>().officeID, machine.transform.position.z);
                }
                else if (money.money < price)
                {
                    // Yellow marks a valid spot that is unaffordable. Clicking spawns a
                    // NotEnoughMoney popup 1.5 units above the preview.
                    temp.GetComponent<MeshRenderer>().material.color = new Color(1, 1, 0, 0.5f);

                    if (Input.GetMouseButtonDown(0))
                    {
                        GameObject notEnough = (GameObject)Instantiate(Resources.Load("NotEnoughMoney"), new Vector3(temp.transform.position.x, temp.transform.position.y + 1.5f, temp.transform.position.z), Quaternion.identity);
                    }
                }
		    } 

            else if (isPlacing && hit.collider.tag == "SodaBox")
            {
                // Factory spots use the same 0.55 drop, spawn, payment and feedback as office
                // spots.
                temp.transform.position = new Vector3(hit.transform.position.x, hit.transform.position.y - 0.55f, hit.transform.position.z);

                if (money.money >= price)
                {
                    temp.GetComponent<MeshRenderer>().material.color = new Color(0f, 1f, 0f, 0.5f);
                }

                if (Input.GetMouseButtonDown(0) && isPlacing && money.money >= price)
                {
                    machine = (GameObject)Instantiate(Resources.Load("buildings/Placements/Soda_machine"), temp.transform.position, Quaternion.identity);
                    machine.transform.rotation = Quaternion.Euler(-90, hit.transform.eulerAngles.y, 0);

                    isPlacing = false;
                    Destroy(temp);

                    GameObject newBuyText = (GameObject)Instantiate(Resources.Load("buyItemText"), machine.transform.position, Quaternion.identity);
                    newBuyText.GetComponent<TextMesh>().text = "- " + price.ToString("C0");

                    money.GetComponent<AudioSource>().PlayOneShot(buySound);
                    money.buy(price);

                    // Factory spots have no floor, so an "F" takes the floor's place in the key; a
                    // 0 would give the key of the office on the same plate number. The officeID
                    // here comes from the factory component instead of the building one.
                    PlayerPrefs.SetInt("PlacedMachine" + "F" + hit.collider.GetComponent<PlaceAreaID>().ID + hit.transform.root.GetComponent<factory>().officeID, 1);
                    // Worked example: spot 2 in a factory with officeID 3 gives the key
                    // "PlacedMachineRotationYF23".
                    PlayerPrefs.SetFloat("PlacedMachineRotationY" + "F" + hit.collider.GetComponent<PlaceAreaID>().ID + hit.transform.root.GetComponent<factory>().officeID, machine.transform.eulerAngles.y);
                    PlayerPrefs.SetFloat("PlacedMachinePositionX" + "F" + hit.collider.GetComponent<PlaceAreaID>().ID + hit.transform.root.GetComponent<factory>().officeID, machine.transform.position.x);
                    PlayerPrefs.SetFloat("PlacedMachinePositionY" + "F" + hit.collider.GetComponent<PlaceAreaID>().ID + hit.transform.root.GetComponent<factory>().officeID, machine.transform.position.y);
                    PlayerPrefs.SetFloat("PlacedMachinePositionZ" + "F" + hit.collider.GetComponent<PlaceAreaID>().ID + hit.transform.root.GetComponent<factory>().officeID, machine.transform.position.z);
                }
                else if (money.money < price)
                {
                    // Same yellow tint and 1.5-unit popup as on office spots.
                    temp.GetComponent<MeshRenderer>().material.color = new Color(1, 1, 0, 0.5f);

                    if (Input.GetMouseButtonDown(0))
                    {
                        GameObject notEnough = (GameObject)Instantiate(Resources.Load("NotEnoughMoney"), new Vector3(temp.transform.position.x, temp.transform.position.y + 1.5f, temp.transform.position.z), Quaternion.identity);
                    }
                }
            }
	    }
        
        // Escape is checked first, and either cancel only acts while a preview exists.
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
    /// Lets other code cancel placement the same way Escape does.
    /// </summary>
    public void StopPlace()
    {
        isPlacing = false;
        Destroy(temp);
    }
}

/*
 * Buys a factory on a plate tagged BuildFactoryPlate. Start and Update keep the price label in
 * step with placeFactoryButton.interactable and money: red LOCKED while the button is off, then
 * the price in $#,##0 form, green once affordable. click spawns a preview that Update snaps onto a
 * plate. A left click with enough money spawns the factory and records the plate's PlateID through
 * savePlace. It then retags the plate as Base, charges the price and adds 1 to the "building" stat
 * through SteamData.
 */
using UnityEngine;
using UnityEngine.UI;

public class placeFactory : MonoBehaviour {
    public Button placeFactoryButton;

	GameObject box;
	GameObject temp;

	RaycastHit hit = new RaycastHit();

    int price = 25000;


    bool isPlacing = false;
	bool priceGreen = false;
	bool locked = false;

	public resources money;
	public Text priceText;
    public AudioClip buySound;

	/// <summary>
	/// Start sets only the red cases; the green colour is left to Update's priceGreen flip.
	/// </summary>
	void Start(){
        if (!placeFactoryButton.interactable)
        {
            priceText.color = new Color(1f, 0f, 0f);
            priceText.text = "LOCKED";
        }else if (money.money < price)
        {
            priceText.color = new Color(1f, 0f, 0f);
            priceText.text = price.ToString("$#,##0");
        }
    }

	public void click(){
		if (!isPlacing) {
			temp = Instantiate (Resources.Load ("temp/factory_block_temp")as GameObject, hit.point, Quaternion.identity);
			temp.transform.rotation = Quaternion.Euler (-90, 0, 0);
			isPlacing = true;
		}
	}

	void Update () {
        if (money.money < price && priceGreen == true) {
			priceText.color = new Color(1f,0f,0f);
			priceGreen = false;
        }else if(money.money > price && priceGreen == false && placeFactoryButton.interactable)
        {
            priceText.color = new Color(0f, 1f, 0f);
            priceText.text = price.ToString("$#,##0");
            priceGreen = true;
        }else if (money.money < price && priceText.text == "LOCKED" && placeFactoryButton.interactable)
        {
            priceText.text = price.ToString("$#,##0");
        }

		hit = new RaycastHit ();
		if (Physics.Raycast (Camera.main.ScreenPointToRay(Input.mousePosition), out hit)) {
			if (isPlacing && hit.collider.tag != "BuildFactoryPlate") {
				temp.transform.position = hit.point;
				temp.GetComponent<MeshRenderer> ().material.color = new Color (1f, 0f, 0f, 0.5f);
			} else if (isPlacing  && hit.collider.tag == "BuildFactoryPlate") {
				temp.transform.position = new Vector3(hit.transform.position.x, hit.transform.position.y, hit.transform.position.z);
                // A plate whose local Euler angles are approximately (270,90,0) gives the preview
                // Z rotation 0; any other plate gives 180.
                if (hit.transform.localEulerAngles != new Vector3(270,90,0))
                {
                    temp.transform.rotation = Quaternion.Euler(-90, 0, 180);
                }else
                {
                    temp.transform.rotation = Quaternion.Euler(-90, 0, 0);
                }
                if (money.money >= price) {
					temp.GetComponent<MeshRenderer> ().material.color = new Color (0f, 1f, 0f, 0.5f);
				}
				if (Input.GetMouseButtonDown (0) && isPlacing && money.money >= price) {
					box = Instantiate (Resources.Load ("buildings/factory_block") as GameObject, temp.transform.position, Quaternion.identity);
					// This rotation is replaced just below by the same plate-dependent choice the
					// preview used.
					box.transform.rotation = Quaternion.Euler (-90, 0, -90);
					// GetChild(1) needs the factory prefab to have at least two children, the
					// second holding a ParticleSystem that plays once at spawn.
					box.transform.GetChild(1).GetComponent<ParticleSystem> ().Play ();
					box.GetComponent<AudioSource> ().PlayOneShot (box.GetComponent<AudioSource> ().clip);
                    if (hit.transform.localEulerAngles != new Vector3(270, 90, 0))
                    {
                        box.transform.rotation = Quaternion.Euler(-90, 0, 180);
                    }else
                    {
                        box.transform.rotation = Quaternion.Euler(-90, 0, 0);
                    }
					box.GetComponent<factory> ().savePlace (hit.transform.GetComponent<PlateID>().ID);
					// Retagging the plate as Base takes it out of the BuildFactoryPlate branch, so
					// later previews over it stay red and cannot build there.
					hit.transform.tag = "Base";
					isPlacing = false;
					Destroy (temp);
					GameObject textPopup = Instantiate (Resources.Load ("buyItemText") as GameObject, box.transform.position, Quaternion.identity);
					textPopup.GetComponent<TextMesh> ().text = "- " + price.ToString ("C0");
                    money.GetComponent<SteamData>().UpdateStats("building", 1);
                    money.GetComponent<AudioSource>().PlayOneShot(buySound);
                    money.buy(price);
				} else if (money.money < price) {
					temp.GetComponent<MeshRenderer> ().material.color = new Color (1f, 1f, 0f, 0.5f);
					if (Input.GetMouseButtonDown (0)) {
						GameObject textPopup = Instantiate (Resources.Load ("NotEnoughMoney") as GameObject, new Vector3 (temp.transform.position.x, temp.transform.position.y +1.5f, temp.transform.position.z), Quaternion.identity);
					}
				}
			}
		}
		if (Input.GetKeyDown (KeyCode.Escape) && isPlacing == true ) {
			isPlacing = false;
			Destroy (temp);
		} else if (Input.GetMouseButtonDown (1) && isPlacing == true ) {
			isPlacing = false;
			Destroy (temp);
		}
	}

	/// <summary>
	/// Ends placing from outside this script, the same way Escape does in Update.
	/// </summary>
	public void StopPlace(){
		isPlacing = false;
		Destroy (temp);
	}
}

/*
 * Lets the player buy and place office blocks. A see-through preview follows the mouse each frame,
 * and a left click spawns the real block. click starts placing by creating the preview. Update
 * then raycasts from the mouse, snaps the preview onto a left or right build plate or on top of an
 * existing office, and tints it by whether the spot and the funds allow a purchase. On a click it
 * creates the block, charges the price through money and ends placing. Escape, a right click or
 * StopPlace cancel and destroy the preview, and isPlacing and temp carry the state between these
 * steps.
 */
using UnityEngine;
using UnityEngine.UI;

public class place : MonoBehaviour {
	public resources money;
	public AudioClip buySound;
	public Text priceText;
	private GameObject box;
	private GameObject temp;
	private RaycastHit hit;
	/// <summary>
	/// True while a preview exists in temp; each branch that clears it also destroys temp, so the
	/// two stay in step.
	/// </summary>
	private bool isPlacing=false;
	/// <summary>
	/// Remembers the label's current tint so Update only reassigns the colour when funds cross the
	/// price.
	/// </summary>
	private bool priceGreen = false;
	private bool locked=false;
	/// <summary>
	/// Cost of every block here, base or stacked floor; compared with money.money each frame and
	/// passed to money.buy on purchase.
	/// </summary>
	private int price = 4500;
	public void click(){
		if(!isPlacing){
			// hit holds the previous frame's raycast, so the preview first appears where the mouse
			// last pointed; a click while already placing does nothing.
			temp=(GameObject)Instantiate(Resources.Load("temp/office_block_temp"),hit.point,Quaternion.identity);
			temp.transform.rotation=Quaternion.Euler(-90f,0f,0f);
			isPlacing=true;
		}
		
		
	}
	




	// Update is called once per frame
	void Update () {
		// Red below the price, green above it; with funds exactly equal to the price neither
		// branch runs and the label keeps its tint.
		if (money.money < price && priceGreen) {
			priceText.color = new Color (1, 0, 0);	
			priceGreen=false;
		} else if (money.money > price && !priceGreen) {
			priceText.color = new Color (0, 1, 0);
			priceGreen=true;
		} 
		// Cleared before the cast; all placement branches below run only when the ray strikes a
		// collider.
		hit = new RaycastHit();
		if(Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out hit)){
			// Any surface that is not a plate or a building makes the preview follow the exact hit
			// point and show red, so no purchase can happen there.
			if(isPlacing && hit.collider.tag!="BuildPlateLeft" && hit.collider.tag!="BuildPlateRight" && hit.collider.tag!="Office" && hit.collider.tag!="Building"){
				temp.transform.position=hit.point;
				temp.GetComponent<MeshRenderer>().material.color=new Color(1f,0f,0f,0.5f);
			}else if(isPlacing && hit.collider.tag=="BuildPlateLeft"){
				// Snaps to the plate's own position rather than the hit point, so the block lands
				// centred on the plate.
				temp.transform.position=new Vector3(hit.transform.position.x,hit.transform.position.y,hit.transform.position.z);
				if(money.money>=price){
					temp.GetComponent<MeshRenderer>().material.color=new Color(0f,1f,0f,0.5f);
				}
				if(Input.GetMouseButtonDown(0) && isPlacing && money.money>=price){
					box=(GameObject)Instantiate(Resources.Load("buildings/office_start_block"),temp.transform.position,Quaternion.identity);
					// Left plates turn the base block -90 degrees about z and right plates +90, so
					// the two sides face opposite ways.
					box.transform.rotation=Quaternion.Euler(-90f,0f,-90f);                                         
					box.transform.GetChild(2).GetComponent<ParticleSystem>().Play();
					box.GetComponent<AudioSource>().PlayOneShot(box.GetComponent<AudioSource>().clip);
					// The plate's ID goes to the new building, and retagging the plate Base stops
					// later rays matching BuildPlateLeft, so a plate takes only one base.
					box.GetComponent<building>().savePlace(hit.transform.GetComponent<PlateID>().ID);
					hit.transform.tag="Base";
					isPlacing=false;
					Destroy(temp);
					GameObject buyText=(GameObject)Instantiate(Resources.Load("buyItemText"),box.transform.position,Quaternion.identity);
					// Floating text shows the cost as currency with no decimals, e.g. 4500 becomes
					// "- $4,500" under a US culture.
					buyText.GetComponent<TextMesh>().text="- "+price.ToString("C0");
					money.GetComponent<SteamData>().UpdateStats("building",1);
					money.GetComponent<AudioSource>().PlayOneShot(buySound);
					money.buy(price);
				}else if(money.money<price){
					// Yellow means the spot is valid but funds fall short; a click then only
					// spawns a warning 1.5 units above the preview.
					temp.GetComponent<MeshRenderer>().material.color=new Color(1f,1f,0f,0.5f);
					if(Input.GetMouseButtonDown(0)){
						GameObject notEnough=(GameObject)Instantiate(Resources.Load("NotEnoughMoney"),new Vector3(temp.transform.position.x,temp.transform.position.y+1.5f,temp.transform.position.z),Quaternion.identity);
					}
				}
			}else if(isPlacing && hit.collider.tag=="BuildPlateRight"){
				temp.transform.position=new Vector3(hit.transform.position.x,hit.transform.position.y,hit.transform.position.z);
				if(money.money>=price){
					temp.GetComponent<MeshRenderer>().material.color=new Color(0f,1f,0f,0.5f);
				}
				if(Input.GetMouseButtonDown(0) && isPlacing && money.money>=price){
					box=(GameObject)Instantiate(Resources.Load("buildings/office_start_block"),temp.transform.position,Quaternion.identity);
					box.transform.rotation=Quaternion.Euler(-90f,0f,90f);
					box.transform.GetChild(2).GetComponent<ParticleSystem>().Play();
					box.GetComponent<AudioSource>().PlayOneShot(box.GetComponent<AudioSource>().clip);
					box.GetComponent<building>().savePlace(hit.transform.GetComponent<PlateID>().ID);
					hit.transform.tag="Base";
					isPlacing=false;
					Destroy(temp);
					GameObject buyText=(GameObject)Instantiate(Resources.Load("buyItemText"),box.transform.position,Quaternion.identity);
					buyText.GetComponent<TextMesh>().text="- "+price.ToString("C0");
					money.GetComponent<SteamData>().UpdateStats("building",1);
					money.GetComponent<AudioSource>().PlayOneShot(buySound);
					money.buy(price);
				}else if(money.money<price){
					temp.GetComponent<MeshRenderer>().material.color=new Color(1f,1f,0f,0.5f);
					if(Input.GetMouseButtonDown(0)){
						GameObject notEnough=(GameObject)Instantiate(Resources.Load("NotEnoughMoney"),new Vector3(temp.transform.position.x,temp.transform.position.y+1.5f,temp.transform.position.z),Quaternion.identity);
					}
				}
			}else if(isPlacing && hit.collider.tag=="Office"){
				// Stacking on an office puts the preview 1.153 units above the hit office's
				// position instead of at the hit point.
				temp.transform.position=new Vector3(hit.transform.position.x,hit.transform.position.y+1.153f,hit.transform.position.z);
				if(money.money>=price){
					temp.GetComponent<MeshRenderer>().material.color=new Color(0f,1f,0f,0.5f);
				}
				if(Input.GetMouseButtonDown(0)&& isPlacing && money.money>=price){
					box=(GameObject)Instantiate(Resources.Load("buildings/office_block"),temp.transform.position,Quaternion.identity);
					box.transform.rotation=Quaternion.Euler(-90f,0f,0f);			
					// The new floor is parented to the hit object's root and registered with that
					// root's building, so the whole tower is handled as one building.
					box.transform.parent=hit.transform.root;
					hit.transform.root.GetComponent<building>().addOffice(box);
					box.transform.GetChild(0).GetComponent<ParticleSystem>().Play();
					box.GetComponent<AudioSource>().PlayOneShot(box.GetComponent<AudioSource>().clip);
					if(hit.transform.root.GetComponent<building>().hasElevator){
						// With an elevator, the floor's local z angle picks which of its two
						// elevator pieces is shown: under 100 degrees the first, over 100 the
						// second.
						if(box.transform.localEulerAngles.z<100f){
							box.transform.GetComponent<officeData>().elevator[0].gameObject.SetActive(true);
						}else if(box.transform.localEulerAngles.z>100f){
							box.transform.GetComponent<officeData>().elevator[1].gameObject.SetActive(true);
						}
					}
					isPlacing=false;
					Destroy(temp);
					GameObject buyText=(GameObject)Instantiate(Resources.Load("buyItemText"),box.transform.position,Quaternion.identity);
					buyText.GetComponent<TextMesh>().text="- "+price.ToString("C0");
					money.GetComponent<SteamData>().UpdateStats("building",1);
					money.GetComponent<AudioSource>().PlayOneShot(buySound);
					money.buy(price);
				}else if(money.money<price){
					temp.GetComponent<MeshRenderer>().material.color=new Color(1f,1f,0f,0.5f);
					if(Input.GetMouseButtonDown(0)){
						GameObject notEnough=(GameObject)Instantiate(Resources.Load("NotEnoughMoney"),new Vector3(temp.transform.position.x,temp.transform.position.y+1.5f,temp.transform.position.z),Quaternion.identity);
					}
				}
			}
		
		}
		// Escape or a right click cancels at any time while placing, without charging.
		if(Input.GetKeyDown(KeyCode.Escape) && isPlacing){
			isPlacing=false;
			Destroy(temp);
		
		}else if (Input.GetMouseButtonDown(1) && isPlacing){
			isPlacing=false;
			Destroy(temp);
		}
	}
	/// <summary>
	/// Same cancel as Escape, for callers outside this component's input checks.
	/// </summary>
	public void StopPlace(){
		isPlacing=false;
		Destroy(temp);
	}
}

/*
 * Buys and places one of four plant decorations, either in office plant areas or in factory plant
 * boxes, and saves each placement to PlayerPrefs. click picks the plant type and its price and
 * creates the preview. Update keeps the four price labels tinted against current funds, then moves
 * and tints the preview under the mouse. On a left click it spawns the chosen prefab, charges for
 * it and writes its type and position under keys built from where it was placed. Escape, a right
 * click or StopPlace cancel the preview.
 */
using UnityEngine;
using UnityEngine.UI;

public class placeDecoration : MonoBehaviour {
	public resources money;
	public AudioClip buySound;
	public Text [] priceText;
	/// <summary>
	/// Per-type prices read only for label colour; the amount actually charged comes from the
	/// switch in click.
	/// </summary>
	public int [] prices;
	private GameObject plant;
	private GameObject temp;
	private RaycastHit hit;
	private bool isPlacing=false;
	private bool locked=false;
	/// <summary>
	/// Amount charged for the current placement, set from plantType in click; starts at the type 1
	/// price.
	/// </summary>
	private int price = 1800;
	/// <summary>
	/// Values 1 to 4 select both prefab and price, and the value is saved under the PlacedPlant
	/// key.
	/// </summary>
	private int plantType=0;
	public void click(int type){
		if(!isPlacing){
			// Type and price are taken only when no preview is active, so pressing another plant
			// button mid-placement keeps the first choice.
			plantType=type;
			temp=(GameObject)Instantiate(Resources.Load("temp/Plant"),hit.point,Quaternion.identity);
			temp.transform.rotation=Quaternion.Euler(-90f,0f,-180f);
			isPlacing=true;
			switch (plantType) {
			case 1:
				price=1800;
				break;
			case 2:
				price=2400;
				break;
			case 3:
				price=3200;
				break;
			case 4:
				price=3800;
				break;
			}
		}
		
		
	}
	




	// Update is called once per frame
	void Update () {
		
		// Each label is recoloured only when its channel is not already set; at the price it is
		// green, as buying allows. prices and priceText need at least four entries.
		if (money.money < prices [0]) {
			// For example, with money 2000 and prices[0] 1800 the first label turns green;
			// dropping to 1700 turns it red.
			if (priceText [0].color.r != 1) {
						priceText [0].color = new Color (1, 0, 0);
			}
		} else if (money.money >= prices [0]) {
			if (priceText [0].color.g != 1) {
						priceText [0].color = new Color (0, 1, 0);
				}
		} 
		if (money.money < prices [1]) {
			if (priceText [1].color.r!=1) {
						priceText [1].color = new Color (1, 0, 0);
				}
		} else if (money.money >= prices [1]) {
			if(priceText [1].color.g!=1){
						priceText [1].color = new Color (0, 1, 0);
				}
		} 
		if (money.money < prices [2]) {
			if (priceText [2].color.r!=1) {
						priceText [2].color = new Color (1, 0, 0);
				}
		} else if (money.money >= prices [2]) {
			if(priceText [2].color.g!=1){
						priceText [2].color = new Color (0, 1, 0);
				}
		} 
		if (money.money < prices [3]) {
			if (priceText [3].color.r!=1) {
						priceText [3].color = new Color (1, 0, 0);
				}
		} else if (money.money >= prices [3]) {
			if(priceText [3].color.g!=1){
						priceText [3].color = new Color (0, 1, 0);
				}
		}
		
		hit = new RaycastHit();
		if(Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out hit)){
			// Any surface other than a plant area or box makes the preview follow the hit point in
			// red, so no purchase is possible there.
			if(isPlacing && hit.collider.tag!="PlantArea" && hit.collider.tag!="PlantBox"){
				temp.transform.position=hit.point;
				temp.GetComponent<MeshRenderer>().material.color=new Color(1f,0f,0f,0.5f);
			}else if(isPlacing && hit.collider.tag=="PlantArea"){
				// The preview sits 0.55 units below the area's own position rather than at the hit
				// point.
				temp.transform.position=new Vector3(hit.transform.position.x,hit.transform.position.y-.55f,hit.transform.position.z);
				if(money.money>=price){
					temp.GetComponent<MeshRenderer>().material.color=new Color(0f,1f,0f,0.5f);
				}
				if(Input.GetMouseButtonDown(0) && isPlacing && money.money>=price){
					// All four types share the same preview model; only the spawned prefab differs
					// by plantType.
					switch (plantType) {
					case 1:
						plant=(GameObject)Instantiate(Resources.Load("buildings/Placements/Plant"),temp.transform.position,Quaternion.identity);
						break;
					case 2:
						plant=(GameObject)Instantiate(Resources.Load("buildings/Placements/Plant_cone"),temp.transform.position,Quaternion.identity);
						break;
					case 3:
						plant=(GameObject)Instantiate(Resources.Load("buildings/Placements/Plant_star"),temp.transform.position,Quaternion.identity);
						break;
					case 4:
						plant=(GameObject)Instantiate(Resources.Load("buildings/Placements/Plant_donut"),temp.transform.position,Quaternion.identity);
						break;
					}
					// Plants in office areas get a fixed rotation, while box placements below
					// follow the box's angle.
					plant.transform.rotation=Quaternion.Euler(-90f,0f,-180f);
					isPlacing=false;
					Destroy(temp);
					GameObject buyText=(GameObject)Instantiate(Resources.Load("buyItemText"),plant.transform.position,Quaternion.identity);
					buyText.GetComponent<TextMesh>().text="- "+price.ToString("C0");
					money.GetComponent<AudioSource>().PlayOneShot(buySound);
					money.buy(price);
					// Key is floor, area ID and the building's officeID joined with no separator;
					// each is one digit (floors 0-7, areas 1-2, plates 0-8), so keys stay apart.
					PlayerPrefs.SetInt("PlacedPlant"+hit.transform.parent.GetComponent<officeData>().officeFloor.ToString()+hit.collider.GetComponent<PlaceAreaID>().ID.ToString()+hit.transform.root.GetComponent<building>().officeID,plantType);
					// The three position keys use the same suffix as the type key, so one
					// placement's four values can be found together.
					PlayerPrefs.SetFloat("PlacedPlantPositionX"+hit.collider.transform.parent.GetComponent<officeData>().officeFloor.ToString()+hit.collider.GetComponent<PlaceAreaID>().ID.ToString()+hit.transform.root.GetComponent<building>().officeID,plant.transform.position.x);
					PlayerPrefs.SetFloat("PlacedPlantPositionY"+hit.collider.transform.parent.GetComponent<officeData>().officeFloor.ToString()+hit.collider.GetComponent<PlaceAreaID>().ID.ToString()+hit.transform.root.GetComponent<building>().officeID,plant.transform.position.y);
					PlayerPrefs.SetFloat("PlacedPlantPositionZ"+hit.collider.transform.parent.GetComponent<officeData>().officeFloor.ToString()+hit.collider.GetComponent<PlaceAreaID>().ID.ToString()+hit.transform.root.GetComponent<building>().officeID,plant.transform.position.z);
				}else if(money.money<price){
					// Yellow marks a valid spot with funds short; a click then only spawns the
					// warning 1.5 units above the preview.
					temp.GetComponent<MeshRenderer>().material.color=new Color(1f,1f,0f,0.5f);
					if(Input.GetMouseButtonDown(0)){
						GameObject notEnough=(GameObject)Instantiate(Resources.Load("NotEnoughMoney"),new Vector3(temp.transform.position.x,temp.transform.position.y+1.5f,temp.transform.position.z),Quaternion.identity);
					}
				}
			}else if(isPlacing && hit.collider.tag=="PlantBox"){
				// Boxes use the same 0.55 downward offset as office plant areas.
				temp.transform.position=new Vector3(hit.transform.position.x,hit.transform.position.y-.55f,hit.transform.position.z);
				if(money.money>=price){
					temp.GetComponent<MeshRenderer>().material.color=new Color(0f,1f,0f,0.5f);
				}
				if(Input.GetMouseButtonDown(0) && isPlacing && money.money>=price){
					switch (plantType) {
					case 1:
						plant=(GameObject)Instantiate(Resources.Load("buildings/Placements/Plant"),temp.transform.position,Quaternion.identity);
						break;
					case 2:
						plant=(GameObject)Instantiate(Resources.Load("buildings/Placements/Plant_cone"),temp.transform.position,Quaternion.identity);
						break;
					case 3:
						plant=(GameObject)Instantiate(Resources.Load("buildings/Placements/Plant_star"),temp.transform.position,Quaternion.identity);
						break;
					case 4:
						plant=(GameObject)Instantiate(Resources.Load("buildings/Placements/Plant_donut"),temp.transform.position,Quaternion.identity);
						break;
					}
					// The plant takes the box's local z angle in degrees.
					plant.transform.rotation=Quaternion.Euler(-90f,0f,hit.transform.localEulerAngles.z);
					isPlacing=false;
					Destroy(temp);
					GameObject buyText=(GameObject)Instantiate(Resources.Load("buyItemText"),plant.transform.position,Quaternion.identity);
					buyText.GetComponent<TextMesh>().text="- "+price.ToString("C0");
					money.GetComponent<AudioSource>().PlayOneShot(buySound);
					money.buy(price);
					// Factory plant boxes use "F" for the floor in the key, apart from the office
					// on the same plate number, and read the officeID from a factory component.
					PlayerPrefs.SetInt("PlacedPlant"+"F"+hit.collider.GetComponent<PlaceAreaID>().ID.ToString()+hit.transform.root.GetComponent<factory>().officeID,plantType);
					PlayerPrefs.SetFloat("PlacedPlantPositionX"+"F"+hit.collider.GetComponent<PlaceAreaID>().ID.ToString()+hit.transform.root.GetComponent<factory>().officeID,plant.transform.position.x);
					PlayerPrefs.SetFloat("PlacedPlantPositionY"+"F"+hit.collider.GetComponent<PlaceAreaID>().ID.ToString()+hit.transform.root.GetComponent<factory>().officeID,plant.transform.position.y);
					PlayerPrefs.SetFloat("PlacedPlantPositionZ"+"F"+hit.collider.GetComponent<PlaceAreaID>().ID.ToString()+hit.transform.root.GetComponent<factory>().officeID,plant.transform.position.z);
					// Rotation is only stored for PlantBox placements: the box's z angle the plant
					// was turned by, which the factory applies again on load.
					PlayerPrefs.SetFloat("PlacedPlantRotationZ"+"F"+hit.collider.GetComponent<PlaceAreaID>().ID.ToString()+hit.transform.root.GetComponent<factory>().officeID,hit.transform.localEulerAngles.z);
				}else if(money.money<price){
					temp.GetComponent<MeshRenderer>().material.color=new Color(1f,1f,0f,0.5f);
					if(Input.GetMouseButtonDown(0)){
						GameObject notEnough=(GameObject)Instantiate(Resources.Load("NotEnoughMoney"),new Vector3(temp.transform.position.x,temp.transform.position.y+1.5f,temp.transform.position.z),Quaternion.identity);
					}
				}
			}
		
		}
		// Cancelling never charges; price and plantType stay as click set them until the next
		// click.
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

/*
 * Buys and places a crane the same way office blocks are placed, but only on surfaces tagged
 * CraneBuildPlate and at a price of 40000. The price label also reflects whether placeCraneButton
 * is interactable. Start shows LOCKED when it is not, and Update swaps that text for the price
 * once the button becomes usable.
 */
using UnityEngine;
using UnityEngine.UI;

public class placeCrane : MonoBehaviour {
	public Button placeCraneButton;
	public resources money;
	public AudioClip buySound;
	public Text priceText;
	private GameObject crane;
	private GameObject temp;
	private RaycastHit hit;
	private bool isPlacing=false;
	private bool priceGreen = false;
	private bool locked=false;
	private int price = 40000;

	// Use this for initialization
	void Start(){

		// Start runs once; with enough money and an unlocked button it leaves the label as
		// authored, and Update takes over from there.
		if (!placeCraneButton.interactable) {
			priceText.color = new Color (1, 0, 0);
			priceText.text = "LOCKED";

		} else if(money.money<price){
			priceText.color=new Color(1,0,0);
			priceText.text=price.ToString("$#,##0");
		}
	}
	public void click(){
		if(!isPlacing){
			temp=(GameObject)Instantiate(Resources.Load("temp/crane"),hit.point,Quaternion.identity);
			temp.transform.rotation=Quaternion.Euler(-90f,0f,90f);
			isPlacing=true;
		}
		
		
	}
	




	// Update is called once per frame
	void Update () {
		if (money.money < price && priceGreen) {
			priceText.color = new Color (1, 0, 0);	
			priceGreen=false;
		} else if (money.money > price && !priceGreen && placeCraneButton.interactable) {
			priceText.color = new Color (0, 1, 0);
			priceText.text=price.ToString("$#,##0");
			priceGreen=true;
		} else if(money.money < price && priceText.text=="LOCKED"&& placeCraneButton.interactable){
			priceText.text=price.ToString("$#,##0");
		}
		hit = new RaycastHit();
		if(Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out hit)){
			if(isPlacing && hit.collider.tag!="CraneBuildPlate"){
				temp.transform.position=hit.point;
				temp.GetComponent<MeshRenderer>().material.color=new Color(1f,0f,0f,0.5f);
			}else if(isPlacing && hit.collider.tag=="CraneBuildPlate"){
				temp.transform.position=new Vector3(hit.transform.position.x,hit.transform.position.y,hit.transform.position.z);
				if(money.money>=price){
					temp.GetComponent<MeshRenderer>().material.color=new Color(0f,1f,0f,0.5f);
				}
				if(Input.GetMouseButtonDown(0) && isPlacing && money.money>=price){
					crane=(GameObject)Instantiate(Resources.Load("buildings/crane"),temp.transform.position,Quaternion.identity);
					crane.transform.rotation=Quaternion.Euler(0f,90f,0f);                                         
					crane.transform.GetChild(0).GetComponent<ParticleSystem>().Play();
					crane.GetComponent<AudioSource>().PlayOneShot(crane.GetComponent<AudioSource>().clip);
					// Unlike office blocks, no plate ID is passed and no stat is updated; the
					// crane's own component is just told it was placed.
					crane.GetComponent<craneSystem>().Placed();
					// Retagging the plate Base stops it matching CraneBuildPlate, so each plate
					// holds one crane.
					hit.transform.tag="Base";
					isPlacing=false;
					Destroy(temp);
					GameObject buyText=(GameObject)Instantiate(Resources.Load("buyItemText"),crane.transform.position,Quaternion.identity);
					buyText.GetComponent<TextMesh>().text="- "+price.ToString("C0");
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
		if(Input.GetKeyDown(KeyCode.Escape) && isPlacing){
			isPlacing=false;
			Destroy(temp);
		
		}else if (Input.GetMouseButtonDown(1) && isPlacing){
			isPlacing=false;
			Destroy(temp);
		}
	}
	public void StopPlace(){
		isPlacing=false;
		Destroy(temp);
	}
}

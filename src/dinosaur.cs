/*
 * Runs a dinosaur steered by a RAIN AI rig. Each frame until it has found a car, it looks for any
 * object tagged "WorkersCar" and writes it into working memory as "moveTarget". Touching such a
 * car shuts off that worker's go-home AI, removes worker and car, and after 0.1 s StopEating aims
 * at the next car. Damage that drops health to zero records a stat, spawns effects and removes it;
 * otherwise it removes itself after 35 seconds.
 */
using UnityEngine;
using RAIN.Core;

public class dinosaur : MonoBehaviour {
	public AIRig AIsystem;
	private Animator animator;
	public AudioClip eatSound;

	private resources player;

	private GameObject carToEat;
	private GameObject pathBack;
	private bool eat;
	private bool foundCar;

	// Health
	private int health = 100;
	private dayNight time;

	void Start () {
		animator = GetComponent<Animator>();
		// The Player, Sun and DinoSpawn tagged objects must exist at Start; each lookup is chained
		// straight into a component access or stored for later use.
		player = GameObject.FindGameObjectWithTag("Player").GetComponent<resources>();
		time = GameObject.FindGameObjectWithTag("Sun").GetComponent<dayNight>();
		pathBack = GameObject.FindGameObjectWithTag("DinoSpawn");
		Invoke("Finished",35);
	}

	void Update () {
		if(!foundCar){
			carToEat = GameObject.FindGameObjectWithTag("WorkersCar");
			if(carToEat != null){
				AIsystem.AI.WorkingMemory.SetItem<GameObject>("moveTarget", carToEat);
				animator.SetBool ("Walk", true);
				foundCar = true;
			}
		}
		// When "moveTarget" reads null, for example once the eaten car is gone and no other car
		// was found, the dinosaur heads back to the DinoSpawn object.
		if(foundCar && AIsystem.AI.WorkingMemory.GetItem<GameObject>("moveTarget") == null){
			AIsystem.AI.WorkingMemory.SetItem<GameObject>("moveTarget", pathBack);
		}
	}

	void OnTriggerEnter(Collider other){
		if(other.gameObject.tag == "WorkersCar"){
			other.transform.GetChild(0).GetComponent<WorkerCar>().AIGoHome.enabled=false;
			other.transform.GetChild(0).GetComponent<WorkerCar>().DestroyWorkerAndCar();
			// An eaten car is no longer a "WorkersCar", so no dinosaur eats it (and fires its worker) again.
			other.gameObject.tag = "Untagged";
			GetComponent<AudioSource>().PlayOneShot(eatSound);
			animator.SetBool("Walk", false);
			animator.SetBool ("Eat", true);
			// Eat stays true for 0.1 s before StopEating clears it and sets Walk again.
			Invoke ("StopEating", 0.1f);
		}
	}

	void StopEating(){
		animator.SetBool ("Eat", false);
		// If no other car is found, "moveTarget" is left as it is, and Update then sends the
		// dinosaur back to DinoSpawn once that target reads null.
		carToEat = GameObject.FindGameObjectWithTag("WorkersCar");
		animator.SetBool("Walk", true);
		if(carToEat != null){
			AIsystem.AI.WorkingMemory.SetItem<GameObject>("moveTarget", carToEat);
		}
	}

	public void TakeDamage(int damage){
		health -= damage;
		// Only the hit that brings health to zero destroys it; later hits in that frame do not.
		if(health <= 0 && health + damage > 0){
			Destroy ();
		}
	}

	void Destroy(){ // update steam stats
		player.GetComponent<SteamData>().UpdateStats("dinosaur",1);

		GameObject explosion = Instantiate(Resources.Load("Effects/DinoExplosion"), 
		                                   transform.position, 
		                                   Quaternion.identity) as GameObject;
		explosion.transform.parent = null;

		GameObject confetti = Instantiate(Resources.Load("Effects/Confetti"), 
		                                  transform.position, 
		                                  Quaternion.identity) as GameObject;
		confetti.transform.parent = null;
		
		Destroy (gameObject);
	}

	void Finished(){
		Destroy(gameObject);
	}
}

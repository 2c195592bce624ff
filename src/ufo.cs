using UnityEngine;
using System.Collections.Generic;

public class ufo : MonoBehaviour {
	public GameObject beam;
	private bool taking;
	private resources player;

	private List<GameObject> entity = new List<GameObject>();

	public AudioClip idleSound;
	public AudioClip takeFemale;
	public AudioClip takeMale;
	public AudioClip drivingSound;

	// Health
	private int health = 100;

	void Start(){
		player = GameObject.FindGameObjectWithTag("Player").GetComponent<resources>();
		// The saucer despawns after 25 seconds unless it is destroyed first.
		Invoke("Finished",25);
	}

	void Update () {
		if(taking == false){
			// It drifts forward at 2 units per second only while not abducting. During a beam it
			// hovers in place.
			transform.position += transform.forward * 2f * Time.deltaTime;
		}else{
			for(var i = 0; i < entity.Count; i++){
				// Captured entities rise at 0.2 units per second along the saucer's up axis. Over
				// the 10 second beam that is 2 units.
				entity[i].transform.position += transform.up * 0.2f * Time.deltaTime;
			}
		}
	}

	void Finished(){
		// A beam still on ends first, so what it holds is handed off before the saucer goes.
		if(taking) disableBeam();
		Destroy(gameObject);
	}

	void OnTriggerEnter(Collider other){
		if(other.gameObject.tag == "Worker"){
			// Every worker or police entry puts off the one pending enableBeam call, so entries within
			// 0.3 seconds share one beam setup over the whole list.
			CancelInvoke("enableBeam");
			Invoke("enableBeam", 0.3f);
			entity.Add(other.gameObject);
		}else if(other.gameObject.tag == "Police"){
			CancelInvoke("enableBeam");
			Invoke("enableBeam", 0.3f);
			entity.Add(other.gameObject);
		}
	}

	void enableBeam(){
		for(var i = 0; i < entity.Count; i++){
			if(entity[i] == null) continue; // a worker already taken is gone
			if(entity[i].GetComponent<gender>().female && entity[i] != null){
				entity[i].GetComponent<AudioSource>().PlayOneShot(takeFemale);
			}else if(!entity[i].GetComponent<gender>().female && entity[i] != null){
				entity[i].GetComponent<AudioSource>().PlayOneShot(takeMale);
			}
			if(entity[i].tag == "Worker"){
				entity[i].GetComponent<worker>().enabled = false;
				// The worker script and its AI rig are both disabled so nothing moves the worker
				// while it is lifted.
				entity[i].GetComponent<worker>().AIsystem.enabled = false;
			}
			if(entity[i].tag == "Police"){
				// Police lose their third child object, and only their AI rig is disabled.
				entity[i].transform.GetChild(2).gameObject.SetActive(false);
				entity[i].GetComponent<worker>().AIsystem.enabled = false;
			}
			entity[i].GetComponent<Animator>().SetBool("picked",true);
		}
		beam.SetActive(true);
		GetComponent<AudioSource>().PlayOneShot(idleSound);
		taking = true;
		// The beam stays on for 10 seconds after its last setup, then the captured entities are
		// handled and the saucer moves on.
		CancelInvoke("disableBeam");
		Invoke("disableBeam", 10);
	}

	void disableBeam(){
		beam.SetActive(false);
		GetComponent<AudioSource>().PlayOneShot(drivingSound);
		for(var i = 0; i < entity.Count; i++){ 
			if(entity[i] == null) continue; // a worker already taken is gone
			if(entity[i].gameObject.tag == "Worker"){
				// Workers are handed to workerHasBeenTaken and dropped from the list below.
				entity[i].GetComponent<worker>().workerHasBeenTaken();
			}
			if(entity[i].gameObject.tag != "Worker"){
				// Non-workers are destroyed and removed. The index steps back so the element
				// shifted into this slot is not skipped.
				Destroy(entity[i]);
				entity.Remove(entity[i]);
				i--;
			}
		}
		entity.Clear();
		taking = false;
	}

	public void TakeDamage(int damage){
		health-=damage;
		// Only the hit that brings health to zero destroys it; later hits in that frame do not.
		if(health <= 0 && health + damage > 0){
			Destroy();
		}
	}

	void Destroy(){
		for(var i = 0; i < entity.Count; i++){
			// Clears the "picked" animator flag on everything still held before the saucer is
			// removed; a worker already taken is gone.
			if(entity[i] != null) entity[i].GetComponent<Animator>().SetBool("picked",false);
		}

		player.GetComponent<SteamData>().UpdateStats("ufo",1);
		GameObject explosion = Instantiate(Resources.Load("Effects/Explosion"), 
		                                   transform.position, 
		                                   Quaternion.identity) as GameObject;
		explosion.transform.parent = null;
		
		GameObject confetti = Instantiate(Resources.Load("Effects/Confetti"), 
		                                  transform.position, 
		                                  Quaternion.identity) as GameObject;
		confetti.transform.parent = null;
		
		Destroy (gameObject);
	}
}

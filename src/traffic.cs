/*
 * Moves road vehicles and trains, saves their colour and position in PlayerPrefs under keys built
 * from the GameObject's name, and relocates them at teleport triggers. Non-train objects drive
 * along their negative right axis. Trains advance along their up axis and pause at a TrainLight
 * trigger. At RailTeleporterRight a train scores and destroys the boxes registered through AddBox,
 * then jumps back to the first teleporter. The same component also moves other Car or
 * SpecialTraffic objects that linger in its trigger. Objects sharing a name share one saved colour
 * and position.
 */
using System.Collections.Generic;
using UnityEngine;

public class traffic : MonoBehaviour
{
    /// <summary>
    /// Road teleports only ever pick index 0 or 1, and trains always return to index 0.
    /// </summary>
    public Transform[] teleporters;
    public bool car;
    public bool policeCar;
    public bool train;
    public bool special;
    /// <summary>
    /// resetValue and spawned together let a special object hide itself at the first road teleport
    /// after SetActive re-enabled it.
    /// </summary>
    private int resetValue = 0;
    private bool spawned = false;
    /// <summary>
    /// Keeps a train from being stopped again by the same TrainLight while it still overlaps it. It
    /// clears 4 s after the train restarts.
    /// </summary>
    private bool hasStopped = false;
    /// <summary>
    /// Boxes currently carried by this train. Callers fill it through AddBox and RemoveBox, and the
    /// delivery at RailTeleporterRight empties it.
    /// </summary>
    List<GameObject> Boxes = new List<GameObject>();
    /// <summary>
    /// Defaults to false. Only EnableDetection sets it, 2 s after this object itself passes a
    /// roadTeleporter, so OnTriggerStay relocates nothing until then.
    /// </summary>
    private bool canDetect;
    private Color color;
    resources player;
    private bool stop = false;

    void Start ()
    {
        // Only trains need the Player's resources, for scoring deliveries. The lookup requires an
        // object tagged Player that carries resources.
        if (train)
            player = GameObject.FindGameObjectWithTag("Player").GetComponent<resources>();

        if (policeCar == false)
        {
            // The first run picks a random colour with each channel between 0.1 and 1.0 and saves
            // it; later runs reload it, so each named vehicle keeps its colour. Police cars skip
            // this and keep their material colours.
            if (PlayerPrefs.HasKey("TrafficColor"+ gameObject.name + "R") == false)
            {
                color = new Color(Random.Range(0.1f, 1.0f), Random.Range(0.1f, 1.0f), Random.Range(0.1f, 1.0f));
                PlayerPrefs.SetFloat("TrafficColor" + gameObject.name + "R", color.r);
                PlayerPrefs.SetFloat("TrafficColor" + gameObject.name + "G", color.g);
                PlayerPrefs.SetFloat("TrafficColor" + gameObject.name + "B", color.b);
            }
            else if (PlayerPrefs.HasKey("TrafficColor" + gameObject.name + "R") == true)
            {
                color = new Color(PlayerPrefs.GetFloat("TrafficColor" + gameObject.name + "R"), PlayerPrefs.GetFloat("TrafficColor" + gameObject.name + "G"), PlayerPrefs.GetFloat("TrafficColor" + gameObject.name + "B"));
            }

            if (car == true && train == false)
            {
                // Cars tint material slot 0 and other non-train vehicles tint slot 1. The loop
                // assigns only when that slot exists, so a renderer with fewer materials is left
                // unchanged; trains are not tinted here.
                for (int i = 0; i < GetComponent<MeshRenderer>().materials.Length; i++)
                {
                    if (i == 0)
                    {
                        GetComponent<MeshRenderer>().materials[i].color = color;
                    }
                }
            }
            else if (car == false && train == false)
            {
                for (int i = 0; i < GetComponent<MeshRenderer>().materials.Length; i++)
                {
                    if (i == 1)
                    {
                        GetComponent<MeshRenderer>().materials[i].color = color;
                    }
                }
            }
        }

        // Position is restored whenever it was saved. Rotation is restored only for non-trains,
        // and only after OnTriggerEnter has stored one at a roadTeleporter.
        if (PlayerPrefs.HasKey("TrafficPosition" + gameObject.name + "X") == true)
        {
            gameObject.transform.position = new Vector3(PlayerPrefs.GetFloat("TrafficPosition" + gameObject.name + "X"), PlayerPrefs.GetFloat("TrafficPosition" + gameObject.name + "Y"), PlayerPrefs.GetFloat("TrafficPosition" + gameObject.name + "Z"));
            if (train == false && PlayerPrefs.HasKey("TrafficPosition" + gameObject.name + "Rotation") == true)
                gameObject.transform.rotation = Quaternion.Euler(0,PlayerPrefs.GetFloat("TrafficPosition" + gameObject.name + "Rotation"),0);
        }
    }
	
    void LateUpdate ()
    {
        if (train == false)
        {
            // Scaling by deltaTime makes motion frame-rate independent: 5 units per second for
            // road traffic, and 1.1 for trains while stop is false.
            gameObject.transform.position -= gameObject.transform.right * Time.deltaTime * 5;
        }
        else if (train == true && stop == false)
        {
            gameObject.transform.position += gameObject.transform.up * Time.deltaTime * 1.1f;
        }

        // Position is saved every frame; these keys are what Start reads back.
        PlayerPrefs.SetFloat("TrafficPosition" + gameObject.name + "X", gameObject.transform.position.x);
        PlayerPrefs.SetFloat("TrafficPosition" + gameObject.name + "Y", gameObject.transform.position.y);
        PlayerPrefs.SetFloat("TrafficPosition" + gameObject.name + "Z", gameObject.transform.position.z);
    }

    /// <summary>
    /// Called 10 s after a TrainLight stop; it resumes motion and re-arms stopping 4 s later. A
    /// train stopped at t=0 moves again at t=10 and can be stopped again from t=14.
    /// </summary>
    private void StartTrain()
    {
        stop = false;
        Invoke("ResetStop",4f);
    }

    private void ResetStop()
    {
        hasStopped = false;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "TrainLight" && train == true && hasStopped == false)
        {
            stop = true;
            hasStopped = true;
            Invoke("StartTrain",10f);
        }

        if (other.gameObject.tag == "roadTeleporter")
        {
            if (train == false)
            {
                // Integer Random.Range excludes the upper bound, so index is 0 or 1. Only the
                // matching array entry is applied, so nothing moves if the array is too short to
                // contain it.
                int index = Random.Range(0, 2);
                for (int i = 0; i < teleporters.Length; i++)
                {
                    if (i == index)
                    {
                        gameObject.transform.position = teleporters[i].transform.position;
                        gameObject.transform.localRotation = teleporters[i].transform.localRotation;
                    }
                }
                // Stops this object from relocating others for 2 s after its own teleport.
                canDetect = false;
                Invoke("EnableDetection", 2.0f);
            }
            else if (train == true && other.gameObject.name == "RailTeleporterRight")
            {
                // Each carried box scores 150 and is destroyed, and its save slot goes with it so
                // it is not restored and scored again. i-- offsets RemoveAt so no entry is skipped.
                for (int i = 0; i < Boxes.Count; i++)
                {
                    player.score.AddScore(150);
                    PlayerPrefs.DeleteKey("SpawnedBox" + Boxes[i].GetComponent<box>().thisID);
                    Destroy(Boxes[i]);
                    Boxes.RemoveAt(i);
                    i--;
                }
                gameObject.transform.position = teleporters[0].transform.position;
            }
            

            // Cars and trains get slot 0 recoloured with the brighter 0.4–1.0 range each time they
            // teleport.
            if((car|train) == true)
            {
                for (int i = 0; i < GetComponent<MeshRenderer>().materials.Length; i++)
                {               
                    if (i == 0)
                    {
                        GetComponent<MeshRenderer>().materials[i].color = new Color(Random.Range(0.4f,1.0f), Random.Range(0.4f,1.0f), Random.Range(0.4f,1.0f));
                    }
                    
                    // This check sits inside the material loop. The first pass after SetActive
                    // raises resetValue to 1 and deactivates the object at once, and resetValue
                    // returns to 0 ready for the next activation.
                    if(special == true)
                    {
                        if(spawned == true)
                        {
                            resetValue += 1;
                            spawned = false;
                        }
                        if(resetValue >= 1)
                        {
                            gameObject.SetActive(false);
                            resetValue = 0;
                        }
                    }

                }
            }
            else if (policeCar == false)
            {
                for (int i = 0; i < GetComponent<MeshRenderer>().materials.Length; i++)
                {
                    if (i == 1)
                    {
                        GetComponent<MeshRenderer>().materials[i].color = new Color(Random.Range(0.1f, 1.0f), Random.Range(0.1f, 1.0f), Random.Range(0.1f, 1.0f));
                    }
                }
                // Other non-police vehicles are lifted 0.3 on local y. They are then moved 1.4
                // units forward, since they drive along negative right.
                transform.localPosition += new Vector3(0, 0.3f, 0);
                transform.position -= transform.right * 1.4f;
            }
            
            // Rotation is saved at every roadTeleporter hit, trains included, though Start ignores
            // it for trains.
            PlayerPrefs.SetFloat("TrafficPosition" + gameObject.name + "Rotation", transform.eulerAngles.y);
        }
    }
    private void OnTriggerStay(Collider other)
    {       
        // A lingering Car is sent to teleporter 0 or 1, and this object's BoxCollider is disabled
        // for 2 s. The Car must carry traffic, whose car flag decides which material slot is
        // recoloured. The 1.4 offset uses this object's right axis, not the other's.
        if (other.gameObject.tag == "Car" && canDetect == true)
        {
            int index = Random.Range(0, 2);
            for (int i = 0; i < teleporters.Length; i++)
            {
                if (i == index)
                {
                    other.transform.position = teleporters[i].transform.position;
                    if (train == false)
                    {
                        other.transform.localRotation = teleporters[i].transform.localRotation;
                    }
                    GetComponent<BoxCollider>().enabled = false;
                    Invoke("EnableCollider", 2.0f);
                }
            }

            if (other.GetComponent<traffic>().car == true)
            {
                for (int i = 0; i < other.GetComponent<MeshRenderer>().materials.Length; i++)
                {
                    if (i == 0)
                    {
                        other.GetComponent<MeshRenderer>().materials[i].color = new Color(Random.Range(0.4f, 1.0f), Random.Range(0.4f, 1.0f), Random.Range(0.4f, 1.0f));
                    }
                }             
            }
            else
            {
                for (int i = 0; i < other.GetComponent<MeshRenderer>().materials.Length; i++)
                {
                    if (i == 1)
                    {
                        other.GetComponent<MeshRenderer>().materials[i].color = new Color(Random.Range(0.1f, 1.0f), Random.Range(0.1f, 1.0f), Random.Range(0.1f, 1.0f));
                        other.transform.localPosition += new Vector3(0, 0.3f, 0);
                        other.transform.position -= transform.right * 1.4f;
                    }
                }
            }
        }
        else if (other.gameObject.tag == "SpecialTraffic" && canDetect == true)
        {
            int index = Random.Range(0, 2);
            for (int i = 0; i < teleporters.Length; i++)
            {
                if (i == index)
                {
                    other.transform.position = teleporters[i].transform.position;
                    if(train == false)
                    {
                        other.transform.localRotation = teleporters[i].transform.localRotation;
                    }
                    GetComponent<BoxCollider>().enabled = false;
                    Invoke("EnableCollider", 2.0f);
                }
            }
        }
    }

    private void EnableDetection()
    {
        canDetect = true;
    }

    private void EnableCollider()
    {
        GetComponent<BoxCollider>().enabled = true;
    }

    /// <summary>
    /// Re-enables the object and arms the one-shot deactivation handled in OnTriggerEnter.
    /// </summary>
    public void SetActive()
    {
        gameObject.SetActive(true);
        spawned = true;
    }

    public void AddBox(GameObject box)
    {
        Boxes.Add(box);
    }

    /// <summary>
    /// List.Remove does nothing when the box is not in the list.
    /// </summary>
    public void RemoveBox(GameObject box)
    {
        Boxes.Remove(box);
    }
}

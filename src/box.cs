/*
 * Handles one product box. It stays kinematic for its first second, slides forward while touching
 * a product ramp, rides or leaves a train, and can be picked up by a magnet. Every LateUpdate
 * writes its position to PlayerPrefs under its thisID slot.
 */
using UnityEngine;

public class box : MonoBehaviour
{
    private bool onTrain;
    private bool moving;
    private bool startMoving;
    public int thisID = 0;
	// Use this for initialization
	void Start ()
    {
        GetComponent<Rigidbody>().isKinematic = true;
        // StartMoving runs one second later and frees the body; ramp motion also waits for it.
        Invoke("StartMoving", 1);
	}
    void StartMoving()
    {
        GetComponent<Rigidbody>().isKinematic = false;
        startMoving = true;
    }

    void LateUpdate()
    {
        if(startMoving == true && moving == true)
            transform.position += transform.forward * Time.deltaTime;

        // The slot comes from LoadBox for a new box and from SaveSystem for a restored one.
        PlayerPrefs.SetFloat("SpawnedBoxPositionX" + thisID, transform.position.x);
        PlayerPrefs.SetFloat("SpawnedBoxPositionY" + thisID, transform.position.y);
        PlayerPrefs.SetFloat("SpawnedBoxPositionZ" + thisID, transform.position.z);
    }
    /// <summary>
    /// The first box finds no counter and takes slot 0. Later boxes take the counter plus one, so a
    /// stored 4 gives slot 5. Each writes the new counter, a marker key and its starting position.
    /// </summary>
    public void LoadBox()
    {
        int thisSaveID = 0;
        if (PlayerPrefs.HasKey("SpawnedBox"))
        {
            thisSaveID = PlayerPrefs.GetInt("SpawnedBox");
            thisSaveID += 1;
            thisID = thisSaveID;
            PlayerPrefs.SetInt("SpawnedBox", thisSaveID);
            PlayerPrefs.SetInt("SpawnedBox" + thisSaveID, thisSaveID);
            PlayerPrefs.SetFloat("SpawnedBoxPositionX" + thisSaveID, transform.position.x);
            PlayerPrefs.SetFloat("SpawnedBoxPositionY" + thisSaveID, transform.position.y);
            PlayerPrefs.SetFloat("SpawnedBoxPositionZ" + thisSaveID, transform.position.z);
        }
        else
        {
            thisID = thisSaveID;
            PlayerPrefs.SetInt("SpawnedBox", thisSaveID);
            PlayerPrefs.SetInt("SpawnedBox" + thisSaveID, thisSaveID);
            PlayerPrefs.SetFloat("SpawnedBoxPositionX" + thisSaveID, transform.position.x);
            PlayerPrefs.SetFloat("SpawnedBoxPositionY" + thisSaveID, transform.position.y);
            PlayerPrefs.SetFloat("SpawnedBoxPositionZ" + thisSaveID, transform.position.z);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        // Entering a container detaches the box and sets onTrain, which from then on makes PickUp
        // ignore it.
        if(other.gameObject.tag == "Container")
        {
            GetComponent<Rigidbody>().isKinematic = false;
            transform.parent = null;
            onTrain = true;
        }
    }
    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag == "ProductRamp")
        {
            moving = true;
        }
        // The train's traffic component tracks the boxes it carries. The box becomes its child and
        // gets a fixed uniform scale.
        if(other.gameObject.tag == "Train")
        {
            other.transform.GetComponent<traffic>().AddBox(gameObject);
            transform.parent = other.transform;
            transform.localScale = new Vector3(0.3636127f, 0.3636127f, 0.3636127f);
        }
    }

    void OnCollisionExit(Collision other)
    {
        if (other.gameObject.tag == "ProductRamp")
        {
            moving = false;
        }
        if (other.gameObject.tag == "Train")
        {
            other.transform.GetComponent<traffic>().RemoveBox(gameObject);
            transform.parent = null;
        }
    }

    /// <summary>
    /// The body is made kinematic so it follows the magnet. It is parented with a random depth
    /// offset between -0.2 and -0.5, and its scale and rotation are reset.
    /// </summary>
    public void PickUp(GameObject magnet)
    {
        if (onTrain == false)
        {
            GetComponent<Rigidbody>().isKinematic = true;
            transform.parent = magnet.transform;
            transform.localPosition = new Vector3(0, 0, Random.Range(-0.2f, -0.5f));
            transform.localScale = new Vector3(1, 1, 1);
            transform.localRotation = Quaternion.Euler(0, 0, 0);
        }
    }
}

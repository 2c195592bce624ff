/*
 * Runs a mouse-driven turret in two roles chosen by turretBase. The barrel role pitches with
 * vertical mouse motion and drives the Animator's fire flag from the left button. While the state
 * is tagged fire, it schedules Fire and loops the fire sound. The base role, whenever the Animator
 * leaves its idle-tagged state, plays the activation sound once and turns toward the point under
 * the cursor.
 */
using UnityEngine;

public class autoAim : MonoBehaviour
{
    public GameObject spawn;
    public bool turretBase;
    public AudioClip fireSound;
    public AudioClip activateSound;
    public Animator turret;
    private RaycastHit hit;
    private bool hasPlayed;
    private bool isPlaying;
    private bool hasFired;
    private bool fire;
	// Update is called once per frame
	void Update ()
    {
        if (turretBase == false)
        {
            if (Input.GetAxis("Mouse Y") > -1 && Input.GetAxis("Mouse Y") < 2)
            {
                // rotation.y is the quaternion's y component, not an angle; pitch is applied only
                // while it lies between 0.24 and 0.42.
                if (transform.rotation.y > 0.24f)
                {
                    if (transform.rotation.y < 0.42f)
                    {
                        transform.Rotate(new Vector3(-Input.GetAxis("Mouse Y"), 0, 0) * Time.deltaTime * 150);
                    }
                }
            }
            if (Input.GetMouseButtonDown(0))
            {
                turret.SetBool("fire",true);
            }
            else if(Input.GetMouseButtonUp(0))
            {
                turret.SetBool("fire", false);
                hasPlayed = false;
            }
            // fire blocks more scheduling until Fire clears it. The first shot comes after 0.1 s,
            // and once hasFired is set each later shot comes after 0.8 s.
            if(turret.GetCurrentAnimatorStateInfo(0).IsTag("fire") && fire == false)
            {
                if (hasFired == false)
                {
                    Invoke("Fire", 0.1f);
                    hasFired = true;
                }
                else if (hasFired == true)
                    Invoke("Fire", 0.8f);

                fire = true;
            }
            // isPlaying keeps the looped clip from restarting every frame; leaving the fire state
            // silences and clears the source.
            if (turret.GetCurrentAnimatorStateInfo(0).IsTag("fire") && isPlaying == false)
            {
                GetComponent<AudioSource>().clip = fireSound;
                GetComponent<AudioSource>().loop = true;
                GetComponent<AudioSource>().volume = 1;
                GetComponent<AudioSource>().Play();
                isPlaying = true;
            }
            else if (turret.GetCurrentAnimatorStateInfo(0).IsTag("fire") == false)
            {
                GetComponent<AudioSource>().clip = null;
                GetComponent<AudioSource>().loop = false;
                GetComponent<AudioSource>().volume = 0;
                GetComponent<AudioSource>().Stop();
                isPlaying = false;
            }
        }
        else if (turret.GetCurrentAnimatorStateInfo(0).IsTag("idle") == false)
        {
            if(hasPlayed == false)
            {
                GetComponent<AudioSource>().PlayOneShot(activateSound);
                hasPlayed = true;
                hasFired = false;
            }
            
            hit = new RaycastHit();
                if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit))
                {
                    // The look target is placed 90 units above the hit point.
                    transform.LookAt(new Vector3(hit.point.x, hit.point.y + 90, hit.point.z));
                }
        }
        else
        {
            hasPlayed = false;
        }
    }

    void Fire()
    {
        // Loads the bullet from Resources at Defend/bullet and sends it at speed 12 along the
        // spawn's forward axis.
        GameObject shot = (GameObject)Instantiate(Resources.Load("Defend/bullet"), spawn.transform.position, spawn.transform.rotation);
        shot.GetComponent<Rigidbody>().velocity = spawn.transform.TransformDirection(Vector3.forward * 12);
        fire = false;
    }
}

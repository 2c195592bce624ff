/*
 * Starts the search animation and shows the beam when an object tagged Ufo enters the trigger;
 * stopSearch reverses both.
 */
using UnityEngine;

public class searchLight : MonoBehaviour
{
    public GameObject beam;
    private Animator lightAnimator;
	// Use this for initialization
	void Start ()
    {
        lightAnimator = GetComponent<Animator>();
	}

    void OnTriggerEnter(Collider ufo)
    {
        if(ufo.gameObject.tag == "Ufo")
        {
            lightAnimator.SetBool("search",true);
            beam.SetActive(true);
        }
    }

    public void stopSearch()
    {
        lightAnimator.SetBool("search", false);
        beam.SetActive(false);
    }
}

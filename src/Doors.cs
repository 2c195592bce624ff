/*
 * Hides every door object in the doors array while a collider tagged Worker or Enemy stays in this
 * trigger, and shows them all again when one leaves.
 */
using UnityEngine;

public class Doors : MonoBehaviour {
    
    public GameObject[] doors;
    bool open = false;

	void OnTriggerStay (Collider other)
    {
        if(other.gameObject.tag == "Worker")
        {
            for (int i = 0; i < doors.Length; i++)
            {
                doors[i].SetActive(false);
            }
        }
        else if(other.gameObject.tag == "Enemy")
        {
            for (int i = 0; i < doors.Length; i++)
            {
                doors[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// One tagged collider leaving reshows all doors even if another is still inside; that one's
    /// next OnTriggerStay hides them again.
    /// </summary>
    void OnTriggerExit (Collider other)
    {
        if(other.gameObject.tag == "Worker")
        {
            for (int i = 0; i < doors.Length; i++)
            {
                doors[i].SetActive(true);
            }
        }
        else if(other.gameObject.tag == "Enemy")
        {
            for (int i = 0; i < doors.Length; i++)
            {
                doors[i].SetActive(true);
            }
        }
    }
}

/*
 * Picks up one object tagged Box at a time on trigger contact, passing this object to the box's
 * PickUp.
 */
using UnityEngine;

public class craneMagnet : MonoBehaviour {

    bool hasBox;

    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Box" && !hasBox)
        {
            other.GetComponent<box>().PickUp(gameObject);
            hasBox = true;
        }
    }
    /// <summary>
    /// Any Box leaving the trigger clears the flag, not only the one picked up.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Box" && hasBox)
        {
            hasBox = false; 
        }
    }
}

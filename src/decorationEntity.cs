/*
 * Attaches a decoration to the plant area or box it enters, and frees that slot again when a plant
 * is removed.
 */
using UnityEngine;

public class decorationEntity : MonoBehaviour {

	public decorationEntity()
    {

    }

    /// <summary>
    /// Once attached, the slot's collider is disabled, so further decorations no longer trigger on
    /// it.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "PlantArea")
        {         
            transform.parent = other.transform;
            other.GetComponent<BoxCollider>().enabled = false;          
        }
        else if (other.gameObject.tag == "PlantBox")
        {
            transform.parent = other.transform;
            other.GetComponent<BoxCollider>().enabled = false;
        }
        else if (other.gameObject.tag == "SodaBox")
        {
            transform.parent = other.transform;
            other.GetComponent<BoxCollider>().enabled = false;
        }
    }

    public void Remove()
    {
        // Expects the parent to carry PlaceAreaID and the grandparent officeData. The key parts
        // are joined as text, so integer floor 1, ID 2 and office 3 give "PlacedPlant123".
        if (gameObject.tag == "Plant")
        {
            PlayerPrefs.DeleteKey("PlacedPlant" + transform.parent.parent.GetComponent<officeData>().officeFloor + transform.parent.GetComponent<PlaceAreaID>().ID + transform.root.GetComponent<building>().officeID);
            transform.parent.GetComponent<BoxCollider>().enabled = true;
        }
    }
}

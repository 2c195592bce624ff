/*
 * Tags a GameObject with an integer ID that other scripts can read.
 */
using UnityEngine;

public class PlaceAreaID : MonoBehaviour {

    public int ID;
}

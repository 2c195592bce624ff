/*
 * Holds an office's decoration spots, areas, elevator and floor index.
 */
using UnityEngine;

public class officeData : MonoBehaviour {
	public GameObject[] decorationPlaces;
	public GameObject[] officeAreas;
	public GameObject[] elevator;
	public int officeFloor;

	public void setOfficeFloorNumber (int floor) {
		// Stores the floor zero-based; floor 1 becomes 0.
		officeFloor = floor-1;
	}
}

/*
 * Switches this object's light on at night, judged by the brightness of the light tagged "Sun".
 */
using UnityEngine;

public class nightLight : MonoBehaviour {
	private Light sun;

	void Start () {
		GetComponent<Light> ().enabled = false;
		sun = GameObject.FindGameObjectWithTag ("Sun").GetComponent<Light>();
	}

	void Update () {
		if (sun.intensity < 0.4f) {
			GetComponent<Light> ().enabled = true;
		} else if (sun.intensity > 0.4f && GetComponent<Light>().enabled) {
			GetComponent<Light> ().enabled = false;
		}
	}
}

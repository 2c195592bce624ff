/*
 * Shows this object's mesh only while the light on the object tagged Sun is dim, rechecked every
 * frame.
 */
using UnityEngine;

public class carBeams : MonoBehaviour {

    Light sun;
	// Use this for initialization
	void Start () {

        GetComponent<MeshRenderer>().enabled = false;

        sun = GameObject.FindGameObjectWithTag("Sun").GetComponent<Light>();
		
	}

    /// <summary>
    /// At an intensity of exactly 0.4 neither branch runs, so the mesh keeps its current state.
    /// </summary>
    void Update()
    {
        if(sun.intensity < 0.4f)
        {
            GetComponent<MeshRenderer>().enabled = true;
        }
        else if(sun.intensity > 0.4f && GetComponent<MeshRenderer>().enabled == true)
        {
            GetComponent<MeshRenderer>().enabled = false;
        }
    }

}

/*
 * Turns the object each frame to face away from the main camera, keeping its starting rotation as
 * an offset.
 */
using UnityEngine;

public class billboardPlane : MonoBehaviour
{
    private Quaternion qOriginal;
    void Start()
    {
        qOriginal = transform.rotation;
    }
	
	// Update is called once per frame
	void Update ()
    {
        transform.rotation = Quaternion.LookRotation(transform.position - Camera.main.transform.position) * qOriginal;
    }
}

/*
 * Copies the attached Slider's value into Time.timeScale on start and whenever time() is invoked,
 * so the slider sets the game speed.
 */
using UnityEngine;
using UnityEngine.UI;

public class changeSpeed : MonoBehaviour {

    private float value;

    // Use this for initialization
    void Start ()
    {
        value = GetComponent<Slider>().value;
        Time.timeScale = value;
    }
	
	public void time ()
    {
        value = GetComponent<Slider>().value;
        Time.timeScale = value;
    }
}

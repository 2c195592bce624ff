/*
 * Shows the bin's first child as paper fill with a sound, and stores the filled state in
 * PlayerPrefs under a key built from the bin's position, so Start can restore it; moving the bin
 * changes the key.
 */
using UnityEngine;

public class recycleBin : MonoBehaviour {
	public GameObject paperFill;
	public AudioClip fill;
	public AudioClip empty;
	public bool filled;

	// Use this for initialization
	void Start () {
		paperFill = transform.GetChild (0).gameObject;
		if (PlayerPrefs.HasKey ("RecycleBinFilled" + transform.position)) {
			Fill();
		}
	}

	public void Fill(){
		paperFill.SetActive (true);
		filled = true;
		// When Start restores a saved bin the key already exists, so the fill is silent and is not
		// written again.
		if (!PlayerPrefs.HasKey ("RecycleBinFilled" + transform.position)) {
			paperFill.GetComponent<AudioSource>().PlayOneShot(fill);
			PlayerPrefs.SetInt("RecycleBinFilled" + transform.position, 1);
		}
	}
	public void Empty(){
		filled = false;
		paperFill.GetComponent<AudioSource>().PlayOneShot(empty);
		PlayerPrefs.DeleteKey ("RecycleBinFilled" + transform.position);
		Invoke ("DestroyTrash",0.8f);
	}
	void DestroyTrash(){
		paperFill.SetActive (false);
	}
}

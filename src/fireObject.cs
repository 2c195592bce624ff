/*
 * Lets an object catch fire and burn down after a delay, and keeps its burning state in
 * PlayerPrefs under a key built from its position. Start relights objects whose key exists.
 */
using UnityEngine;

public class fireObject : MonoBehaviour {

    public bool OnFire;

	// Use this for initialization
	void Start () {
        // The key uses the position's default string form, so it matches only if the object loads
        // where that string comes out the same.
        if(PlayerPrefs.HasKey("FireObject" + transform.position))
        {
            SetOnFire();
        }
	}

    public void SetOnFire()
    {
        if (!OnFire)
        {
            PlayerPrefs.SetInt("FireObject" + transform.position, 1);
            transform.GetChild(0).gameObject.SetActive(true);
            OnFire = true;
            // Burns for 15 seconds; PutOutFire cancels the pending Destroy.
            Invoke("Destroy", 15);
        }
    }

    public void PutOutFire()
    {
        if (OnFire)
        {
            PlayerPrefs.DeleteKey("FireObject" + transform.position);
            transform.GetChild(0).gameObject.SetActive(false);
            OnFire = false;
            CancelInvoke("Destroy");
        }
    }

    void Destroy()
    {
        if (OnFire)
        {
            if (gameObject.tag == "Plant")
            {
                GetComponent<decorationEntity>().Remove();
            }
            PlayerPrefs.DeleteKey("FireObject" + transform.position);
            // The argument selects Unity's Object.Destroy, not this method.
            Destroy(gameObject);
        }
    }
}

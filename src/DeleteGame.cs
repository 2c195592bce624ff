/*
 * Wipes every saved PlayerPrefs entry at start-up when GameOver is ticked.
 */
using UnityEngine;

public class DeleteGame : MonoBehaviour {

    public bool GameOver;

	// Use this for initialization
	void Start () {
	
        if(GameOver)
        {
            PlayerPrefs.DeleteAll();
        }
	
	}

}

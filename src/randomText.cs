/*
 * On Start, replaces this object's Text with a randomly chosen quote.
 */
using UnityEngine;
using UnityEngine.UI;

public class randomText : MonoBehaviour {

    public string[] randomQuotes;

	void Start ()
    {
        GetComponent<Text>().text = randomQuotes[Random.Range(0, randomQuotes.Length)];
	
	}
}

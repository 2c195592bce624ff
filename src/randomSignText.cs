/*
 * On Start, gives each sign text a random entry from randomText; signs may repeat entries.
 */
using UnityEngine;
using UnityEngine.UI;

public class randomSignText : MonoBehaviour {

    public Text[] SignText;
    public string[] randomText;

    void Start()
    {
        for(var i = 0; i < SignText.Length; i++)
        {
             SignText[i].text = randomText[Random.Range(0, randomText.Length)];
        }
    }
}

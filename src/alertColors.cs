/*
 * Pulses one colour onto the attached Image and the listed Text elements by ramping r, g and b
 * together every frame. Each channel moves by its own random step between 0.005 and 0.01, which is
 * rolled again whenever the direction flips.
 */
using UnityEngine;
using UnityEngine.UI;

public class alertColors : MonoBehaviour
{
    public Text[] alertText;
    public bool noText;
    public bool alpha;
    private float r;
    private float g;
    private float b;
    private float valueR;
    private float valueG;
    private float valueB;
    private bool repeat;
    // Use this for initialization
    void Start()
    {
        valueR = Random.Range(0.005f, 0.01f);
        valueG = Random.Range(0.005f, 0.01f);
        valueB = Random.Range(0.005f, 0.01f);
    }
    // Update is called once per frame
    void Update ()
    {
	    // Red alone decides the turn. Rising stops at 0.98 or above and falling stops at 0.3 or
	    // below, while green and blue just follow their own steps. The channels start at 0, so the
	    // first rise begins from black.
	    if(r < 1 && repeat == false)
        {
            r += valueR;
            g += valueG;
            b += valueB;
            if (r >= 0.98f)
            {
                repeat = true;
                valueR = Random.Range(0.005f, 0.01f);
                valueG = Random.Range(0.005f, 0.01f);
                valueB = Random.Range(0.005f, 0.01f);
            }
        }
        else if (repeat == true)
        {
            r -= valueR;
            g -= valueG;
            b -= valueB;
            if (r <= 0.3f)
            {
                repeat = false;
                valueR = Random.Range(0.005f, 0.01f);
                valueG = Random.Range(0.005f, 0.01f);
                valueB = Random.Range(0.005f, 0.01f);
            }
        }
        if (GetComponent<Image>() != null)
        {
            // alpha only makes the Image 0.2 opaque; the text colours stay fully opaque.
            if (alpha == false)
                GetComponent<Image>().color = new Color(r, g, b);
            else
                GetComponent<Image>().color = new Color(r, g, b,0.2f);
        }
        if (noText == false)
        {
            for (int i = 0; i < alertText.Length; i++)
                alertText[i].color = new Color(r, g, b);
        }
    }
}

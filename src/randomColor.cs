/*
 * Gives the renderers listed in colors a random colour, at least 0.1 in each channel, on Start.
 * With neither flag set, the colour is stored in PlayerPrefs under the object's name, so objects
 * with the same name share it and keep it across sessions. The worker flag also puts the position
 * into the key, so workers at different spots get their own colours. The box flag picks a new
 * colour each time and never saves it, and if both flags are set, worker mode wins.
 */
using UnityEngine;

public class randomColor : MonoBehaviour
{

    public GameObject[] colors;
    public bool worker;
    public bool box;

    Color color;

    void Start()
    {

        if(worker == false && box == false)
        {
            // Keys are "RandomColor", the name and a channel letter; a name "Desk" gives
            // "RandomColorDeskR". Only the R key is checked, and the G and B keys are assumed to
            // have been saved with it.
            if (PlayerPrefs.HasKey("RandomColor" + name + "R") == false)
            {
                color = new Color(Random.Range(0.1f, 1), Random.Range(0.1f, 1), Random.Range(0.1f, 1));
                PlayerPrefs.SetFloat("RandomColor" + name + "R", color.r);
                PlayerPrefs.SetFloat("RandomColor" + name + "G", color.g);
                PlayerPrefs.SetFloat("RandomColor" + name + "B", color.b);
            }
            else if (PlayerPrefs.HasKey("RandomColor" + name + "R") == true)
            {
                color = new Color(PlayerPrefs.GetFloat("RandomColor" + name + "R"), PlayerPrefs.GetFloat("RandomColor" + name + "G"), PlayerPrefs.GetFloat("RandomColor" + name + "B"));
            }

            

            for (var i = 0; i < colors.Length; i++)
            {
                // Reading materials makes per-renderer material instances, so other objects that
                // share the material keep their colour.
                colors[i].GetComponent<MeshRenderer>().materials[0].color = color;
            }
        }
        else if (worker == true)
        {
            // The position's text form is part of the key and is read only here, so a worker that
            // moves after Start still keeps the colour saved for its spawn point.
            if (PlayerPrefs.HasKey("RandomColor" + transform.position + name + "R") == false)
            {
                color = new Color(Random.Range(0.1f, 1), Random.Range(0.1f, 1), Random.Range(0.1f, 1));
                PlayerPrefs.SetFloat("RandomColor" + transform.position + name + "R", color.r);
                PlayerPrefs.SetFloat("RandomColor" + transform.position + name + "G", color.g);
                PlayerPrefs.SetFloat("RandomColor" + transform.position + name + "B", color.b);
            }
            else if (PlayerPrefs.HasKey("RandomColor" + transform.position + name + "R") == true)
            {
                color = new Color(PlayerPrefs.GetFloat("RandomColor" + transform.position + name + "R"), PlayerPrefs.GetFloat("RandomColor" + transform.position + name + "G"), PlayerPrefs.GetFloat("RandomColor" + transform.position + name + "B"));
            }



            for (var i = 0; i < colors.Length; i++)
            {
                // Entry 0 colours material slot 0, and entries 1 and 2 colour slot 1; any entry
                // past index 2 is left alone.
                if (0 == i)
                {
                    colors[i].GetComponent<SkinnedMeshRenderer>().materials[0].color = color;
                }
                else if (1 == i)
                {
                    colors[i].GetComponent<SkinnedMeshRenderer>().materials[1].color = color;
                }
                else if (2 == i)
                {
                    colors[i].GetComponent<SkinnedMeshRenderer>().materials[1].color = color;
                }
            }
        }
        else if(box == true)
        {
            color = new Color(Random.Range(0.1f, 1), Random.Range(0.1f, 1), Random.Range(0.1f, 1));
            for (var i = 0; i < colors.Length; i++)
            {
                colors[i].GetComponent<MeshRenderer>().materials[0].color = color;
            }
        }
    }
}

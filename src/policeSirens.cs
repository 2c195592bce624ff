/*
 * Alternates two siren lights and materials over a 100-unit cycle that advances 100 units per
 * second, so one cycle takes about a second. Blue and siren1 lead the first half, and red and
 * siren2 lead the second.
 */
using UnityEngine;

public class policeSirens : MonoBehaviour
{
    public Light siren1;
    public Light siren2;
    public Material sirenMaterial1;
    public Material sirenMaterial2;
    private float timer;

	void Update ()
    {
        if (timer < 100)
            timer += 100 * Time.deltaTime;

        if(timer < 50)
        {
            sirenMaterial1.color = new Color(0,0,(timer /50));
            sirenMaterial2.color = new Color(0.1f, 0, 0);

            siren1.intensity = 150 / timer;
            siren2.intensity -= 150 / timer;
        }
        else if(timer >= 50)
        {
            sirenMaterial1.color = new Color(0.1f,0,0);
            sirenMaterial2.color = new Color(timer / 100, 0, 0);

            siren1.intensity -=  300 / timer;
            siren2.intensity = 300 / timer;
        }
        if (timer >= 100)
            timer = 0;
    }

}

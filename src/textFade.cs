/*
 * Shows a number as floating text that rises each frame and fades its material alpha to zero. It
 * then destroys itself, and it is always turned to match the main camera's rotation.
 */
using UnityEngine;
 
 [RequireComponent (typeof(TextMesh))]
 public class textFade : MonoBehaviour {
 
     private Vector3 crds_delta;
     private float alpha;
     private float life_loss;
     private Camera cam;
     public Color color = Color.white;
 
	public void setup(int points, float duration, float rise_speed)
	{
     	GetComponent<TextMesh>().text = points.ToString();
	     // life_loss is the alpha lost per second: a duration of 2 gives 0.5, so the text fades
	     // out in 2 seconds.
	     life_loss = 1.0f/duration;
	     crds_delta = new Vector3(0, rise_speed, 0);
     }

     void Start () {
         alpha = 1;
         cam = Camera.main;
         crds_delta = new Vector3(0,1,0);
         life_loss = 0.5f;
     }
     void Update () {
         transform.Translate( crds_delta * Time.deltaTime);
         
         alpha -= Time.deltaTime * life_loss;
         GetComponent<Renderer>().material.color = new Color(color.r, color.g, color.b, alpha);
         if (alpha <= 0) Destroy(gameObject);
 
         transform.LookAt(cam.transform.position);
         transform.rotation = cam.transform.rotation;
     }
 }

/*
 * Pans the camera across the x–z plane with WASD or the arrow keys, 0.12 units per frame, within
 * about ±10 on each axis.
 */
using UnityEngine;

public class moveCamera : MonoBehaviour {

    void Update () {
        
        if(Input.GetKey(KeyCode.W) | Input.GetKey(KeyCode.UpArrow)){
            // The limit is checked before the step, so it can overshoot: at z = 9.95 one step
            // gives 10.07. Forward wins if both keys are held.
            if(transform.position.z < 10){
                transform.position += new Vector3(0,0,0.12f);
            }
        }else if(Input.GetKey(KeyCode.S) | Input.GetKey(KeyCode.DownArrow)){
            if(transform.position.z > -10){
                transform.position -= new Vector3(0,0,0.12f);
            }
        }

        if(Input.GetKey(KeyCode.D) | Input.GetKey(KeyCode.RightArrow)){
            if(transform.position.x < 10){
                transform.position += new Vector3(0.12f,0,0);
            }
        }else if(Input.GetKey(KeyCode.A) | Input.GetKey(KeyCode.LeftArrow)){
            if(transform.position.x > -10){
                transform.position -= new Vector3(0.12f,0,0);
            }
        }
		
	}
}

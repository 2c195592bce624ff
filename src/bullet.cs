/*
 * Handles a projectile's trigger hits. Against a UFO base or a dinosaur it damages the parent's
 * component, spawns explosion and confetti effects at the target and destroys itself. Against
 * ground it only explodes at its own position.
 */
using UnityEngine;

public class bullet : MonoBehaviour {

    void OnTriggerEnter (Collider other)
    {
        if(other.gameObject.tag == "UfoBase")
        {
            // The hit collider must have a parent carrying a ufo component; UFO bases take 30
            // damage per bullet and dinosaurs take 10.
            other.transform.parent.GetComponent<ufo>().TakeDamage(30);
            GameObject hitEffect = (GameObject)Instantiate(Resources.Load("Effects/BulletExplosion"), other.transform.position, Quaternion.identity);
            // Clearing the parent keeps the effect at world level, independent of the bullet
            // destroyed below.
            hitEffect.transform.parent = null;
            GameObject confetti = (GameObject)Instantiate(Resources.Load("Effects/Confetti"), other.transform.position, Quaternion.identity);
            confetti.transform.parent = null;
            Destroy(this.gameObject);
        }
        else if(other.gameObject.tag == "Ground")
        {
            GameObject hitEffect = (GameObject)Instantiate(Resources.Load("Effects/BulletExplosion"), this.transform.position, Quaternion.identity);
            hitEffect.transform.parent = null;
            Destroy(this.gameObject);
        }
        else if(other.gameObject.tag == "Dinosaur")
        {
            other.transform.parent.GetComponent<dinosaur>().TakeDamage(10);
            GameObject hitEffect = (GameObject)Instantiate(Resources.Load("Effects/BulletExplosion"), other.transform.position, Quaternion.identity);
            hitEffect.transform.parent = null;
            GameObject confetti = (GameObject)Instantiate(Resources.Load("Effects/Confetti"), other.transform.position, Quaternion.identity);
            confetti.transform.parent = null;
            Destroy(this.gameObject);
        }
    }
}

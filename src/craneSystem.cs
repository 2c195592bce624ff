/*
 * Saves a placed crane's position to PlayerPrefs and runs the crane animation while a train
 * detector overlaps it.
 */
using UnityEngine;

public class craneSystem : MonoBehaviour {

    public Animator craneAnim;

    /// <summary>
    /// The key "Crane" holds the last id used: the first crane gets id 0, the next 1, and so on.
    /// Each id gets a "Crane"+id entry plus its X, Y and Z under "CranePositionX"+id,
    /// "CranePositionY"+id and "CranePositionZ"+id.
    /// </summary>
    public void Placed()
    {
        int id = 0;

        if (PlayerPrefs.HasKey("Crane"))
        {
            id = PlayerPrefs.GetInt("Crane");
            id++;
            PlayerPrefs.SetInt("Crane", id);

            PlayerPrefs.SetInt("Crane" + id, id);
            PlayerPrefs.SetFloat("CranePositionX" + id, transform.position.x);
            PlayerPrefs.SetFloat("CranePositionY" + id, transform.position.y);
            PlayerPrefs.SetFloat("CranePositionZ" + id, transform.position.z);
        }
        else
        {
            PlayerPrefs.SetInt("Crane", id);
            PlayerPrefs.SetInt("Crane" + id, id);
            PlayerPrefs.SetFloat("CranePositionX" + id, transform.position.x);
            PlayerPrefs.SetFloat("CranePositionY" + id, transform.position.y);
            PlayerPrefs.SetFloat("CranePositionZ" + id, transform.position.z);
        }

    }
    /// <summary>
    /// Work is set true on every physics step while a TrainDetection collider stays inside;
    /// OnTriggerExit sets it false.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        if(other.gameObject.tag == "TrainDetection")
            craneAnim.SetBool("Work", true);
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "TrainDetection")
            craneAnim.SetBool("Work", false);
    }
}

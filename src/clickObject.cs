/*
 * Clicks play a random clip when the AudioSource is idle, and flagged objects also notify
 * easterEggs. clips must be non-empty.
 */
using UnityEngine;

public class clickObject : MonoBehaviour {

    public AudioClip[] clips;
    public bool EasterEgg;

    void  OnMouseDown (){
        if(!GetComponent<AudioSource>().isPlaying){
          GetComponent<AudioSource>().PlayOneShot(clips[Random.Range(0, clips.Length)]);
        }
        if(EasterEgg){
            GetComponent<easterEggs>().MenuClicks();
        }
    }
}

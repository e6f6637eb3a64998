using UnityEngine;

/// <summary>
/// Scoring trigger placed between each column pair.
/// </summary>
public class Column : MonoBehaviour
{

    //OnTriggerEnter2D is called whent he Collider2D other enters the trigger (2Dcollider set to IsTrigger) attached to this object
    void OnTriggerEnter2D(Collider2D other)
    {
        //Check to see if the thing that entered the trigger has the 'Bird' script attached.
        if (other.GetComponent<Bird>() != null)
        {
            //Tell the game control script that the bird got a point.

            GameControl.instance.BirdScored();
            //If hit sound not playing (so that two sounds don't overlay on top of each other!)..	

            if (!GameObject.Find("SoundManager").GetComponent<AudioSource>().isPlaying)
            {
                // Reached only when the SoundManager AudioSource is idle, so a point can score
                // without the sound playing or the trigger being disabled.
                GameObject.Find("SoundManager").GetComponent<SoundManager>().pointclip();
                GetComponent<BoxCollider2D>().enabled = false;
            }
        }
    }
}

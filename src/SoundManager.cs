using UnityEngine;

/// <summary>
/// Plays the game's sounds through the AudioSource beside it, so others can see while one plays.
/// </summary>
public class SoundManager : MonoBehaviour
{

    public AudioClip hitClip;                   //Played when the bird hits another bird.
    public AudioClip pointClip;                 //Played when the bird passes a column.

    public void hitingclip()
    {
        play(hitClip);
    }

    public void pointclip()
    {
        play(pointClip);
    }

    void play(AudioClip clip)
    {
        AudioSource source = GetComponent<AudioSource>();
        source.clip = clip;
        source.Play();
    }
}

/*
 * Each play method sends one of the four clips through soundSource with PlayOneShot, and Static
 * points to whichever instance woke last.
 */
using UnityEngine;

public class SoundController : MonoBehaviour
{
    public static SoundController Static;
    public AudioSource soundSource;
    public AudioClip checkPointClip;
    public AudioClip levelCompleteClip;
    public AudioClip backClip;
    public AudioClip buttonClickClip;

    void Awake()
    {
        // Nothing here clears Static when the object goes, so it keeps the last instance until
        // another one wakes.
        Static = this;
    }

    public void playOnCheckPointSound()
    {
        soundSource.PlayOneShot(checkPointClip);
    }
    public void PlayLevlComptSound()
    {
        soundSource.PlayOneShot(levelCompleteClip);
    }
    public void playBackSound()
    {
        soundSource.PlayOneShot(backClip);
    }
    public void PlayButtonClickSound()
    {
        soundSource.PlayOneShot(buttonClickClip);
    }
}

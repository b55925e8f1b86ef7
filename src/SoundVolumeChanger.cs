/*
 * Sets the AudioSource volume from GameSettings.Sound once in Awake and plays the sound each time
 * the object is enabled; later volume changes do not reach it.
 */
using UnityEngine;

public class SoundVolumeChanger : MonoBehaviour 
{
    AudioSource audioS;

    void Awake()
    {
        audioS = gameObject.GetComponent<AudioSource>();
        audioS.volume = GameSettings.Sound;
    }

    void OnEnable()
    {
        audioS.Play();
    }
}

/*
 * Plays a randomly chosen clip at half the music setting. While fadeOut is set, it eases the
 * volume toward a fifth of that setting.
 */
using UnityEngine;

public class MusicVolumeChanger : MonoBehaviour {


    public AudioClip[] musics;
    private AudioSource audioS;

    public bool fadeOut;

    void Awake()
    {
        audioS = gameObject.GetComponent<AudioSource>();

        // The int overload of Random.Range excludes its maximum, so the index always falls inside
        // a non-empty array.
        audioS.clip = musics[Random.Range(0, musics.Length)];
        audioS.volume = 0.5f * GameSettings.Music;
        audioS.Play();
    }

    void Update()
    {
        if(fadeOut)
        {
            // Each frame closes about Time.deltaTime of the remaining gap, so the fade slows as it
            // nears the target.
            audioS.volume = Mathf.Lerp(audioS.volume, 0.2f * GameSettings.Music, Time.deltaTime);
        }
    }
}

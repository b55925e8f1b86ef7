/*
 * Holds the menu's audio sources and keeps their volumes in step with GameSettings by subscribing
 * to its sound and music change events. OnDestroy removes those subscriptions. A sound change
 * plays the button click only after Start has finished.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuSounds : MonoBehaviour {

    public AudioSource menuSound;
    public AudioSource starColl;
    public AudioSource btnClick;
    public AudioSource menuScroll;

    /// <summary>
    /// True during Start, so the initial volume setup plays no click.
    /// </summary>
    bool start = true;

	// Use this for initialization
	void Start () {
        GameSettings.onSoundChanged += ChangeSoundsVolume;
        GameSettings.onMusicChanged += ChangeMusicVolume;

        ChangeMusicVolume();
        ChangeSoundsVolume();
        start = false;
    }

    public void ChangeSoundsVolume()
    {
        starColl.volume = GameSettings.Sound;
        // Clicks play at 40 percent of the sound setting.
        btnClick.volume = 0.4f * GameSettings.Sound;
        menuScroll.volume = GameSettings.Sound;

        // Skipped while a click is still playing, so rapid setting changes don't restart it.
        if(!start && !btnClick.isPlaying)
        {
            btnClick.Play();
        }
    }

    public void ChangeMusicVolume()
    {
        menuSound.volume = 0.5f * GameSettings.Music;
    }

    public void PlayStarColl()
    {
        starColl.Play();
    }

    public void PlaybtnClick()
    {
        btnClick.Play();
    }

    public void PlayMenuScroll()
    {
        menuScroll.Play();
    }

    void OnDestroy()
    {
        GameSettings.onSoundChanged -= ChangeSoundsVolume;
        GameSettings.onMusicChanged -= ChangeMusicVolume;
    }
}

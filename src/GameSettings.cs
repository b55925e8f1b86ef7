/*
 * Static wrapper over PlayerPrefs. Each property reads its key with a default and writes the value
 * straight back, so settings persist between sessions without a separate save step. Setting Music
 * or Sound also raises the matching static event so listeners can apply the new volume at once.
 * SelectedBall and SelectedLevel read as 0 whenever the game controller reports no stars.
 * GameController.gameController must therefore exist before either of them is read.
 */
using UnityEngine;

public class GameSettings
{

    public delegate void OnSoundChangedDelegate();
    /// <summary>
    /// Raised by the Sound setter after the new value is stored.
    /// </summary>
    public static event OnSoundChangedDelegate onSoundChanged;

    public delegate void OnMusicChangedDelegate();
    public static event OnMusicChangedDelegate onMusicChanged;

    //---------Graphics---------//
    public static int Graphics
    {
        get
        {
            // Defaults to 0; elsewhere the value 1 turns off animations and deactivates objects
            // carrying GraphicSwitch.
            return PlayerPrefs.GetInt("Graphics", 0);

        }
        set
        {
            PlayerPrefs.SetInt("Graphics", value);
        }
    }

    //---------Control---------//
    public static int Control
    {

        get
        {
            // Values used by LevelController: 0 is the joystick on the right, 1 is tilt steering,
            // and 2 is the joystick on the left.
            return PlayerPrefs.GetInt("Control", 0);

        }
        set
        {
            PlayerPrefs.SetInt("Control", value);
        }
    }

    //---------Music---------//
    public static float Music
    {

        get
        {
            return PlayerPrefs.GetFloat("Music", 0.5f);

        }
        set
        {
            PlayerPrefs.SetFloat("Music", value);

            // The null check skips raising the event when nothing has subscribed.
            if (onMusicChanged != null)
            {
                onMusicChanged();
            }
        }
    }

    //---------Sound---------//
    public static float Sound
    {

        get
        {
            return PlayerPrefs.GetFloat("Sound", 0.5f);

        }
        set
        {
            PlayerPrefs.SetFloat("Sound", value);
            if (onSoundChanged != null)
            {
                onSoundChanged();
            }
        }
    }

    //---------ZoomMapValue---------//
    public static float SliderValue
    {

        get
        {
            // Defaults to 3. The cameras multiply the player's position by this value, so larger
            // values sit farther out.
            return PlayerPrefs.GetFloat("Slider", 3f);

        }
        set
        {
            PlayerPrefs.SetFloat("Slider", value);
        }
    }

    //---------IsGameRated---------//
    public static int Rated
    {

        get
        {
            return PlayerPrefs.GetInt("Rated", 0);

        }
        set
        {
            PlayerPrefs.SetInt("Rated", value);
        }
    }

    //----------NumberOfStarts---------//
    public static int NumberOfStarts
    {

        get
        {
            return PlayerPrefs.GetInt("Starts", 0);

        }
        set
        {
            PlayerPrefs.SetInt("Starts", value);
        }
    }

    //----------StartsToAsk---------//
    public static int StartsToAsk
    {

        get
        {
            // Defaults to 10 when no value has been stored.
            return PlayerPrefs.GetInt("StartsToAsk", 10);

        }
        set
        {
            PlayerPrefs.SetInt("StartsToAsk", value);
        }
    }
    //----------Ball---------//
    public static int SelectedBall
    {

        get
        {
            // With zero or fewer stars the first ball is returned, but the stored choice is left
            // untouched for later reads.
            if (GameController.gameController.NumberOfStars <= 0) { return 0; }

            return PlayerPrefs.GetInt("Ball", 0);

        }
        set
        {
            PlayerPrefs.SetInt("Ball", value);
        }
    }

    //----------Level---------//
    public static int SelectedLevel
    {

        get
        {
            // Same star rule as SelectedBall: with no stars, level 0 is reported regardless of the
            // stored value.
            if (GameController.gameController.NumberOfStars <= 0) { return 0; }
            return PlayerPrefs.GetInt("Level", 0);

        }
        set
        {
            PlayerPrefs.SetInt("Level", value);
        }
    }
}

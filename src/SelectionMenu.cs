using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Holds the selected level index as a static property that clamps it to 0..29, sets
/// GameController's currentLevel, stores it in GameSettings and raises onLevelChanged. Start
/// restores the stored level, snaps the level scroller to it and may open the rate window. The load
/// methods count a start, set key mode and load the scene named after the index. The rate window's
/// buttons either push the next prompt back or stop it for good.
/// </summary>
public class SelectionMenu : MonoBehaviour {

    //Level selection
    public LevelScroll lscroll;   

    public RectTransform levelsContent;

    public GameObject RateWindow;

    static int selectedLevel = 0;

    public delegate void OnLevelChangedDelegate();
    public static event OnLevelChangedDelegate onLevelChanged;

    public static int SelectedLevel
    {
        get
        {
            return selectedLevel;
        }
        set
        {
            if(value < 0)
            {
                selectedLevel = 0;
            }
            else if (value > 29)
            {
                selectedLevel = 29;
            }
            else
            {
                selectedLevel = value;
            }


            // levels must hold at least selectedLevel + 1 entries, or this indexing throws.
            GameController.gameController.currentLevel = GameController.gameController.levels[selectedLevel];

            GameSettings.SelectedLevel = selectedLevel;

            if(onLevelChanged != null)
            {
                onLevelChanged();
            }



        }
        
    }

    void Start()
    {
        // Must run before ChangeTargetPos, which reads the selection to place the scroller.
        SelectedLevel = GameSettings.SelectedLevel;
        lscroll.ChangeTargetPos();

        // Example: with StartsToAsk at 10, the window appears from the tenth counted start until
        // Rated becomes 1 or AskLater raises the threshold.
        if(GameSettings.Rated == 0 && GameSettings.NumberOfStarts >= GameSettings.StartsToAsk)
        {
            RateWindow.SetActive(true);
        }
    }

    //Load level
    public void LoadLevel()
    {
        
        GameSettings.NumberOfStarts++;

        GameController.isKeyMode = false;
        // Scenes are named by index, so level 5 loads the scene named "5".
        SceneManager.LoadScene(selectedLevel.ToString());
    }

    public void LoadLevelKeyMode()
    {
        GameSettings.NumberOfStarts++;
        GameController.isKeyMode = true;
        SceneManager.LoadScene(selectedLevel.ToString());

    }

    public void AskLater()
    {
        // The prompt returns after ten more counted level starts.
        GameSettings.StartsToAsk += 10;
        RateWindow.SetActive(false);
    }

    public void Rate()
    {
        GameSettings.Rated = 1;

        Application.OpenURL("https://play.google.com/store/apps/details?id=com.EltaFen.MazePlanet3D");

        RateWindow.SetActive(false);
    }

    public void DontAskAgain()
    {
        GameSettings.Rated = 1;
        RateWindow.SetActive(false);
    }

}

#region LEVELDATA
[System.Serializable]
public struct LevelData
{
    public string name;
    public float bestTime;

    public int timeStars;
    public int keyModeStar;

    public LevelData(string name, float bestTime, int stars, int keyStar)
    {
        this.name = name;
        this.bestTime = bestTime;
        timeStars = stars;
        keyModeStar = keyStar;
    }
}

#endregion

/*
 * Shows the info panel for the selected level: its name, earned stars, key-mode star and a best
 * time that counts up, and it controls whether the play button can be pressed. Start and OnEnable
 * load the Level and its save data from GameController for SelectionMenu.SelectedLevel and hide
 * every window. Update then shows or hides the windows each frame from the scroll strip's position
 * and its static velocity and dragging flags. UpdateInfo runs on the level-changed and
 * stars-updated events and refreshes the star icons and name. Start subscribes to both events and
 * OnDestroy unsubscribes, so the static events stop calling this panel once it is destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelInfoUi : MonoBehaviour
{

    public Text bestTime;

    public Text planetName;

    public GameObject[] levelStars;

    public Button playButton;

    /// <summary>
    /// Gap between the strip's current x offset and the resting offset of the shown level,
    /// recomputed every frame in Update.
    /// </summary>
    private float diff;

    public GameObject keyModeStar;

    private Level level;
    private LevelSaveData levelSD;

    public GameObject bestTimeWindow;

    public GameObject keyModeWindow;

    public GameObject playWindow;

    public GameObject playWindowDis;

    public GameObject starsWindow;

    public GameObject nameWindow;

    /// <summary>
    /// Best time currently on screen; it counts up from 0 toward levelSD.bestTime and goes back to
    /// 0 whenever the panel hides, so the count-up plays again.
    /// </summary>
    private float valueShow;

    public LevelScroll ls;

    public RectTransform rt;

    /// <summary>
    /// Stays false until Start runs, which keeps the first OnEnable from repeating Start's work.
    /// </summary>
    private bool canAnimateAgain;

    void Start()
    {
        SelectionMenu.onLevelChanged += UpdateInfo;
        StarsCounter.onStarsValueUpdate += UpdateInfo;
        level = GameController.gameController.levels[SelectionMenu.SelectedLevel];
        levelSD = GameController.gameController.gamedata.levelSvs[SelectionMenu.SelectedLevel];
        playWindow.SetActive(false);
        playButton.interactable = false;
        playWindowDis.SetActive(true);
        starsWindow.SetActive(false);
        nameWindow.SetActive(false);
        bestTimeWindow.SetActive(false);
        keyModeWindow.SetActive(false);
        canAnimateAgain = true;
        valueShow = 0;
    }

    /// <summary>
    /// On the first enable this runs before Start while canAnimateAgain is still false, so the
    /// reset is skipped and Start does it; each later enable repeats Start's reset.
    /// </summary>
    void OnEnable()
    {
        if (canAnimateAgain == true)
        {
            level = GameController.gameController.levels[SelectionMenu.SelectedLevel];
            levelSD = GameController.gameController.gamedata.levelSvs[SelectionMenu.SelectedLevel];
            playWindow.SetActive(false);
            playButton.interactable = false;
            playWindowDis.SetActive(true);
            starsWindow.SetActive(false);
            nameWindow.SetActive(false);
            bestTimeWindow.SetActive(false);
            keyModeWindow.SetActive(false);
            canAnimateAgain = true;
            valueShow = 0;
        }
    }

    void Update()
    {
        diff = Mathf.Abs(rt.localPosition.x) - Mathf.Abs(ls.ChangeLevelNumberToPosition(level.id));
        // The panel hides when the strip is at or right of zero, the player has too few stars, the
        // strip is coasting (moving but not dragged), or the strip is more than 100 units from the
        // level's resting spot. Example: with oneLevelDistance 1000 and levelsContentAdjust 500,
        // level 2 rests at -2500; at x -2650 diff is 150, so the panel hides.
        if ((rt.localPosition.x >= 0) || (GameController.gameController.NumberOfStars < level.starsToUnlock) || ((Mathf.Abs(LevelScroll.velocity) > 0f) && (!LevelScroll.dragging)) || (Mathf.Abs(diff) > 100f))
        {
            playWindow.SetActive(false);
            playWindowDis.SetActive(true);
            playButton.interactable = false;
            starsWindow.SetActive(false);
            nameWindow.SetActive(false);
            bestTimeWindow.SetActive(false);
            keyModeWindow.SetActive(false);
            valueShow = 0;
        }
        else
        {
            playButton.interactable = true;
            playWindow.SetActive(true);
            playWindowDis.SetActive(false);
            starsWindow.SetActive(true);
            nameWindow.SetActive(true);
            if(levelSD.bestTime > 0f)
            {
                keyModeWindow.SetActive(true);
            }
            else
            {
                keyModeWindow.SetActive(false);
            }


            if (levelSD.bestTime > 0f)
            {
                bestTimeWindow.SetActive(true);

                // The step per frame is bestTime multiplied by the frame time, so the count-up
                // takes about one second whatever the best time; with bestTime 80 it climbs 80 per
                // second.
                float change = levelSD.bestTime * Time.deltaTime;
                valueShow = Mathf.MoveTowards(valueShow, levelSD.bestTime, change);
                bestTime.text = "BEST TIME: \n" + StringConverter.TimeToMinutesAndSeconds(valueShow);
            }
            else
            {
                bestTimeWindow.SetActive(false);
                valueShow = 0;
            }
        }
    }

    public void UpdateInfo()
    {
        level = GameController.gameController.levels[SelectionMenu.SelectedLevel];
        levelSD = GameController.gameController.gamedata.levelSvs[SelectionMenu.SelectedLevel];
        // A locked level leaves the star icons and name that were shown before.
        if (GameController.gameController.NumberOfStars >= level.starsToUnlock)
        {
            for (int i = 0; i < levelStars.Length; i++)
            {
                levelStars[i].SetActive(false);
            }
            // levelStars must hold at least levelSD.levelStars entries for this loop.
            for (int i = 0; i < levelSD.levelStars; i++)
            {
                levelStars[i].SetActive(true);
            }
            planetName.text = level.name;
            if (levelSD.bestTime > 0f)
            {
                if (levelSD.keyModeStar == 1)
                {
                    // Turning the object off and then on restarts its enable-time behaviour, so
                    // its appearance plays again.
                    keyModeStar.SetActive(false);
                    keyModeStar.SetActive(true);
                }
                else
                {
                    keyModeStar.SetActive(false);
                }
            }
        } 
    }

    private void OnDestroy()
    {
        SelectionMenu.onLevelChanged -= UpdateInfo;
        StarsCounter.onStarsValueUpdate -= UpdateInfo;
    }
}

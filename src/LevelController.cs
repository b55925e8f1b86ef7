/*
 * Sets up and runs one level. Awake finds the UI pieces by tag and child name, moves the path
 * objects to layer 8, and spawns the selected ball at 1.05 times the start point's center. It then
 * either shows the key-mode objects or builds a trigger sphere at the end point wired to an
 * EndPoint. It also applies the saved control mode, which ChangeSteering cycles. AtFinish and
 * KeyModeSuccess grade and record the run in the shared save data, raise onFinish and show result
 * windows. Pause toggles the time scale and the banner. Ads are created in Start and destroyed
 * before each scene load.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;

public class LevelController : MonoBehaviour
{
    MeshRenderer startPoint;
    GameObject endPointObject;
    MeshRenderer endPointRenderer;
    GameObject startPointObject;
    GameObject path;
    /// <summary>
    /// Layer index given in Awake to every Path-tagged object and to the start point.
    /// </summary>
    int pathLayer = 8;
    GameObject UI_1;
    GameObject UI_2;
    GameObject player;
    GameObject JoyObject;
    Ball ball;
    Slider cameraSlider;
    Text timeDisplayTxt;
    GameObject finishBox;
    GameObject backFlashImg;
    GameObject backFlashImgTwo;
    GameObject stars;
    GameObject newImg;
    GameObject bestImg;
    GameObject pauseWindow;
    Image joyToggle;
    public LayerMask LM;
    /// <summary>
    /// Steering toggle icons: tiltS is shown in the left-joystick mode 2, and joyS in every other
    /// mode.
    /// </summary>
    public Sprite tiltS;
    public Sprite joyS;

    GameObject key;
    GameObject keyHole;
    GameObject keyModeTimer;
    GameObject keyModeInfo;
    GameObject keyModeFailureW;
    GameObject keyModeSuccessW;

    Animation keyModeInfoAnim;

    /// <summary>
    /// Set once a key-mode run fails; from then on it blocks KeyModeSuccess and the info animation
    /// for the rest of the scene.
    /// </summary>
    bool keyModeFailure;

    // Admob
    private BannerView bv;
    InterstitialAd interstitial;

    // -- >Unit ID< -- //
    private string interUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
    private string banUnitId = "YOUR_BANNER_AD_UNIT_ID";

    /// <summary>
    /// Its fadeOut flag is set on a finish, a key-mode success and a key-mode failure.
    /// </summary>
    MusicVolumeChanger musicChanger;

    RectTransform JoyRectTrans;
    Joystic joystic;

    public delegate void OnFinishDelegate();
    /// <summary>
    /// Static, so subscribers such as the two follow cameras remove themselves when disabled.
    /// Raised by AtFinish and by KeyModeSuccess.
    /// </summary>
    public static event OnFinishDelegate onFinish;

    public bool isKeyCollected;
    public bool justCenter;
    void Awake()
    {
        UI_1 = GameObject.FindGameObjectWithTag("UI_1");
        UI_2 = GameObject.FindGameObjectWithTag("UI_2");

        // FindChild only searches direct children by name, so the UI hierarchy must keep these
        // exact names; a missing one throws when .gameObject is read.
        finishBox = UI_1.transform.FindChild("FinishWindow").gameObject;
        backFlashImg = UI_2.transform.FindChild("BackShine").gameObject;
        backFlashImgTwo = UI_2.transform.FindChild("BackShineTwo").gameObject;
        stars = finishBox.transform.FindChild("stars").gameObject;
        newImg = finishBox.transform.FindChild("new").gameObject;
        bestImg = finishBox.transform.FindChild("best").gameObject;
        pauseWindow = UI_1.transform.FindChild("Pause").gameObject;
        key = GameObject.FindGameObjectWithTag("Key");
        keyHole = GameObject.FindGameObjectWithTag("KeyHole");
        keyModeTimer = UI_1.transform.FindChild("timer").gameObject;
        keyModeInfo = UI_1.transform.FindChild("keymodeInfo").gameObject;
        keyModeFailureW = UI_1.transform.FindChild("keyModeFailure").gameObject;
        keyModeSuccessW = UI_1.transform.FindChild("keyModeSuccess").gameObject;

        // Every Path-tagged object, and the start point below, is moved to pathLayer.
        foreach (GameObject path in GameObject.FindGameObjectsWithTag("Path"))
        {
            path.layer = pathLayer;
        }


        startPointObject = GameObject.FindGameObjectWithTag("StartPoint");
        startPointObject.layer = pathLayer;
        startPoint = startPointObject.GetComponent<MeshRenderer>();

        GameObject finishLineReady = GameObject.FindGameObjectWithTag("EndPoint");

        endPointRenderer = finishLineReady.GetComponent<MeshRenderer>();

        musicChanger = GameObject.FindGameObjectWithTag("LvlMusic").GetComponent<MusicVolumeChanger>();

        //--------PLAYER INIT-------------//
        player = (GameObject)Instantiate(GameController.gameController.currentBall.prefab, startPoint.bounds.center * 1.05f, Quaternion.identity);

        // Key mode shows the key, keyhole, timer and info panel, and no finish trigger is built in
        // this branch.
        if(GameController.isKeyMode)
        {
            keyModeInfo.SetActive(true);
            keyModeInfoAnim = keyModeInfo.GetComponent<Animation>();

            keyHole.SetActive(true);
            key.SetActive(true);
            keyModeTimer.SetActive(true);


        }
        else
        {
            keyHole.SetActive(false);
            key.SetActive(false);
            keyModeTimer.SetActive(false);

            endPointObject = new GameObject("Finish Line");

            endPointObject.transform.position = endPointRenderer.bounds.center;

            //-------ADD Finish Collider and script------------//
            SphereCollider circleCol = endPointObject.AddComponent<SphereCollider>();

            // The ball's world radius is divided by the new object's scale and reduced to 80%.
            // E.g. a collider radius of 0.5 on a ball scaled 2 gives 0.5 * 2 / 1 * 0.8 = 0.8.
            circleCol.radius = player.GetComponent<SphereCollider>().radius * player.transform.localScale.x / endPointObject.transform.localScale.x * 0.8f;
            circleCol.isTrigger = true;

            EndPoint script = endPointObject.AddComponent<EndPoint>();
            // Gives the EndPoint a direct reference, so it needs no lookup of its own.
            script.lc = this;
        }

        // Takes the first Text found under the finish window, so the hierarchy order decides which
        // label shows the time.
        timeDisplayTxt = finishBox.GetComponentInChildren<Text>();

        joyToggle = GameObject.FindGameObjectWithTag("CameraToggle").GetComponent<Image>();

        cameraSlider = GameObject.FindGameObjectWithTag("CameraSlider").GetComponent<Slider>();
        // Every slider change is written to GameSettings.SliderValue at once. AtFinish removes
        // this listener before pushing the slider to its new maximum, so that value is not saved.
        cameraSlider.onValueChanged.AddListener(delegate { SaveSliderValue(); });


        // A stored value of zero or less is ignored, and the slider keeps its scene value.
        if (GameSettings.SliderValue > 0)
        {
            cameraSlider.value = GameSettings.SliderValue;
        }




        JoyObject = GameObject.FindGameObjectWithTag("Joystick");
        JoyRectTrans = JoyObject.GetComponent<RectTransform>();
        joystic = JoyObject.GetComponent<Joystic>();

        if (player != null)
        {
            ball = player.GetComponent<Ball>();
        }

        // Control 2 places the joystick on the left (anchor x 0.17) with the tilt icon. Control 1
        // hides the joystick and calibrates the accelerometer. Any other value places the joystick
        // on the right (anchor x 0.83).
        if (GameSettings.Control == 2)
        {
            JoyObject.SetActive(true);
            ball.joysticOn = true;
            // A negative x scale mirrors the toggle icon; tilt mode uses +0.7.
            joyToggle.rectTransform.localScale = new Vector3(-0.7f, joyToggle.rectTransform.localScale.y, joyToggle.rectTransform.localScale.z);
            JoyRectTrans.anchorMin = new Vector2(0.17f, 0.28f);
            JoyRectTrans.anchorMax = new Vector2(0.17f, 0.28f);
            JoyRectTrans.anchoredPosition = Vector3.zero;
            // Moving the anchors makes the joystick's cached screen center stale, so it is
            // recomputed here.
            joystic.ResetStartPosition();
            joyToggle.sprite = tiltS;
        }
        else if (GameSettings.Control == 1)
        {
            JoyObject.SetActive(false);
            ball.joysticOn = false;
            ball.CalibrateAccelerometer();
            joyToggle.sprite = joyS;
            joyToggle.rectTransform.localScale = new Vector3(0.7f, joyToggle.rectTransform.localScale.y, joyToggle.rectTransform.localScale.z);
        }
        else
        {
            JoyObject.SetActive(true);
            ball.joysticOn = true;
            joyToggle.rectTransform.localScale = new Vector3(-0.7f, joyToggle.rectTransform.localScale.y, joyToggle.rectTransform.localScale.z);
            JoyRectTrans.anchorMin = new Vector2(0.83f, 0.28f);
            JoyRectTrans.anchorMax = new Vector2(0.83f, 0.28f);
            JoyRectTrans.anchoredPosition = Vector3.zero;
            joystic.ResetStartPosition();
            joyToggle.sprite = joyS;
        }
    }

    public void CalibrateInput()
    {
        ball.CalibrateAccelerometer();
    }

    /// <summary>
    /// Cycles the control mode 0 → 2 → 1 → 0, saving each step and reapplying the same layout Awake
    /// uses for that mode. Any value other than 0 or 2 falls into the last branch and becomes 0.
    /// </summary>
    public void ChangeSteering()
    {
        if (GameSettings.Control == 2)
        {
            GameSettings.Control = 1;
            JoyObject.SetActive(false);
            ball.joysticOn = false;
            ball.CalibrateAccelerometer();
            joyToggle.sprite = joyS;
            joyToggle.rectTransform.localScale = new Vector3(0.7f, joyToggle.rectTransform.localScale.y, joyToggle.rectTransform.localScale.z);
        }
        else if (GameSettings.Control == 0)
        {
            JoyObject.SetActive(true);
            ball.joysticOn = true;
            GameSettings.Control = 2;
            joyToggle.sprite = tiltS;
            joyToggle.rectTransform.localScale = new Vector3(-0.7f, joyToggle.rectTransform.localScale.y, joyToggle.rectTransform.localScale.z);
            JoyRectTrans.anchorMin = new Vector2(0.17f, 0.28f);
            JoyRectTrans.anchorMax = new Vector2(0.17f, 0.28f);
            JoyRectTrans.anchoredPosition = Vector3.zero;
            joystic.ResetStartPosition();
        }
        else
        {
            JoyObject.SetActive(true);
            ball.joysticOn = true;
            GameSettings.Control = 0;
            joyToggle.rectTransform.localScale = new Vector3(-0.7f, joyToggle.rectTransform.localScale.y, joyToggle.rectTransform.localScale.z);
            JoyRectTrans.anchorMin = new Vector2(0.83f, 0.28f);
            JoyRectTrans.anchorMax = new Vector2(0.83f, 0.28f);
            JoyRectTrans.anchoredPosition = Vector3.zero;
            joystic.ResetStartPosition();
            joyToggle.sprite = joyS;
        }
    }

    void Start()
    {
        // Time.timeScale persists across scene loads, so a level left from the pause window would
        // otherwise start frozen.
        Time.timeScale = 1;
        CreateInter();
        CreateBanner();
    }

    void Update()
    {
        //-------Checking if Back Button pressed-------//
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            // Escape, which Unity also reports for the Android back button, toggles pause just
            // like the pause button.
            Pause();
        }
    }

    /// <summary>
    /// Records and presents a normal-mode finish. The time since the scene loaded is the run time.
    /// The best time and stars are updated in the shared save data. Then the next-level button is
    /// either unlocked or shows the star requirement, and the save is written last.
    /// </summary>
    public void AtFinish()
    {
        ShowInter();
        musicChanger.fadeOut = true;

        if (onFinish != null) 
        {
            onFinish();
        }

        // Replaced by the shorter label only when a previous best is beaten.
        string timeMSG = "YOUR TIME:";
        float timeToShow = Time.timeSinceLevelLoad;

                  

        // A best time of 0 means none has been recorded yet. The first finish is therefore stored
        // without the new-best badges, and later finishes show the badges only when strictly
        // faster.
        if (GameController.gameController.gamedata.levelSvs[SelectionMenu.SelectedLevel].bestTime == 0)
        {
            GameController.gameController.gamedata.levelSvs[SelectionMenu.SelectedLevel].bestTime = timeToShow;
        }
        else if (timeToShow < GameController.gameController.gamedata.levelSvs[SelectionMenu.SelectedLevel].bestTime)
        {
            GameController.gameController.gamedata.levelSvs[SelectionMenu.SelectedLevel].bestTime = timeToShow;
            backFlashImgTwo.SetActive(true);
            newImg.SetActive(true);
            bestImg.SetActive(true);
            timeMSG = "TIME:";
        }

        // Stars are graded against the goal: at most the goal gives 3, up to 1.5× gives 2, up to
        // 2× gives 1, and slower gives 0. E.g. with a goal of 40 s, a 55 s run gets 2 stars, since
        // 55 ≤ 60.
        int star = 0;
        if (timeToShow <= GameController.gameController.currentLevel.goalTime)
        {
            star = 3;
        }
        else if (timeToShow > GameController.gameController.currentLevel.goalTime && timeToShow <= GameController.gameController.currentLevel.goalTime * 1.5f)
        {
            star = 2;
        }
        else if (timeToShow > GameController.gameController.currentLevel.goalTime * 1.5f && timeToShow <= GameController.gameController.currentLevel.goalTime * 2)
        {
            star = 1;
        }

        // Only an improvement is stored, so a slower rerun never lowers the level's stars.
        if (star > GameController.gameController.gamedata.levelSvs[SelectionMenu.SelectedLevel].levelStars)
        {
            GameController.gameController.gamedata.levelSvs[SelectionMenu.SelectedLevel].levelStars = star;
        }



        // A next level must exist, and the total stars must reach its starsToUnlock. The check
        // reads the level's id but indexes with SelectedLevel + 1, so the ids must match the array
        // positions.
        if ((GameController.gameController.levels[SelectionMenu.SelectedLevel].id + 1 < GameController.gameController.levels.Length) && (GameController.gameController.NumberOfStars >= GameController.gameController.levels[SelectionMenu.SelectedLevel + 1].starsToUnlock))
        {
            finishBox.transform.GetChild(0).transform.gameObject.GetComponent<Button>().interactable = true;
        }
        else
        {
            // When locked, the button's first child is activated. If a next level exists, its
            // label shows current over required stars, e.g. "12/15".
            finishBox.transform.GetChild(0).transform.GetChild(0).transform.gameObject.SetActive(true);
            if (SelectionMenu.SelectedLevel + 1 < GameController.gameController.levels.Length)
            {
                finishBox.transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = GameController.gameController.NumberOfStars + "/" + GameController.gameController.levels[SelectionMenu.SelectedLevel + 1].starsToUnlock;
            }
        }

        // Activates the first child of each of the first star entries under stars; star is 0 to 3,
        // so at most three entries are touched.
        for (int i = 0; i < star; i++)
        {
            stars.transform.GetChild(i).gameObject.transform.GetChild(0).gameObject.SetActive(true);
        }

        // The save listener is dropped first, so the raised value is not stored as the player's
        // zoom. The maximum grows by one on each finish, pushing the cameras past their usual
        // range.
        cameraSlider.onValueChanged.RemoveAllListeners();
        cameraSlider.maxValue = cameraSlider.maxValue + 1;
        cameraSlider.value = cameraSlider.maxValue;

        HideUi();
        backFlashImg.SetActive(true);

        finishBox.SetActive(true);

        // Ensures only one score count-up runs at a time.
        StopAllCoroutines();
        StartCoroutine(displayScore(timeToShow, timeMSG));

        // The save is written after the best time and stars have been updated, so it includes
        // both.
        ball.blocked = true;
        GameController.gameController.SaveGame();
    }

    /// <summary>
    /// Counts the displayed time up from 0 at scoreTime units per second, so the count-up lasts
    /// about one second for any run. MoveTowards lands exactly on scoreTime, which ends the loop,
    /// and a score of 0 skips the loop entirely.
    /// </summary>
    IEnumerator displayScore(float scoreTime, string msg)
    {
        float speed = 0f;
        float valueShow = 0;

        while (valueShow != scoreTime)
        {
            speed = scoreTime * Time.deltaTime;
            valueShow = Mathf.MoveTowards(valueShow, scoreTime, speed);
            timeDisplayTxt.text = msg + "\n" + StringConverter.TimeToMinutesAndSeconds(valueShow);
            yield return null;
        }
        yield break;
    }

    /// <summary>
    /// Scenes are named by level index, so this reloads the current level; both ads are destroyed
    /// before every scene change.
    /// </summary>
    public void RestartLevel()
    {
        destroyAds();
        SceneManager.LoadScene(SelectionMenu.SelectedLevel.ToString());
    }
    public void GoToMainMenu()
    {
        destroyAds();
        SceneManager.LoadScene("Main");
    }
    public void NextLevel()
    {
        destroyAds();
        // Increments the shared selected index and then loads the scene named after it, e.g. index
        // 4 becomes 5 and loads scene "5".
        SelectionMenu.SelectedLevel++;
        SceneManager.LoadScene(SelectionMenu.SelectedLevel.ToString());
    }


    public void Pause()
    {
        // Ignored while any result window (finish, key success or key failure) is open; otherwise
        // it flips between paused and running.
        if (!finishBox.activeSelf && !keyModeSuccessW.activeSelf && !keyModeFailureW.activeSelf)
        {
            if (pauseWindow.activeSelf)
            {
                Time.timeScale = 1f;
                pauseWindow.SetActive(false);
                ShowUi();
                bv.Hide();
                // Resuming recalibrates tilt input through the ball before play continues.
                ball.CalibrateAccelerometer();
            }
            else
            {
                // A time scale of 0 freezes physics and scaled time; the banner is visible only
                // while the pause window is open.
                Time.timeScale = 0f;
                pauseWindow.SetActive(true);
                HideUi();
                bv.Show();
            }
        }

    }

    /// <summary>
    /// Marks the run as failed for the rest of the scene, shows the failure window, locks the ball
    /// and fades the music. Nothing is saved on failure.
    /// </summary>
    public void KeyModeFailure()
    {
        keyModeFailure = true;

        keyModeFailureW.SetActive(true);
        HideUi();
        ball.blocked = true;
        musicChanger.fadeOut = true;
    }

    /// <summary>
    /// Key-mode counterpart of AtFinish, ignored after a failure. It awards the single key-mode
    /// star if none is held and keeps the shortest key-mode time, with 0 meaning none yet. It
    /// enlarges the slider as AtFinish does and then saves.
    /// </summary>
    public void KeyModeSuccess()
    {
        if (!keyModeFailure)
        {
            ShowInter();
            musicChanger.fadeOut = true;

            if (onFinish != null)
            {
                onFinish();
            }

            keyModeTimer.SetActive(false);
            key.SetActive(false);
            keyHole.SetActive(false);

            if (GameController.gameController.gamedata.levelSvs[SelectionMenu.SelectedLevel].keyModeStar <= 0)
            {
                GameController.gameController.gamedata.levelSvs[SelectionMenu.SelectedLevel].keyModeStar = 1;
            }

            float timeToShow = Time.timeSinceLevelLoad;

            if (GameController.gameController.gamedata.levelSvs[SelectionMenu.SelectedLevel].bestKeyModeTime == 0)
            {
                GameController.gameController.gamedata.levelSvs[SelectionMenu.SelectedLevel].bestKeyModeTime = timeToShow;
            }
            else if (timeToShow < GameController.gameController.gamedata.levelSvs[SelectionMenu.SelectedLevel].bestKeyModeTime)
            {
                GameController.gameController.gamedata.levelSvs[SelectionMenu.SelectedLevel].bestKeyModeTime = timeToShow;
            }

            cameraSlider.onValueChanged.RemoveAllListeners();
            cameraSlider.maxValue = cameraSlider.maxValue + 1;
            cameraSlider.value = cameraSlider.maxValue;

            HideUi();
            backFlashImg.SetActive(true);

            ball.blocked = true;

            keyModeSuccessW.SetActive(true);
            GameController.gameController.SaveGame();
        }

    }


    /// <summary>
    /// keyModeInfoAnim is assigned only when key mode is on at Awake.
    /// </summary>
    public void KeyModeInfo()
    {
        if (!keyModeFailure)
        {
            keyModeInfoAnim.Play();
        }
    }

    void HideUi()
    {
        cameraSlider.gameObject.SetActive(false);
        JoyObject.SetActive(false);
        joyToggle.gameObject.SetActive(false);
    }
    void ShowUi()
    {
        cameraSlider.gameObject.SetActive(true);
        // The joystick comes back only in the joystick modes, meaning any Control value other than
        // 1.
        JoyObject.SetActive(GameSettings.Control != 1);
        joyToggle.gameObject.SetActive(true);
    }

    void SaveSliderValue()
    {
        GameSettings.SliderValue = cameraSlider.value;
    }

    /// <summary>
    /// Starts loading the interstitial when the level starts, so it may be ready by the time
    /// ShowInter runs at the finish.
    /// </summary>
    void CreateInter()
    {
        // Initialize an InterstitialAd.
        this.interstitial = new InterstitialAd(interUnitId);
        // Create an empty ad request.

        AdRequest request = new AdRequest.Builder().Build();

        // Load the interstitial with the request.
        this.interstitial.LoadAd(request);
    }

    public void ShowInter()
    {
        // If loading has not completed, the finish carries on without an ad.
        if (this.interstitial.IsLoaded())
        {
            this.interstitial.Show();
        }
    }

    /// <summary>
    /// The banner loads at once but stays hidden; Pause shows it only while the pause window is
    /// open.
    /// </summary>
    void CreateBanner()
    {
        this.bv = new BannerView(banUnitId, AdSize.Banner, AdPosition.Bottom);
        // Load the banner with the request.
        AdRequest ad = new AdRequest.Builder().Build();
        bv.LoadAd(ad);

        bv.Hide();
    }

    /// <summary>
    /// Relies on Start having created both ad objects; it is called before every scene load made by
    /// this controller.
    /// </summary>
    public void destroyAds()
    {
        bv.Destroy();
        interstitial.Destroy();
    }
}

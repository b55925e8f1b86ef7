/*
 * Draws one planet in the level strip. Awake places it at the strip offset for its id and caches
 * its images. LockCheck picks the planet image or the lock image as the one to tint and shows the
 * number of stars needed, and CheckIfSelected marks whether this is the current level; both rerun
 * on the star and level events. Update then eases the selected planet to white with a glow at
 * scale 1.1, and every other planet to dark with no glow at scale 0.92.
 */
using UnityEngine;
using UnityEngine.UI;

public class UiPlanet : MonoBehaviour {

    public int id;



    public Image glowImg;

    private Image currentImg;

    private Image lockImg;
    private Image planetImg;

    private bool thisPlanetSelected;


    private float speed = 5f;
    private float smallestPlanetSize = 0.92f;
    public Color transparent;
    public Color dark;
    private RectTransform rt;

    public GameObject starsInfo;
    public GameObject lockObject;

    public Text starsInfoTxt;

    public LevelScroll ls;

    void Awake()
    {
        rt = gameObject.GetComponentInParent<RectTransform>();
        // This positive offset matches the negative offset LevelScroll moves to when this level is
        // chosen.
        rt.anchoredPosition = new Vector2(ls.ChangeLevelNumberToPosition(id),rt.anchoredPosition.y);
        planetImg = gameObject.GetComponentInChildren<Image>();
        lockImg = lockObject.GetComponent<Image>();
    }

    void Start()
    {
        AddListeners();
        LockCheck();
        CheckIfSelected();

        // Unselected planets start dark and small, so they do not fade down during the first
        // frames.
        if(!thisPlanetSelected)
        {
            lockImg.color = dark;
            planetImg.color = dark;
            LockCheck();
            rt.localScale = new Vector3(smallestPlanetSize, smallestPlanetSize, smallestPlanetSize);
        }
    }

    private void OnDestroy()
    {
        RemoveListeners();
    }

    void Update()
    {
        if (thisPlanetSelected)
        {
            // The blue channel of currentImg tells whether the tint has reached white; for
            // unselected planets dark.b is the lower limit.
            if (glowImg.color.a < 1f || currentImg.color.b < 1f)
            {
                glowImg.color = Color.Lerp(glowImg.color, Color.white, speed * Time.deltaTime);
                currentImg.color = Color.Lerp(currentImg.color, Color.white, speed * Time.deltaTime);
                // Lerp gets close to its target but never reaches it, so the glow snaps to white
                // at alpha 0.9 and to transparent at alpha 0.05.
                if (glowImg.color.a >= 0.9f)
                {
                    glowImg.color = Color.white;
                }
            }
            if(rt.localScale.x < 1.1f)
            {
                // Scale moves 0.04 per frame, not per second, so growing from 0.92 to 1.1 takes 5
                // frames.
                rt.localScale = Vector3.MoveTowards(rt.localScale, new Vector3(1.1f,1.1f,1.1f), 0.04f);
            }

        }
        else if (!thisPlanetSelected)
        {
            if (glowImg.color.a > 0f || currentImg.color.b > dark.b)
            {
                // The glow fades out twice as fast as it fades in.
                glowImg.color = Color.Lerp(glowImg.color, transparent, speed * 2f * Time.deltaTime);
                currentImg.color = Color.Lerp(currentImg.color, dark, speed * Time.deltaTime);
                if (glowImg.color.a <= 0.05f)
                {
                    glowImg.color = transparent;
                }
            } if (rt.localScale.x > smallestPlanetSize)
            {
                rt.localScale = Vector3.MoveTowards(rt.localScale, new Vector3(smallestPlanetSize, smallestPlanetSize, smallestPlanetSize), 0.04f);
            }

        }
    }

    void LockCheck()
    {
        // A level is locked while the star total is below its starsToUnlock; in that case the lock
        // image takes the tint.
        if (GameController.gameController.NumberOfStars >= GameController.gameController.levels[id].starsToUnlock)
        {
            currentImg = planetImg;
            lockObject.SetActive(false);
            starsInfo.SetActive(false);
        }
        else
        {
            currentImg = lockImg;
            lockObject.SetActive(true);
            starsInfo.SetActive(true);
            starsInfoTxt.text = GameController.gameController.levels[id].starsToUnlock.ToString();
        }
    }

    void CheckIfSelected()
    {
        if(GameController.gameController.currentLevel.id == id)
        {
            thisPlanetSelected = true;
        }
        else
        {
            thisPlanetSelected = false;
        }
    }

    public void RemoveListeners()
    {
        StarsCounter.onStarsValueUpdate -= LockCheck;
        SelectionMenu.onLevelChanged -= CheckIfSelected;
    }

    public void AddListeners()
    {
        StarsCounter.onStarsValueUpdate += LockCheck;
        SelectionMenu.onLevelChanged += CheckIfSelected;
    }
}

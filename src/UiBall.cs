/*
 * Places this ball along the scrolling list by its id and keeps its lock display and selection
 * glow current: star and ball-change events rerun the lock and selection checks, and Update fades
 * the glow toward the flag that the selection check sets.
 */
using UnityEngine;
using UnityEngine.UI;

public class UiBall : MonoBehaviour
{
    public int id;
    public Image glowImg;
    private bool thisBallSelected=false;
    public Color transparent;
    public Color white;

    RectTransform rt;

    public GameObject starsInfo;

    public GameObject lockObject;

    public Text starsInfoTxt;

    public Text nameTxt;

    float speed = 5;

    public BallScroll ls;

    void Awake()
    {
        // GetComponentInParent checks this object first, so on a UI element this is its own
        // RectTransform; ls must already be assigned when Awake runs.
        rt = gameObject.GetComponentInParent<RectTransform>();
        rt.anchoredPosition = new Vector2(ls.ChangeLevelNumberToPosition(id),(rt.anchoredPosition.y));
    }

    void Start()
    {
        // These static events keep the handlers until OnDestroy removes them.
        StarsCounter.onStarsValueUpdate += LockCheck;
        BallSelectionMenu.onBallChanged += CheckIfSelected;
        nameTxt.text = GameController.gameController.balls[id].name;
        LockCheck();
        CheckIfSelected();
        if (!thisBallSelected)
            LockCheck();
    }

    void Update()
    {
        if(thisBallSelected == true)
        {
            if(glowImg.color.a<1)
            {
                // Lerp only approaches its target, so alpha snaps to full at 0.9; with speed 5 and
                // a 0.02 s frame, each step closes 10% of the gap.
                glowImg.color = Color.Lerp(glowImg.color, white, speed * Time.deltaTime);
                if (glowImg.color.a >= 0.9f)
                {
                    glowImg.color = white;
                }
            }
        }
        else if(thisBallSelected == false)
        {
            if (glowImg.color.a > 0)
            {
                // Fades out at twice the fade-in rate, and snaps to transparent once alpha reaches
                // 0.05.
                glowImg.color = Color.Lerp(glowImg.color, transparent, speed * 2 * Time.deltaTime);
                if (glowImg.color.a <= 0.05f)
                {
                    glowImg.color = transparent;
                }
            }
        }
     }
    
    private void LockCheck()
    {
        // Unlocked once the star count equals or passes the requirement; otherwise the lock and
        // the required count show.
        if(GameController.gameController.NumberOfStars >= GameController.gameController.balls[id].starsToUnlock)
        {
            lockObject.SetActive(false);
            starsInfo.SetActive(false);
        }
        else
        {
            lockObject.SetActive(true);
            starsInfo.SetActive(true);
            starsInfoTxt.text = GameController.gameController.balls[id].starsToUnlock.ToString();
        }
    }

    private void CheckIfSelected()
    {
        if(GameController.gameController.currentBall.id == id)
        {
            thisBallSelected = true;
        }
        else
        {
            thisBallSelected = false;
        }
    }

    private void OnDestroy()
    {
        StarsCounter.onStarsValueUpdate -= LockCheck;
        BallSelectionMenu.onBallChanged -= CheckIfSelected;
    }
}

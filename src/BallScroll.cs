/*
 * Drives a horizontal ball-picker strip. Dragging moves the RectTransform by 1.4 times the pointer
 * delta and records the per-frame velocity. After release, Update either coasts with that
 * velocity, decaying it by drag, or eases toward targetPos once its size is 10 or less.
 * CheckBallSelection maps a position to a ball index and ChangeLevelNumberToPosition maps an index
 * back to an offset. A new index goes to BallSelectionMenu.SelectedBall only when the ball's
 * starsToUnlock fits GameController's star total. velocity and dragging are static, so every
 * instance shares them.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class BallScroll : MonoBehaviour, IDragHandler, IEndDragHandler, IPointerClickHandler
{

    RectTransform rt;
    /// <summary>
    /// Set in OnDrag to the x distance moved in the latest drag event, then decayed and used by
    /// Update for coasting.
    /// </summary>
    public static float velocity = 0;

    public int levelsContentAdjust;
    public int oneLevelDistance;
    /// <summary>
    /// The snap destination: x is the negated offset of the selected ball, and y and z are copied
    /// from the position at the time it is computed.
    /// </summary>
    Vector3 targetPos;

    public float speed;
    public float drag;

    public static bool dragging = false;

    public float scrollSpeed;

    bool canAnimateAgain;

    public MenuSounds menuSounds;

    void Awake()
    {
        rt = gameObject.GetComponent<RectTransform>();
    }

    // Use this for initialization
    void Start()
    {
        ChangeTargetPos();
        // Puts the strip at the selected ball's x but raised to y 150, so the Lerp in Update
        // slides it down to targetPos.
        rt.localPosition = new Vector3(targetPos.x, 150, -100);
        canAnimateAgain = true;
    }

    void OnEnable()
    {
        if (canAnimateAgain)
        {
            // After the first Start, repeats the raised start on each re-enable, so the slide-in
            // replays when the menu reappears.
            rt.localPosition = new Vector3(rt.localPosition.x, 150, -100);
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        dragging = true;

        Vector2 prevPos = rt.anchoredPosition;

        rt.anchoredPosition = new Vector2(rt.anchoredPosition.x + eventData.delta.x * 1.4f, rt.anchoredPosition.y);

        // Example: a delta.x of 10 moves the strip 14 units, so velocity becomes 14, which is
        // above the coasting threshold of 10.
        velocity = rt.anchoredPosition.x - prevPos.x;

        // The selection follows the drag only to a ball that differs from the current one and
        // whose star requirement is met; locked balls leave it unchanged.
        if (CheckBallSelection() != GameController.gameController.currentBall.id && GameController.gameController.balls[CheckBallSelection()].starsToUnlock <= GameController.gameController.NumberOfStars)
        {
            BallSelectionMenu.SelectedBall = CheckBallSelection();
        }
    }


    public void OnEndDrag(PointerEventData eventData)
    {
        // Recomputes targetPos from the selection reached during the drag; Update snaps there only
        // after velocity decays to 10 or less.
        ChangeTargetPos();
        dragging = false;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!eventData.dragging)
        {
            // A tap on the right half of the screen steps to the next ball and a tap on the left
            // half to the previous one, each only if that ball exists and is unlocked.
            if (eventData.position.x > Screen.width / 2 && BallSelectionMenu.SelectedBall + 1 <= GameController.gameController.balls.Length - 1 && GameController.gameController.balls[BallSelectionMenu.SelectedBall + 1].starsToUnlock <= GameController.gameController.NumberOfStars)
            {
                BallSelectionMenu.SelectedBall += 1;
            }
            else if (eventData.position.x < Screen.width / 2 && BallSelectionMenu.SelectedBall - 1 >= 0 && GameController.gameController.balls[BallSelectionMenu.SelectedBall - 1].starsToUnlock <= GameController.gameController.NumberOfStars)
            {
                BallSelectionMenu.SelectedBall -= 1;
            }


            ChangeTargetPos();

            dragging = false;
        }
    }

    // Update is called once per frame
    void Update()
    {



        // Friction: velocity moves toward zero by drag units per second and is then clamped to
        // plus or minus scrollSpeed.
        velocity = Mathf.MoveTowards(velocity, 0, drag * Time.deltaTime);
        velocity = Mathf.Clamp(velocity, -scrollSpeed, scrollSpeed);

        // Outside the range from 0 to minus the selected ball's offset, coasting stops at once and
        // the snap toward targetPos takes over.
        if (rt.localPosition.x > 0 || rt.localPosition.x < -ChangeLevelNumberToPosition(BallSelectionMenu.SelectedBall) - levelsContentAdjust)
        {
            velocity = 0;
        }

        if (!dragging)
        {
            if (Mathf.Abs(velocity) <= 10)
            {
                // Exponential ease: each frame covers Time.deltaTime * speed of the remaining gap.
                rt.localPosition = Vector3.Lerp(rt.localPosition, targetPos, Time.deltaTime * speed);

            }
            else
            {
                Vector3 movingPos = new Vector3(rt.localPosition.x + velocity, rt.localPosition.y, rt.localPosition.z);
                rt.localPosition = movingPos;

                // Same unlock check as OnDrag; a new selection also moves targetPos, so the later
                // snap lands on it.
                if (CheckBallSelection() != GameController.gameController.currentBall.id && GameController.gameController.balls[CheckBallSelection()].starsToUnlock <= GameController.gameController.NumberOfStars)
                {
                    BallSelectionMenu.SelectedBall = CheckBallSelection();
                    ChangeTargetPos();
                }
            }


        }
    }

    /// <summary>
    /// Any x at or right of -levelsContentAdjust gives 0. Beyond that, the distance is rounded to
    /// the nearest whole step and capped at the last ball. Example: with levelsContentAdjust 100
    /// and oneLevelDistance 200, x -560 gives 460/200 = 2.3, which rounds to 2.
    /// </summary>
    int CheckBallSelection()
    {


        int r = 0;

        if (rt.localPosition.x < -levelsContentAdjust)
        {
            float distance = Mathf.Abs(rt.localPosition.x) - levelsContentAdjust;
            r = Mathf.RoundToInt(distance / oneLevelDistance);


            if (r > GameController.gameController.balls.Length - 1)
            {
                r = GameController.gameController.balls.Length - 1;
            }
        }

        return r;
    }

    public void ChangeTargetPos()
    {
        float wantedValue = ChangeLevelNumberToPosition(BallSelectionMenu.SelectedBall);

        targetPos = new Vector3(-wantedValue, rt.localPosition.y, rt.localPosition.z);

        // Plays the scroll sound on every call, including the one from Start and each tap.
        menuSounds.PlayMenuScroll();

    }

    public float ChangeLevelNumberToPosition(int levelN)
    {
        // Inverse of CheckBallSelection: with the values above, index 2 gives 2 * 200 + 100 = 500,
        // which is used negated as the x target.
        return levelN * oneLevelDistance + levelsContentAdjust;

    }

}

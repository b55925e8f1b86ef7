/*
 * Moves the horizontal strip of level planets by drag, fling and tap, and keeps
 * SelectionMenu.SelectedLevel in step with where the strip is. The x position is negative: level n
 * rests at -(n * oneLevelDistance + levelsContentAdjust). A drag moves the strip directly and
 * records a velocity. After release, Update coasts on that velocity and reselects levels as it
 * passes them, or eases toward targetPos once the velocity is 10 or less. LevelInfoUi reads the
 * static velocity and dragging fields to hide its play panel while the strip moves.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class LevelScroll : MonoBehaviour, IDragHandler, IEndDragHandler, IPointerClickHandler
{
    RectTransform rt;

    public int levelsContentAdjust;

    public int oneLevelDistance;

    Vector3 targetPos;

    public float speed;

    public float drag;

    public float scrollSpeed;

    public static float velocity;

    public static bool dragging = false;

    private bool canAnimateAgain;

    public MenuSounds menuSounds;

    void Awake()
    {
        rt = gameObject.GetComponent<RectTransform>();
        // The strip starts far to the right at x 5000 so that Update slides it in toward the
        // target.
        rt.anchoredPosition = new Vector2(5000, rt.anchoredPosition.y);
    }

    void Start()
    {
        ChangeTargetPos();
        // The strip is placed at x 5000 again so the ease-in plays on the first frames.
        rt.localPosition = new Vector3(5000,targetPos.y,rt.localPosition.z);
        canAnimateAgain = true;
    }

    void OnEnable()
    {
        if (canAnimateAgain == true)
        {
            rt.localPosition = new Vector3(5000, targetPos.y, rt.localPosition.z);
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        dragging = true;
        Vector2 oldPos = rt.anchoredPosition;
        // The strip moves 1.4 times the pointer's delta, and the shift from this one event becomes
        // the fling velocity.
        rt.anchoredPosition = new Vector2(rt.anchoredPosition.x + eventData.delta.x * 1.4f, rt.anchoredPosition.y);
        velocity = rt.anchoredPosition.x - oldPos.x;
        // Comparing with currentLevel.id keeps each drag event from reassigning the level that is
        // already current.
        if(CheckLevelSelection() != GameController.gameController.currentLevel.id)
        {
            SelectionMenu.SelectedLevel = CheckLevelSelection();
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        ChangeTargetPos();
        dragging = false;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (eventData.dragging == false)
        {
            // A tap on the right half of the screen selects the next level and one on the left
            // half selects the previous; this code does no range check.
            if (eventData.position.x > Screen.width / 2)
            {
                SelectionMenu.SelectedLevel += 1;
            }
            else
            {
                SelectionMenu.SelectedLevel -= 1;
            }
            ChangeTargetPos();
            dragging = false;
        }
    }

    void Update()
    {
        // Velocity decays by drag per second and is then capped at scrollSpeed per frame in either
        // direction.
        velocity = Mathf.MoveTowards(velocity, 0, drag * Time.deltaTime);
        velocity = Mathf.Clamp(velocity, -scrollSpeed, scrollSpeed);

        // Outside the range from 0 to -13570 coasting stops, so the strip eases back to its
        // target.
        if(rt.localPosition.x > 0f || rt.localPosition.x < -13570f)
        {
            velocity = 0f;
        }
        if (!dragging)
        {
            // Above 10 units per frame the strip coasts; at 10 or below it lerps toward targetPos,
            // closing speed times the frame time of the remaining gap each frame.
            if (Mathf.Abs(velocity) <= 10f)
            {
                rt.localPosition = Vector3.Lerp(rt.localPosition, targetPos, Time.deltaTime * speed);
            }
            else
            {
                rt.localPosition = new Vector3(rt.localPosition.x + velocity, rt.localPosition.y, rt.localPosition.z);
                if (CheckLevelSelection() != GameController.gameController.currentLevel.id)
                {
                    SelectionMenu.SelectedLevel = CheckLevelSelection();
                    ChangeTargetPos();
                }
            }

        }
    }

    /// <summary>
    /// Maps the strip position to the nearest level index. Example: adjust 500, distance 1000, x
    /// -2600 gives (2600 - 500) / 1000 = 2.1, which rounds to level 2. Any x at or right of
    /// -levelsContentAdjust gives 0.
    /// </summary>
    int CheckLevelSelection()
    {
        int res = 0;
        if (rt.localPosition.x < -levelsContentAdjust)
        {
            float distance = Mathf.Abs(rt.localPosition.x) - levelsContentAdjust;
            res = Mathf.RoundToInt(distance / oneLevelDistance);
        }
        return res;
    }

    /// <summary>
    /// This also plays the scroll sound, so every tap, drag end and level passed while coasting
    /// makes a sound.
    /// </summary>
    public void ChangeTargetPos()
    {
        float newPosf = ChangeLevelNumberToPosition(SelectionMenu.SelectedLevel);
        targetPos = new Vector3(-newPosf, rt.localPosition.y, rt.localPosition.z);
        menuSounds.PlayMenuScroll();
    }

    public float ChangeLevelNumberToPosition(int levelN)
    {
        return levelN * oneLevelDistance + levelsContentAdjust;
    }
}

/*
 * Slides a UI element from targetPos back to its designed position. Start saves the original
 * position as startPos and jumps to targetPos, and Update eases back each frame. After the first
 * Start, OnEnable repeats the jump, so the slide replays each time the element is shown.
 */
using UnityEngine;

public class SlideTo : MonoBehaviour {

    RectTransform rt;

    public Vector3 targetPos;

    public float speed;

    Vector3 startPos;

    /// <summary>
    /// Stays false until Start has captured startPos, so an enable before Start doesn't jump.
    /// </summary>
    bool canAnimateAgain;

    void Awake()
    {
        rt = gameObject.GetComponent<RectTransform>();
    }

	// Use this for initialization
	void Start () {

        startPos = rt.localPosition;
        rt.localPosition = targetPos;
        canAnimateAgain = true;
    }

    void OnEnable()
    {
        if (canAnimateAgain)
        {
            rt.localPosition = targetPos;
        }
    }

    // Update is called once per frame
    void Update () {
        rt.localPosition = Vector3.Lerp(rt.localPosition, startPos, Time.deltaTime * speed);
    }
}

/*
 * On-screen joystick. Pointer down and drag take the offset from the joystick's screen center,
 * store only its unit direction in the static jPos for other code to read, and move the knob by
 * that offset clamped to ballMaxDist. After release, each physics step zeroes jPos and eases the
 * knob back to rest.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Joystic : MonoBehaviour, IDragHandler, IPointerDownHandler, IPointerUpHandler
{

    private bool pointerDown;
    public GameObject joyBall;

    [HideInInspector]
    public RectTransform joyBallRt;
    [HideInInspector]
    public static Vector2 pointerStartPos;
    public static Vector2 ballStartPos;
    [HideInInspector]
    public static Vector2 jPos;
    Camera cam;

    public float ballMaxDist;
    public float ballReturnSpeed;


    // Use this for initialization
    void Awake()
    {
        cam = GameObject.Find("UiCamera").GetComponent<Camera>();
        joyBallRt = joyBall.GetComponent<RectTransform>();
        ballStartPos = Vector2.zero;
        // Screen position of the joystick center through the UI camera. ResetStartPosition must be
        // called again whenever the joystick is moved.
        pointerStartPos = cam.WorldToScreenPoint(this.gameObject.transform.position);

    }

    public void ResetStartPosition()
    {
        pointerStartPos = cam.WorldToScreenPoint(this.gameObject.transform.position);
    }

    void FixedUpdate()
    {
        if (!pointerDown)
        {
            // Zeroing here stops steering at once, while the knob eases back.
            jPos = Vector2.zero;
            joyBallRt.anchoredPosition = Vector2.Lerp(joyBallRt.anchoredPosition, ballStartPos, Time.deltaTime * ballReturnSpeed);
        }

    }

    public void OnDrag(PointerEventData eventData)
    {
        pointerDown = true;
        jPos = eventData.position - pointerStartPos;
        Vector2 Dist = jPos;

        // Only the direction is kept in jPos, while the knob uses the full offset. E.g. an offset
        // of (300,400) with ballMaxDist 100 gives jPos (0.6,0.8) and a knob at (60,80).
        jPos.Normalize();



        joyBallRt.anchoredPosition = Vector2.ClampMagnitude(Dist, ballMaxDist);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        pointerDown = true;
        jPos = eventData.position - pointerStartPos;
        Vector2 Dist = jPos;

        jPos.Normalize();



        joyBallRt.anchoredPosition = Vector2.ClampMagnitude(Dist, ballMaxDist);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        pointerDown = false;
    }
}

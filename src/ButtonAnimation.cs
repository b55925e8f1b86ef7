using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Narrows a button slightly while the pointer hovers and restores it on exit, easing sizeDelta.x
/// toward startSize.x times percent each frame. Awake collapses the width to zero so the button
/// grows to full width when first shown.
/// </summary>
public class ButtonAnimation : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler {

    /// <summary>
    /// Static, so the rate is shared by all buttons: it starts at 1000 units per second and drops
    /// to 500 after any hover.
    /// </summary>
    public static float speed = 1000;
    RectTransform rt;
    Vector2 startSize;

    public float percent;


    /// <summary>
    /// While true, pointer events leave percent and speed unchanged.
    /// </summary>
    public static bool blocked;

    void Awake()
    {
        rt = gameObject.GetComponent<RectTransform>();
        startSize = rt.sizeDelta;
        rt.sizeDelta = new Vector2(0, startSize.y);
        percent = 1;
    }
	
	// Update is called once per frame
	void Update () {

        // Example: a 200-wide button under the pointer targets 190 and moves toward it at 500
        // units per second.
        if (rt.sizeDelta.x != startSize.x * percent)
        {
            Vector2 wantedSize = new Vector2(startSize.x * percent, startSize.y);
            rt.sizeDelta = Vector2.MoveTowards(rt.sizeDelta, wantedSize, speed * Time.deltaTime);
        }

       
	        

	
	}

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (!blocked)
        {
            speed = 500;
            percent = 0.95f;
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (!blocked)
        {
            speed = 500;
            percent = 1f;
        }
    }


}

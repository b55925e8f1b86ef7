/*
 * When enabled, zeroes the star's scale and, after waitTime seconds, plays the Star clip on the
 * parent's Animation component.
 */
using UnityEngine;
using System.Collections;

public class Star : MonoBehaviour {

    private Animation anim;
    RectTransform rt;
    public float waitTime;

    void Awake()
    {
        anim = gameObject.transform.parent.GetComponent<Animation>();
        rt = gameObject.GetComponent<RectTransform>();
    }
    
    void OnEnable()
    {
        rt.localScale = Vector3.zero;
        StopCoroutine(StarAnim());
        StartCoroutine(StarAnim());
    }

    IEnumerator StarAnim()
    {
        yield return new WaitForSeconds(waitTime);
        anim.Play("Star");
    }



}

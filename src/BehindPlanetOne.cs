/*
 * Fades the attached Image from clear toward white, restarting at clear on every enable; speed
 * sets the approach rate.
 */
using UnityEngine;
using UnityEngine.UI;

public class BehindPlanetOne : MonoBehaviour {

    Image img;
    public float speed;

    void Awake()
    {
        img = gameObject.GetComponent<Image>();
    }


    void OnEnable()
    {
        img.color = Color.clear;
    }

    void Update()
    {

        img.color = Color.Lerp(img.color, Color.white, Time.deltaTime*speed);
    }


}

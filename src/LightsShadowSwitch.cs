/*
 * Turns shadows off for this light when GameSettings.Graphics is 1, checked once in Awake.
 */
using UnityEngine;

public class LightsShadowSwitch : MonoBehaviour {

    void Awake ()
    {
        if(GameSettings.Graphics == 1)
        {
            gameObject.GetComponent<Light>().shadows = LightShadows.None;
        }
    }
}

/*
 * Disables this object's Animation component at wake when the saved graphics setting is 1.
 */
using UnityEngine;

public class AnimationSwitch : MonoBehaviour {
    Animation anim;

    void Awake()
    {
        anim = gameObject.GetComponent<Animation>();

        if(GameSettings.Graphics == 1)
            { anim.enabled = false; }
    }
}

/*
 * Ends key mode when the player collides with it. If the key is collected, the ball's gravity is
 * retargeted onto the hole and success is reported; otherwise LevelController shows the key mode
 * info.
 */
using UnityEngine;

public class KeyHole : MonoBehaviour {

    LevelController lc;
    Gravity gv;

    // Use this for initialization
    void Start () {

        // Both lookups happen once in Start, so the player and the level controller must already
        // exist and be active.
        gv = GameObject.FindGameObjectWithTag("Player").GetComponent<Gravity>();
         lc = GameObject.FindGameObjectWithTag("LevelController").GetComponent<LevelController>();

    }


    void OnCollisionEnter(Collision col)
    {
        if(col.gameObject.tag == "Player")
        {
            if (lc.isKeyCollected)
            {
                gv.attractedTo = gameObject.transform;
                gv.mainAttracton = gameObject.transform;

                //Key mode success
                lc.KeyModeSuccess();
            }
            else
            {
                lc.KeyModeInfo();
            }
        }
    }

}

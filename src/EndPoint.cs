/*
 * When the player enters the trigger, reports the finish to LevelController and retargets both
 * Gravity fields onto this object. A drag of 20 damps the ball so it settles here.
 */
using UnityEngine;

public class EndPoint : MonoBehaviour {

    public LevelController lc;

    void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player")
        {
            lc.AtFinish();

            other.GetComponent<Gravity>().attractedTo = gameObject.transform;
            other.GetComponent<Gravity>().mainAttracton = gameObject.transform;

            other.GetComponent<Rigidbody>().drag = 20;
            other.GetComponent<Rigidbody>().angularDrag = 20;


        }
    }
}

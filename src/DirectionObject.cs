/*
 * Only exposes a target object reference for the inspector.
 */
using UnityEngine;

public class DirectionObject : MonoBehaviour {

    public GameObject target;

    void FixedUpdate()
    {
    }
}

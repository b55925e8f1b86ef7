/*
 * Camera component whose Start and Update are empty; it keeps no state.
 */
using UnityEngine;

public class MenuCamera : MonoBehaviour
{

    void Start()
    {
    }


    void Update()
    {
    }
}

/*
 * Turns the object about its forward axis at 2 degrees per second.
 */
using UnityEngine;

public class RotateThis : MonoBehaviour
{

    void Start()
    {
    }

    void Update()
    {
        transform.Rotate(Vector3.forward * Time.deltaTime * 2);
    }
}

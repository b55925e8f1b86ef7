/*
 * Spins the object by fixed x, y and z degrees on each physics step. When GameSettings.Graphics is
 * 1 it disables itself in Awake, so FixedUpdate never runs.
 */
using UnityEngine;

public class Rotate : MonoBehaviour
{

    public float xSpeed;
    public float ySpeed;
    public float zSpeed;

    void Awake()
    {
        if(GameSettings.Graphics == 1)
        {
            enabled = false;
        }
    }

    void FixedUpdate()
    {
       // The rotation is applied per physics step, so the turning speed follows the fixed
       // timestep, not the frame rate.
       Vector3 rotation = new Vector3(xSpeed, ySpeed, zSpeed);
        gameObject.transform.Rotate(rotation);
    }

}

/*
 * Pushes the Rigidbody toward whatever attractedTo points at, applying a force on every physics
 * step. The direction is recomputed only after repeat counts down from gravityUpdateTime seconds,
 * and the last direction is reused in between. While pulled by mainAttracton, a raycast toward it
 * uses the hit surface's normal instead. Touching an object tagged Path makes that object the new
 * attractor.
 */
using UnityEngine;

public class Gravity : MonoBehaviour {

    public float strengthOfAttraction = 9.6f;
    public Vector3 direction = Vector3.zero;    
    public Transform attractedTo;
    public Transform mainAttracton;    
    private Rigidbody rb;

    public LayerMask lm;

    /// <summary>
    /// Countdown in seconds until the next direction update.
    /// </summary>
    public float repeat;

    public float gravityUpdateTime;
    void Awake()
    {
        mainAttracton = GameObject.FindGameObjectWithTag("Planet").transform;
        attractedTo = mainAttracton;        
        rb = gameObject.GetComponent<Rigidbody>();

    }

    void FixedUpdate()
    {
        if(repeat <= 0)
        {
            if (attractedTo == mainAttracton)
            {
                Vector3 dir = attractedTo.position - transform.position;

                RaycastHit hit;

                if (Physics.Raycast(transform.position, dir, out hit, 10, lm))
                {
                 


                    // Pulls along the inward normal of the hit surface, so the ball presses onto
                    // the surface beneath it rather than toward the attractor's position.
                    direction = -hit.normal;

                }
                else
                {
                    // The vector is not normalized, so when no surface lies within 10 units the
                    // force grows with distance from the attractor.
                    direction = attractedTo.position - transform.position;

                }

                
            }
            else
            {
                direction = attractedTo.position - transform.position;
            }

            repeat = gravityUpdateTime;
            
        }
        else
        {
            // Inside FixedUpdate, Time.deltaTime returns the fixed step, so this counts down in
            // seconds.
            repeat -= 1 * Time.deltaTime;
        }
        // Applied on every step, including those between direction updates, using the last
        // computed direction.
        rb.AddForce(strengthOfAttraction * direction);




    }





    void OnCollisionEnter(Collision col)
    {
        if(col.transform.tag == "Path")
        {
            mainAttracton = col.transform;
            attractedTo = col.transform;
        }
    }

}

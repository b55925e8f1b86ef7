/*
 * Toggles the player, joystick and flare objects, each found by tag in Start and flipped on its
 * own.
 */
using UnityEngine;

public class HideBall : MonoBehaviour {

    GameObject player;
    GameObject joy;
    GameObject flare;

	// Use this for initialization
	void Start () {
        // FindGameObjectWithTag finds only active objects, so all three must be active when Start
        // runs.
        player = GameObject.FindGameObjectWithTag("Player");
        flare = GameObject.FindGameObjectWithTag("Flare");
        joy = GameObject.FindGameObjectWithTag("Joystick");
        
	}
	
	// Update is called once per frame
	void Update () {
	
	}


    public void Hideball()
    {
        if(player.activeSelf)
        {
            // Each object's state is inverted independently, so objects that start out of step
            // stay out of step.
            player.SetActive(false);
        }
        else
        {
            player.SetActive(true);
        }

        if(joy.activeSelf)
        {
            joy.SetActive(false);
        }
        else
        {
            joy.SetActive(true);
        }


        if (flare.activeSelf)
        {
            flare.SetActive(false);
        }
        else
        {
            flare.SetActive(true);
        }
    }
}

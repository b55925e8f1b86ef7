/*
 * A collectible key. When the player enters its trigger, it sets LevelController.isKeyCollected
 * and plays its sound. From then on, LateUpdate pulls the key's local position toward the player's
 * local position scaled by adjust.
 */
using UnityEngine;

public class Key : MonoBehaviour {


    LevelController lc;
    GameObject player;
    Gravity gravity;

    public float speed;
	public float adjust;
	
	private AudioSource audioS;

	// Use this for initialization
	void Start () {

        lc = GameObject.FindGameObjectWithTag("LevelController").GetComponent<LevelController>();
        player = GameObject.FindGameObjectWithTag("Player");
		
		audioS = gameObject.GetComponent<AudioSource>();
		// Volume is read once here, so later changes to the sound setting don't reach this source.
		audioS.volume = GameSettings.Sound;
		
	}
	
	// Update is called once per frame
	void LateUpdate () {
	
        
        if(lc.isKeyCollected)
        {

            // With Time.deltaTime * speed above 1, LerpUnclamped overshoots the target instead of
            // stopping at it.
            transform.localPosition = Vector3.LerpUnclamped(transform.localPosition, player.transform.localPosition * adjust, Time.deltaTime * speed);
        }
	
	}



    void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player")
        {
            lc.isKeyCollected = true;
			
			audioS.Play();
        }
    }

}

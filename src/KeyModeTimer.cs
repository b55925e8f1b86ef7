/*
 * Counts down from the current level's keyModeGoalTime and shows the remaining time in minutes and
 * seconds. At zero it reports key mode failure and deactivates itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class KeyModeTimer : MonoBehaviour {

    float deadline;
    Text txt;
    LevelController lc;

    // Use this for initialization
    void Start () {

        lc = GameObject.FindGameObjectWithTag("LevelController").GetComponent<LevelController>();
        deadline = GameController.gameController.currentLevel.keyModeGoalTime;
        txt = gameObject.GetComponent<Text>();
    }

    // Update is called once per frame
    void Update () {

        // MoveTowards stops at zero instead of going negative.
        deadline = Mathf.MoveTowards(deadline, 0, Time.deltaTime);
        txt.text = StringConverter.TimeToMinutesAndSeconds(deadline);

        //Time is up
        if (deadline <= 0)
        {
            lc.KeyModeFailure();
            // Deactivating stops Update, so KeyModeFailure is called only once.
            gameObject.SetActive(false);
        }
    }
}

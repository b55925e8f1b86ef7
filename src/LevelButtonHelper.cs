/*
 * Routes clicks on a level UI button to the LevelController according to the boolean flags set on
 * it. Any number of flags may be set, and each set flag runs in the order pause, restart, menu,
 * next. Clicks are ignored while the button is not interactable. The scene-changing actions
 * activate the loading object before asking the controller to load.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class LevelButtonHelper : MonoBehaviour, IPointerClickHandler {

    LevelController lc;
    Button btn;
    public bool restart;
    public bool goToMenu;
    public bool pause;
    public bool nextLevel;
    public GameObject loading;

    void Start () {
        lc=GameObject.FindGameObjectWithTag("LevelController").GetComponent<LevelController>();
        btn = gameObject.GetComponent<Button>();
	
	}




    public void OnPointerClick(PointerEventData eventData)
    {
        if (btn.interactable)
        {
            if (pause)
            {
                lc.Pause();
            }

            if (restart)
            {
                loading.SetActive(true);
                lc.RestartLevel();
            }

            if (goToMenu)
            {
                loading.SetActive(true);
                lc.GoToMainMenu();
            }

            if (nextLevel)
            {
                loading.SetActive(true);
                lc.NextLevel();
            }
        }
    }
}

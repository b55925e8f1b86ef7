/*
 * Opens and closes the settings window by setting its active state, and holds a GameMenu reference
 * that OnEnable uses.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {

    public GameMenu gameMenu;

    public GameObject settingsWindow;

    void OnEnable()
    {
        gameMenu.ShowMainMenu();
    }

    public void ShowSettings()
    {
        settingsWindow.SetActive(true);
    }

    public void CloseSettings()
    {
        settingsWindow.SetActive(false);
    }
}

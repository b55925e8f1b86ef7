/*
 * Shows the total star count as two digits and raises onStarsValueUpdate, which LevelInfoUi and
 * UiPlanet use to refresh their lock state. Start shows the count once, and ShowNumber can be
 * called again to refresh it.
 */
using UnityEngine;
using UnityEngine.UI;

public class StarsCounter : MonoBehaviour
{
    public delegate void OnStarsValueUpdate();
    public static event OnStarsValueUpdate onStarsValueUpdate;

    public GameObject star;

    Text txt;

    void Awake()
    {
        txt = gameObject.GetComponent<Text>();
    }

    void Start()
    {
        ShowNumber();
    }

    public void ShowNumber()
    {
        // The "D2" format pads to two digits, so 7 shows as "07".
        txt.text = GameController.gameController.NumberOfStars.ToString("D2");
        if (onStarsValueUpdate != null)
        {
            onStarsValueUpdate();
        }
    }

    public void animateStar()
    {
        star.SetActive(false);
        star.SetActive(true);
    }

    public void AddStar()
    {
        GameController.gameController.AddExtraStar(1);
    }
}

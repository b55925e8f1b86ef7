/*
 * Switches between the main menu and level select panels using the Animation component, and
 * manages an interstitial ad. Start creates the interstitial; once it reports loaded, Update opens
 * the star shop window unless the player has already closed it. Closing the shop destroys that
 * interstitial and loads a new one.
 */
using UnityEngine;

public class GameMenu : MonoBehaviour {


    Animation anim;

    public GameObject mainMenu;
    public GameObject levelSelect;

    public GameObject starShopWindow;
    bool starShopClosed;


    //ADMOB
    private GoogleMobileAds.Api.InterstitialAd interstitial;
    /// <summary>
    /// Passed unchanged to the interstitial constructor in CreateInter.
    /// </summary>
    private string adUnitId = "YOUR_AD_UNIT_ID";

    void Awake()
    {
        anim = gameObject.GetComponent<Animation>();


        //Shows main menu on awake
        mainMenu.SetActive(true);
        levelSelect.SetActive(false);
    }


    // Use this for initialization
    void Start()
    {
        // Resets the time scale to 1 so animations and Time.deltaTime run at normal speed in this
        // scene.
        Time.timeScale = 1;
        //ADMOB
        CreateInter();

        if (GameController.isFirstPlay)
        {
            GameController.isFirstPlay = false;
            // Only the first menu visit of the app session plays MainShow; later visits play
            // MainHide instead.
            ShowMainMenu();

        }
        else
        {
            //Hides main menu if is not the first time that show
            anim["MainHide"].speed = -1;
            anim["MainHide"].time = 0;
            anim.Play("MainHide");
        }

    }


    public void ShowMainMenu()
    {

        mainMenu.SetActive(true);
        levelSelect.SetActive(false);

        anim["MainShow"].speed = 1;
        anim["MainShow"].time = 0;
        anim.Play("MainShow");
    }

    public void HideMainMenu()
    {
        anim["MainHide"].speed = -1;
        // Starting at the clip's length with speed -1 plays MainHide backward from its last frame
        // to its first.
        anim["MainHide"].time = anim["MainHide"].length;
        anim.Play("MainHide");
    }

    void Update()
    {

        //Shows main menu on back key
        if(Input.GetKey(KeyCode.Escape) && !mainMenu.activeSelf)
        {
            ShowMainMenu();
        }

        // starShopClosed latches in CloseStarShop, so the window opens on its own only until the
        // player closes it once.
        if(!starShopClosed && !starShopWindow.activeSelf && interstitial.IsLoaded())
        {
            ShowStarShop();
        }
    }


    public void ExitGame()
    {
        // Releases the interstitial before the application quits.
        destroyAds();
        Application.Quit();
    }


    //ADMOB

    private void CreateInter()
    {
        // Create an interstitial.
        interstitial = new GoogleMobileAds.Api.InterstitialAd(adUnitId);
        // Create an empty ad request.
        GoogleMobileAds.Api.AdRequest request = new GoogleMobileAds.Api.AdRequest.Builder().Build();

        // Load the interstitial with the request.
        interstitial.LoadAd(request);
    }

    public void ShowInter()
    {
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
    }
	
	public void ShowStarShop()
	{
		starShopWindow.SetActive(true);
	}
	
	public void CloseStarShop()
	{
		starShopWindow.SetActive(false);
        starShopClosed = true;
        // The old interstitial is destroyed before a fresh one is created and loaded.
        interstitial.Destroy();
        CreateInter();
	}
		

    public void destroyAds()
    {
        interstitial.Destroy();
    }
}

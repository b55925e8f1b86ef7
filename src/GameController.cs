/*
 * Keeps one persistent GameController, reachable through the static gameController. It holds the
 * ball and level tables, the current choices and GameData with per-level stars. SaveLoadSystem
 * writes GameData to disk as JSON, and exceptions from Load and Save are only logged.
 * NumberOfStars recomputes the total from the saved data on every read.
 */
using UnityEngine;

public class GameController : MonoBehaviour
{

    //The controller
    public static GameController gameController;

    //Levels and balls
    public BallsData[] balls;
    public Level[] levels;
    public Level currentLevel;
    public BallsData currentBall;

    //Data to save
    public GameData gamedata;

    //Number of stars
    int numberOfStars;

    public int NumberOfStars
    {
        get
        {
            // Recomputed on each read: extraStars plus the levelStars and keyModeStar of every
            // level entry.
            numberOfStars = gamedata.extraStars;
            foreach (LevelSaveData levelSave in gamedata.levelSvs)
            {
                numberOfStars += levelSave.levelStars + levelSave.keyModeStar;
            }
            return numberOfStars;
        }
    }

    public static bool isKeyMode;

    /// <summary>
    /// Static, so it survives scene loads; GameMenu clears it after the first main menu display.
    /// </summary>
    public static bool isFirstPlay = true;

    //Run this first
    void Awake()
    {
        if (gameController == null)
        {
            // The first instance survives scene loads; any later duplicate destroys its own
            // object.
            DontDestroyOnLoad(gameObject);
            gameController = this;
        }
        else if (gameController != this)
        {
            Destroy(gameObject);
        }

        // Runs after either branch, so a duplicate also reads the file into its own gamedata
        // before Destroy takes effect at the end of the frame.
        LoadGame();

    }

    public void AddExtraStar(int number)
    {
        gamedata.extraStars += number;
        // Each added star is written to disk immediately.
        SaveGame();
    }

    //Save game data
    public void SaveGame()
    {
        try
        {
            SaveLoadSystem.Save(gamedata);

        }
        catch (System.Exception e)
        {
            // A failed save is only logged, and the in-memory data stays as it is.
            Debug.Log(e.Message);
        }
    }

    //Load game data
    public void LoadGame()
    {
        try
        {
            SaveLoadSystem.Load(ref gamedata);


        }
        catch (System.Exception e)
        {
            Debug.Log(e.Message);
        }


    }


}

//Game Data structure (Need to save)
[System.Serializable]
public struct GameData
{
    /// <summary>
    /// One entry per level; a fresh save starts with 200 default entries.
    /// </summary>
    public LevelSaveData[] levelSvs;
    public int extraStars;
    public int pro;

    public GameData(LevelSaveData[] levelSvs, int extraStars, int pro)
    {
        this.extraStars = extraStars;
        this.levelSvs = levelSvs;

        this.pro = pro;
    }
}

//Game Data structure saved a level
[System.Serializable]
public struct LevelSaveData
{
    public float bestTime;
    public float bestKeyModeTime;
    public int levelStars;
    public int keyModeStar;

    public LevelSaveData(float bestTime, float bestKeyModeTime, int stars, int keyStar)
    {
        this.bestKeyModeTime = bestKeyModeTime;
        this.bestTime = bestTime;
        levelStars = stars;
        keyModeStar = keyStar;
    }
}

//Save data system
public static class SaveLoadSystem
{

    public static void Save(GameData gamedata)
    {
        string json = JsonUtility.ToJson(gamedata);

        // Overwrites GameData.dat in Application.persistentDataPath with the whole structure on
        // each save.
        System.IO.File.WriteAllText(Application.persistentDataPath + "/GameData.dat", json);
    }


    public static void Load(ref GameData gamedata)
    {

        if (System.IO.File.Exists(Application.persistentDataPath + "/GameData.dat"))
        {

            string json = System.IO.File.ReadAllText(Application.persistentDataPath + "/GameData.dat");

            gamedata = JsonUtility.FromJson<GameData>(json);

        }
        else
        {

            // With no file yet, starts with zero extra stars and 200 zeroed level entries, which
            // sum to zero stars.
            gamedata.extraStars = 0;
            gamedata.levelSvs = new LevelSaveData[200];
            gamedata.pro = 0;
        }

    }
}

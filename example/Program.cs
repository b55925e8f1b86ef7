/*
 * The start: plays the engine's part (scenes from Scenes, frames from Host) and one session of
 * the game as a player would, by frames, pointer handler calls, contact messages and keys. Each
 * line printed shows values that the game's scripts computed.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Drives one scripted session from start to exit and prints what the game's scripts left behind at
/// each step. Main points the save folder at the first argument or a per-user folder and hands
/// Scenes.Build to Host as the scene builder. It then moves through the main menu, settings, level
/// select, two runs of one level, a key-mode run and exit. Each step either runs frames through
/// Host or calls a script's handler directly, then reads results back through Scenes.Built,
/// Scenes.Get and GameController.gameController. Settings, Click and PlayLevel serve those steps
/// and expect the scene they touch to be built already.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        // With no argument the save goes into a BallPlanet folder under local application data; a
        // folder given as the first argument keeps that run's GameData.dat apart from the default
        // one.
        Application.persistentDataPath = args.Length > 0 ? args[0] : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "BallPlanet");
        // Set before the first LoadScene so that loading "Main" can build its objects through
        // Scenes.Build.
        Host.sceneBuilder = Scenes.Build;
        Console.WriteLine("Save folder: " + Application.persistentDataPath);

        Host.LoadScene("Main");
        // Forty frames let the menu scripts run before their state is read.
        Host.Frames(40);
        GameController game = GameController.gameController;
        Console.WriteLine("Main menu shown: " + Scenes.Built["MainMenu"].activeSelf + ", MainShow playing: " + Scenes.Get<Animation>("GameMenu").IsPlaying("MainShow") + ", stars: " + Scenes.Get<Text>("StarsCounter").text);

        Scenes.Get<MainMenu>("MainMenu").ShowSettings();
        Host.Frame();
        string before = Settings();
        // The choice always flips: control 0 becomes 2 and any other value becomes 0, so the print
        // shows a change whatever was saved before.
        Scenes.Get<SettingWindUpdate>("Settings").ChangeControl(GameSettings.Control == 0 ? 2 : 0);
        // Likewise music 0.8 becomes 0.5 and any other value 0.8; the value is set on the slider,
        // so it reaches the settings through the slider's listener rather than a direct call.
        Scenes.Get<Slider>("MusicSlider").value = GameSettings.Music == 0.8f ? 0.5f : 0.8f;
        Console.WriteLine("Settings: " + before + " -> " + Settings() + ", menu music volume " + Scenes.Get<MenuSounds>("MenuSounds").menuSound.volume.ToString("0.00"));
        Scenes.Get<MainMenu>("MainMenu").CloseSettings();

        Scenes.Get<GameMenu>("GameMenu").HideMainMenu();
        Host.Frames(40);
        // Indices of planets whose lock object is active; the range of 30 matches the planets
        // Scenes builds, and index i is the planet shown as "Planet i+1".
        int[] locked = Enumerable.Range(0, 30).Where(i => Scenes.Built["PlanetLock " + i].activeSelf).ToArray();
        Console.WriteLine("Level select: stars " + game.NumberOfStars + ", selected " + game.currentLevel.name + ", Play enabled: " + Scenes.Get<Button>("PlayButton").interactable + ", locked levels: " + locked.Length + (locked.Length > 0 ? " (first " + locked[0] + ", needs " + Scenes.Get<Text>("PlanetStarsInfo " + locked[0]).text + ")" : ""));

        Scenes.Get<SelectionMenu>("LevelSelection").LoadLevel();
        // The same level is played twice: the first run finishes at 25 seconds, then FinishRestart
        // reloads it and the second run finishes at 15, so the second time is lower.
        PlayLevel(25);
        Click("FinishRestart");
        PlayLevel(15);
        Click("FinishMenu");
        Host.Frames(40);
        Console.WriteLine("Back to the menu: stars " + Scenes.Get<Text>("StarsCounter").text + ", level 1 locked: " + Scenes.Built["PlanetLock 1"].activeSelf);

        Scenes.Get<SelectionMenu>("LevelSelection").LoadLevelKeyMode();
        Host.Frame();
        GameObject ball = GameObject.FindGameObjectWithTag("Player");
        ball.SendMessage("OnCollisionEnter", new Collision(GameObject.FindGameObjectWithTag("Path")));
        Host.Frames(100);
        // Escape is down for exactly one frame and up for the next before the pause state is read.
        Input.SetKey(KeyCode.Escape, true);
        Host.Frame();
        Input.SetKey(KeyCode.Escape, false);
        Host.Frame();
        Console.WriteLine("Key mode, back key: paused " + Scenes.Built["Pause"].activeSelf + ", time scale " + Time.timeScale + ", timer " + Scenes.Get<Text>("timer").text);
        Click("Resume");
        Console.WriteLine("Resumed: paused " + Scenes.Built["Pause"].activeSelf + ", time scale " + Time.timeScale);
        // Sent before the key is touched, so the print shows how the keyhole reacts without it.
        GameObject.FindGameObjectWithTag("KeyHole").SendMessage("OnCollisionEnter", new Collision(ball));
        Console.WriteLine("Keyhole without the key: success " + Scenes.Built["keyModeSuccess"].activeSelf + ", hint playing " + Scenes.Get<Animation>("keymodeInfo").isPlaying);
        GameObject.FindGameObjectWithTag("Key").SendMessage("OnTriggerEnter", ball.GetComponent<SphereCollider>());
        Host.Frames(200);
        GameObject.FindGameObjectWithTag("KeyHole").SendMessage("OnCollisionEnter", new Collision(ball));
        // Reads the save entry at index 0 whichever level key mode loaded.
        LevelSaveData saved = game.gamedata.levelSvs[0];
        Console.WriteLine("Key carried to the keyhole: success " + Scenes.Built["keyModeSuccess"].activeSelf + ", key-mode star " + saved.keyModeStar + ", best key-mode time " + StringConverter.TimeToMinutesAndSeconds(saved.bestKeyModeTime));

        Click("SuccessMenu");
        Host.Frames(40);
        Console.WriteLine("Back to the menu: stars " + Scenes.Get<Text>("StarsCounter").text);
        Scenes.Get<GameMenu>("GameMenu").ExitGame();
        Console.WriteLine("Exit asked: " + Application.quitRequested);
        return 0;
    }

    static string Settings()
    {
        return "control " + GameSettings.Control + ", graphics " + GameSettings.Graphics + ", music " + GameSettings.Music.ToString("0.00") + ", sound " + GameSettings.Sound.ToString("0.00");
    }

    /// <summary>
    /// A frame runs on each side of the click so that a window change or scene load the click
    /// causes has a frame to take effect before the caller reads state.
    /// </summary>
    static void Click(string button)
    {
        Host.Frame();
        // The handler is looked up by interface, so whichever component on the named object
        // implements IPointerClickHandler receives the click.
        Scenes.Get<IPointerClickHandler>(button).OnPointerClick(new PointerEventData());
        Host.Frame();
    }

    // Plays the selected level: the ball touches the path, the joystick pushes it, and after the
    // given seconds it reaches the finish.
    static void PlayLevel(float seconds)
    {
        Host.Frame();
        GameObject ball = GameObject.FindGameObjectWithTag("Player");
        ball.SendMessage("OnCollisionEnter", new Collision(GameObject.FindGameObjectWithTag("Path")));
        // A press at screen point (1000, 500); the fifty frames after it let the joystick act on
        // the ball before its velocity is read.
        Scenes.Get<Joystic>("Joystick").OnPointerDown(new PointerEventData { position = new Vector2(1000, 500) });
        Host.Frames(50);
        Console.WriteLine("Level " + SelectionMenu.SelectedLevel + ": ball on the path, joystick pushed it to velocity " + ball.GetComponent<Rigidbody>().velocity);
        Scenes.Get<Joystic>("Joystick").OnPointerUp(new PointerEventData());
        // Frames run until the level clock reaches the given seconds, so the finish lands just
        // after that time; PlayLevel(15), for example, finishes at about 15 s after the restart.
        while (Time.timeSinceLevelLoad < seconds)
        {
            Host.Frame();
        }
        // The finish is reached as the engine would report it: a trigger message with the ball's
        // collider sent to the object named Finish Line.
        GameObject.Find("Finish Line").SendMessage("OnTriggerEnter", ball.GetComponent<SphereCollider>());
        Host.Frames(80);
        GameController game = GameController.gameController;
        Button next = Scenes.Get<Button>("NextButton");
        // Stars are counted from the three StarFill objects left active. The best time is read at
        // the selected level's index, and the save check looks for GameData.dat in the save
        // folder.
        Console.WriteLine("Finish: " + Scenes.Get<Text>("FinishWindow").text.Replace("\n", " ") + ", stars " + Enumerable.Range(0, 3).Count(i => Scenes.Built["StarFill " + i].activeSelf)
            + ", new best " + Scenes.Built["new"].activeSelf + ", best " + StringConverter.TimeToMinutesAndSeconds(game.gamedata.levelSvs[SelectionMenu.SelectedLevel].bestTime)
            + ", next level " + (next.interactable ? "open" : "locked " + Scenes.Get<Text>("NeededStars").text) + ", saved " + File.Exists(Path.Combine(Application.persistentDataPath, "GameData.dat")));
    }
}

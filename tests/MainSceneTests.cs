/*
 * Drives the main menu scene: the game start, the main and settings menus, the star counter, the
 * level and ball strips, the rate prompt and ads. Many tests change a value, call StartGame again
 * and check what comes back, which proves what the save file, the settings and PlayerPrefs keep.
 * The level and ball strips get their input as pointer events built by At (a click at a given x)
 * and By (a drag by a given amount). The selection tests then step frames until the strip settles
 * before they read the selection.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class MainSceneTests : GameTest
{
    static GameObject O(string name)
    {
        return Scenes.Built[name];
    }

    static PointerEventData At(float x)
    {
        // Only x matters to the strips: At(900) steps one item right and At(100) one item left.
        return new PointerEventData { position = new Vector2(x, 0) };
    }

    static PointerEventData By(float dx)
    {
        // The delta is divided by 1.4 so that the content moves by exactly dx: By(-450) moves
        // LevelsContent from -970 to -1420.
        return new PointerEventData { delta = new Vector2(dx / 1.4f, 0), dragging = true };
    }

    static float X(string name)
    {
        return O(name).transform.localPosition.x;
    }

    [Fact]
    public void GameDataIsSavedAndLoadedAcrossARestart()
    {
        StartGame();
        Game.gamedata.levelSvs[2].bestTime = 31.5f;
        Game.AddExtraStar(2);
        StartGame();
        Assert.Equal(31.5f, Game.gamedata.levelSvs[2].bestTime);
        Assert.Equal(2, Game.gamedata.extraStars);
        // The save holds 200 level slots.
        Assert.Equal(200, Game.gamedata.levelSvs.Length);
    }

    [Fact]
    public void MainMenuShowsHidesComesBackOnTheBackKeyAndExits()
    {
        StartGame();
        Animation anim = Get<Animation>("GameMenu");
        GameMenu menu = Get<GameMenu>("GameMenu");
        Assert.True(anim.IsPlaying("MainShow"));
        menu.HideMainMenu();
        Assert.True(anim.IsPlaying("MainHide"));
        // MainHide is played backwards, at speed -1.
        Assert.Equal(-1, anim["MainHide"].speed);
        // The end of MainHide turns the menu off, as its animation does in the engine.
        O("MainMenu").SetActive(false);
        O("LevelSelect").SetActive(true);
        // Turning MainMenu back on hides LevelSelect and plays MainShow again.
        O("MainMenu").SetActive(true);
        Assert.False(O("LevelSelect").activeSelf);
        Assert.True(anim.IsPlaying("MainShow"));
        O("MainMenu").SetActive(false);
        O("LevelSelect").SetActive(true);
        // From LevelSelect the back key returns to the main menu. Pressed again on the main menu,
        // it asks the application to quit.
        Input.SetKey(KeyCode.Escape, true);
        Host.Frame();
        Input.SetKey(KeyCode.Escape, false);
        Host.Frame();
        Assert.True(O("MainMenu").activeSelf);
        Assert.False(O("LevelSelect").activeSelf);
        Assert.True(anim.IsPlaying("MainShow"));
        Assert.False(Application.quitRequested);
        Input.SetKey(KeyCode.Escape, true);
        Host.Frame();
        Assert.True(Application.quitRequested);
        Application.quitRequested = false;
        menu.ExitGame();
        Assert.True(Application.quitRequested);
        // Loading Main again, this time not as a first play, starts with the menu hiding.
        Host.LoadScene("Main");
        Host.Frame();
        Assert.True(Get<Animation>("GameMenu").IsPlaying("MainHide"));
    }

    [Fact]
    public void SettingsAreKeptAcrossARestartDrawnInTheWindowAndClick()
    {
        StartGame();
        Get<MainMenu>("MainMenu").ShowSettings();
        Host.Frames(20);
        AudioSource click = Get<MenuSounds>("MenuSounds").btnClick;
        Assert.False(click.isPlaying);
        Get<SettingWindUpdate>("Settings").ChangeControl(1);
        Get<SettingWindUpdate>("Settings").ChangeGraphics(1);
        Get<Slider>("MusicSlider").value = 0.8f;
        // Moving the music slider gives no click, but moving the sound slider plays the click.
        Assert.False(click.isPlaying);
        Get<Slider>("SoundSlider").value = 0.3f;
        Assert.True(click.isPlaying);
        StartGame();
        Get<MainMenu>("MainMenu").ShowSettings();
        Host.Frame();
        Assert.Equal(new[] { 1, 1 }, new[] { GameSettings.Control, GameSettings.Graphics });
        Assert.Equal(new[] { 0.8f, 0.3f }, new[] { Get<Slider>("MusicSlider").value, Get<Slider>("SoundSlider").value });
        // Each pair of icons shows which option is on: low graphics and tilt.
        Assert.Equal("GraphicsOff GraphicsOn TiltOn JoystickOff JoystickOff", string.Join(" ", new[] { "HighGraphics", "LowGraphics", "Tilt", "JoystickRight", "JoystickLeft" }.Select(n => Get<Image>(n).sprite.name)));
    }

    [Fact]
    public void StarCounterAddsExtraStarsAndRefreshesTheLocks()
    {
        StartGame();
        Get<LevelScroll>("LevelsContent").OnPointerClick(At(900));
        Host.Frames(60);
        StarsCounter counter = Get<StarsCounter>("StarsCounter");
        // The counter is drawn with two digits.
        Assert.Equal("00", Get<Text>("StarsCounter").text);
        Assert.True(O("PlanetLock 1").activeSelf);
        Assert.Equal("Planet 1", Get<Text>("PlanetName").text);
        Assert.False(Get<Button>("PlayButton").interactable);
        Game.gamedata.levelSvs[0].levelStars = 2;
        // Two stars from level 0 plus one extra star make three, which opens planet 1; planet 2
        // needs 6.
        counter.AddStar();
        Assert.Contains("\"extraStars\":1", File.ReadAllText(Path.Combine(Application.persistentDataPath, "GameData.dat")));
        Assert.True(O("PlanetLock 1").activeSelf);
        counter.ShowNumber();
        Assert.Equal("03", Get<Text>("StarsCounter").text);
        Assert.False(O("PlanetLock 1").activeSelf);
        Assert.False(O("PlanetStarsInfo 1").activeSelf);
        Assert.Equal("6", Get<Text>("PlanetStarsInfo 2").text);
        Assert.Equal("Planet 2", Get<Text>("PlanetName").text);
        Host.Frame();
        // The Play button only becomes usable on the next frame.
        Assert.True(Get<Button>("PlayButton").interactable);
    }

    [Fact]
    public void StarShopOpensWhileAnAdIsLoadedAndClosingAsksForANewAdButKeepsItClosed()
    {
        StartGame();
        GameMenu menu = Get<GameMenu>("GameMenu");
        Assert.True(O("StarShop").activeSelf);
        menu.ShowInter();
        menu.CloseStarShop();
        // Closing the shop requests a new ad, which is loaded after a frame, and the shop stays
        // closed.
        Host.Frame();
        Assert.True(Field<GoogleMobileAds.Api.InterstitialAd>(menu, "interstitial").IsLoaded());
        Assert.False(O("StarShop").activeSelf);
    }

    [Fact]
    public void LevelStripRestoresMovesAndLetsPlayOnlyAnOpenLevelAtRest()
    {
        StartGame();
        Game.gamedata.levelSvs[0].levelStars = 3;
        // Level 1 is saved with a 30 s best and two stars. The click below stores level 1 as the
        // selected level for the restart.
        Game.gamedata.levelSvs[1] = new LevelSaveData(30, 0, 2, 0);
        Game.SaveGame();
        Get<LevelScroll>("LevelsContent").OnPointerClick(At(900));
        StartGame();
        LevelScroll strip = Get<LevelScroll>("LevelsContent");
        Button play = Get<Button>("PlayButton");
        Host.Frames(100);
        Assert.Equal(1, Game.currentLevel.id);
        // Levels are 450 apart: level 1 sits at -970, level 2 at -1420 and level 29 at -970 - 28 ×
        // 450 = -13570.
        Assert.Equal(-970, X("LevelsContent"), 1);
        Assert.True(play.interactable);
        Assert.Equal("Planet 2 BEST TIME: \n0m 30s", Get<Text>("PlanetName").text + " " + Get<Text>("BestTime").text);
        Assert.Equal(new[] { true, true, false, true, false }, new[] { "LevelStar 0", "LevelStar 1", "LevelStar 2", "KeyModeWindow", "KeyModeStar" }.Select(n => O(n).activeInHierarchy));
        Assert.Equal(new[] { 0f, 1f, 0f }, Enumerable.Range(0, 3).Select(i => Get<Image>("PlanetGlow " + i).color.a));
        // Planet 2 stays locked, because 3 + 2 = 5 stars is below 6, so Play is disabled while
        // level 2 is selected.
        Assert.Equal(new[] { false, false, true }, Enumerable.Range(0, 3).Select(i => O("PlanetLock " + i).activeSelf));
        strip.OnDrag(By(-450));
        Assert.Equal(-1420, X("LevelsContent"), 1);
        strip.OnDrag(By(0));
        strip.OnEndDrag(By(0));
        Host.Frames(100);
        Assert.Equal(2, SelectionMenu.SelectedLevel);
        Assert.False(play.interactable);
        Assert.Equal(new[] { 0f, 0f, 1f }, Enumerable.Range(0, 3).Select(i => Get<Image>("PlanetGlow " + i).color.a));
        strip.OnPointerClick(At(100));
        Host.Frame();
        Assert.Equal(1, SelectionMenu.SelectedLevel);
        // While the strip is moving, Play stays disabled, even on an open level; it turns on once
        // the strip is at rest.
        Assert.False(play.interactable);
        Host.Frames(100);
        Assert.True(play.interactable);
        // A short drag of 100 still snaps on to the next level.
        strip.OnDrag(By(-100));
        strip.OnEndDrag(By(0));
        Host.Frame();
        Assert.False(play.interactable);
        Host.Frames(100);
        Assert.Equal(2, SelectionMenu.SelectedLevel);
        // An oversized drag stops at the last level, 29.
        strip.OnDrag(By(-20000));
        strip.OnDrag(By(0));
        strip.OnEndDrag(By(0));
        Host.Frames(200);
        Assert.Equal(29, SelectionMenu.SelectedLevel);
        Assert.Equal(-13570, X("LevelsContent"), 1);
    }

    [Fact]
    public void PlayLoadsTheSelectedLevelInKeyOrNormalModeAndCountsTheStart()
    {
        StartGame();
        Game.AddExtraStar(27);
        SelectionMenu.SelectedLevel = 9;
        Get<SelectionMenu>("LevelSelection").LoadLevelKeyMode();
        Assert.NotNull(GameObject.Find("LevelSelection"));
        // The level replaces LevelSelection only on the next frame.
        Host.Frame();
        Assert.Null(GameObject.Find("LevelSelection"));
        Assert.NotNull(GameObject.FindGameObjectWithTag("CubeCenter"));
        Assert.True(GameController.isKeyMode);
        Host.LoadScene("Main");
        Host.Frame();
        Get<SelectionMenu>("LevelSelection").LoadLevel();
        Host.Frame();
        Assert.NotNull(GameObject.FindGameObjectWithTag("CubeCenter"));
        Assert.False(GameController.isKeyMode);
        // Each of the two level loads counts as one start.
        Assert.Equal(2, GameSettings.NumberOfStarts);
    }

    [Fact]
    public void RatePromptComesAfterTenPlaysAndRatingOpensTheStorePageOnce()
    {
        StartGame();
        for (int i = 0; i < 10; i++)
        {
            Assert.False(O("RateWindow").activeSelf);
            Get<SelectionMenu>("LevelSelection").LoadLevel();
            Host.Frame();
            Host.LoadScene("Main");
            Host.Frame();
        }
        Assert.True(O("RateWindow").activeSelf);
        // Rating opens the store page and closes the window, and the window does not come back
        // after a restart.
        Get<SelectionMenu>("LevelSelection").Rate();
        Assert.Contains("play.google.com/store/apps", Application.openedURL);
        Assert.False(O("RateWindow").activeSelf);
        StartGame();
        Assert.False(O("RateWindow").activeSelf);
    }

    [Fact]
    public void BallStripRestoresTheChosenOpenBallWhichIsSpawnedInALevel()
    {
        StartGame();
        // Ten extra stars open balls 0 to 2, while ball 3 needs 25, so three clicks to the right
        // stop at ball 2.
        Game.AddExtraStar(10);
        for (int i = 0; i < 3; i++)
        {
            Get<BallScroll>("BallsContent").OnPointerClick(At(900));
        }
        Assert.Equal(2, BallSelectionMenu.SelectedBall);
        StartGame();
        Host.Frames(60);
        Assert.Equal(2, Game.currentBall.id);
        Assert.Equal(-600, X("BallsContent"), 1);
        Assert.Equal(new[] { false, false, false, true }, Enumerable.Range(0, 4).Select(i => O("BallLock " + i).activeSelf));
        Assert.Equal("25", Get<Text>("BallStarsInfo 3").text);
        Assert.Equal(new[] { 0f, 0f, 1f, 0f }, Enumerable.Range(0, 4).Select(i => Get<Image>("BallGlow " + i).color.a));
        Get<SelectionMenu>("LevelSelection").LoadLevel();
        Host.Frame();
        // The level spawns a copy of the chosen ball's prefab.
        Assert.Equal("Ball prefab 2(Clone)", GameObject.FindGameObjectWithTag("Player").name);
    }

    [Fact]
    public void MenuSoundAndMusicVolumesFollowTheSettings()
    {
        GameSettings.Music = 1;
        StartGame();
        MenuSounds sounds = Get<MenuSounds>("MenuSounds");
        Assert.False(sounds.btnClick.isPlaying);
        // With Sound still at 0.5, starColl and menuScroll play at 0.5 and the click at 0.2; the
        // menu music is half of Music, 0.5.
        Assert.Equal(new[] { 0.5f, 0.5f, 0.2f, 0.5f }, new[] { sounds.menuSound.volume, sounds.starColl.volume, sounds.btnClick.volume, sounds.menuScroll.volume });
        GameSettings.Music = 0.5f;
        GameSettings.Sound = 1;
        // New settings take effect without a restart: Sound 1 gives 1, 1 and 0.4, and Music 0.5
        // gives 0.25.
        Assert.Equal(new[] { 0.25f, 1f, 0.4f, 1f }, new[] { sounds.menuSound.volume, sounds.starColl.volume, sounds.btnClick.volume, sounds.menuScroll.volume });
    }

    [Fact]
    public void SelectedLevelStaysWithinZeroToTwentyNine()
    {
        PlayerPrefs.SetInt("Level", 29);
        StartGame();
        LevelScroll strip = Get<LevelScroll>("LevelsContent");
        // The saved level 29 is not restored here; the selection starts at 0.
        Assert.Equal(0, SelectionMenu.SelectedLevel);
        strip.OnPointerClick(At(100));
        Assert.Equal(0, Game.currentLevel.id);
        // Out-of-range selections are clamped: 30 becomes 29 and -4 becomes 0, and each is saved
        // to PlayerPrefs.
        SelectionMenu.SelectedLevel = 30;
        Assert.Equal(29, Game.currentLevel.id);
        strip.OnPointerClick(At(900));
        Assert.Equal(29, PlayerPrefs.GetInt("Level", 0));
        SelectionMenu.SelectedLevel = -4;
        Assert.Equal(0, PlayerPrefs.GetInt("Level", 29));
        SelectionMenu.SelectedLevel = 29;
        Assert.Equal(29, Game.currentLevel.id);
    }

    [Fact]
    public void BallSelectionPassesOverNoLockedBall()
    {
        PlayerPrefs.SetInt("Ball", 3);
        StartGame();
        // The saved ball 3 is not restored either; the selection starts at ball 0.
        Assert.Equal(0, BallSelectionMenu.SelectedBall);
        // Three extra stars open ball 1 only, so clicks and drags to the right never pass it,
        // while a drag back to the left reaches ball 0.
        Game.AddExtraStar(3);
        BallScroll strip = Get<BallScroll>("BallsContent");
        strip.OnPointerClick(At(100));
        Assert.Equal(0, BallSelectionMenu.SelectedBall);
        strip.OnPointerClick(At(900));
        strip.OnPointerClick(At(900));
        Assert.Equal(1, BallSelectionMenu.SelectedBall);
        Host.Frames(60);
        strip.OnDrag(By(-300));
        Assert.Equal(1, Game.currentBall.id);
        strip.OnDrag(By(-300));
        Assert.Equal(1, Game.currentBall.id);
        strip.OnDrag(By(900));
        Assert.Equal(0, Game.currentBall.id);
    }

    [Fact]
    public void RatePromptWaitsForItsThresholdAndTenMoreAfterAskLater()
    {
        Assert.False(AskedAt(9));
        Assert.True(AskedAt(10));
        // AskLater moves the prompt on by ten starts, from 10 to 20. DontAskAgain stops it for
        // good.
        Get<SelectionMenu>("LevelSelection").AskLater();
        Assert.False(O("RateWindow").activeSelf);
        Assert.False(AskedAt(19));
        Assert.True(AskedAt(20));
        Get<SelectionMenu>("LevelSelection").DontAskAgain();
        Assert.False(O("RateWindow").activeSelf);
        Assert.False(AskedAt(1000));
    }

    static bool AskedAt(int starts)
    {
        // Sets the start count before StartGame, which reads it at scene load to decide whether to
        // show the prompt.
        GameSettings.NumberOfStarts = starts;
        StartGame();
        return O("RateWindow").activeSelf;
    }
}

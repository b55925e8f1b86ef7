/*
 * Drives level scenes through the host. Each test starts the game, picks a level through the
 * selection menu and then, instead of simulating physics contacts, sends the trigger and collision
 * messages itself, presses pointer handlers and keys directly, and steps time with Host.Frame. The
 * helpers chain together: Play returns the spawned ball, which Finish, CarryKey and Push then act
 * on, and Shown reads the result windows. Every test runs on its own save folder, so its saved
 * results come only from its own plays.
 */
using System;
using System.IO;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class LevelSceneTests : GameTest
{
    // Starts the game, loads the level as the level strip would, and runs it until its scripts have started.
    static GameObject Play(int level, bool keyMode = false)
    {
        StartGame();
        SelectionMenu.SelectedLevel = level;
        if (keyMode)
        {
            Get<SelectionMenu>("LevelSelection").LoadLevelKeyMode();
        }
        else
        {
            Get<SelectionMenu>("LevelSelection").LoadLevel();
        }
        // Returns the object tagged Player, which is the ball spawned for the loaded level.
        Host.Frames(2);
        return GameObject.FindGameObjectWithTag("Player");
    }

    static void Finish(GameObject ball, float time)
    {
        // Advances the clock by whatever is still missing, so the finish happens at exactly that
        // level time; with 2 s already spent, a time of 15.5 runs one frame of 13.5 s.
        Host.Frame(time - Time.timeSinceLevelLoad);
        // Crosses the line by sending the trigger message with the ball's own collider, so the
        // ball never has to roll there.
        GameObject.Find("Finish Line").SendMessage("OnTriggerEnter", ball.GetComponent<SphereCollider>());
    }

    static void CarryKey(GameObject ball)
    {
        // Picks up the key by trigger and then touches the key hole with the ball; the key-mode
        // tests treat this pair as the winning move.
        Scenes.Built["Key"].SendMessage("OnTriggerEnter", ball.GetComponent<SphereCollider>());
        Scenes.Built["KeyHole"].SendMessage("OnCollisionEnter", new Collision(ball));
    }

    static void Click(string button)
    {
        // Calls the handler straight away with an empty event, so the click lands at position
        // zero.
        Get<IPointerClickHandler>(button).OnPointerClick(new PointerEventData());
    }

    static void BackKey()
    {
        // Holds Escape for one frame and releases it in the next, so that each call counts as a
        // separate press.
        Input.SetKey(KeyCode.Escape, true);
        Host.Frame();
        Input.SetKey(KeyCode.Escape, false);
        Host.Frame();
    }

    // The velocity one physics step adds.
    static Vector3 Push(GameObject ball)
    {
        // Measures the velocity change over a single frame; tests subtract a gravity-only push
        // from it to leave just the steering part.
        Vector3 before = ball.GetComponent<Rigidbody>().velocity;
        Host.Frame();
        return ball.GetComponent<Rigidbody>().velocity - before;
    }

    static void Near(Vector3 expected, Vector3 actual)
    {
        // Compares by the length of the difference, so all three axes share the 1e-3 tolerance,
        // and the failure message shows both vectors.
        Assert.True((expected - actual).magnitude < 1e-3f, expected + " != " + actual);
    }

    static bool Shown(string name)
    {
        // activeSelf reads the object's own flag, not whether its parents are active.
        return Scenes.Built[name].activeSelf;
    }

    [Fact]
    public void LevelStartSetsUpBallFinishKeyPartsZoomAndControls()
    {
        // Both settings are stored before the level loads, because level start reads them: zoom 4
        // goes to the camera slider and control 2 places the joystick on the left.
        GameSettings.SliderValue = 4;
        GameSettings.Control = 2;
        GameObject ball = Play(9);
        Assert.Equal(8, Scenes.Built["Path"].layer);
        Assert.Equal(8, Scenes.Built["StartPoint"].layer);
        Near(new Vector3(0, 10.5f, 0), ball.transform.position);
        GameObject finish = GameObject.Find("Finish Line");
        Near(Scenes.Built["EndPoint"].transform.position, finish.transform.position);
        Assert.True(finish.GetComponent<SphereCollider>().isTrigger);
        // The last argument is the number of decimal places to compare.
        Assert.Equal(0.4f, finish.GetComponent<SphereCollider>().radius, 4);
        Assert.False(Shown("Key") || Shown("KeyHole") || Shown("timer") || Shown("keymodeInfo"));
        Assert.Equal(4f, Get<Slider>("CameraSlider").value);
        RectTransform joystick = (RectTransform)Scenes.Built["Joystick"].transform;
        Assert.True(Shown("Joystick"));
        Assert.Equal(new Vector2(0.17f, 0.28f), joystick.anchorMin);
        Assert.Equal("Tilt", Get<Image>("CameraToggle").sprite.name);
        // The ad is read from a private field through reflection; it must already be loaded when
        // the level starts.
        Assert.True(Field<InterstitialAd>(Get<LevelController>("LevelController"), "interstitial").IsLoaded());

        // A second run in key mode with tilt: there is no finish line, the key parts show, the
        // joystick hides, and the toggle shows the joystick icon at 0.7 scale.
        GameSettings.Control = 1;
        Play(9, true);
        Assert.Null(GameObject.Find("Finish Line"));
        Assert.True(Shown("Key") && Shown("KeyHole") && Shown("timer") && Shown("keymodeInfo"));
        Assert.False(Shown("Joystick"));
        Assert.Equal("Joystick", Get<Image>("CameraToggle").sprite.name);
        Assert.Equal(0.7f, Scenes.Built["CameraToggle"].transform.localScale.x);
    }

    [Fact]
    public void SteeringPushesAlongCameraAxesOnlyOnAPath()
    {
        GameSettings.Control = 1;
        GameObject ball = Play(0);
        Ball steer = ball.GetComponent<Ball>();
        Transform cam = Scenes.Built["MainCamera"].transform;
        LevelController level = Get<LevelController>("LevelController");
        // Calibrating while the device lies flat, at (0,0,-1), makes that tilt the zero point.
        Input.acceleration = new Vector3(0, 0, -1);
        level.CalibrateInput();
        // Relative to the calibration, x is off by 0.1 and y by 0.2, and the expected step below
        // uses 0.3 and 0.6, three times those offsets.
        Input.acceleration = new Vector3(0.1f, 0.2f, -0.97f);
        // Measured before any path is touched, so it holds gravity alone; steering only acts once
        // the ball is on a path.
        Vector3 gravity = Push(ball);
        ball.SendMessage("OnCollisionEnter", new Collision(Scenes.Built["Path"]));
        Vector3 step = steer.speed * Time.fixedDeltaTime * (cam.right * 0.3f + cam.up * 0.6f);
        Near(step, Push(ball) - gravity);
        // Calibrating again at the current tilt cancels the offset, so steering adds nothing more.
        level.CalibrateInput();
        Near(Vector3.zero, Push(ball) - gravity);

        // From control 1 the cycle goes on to 0, the right-hand joystick.
        level.ChangeSteering();
        Joystic joystick = Get<Joystic>("Joystick");
        // A press 50 units below centre is expected to push exactly one unit along -cam.up.
        joystick.OnPointerDown(new PointerEventData { position = new Vector2(0, -50) });
        step = steer.speed * Time.fixedDeltaTime * -cam.up;
        Near(step, Push(ball) - gravity);
        // A blocked ball gets no steering, even while the stick is held.
        steer.blocked = true;
        Near(Vector3.zero, Push(ball) - gravity);
        joystick.OnPointerUp(new PointerEventData());
    }

    [Fact]
    public void GravityPullsTowardThePlanetThenTowardTheTouchedPath()
    {
        GameObject ball = Play(0);
        GameObject path = Scenes.Built["Path"];
        // Moving the path to (0,0,30) makes its direction differ from the planet's, so the two
        // checks can tell the pulls apart.
        path.transform.position = new Vector3(0, 0, 30);
        Host.Frame(0.2f);
        Near((Scenes.Built["Planet"].transform.position - ball.transform.position).normalized, Push(ball).normalized);
        ball.SendMessage("OnCollisionEnter", new Collision(path));
        Host.Frame(0.2f);
        Near((path.transform.position - ball.transform.position).normalized, Push(ball).normalized);
    }

    [Fact]
    public void CamerasFollowTheBallAndZoomIsSaved()
    {
        GameObject ball = Play(0);
        Transform cam = Scenes.Built["MainCamera"].transform;
        // Setting the slider saves the zoom to the settings at once, through its change event.
        Get<Slider>("CameraSlider").value = 2;
        Assert.Equal(2f, GameSettings.SliderValue);
        // With the ball at (0,0,10.5), after two one-second frames the camera sits at (0,0,21) and
        // looks back toward the origin, along (0,0,-1).
        ball.transform.position = new Vector3(0, 0, 10.5f);
        Host.Frame(1);
        Host.Frame(1);
        Near(ball.transform.position * 2, cam.position);
        Near(new Vector3(0, 0, -1), cam.rotation * Vector3.forward);

        ball = Play(9);
        cam = Scenes.Built["MainCamera"].transform;
        Host.Frame(1);
        Near(ball.transform.position * 2, cam.position);
        // Inside the CubeCenter trigger the camera moves to the fixed CameraPos; leaving the
        // trigger puts it back to following the ball.
        ball.SendMessage("OnTriggerEnter", Get<SphereCollider>("CubeCenter"));
        Host.Frame(1);
        Near(Scenes.Built["CameraPos"].transform.position, cam.position);
        ball.SendMessage("OnTriggerExit", Get<SphereCollider>("CubeCenter"));
        Host.Frame(1);
        Near(ball.transform.position * 2, cam.position);
    }

    [Fact]
    public void FinishShowsTimeStarsNextLevelAndSaves()
    {
        GameObject ball = Play(0);
        Finish(ball, 15.5f);
        Host.Frame(1);
        Assert.True(Shown("FinishWindow"));
        // 15.5 s shows as 15 s, because the seconds are cut off and not rounded.
        Assert.Equal("YOUR TIME:\n0m 15s", Get<Text>("FinishWindow").text);
        Assert.Equal(3, Enumerable.Range(0, 3).Count(i => Shown("StarFill " + i)));
        Assert.True(Get<Button>("NextButton").interactable);
        Assert.False(Shown("NextLock"));
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "GameData.dat")));

        // Loading the level again reads back the saved best time of level 0.
        ball = Play(1);
        Assert.Equal(15.5f, Game.gamedata.levelSvs[0].bestTime, 2);
        // 25.5 s earns two stars. Together with level 0's three that makes five, one short of the
        // six needed, so the next level stays locked and the counter shows "5/6".
        Finish(ball, 25.5f);
        Assert.Equal(2, Enumerable.Range(0, 3).Count(i => Shown("StarFill " + i)));
        Assert.False(Get<Button>("NextButton").interactable);
        Assert.True(Shown("NextLock"));
        Assert.Equal("5/6", Get<Text>("NeededStars").text);
    }

    [Fact]
    public void KeyModeCountsDownAndSavesSuccessWithTheKey()
    {
        GameObject ball = Play(3, true);
        // Ten seconds into key mode on level 3, the countdown shows 35 s.
        Host.Frame(10);
        Assert.Equal("0m 35s", Get<Text>("timer").text);
        GameObject key = Scenes.Built["Key"];
        // Touching the key hole without the key only plays the info animation; it does not win.
        Scenes.Built["KeyHole"].SendMessage("OnCollisionEnter", new Collision(ball));
        Assert.True(Get<Animation>("keymodeInfo").isPlaying);
        Assert.False(Shown("keyModeSuccess"));
        key.SendMessage("OnTriggerEnter", ball.GetComponent<SphereCollider>());
        // After 100 frames the carried key sits at 1.1 times the ball's position.
        Host.Frames(100);
        Near(ball.transform.position * 1.1f, key.transform.position);
        // This level time is what the win saves as the best key-mode time.
        float time = Time.timeSinceLevelLoad;
        Scenes.Built["KeyHole"].SendMessage("OnCollisionEnter", new Collision(ball));
        Assert.True(Shown("keyModeSuccess"));
        Assert.False(Shown("timer") || Shown("Key") || Shown("KeyHole"));
        Assert.True(ball.GetComponent<Ball>().blocked);
        // Restarting reloads the save, proving that the key star and the time were written.
        StartGame();
        Assert.Equal(1, Game.gamedata.levelSvs[3].keyModeStar);
        Assert.Equal(time, Game.gamedata.levelSvs[3].bestKeyModeTime, 3);
    }

    [Fact]
    public void PauseAndResumeByButtonAndBackKey()
    {
        Play(0);
        Click("PauseButton");
        Assert.True(Shown("Pause"));
        Assert.Equal(0f, Time.timeScale);
        Assert.False(Shown("CameraSlider") || Shown("Joystick") || Shown("CameraToggle"));
        float time = Time.timeSinceLevelLoad;
        // With time scale at zero, even a 5 s frame leaves the level time unchanged.
        Host.Frame(5);
        Assert.Equal(time, Time.timeSinceLevelLoad);
        Click("Resume");
        Assert.False(Shown("Pause"));
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Shown("CameraSlider") && Shown("Joystick") && Shown("CameraToggle"));
        BackKey();
        Assert.True(Shown("Pause"));
        BackKey();
        Assert.False(Shown("Pause"));
        // Control 2 steps on to 1, which is tilt, so after resuming the joystick must stay hidden
        // and not come back.
        GameSettings.Control = 2;
        Get<LevelController>("LevelController").ChangeSteering();
        Click("PauseButton");
        Click("Resume");
        Assert.False(Shown("Joystick"));
    }

    [Fact]
    public void LevelButtonsLoadTheRightSceneBehindTheLoadingScreen()
    {
        // Winning key mode on level 8 makes the success window's Next button load level 9.
        CarryKey(Play(8, true));
        Host.Frame();
        Click("SuccessNext");
        Assert.True(Shown("Loading"));
        Host.Frames(2);
        Assert.Equal(9, Game.currentLevel.id);
        Assert.NotNull(Get<CameraFTwo>("MainCamera"));
        GameObject level = Scenes.Built["LevelController"];
        Click("PauseButton");
        Host.Frame();
        Click("PauseRestart");
        Assert.True(Shown("Loading"));
        Host.Frames(2);
        // The old LevelController object is gone after the restart, and the restart also puts the
        // time scale back to 1 after the pause set it to 0.
        Assert.True(level == null);
        Assert.NotNull(Get<CameraFTwo>("MainCamera"));
        Assert.Equal(1f, Time.timeScale);
        Click("PauseButton");
        Host.Frame();
        Click("PauseMenu");
        Assert.True(Shown("Loading"));
        Host.Frames(2);
        // PauseMenu leaves the level and goes back to the scene holding LevelSelection.
        Assert.Null(GameObject.FindGameObjectWithTag("LevelController"));
        Assert.NotNull(GameObject.Find("LevelSelection"));
    }

    [Fact]
    public void LowGraphicsSwitchesOffEffects()
    {
        GameSettings.Graphics = 1;
        Play(0);
        // One frame lets the moon rotation and the water offset prove they do not move on low
        // graphics.
        Host.Frame(1);
        Assert.False(Shown("Clouds"));
        Assert.Equal(LightShadows.None, Get<Light>("Sun").shadows);
        Assert.False(Get<Animation>("Aurora").enabled);
        Assert.Equal(Quaternion.identity, Scenes.Built["Moon"].transform.rotation);
        Assert.Equal(Vector2.zero, Get<Renderer>("Water").material.GetTextureOffset("_MainTex"));
    }

    [Fact]
    public void DecorativeUiAnimates()
    {
        GameObject ball = Play(0);
        Transform title = Scenes.Built["Title"].transform;
        RectTransform button = (RectTransform)Scenes.Built["WideButton"].transform;
        Image back = Get<Image>("BackPlanet");
        Transform asteroid = Scenes.Built["Asteroid"].transform, halo = Scenes.Built["Halo"].transform;
        Assert.False(Shown("LoadingScreen"));
        Assert.InRange(title.localPosition.y, 1, 599);
        Assert.InRange(back.color.a, 0.01f, 0.99f);
        Assert.InRange(button.sizeDelta.x, 1, 399);
        Vector3 a = asteroid.rotation * Vector3.up, h = halo.rotation * Vector3.up;
        Host.Frame(1);
        // The dot product of the up vectors before and after one second is the cosine of the angle
        // turned: π/9 (20°) for the asteroid and π/90 (2°) for the halo.
        Assert.Equal(Math.Cos(Math.PI / 9), Vector3.Dot(a, asteroid.rotation * Vector3.up), 3);
        Assert.Equal(Math.Cos(Math.PI / 90), Vector3.Dot(h, halo.rotation * Vector3.up), 5);
        // After a second the title has slid to 0 from its start at 600, the back planet has faded
        // in to alpha 1, and the button has reached its width of 400.
        Assert.Equal(0, title.localPosition.y, 3);
        Assert.Equal(1, back.color.a, 3);
        Assert.Equal(400, button.sizeDelta.x);
        // Hovering shrinks the button to 380; leaving it brings the button back to 400.
        Get<ButtonAnimation>("WideButton").OnPointerEnter(new PointerEventData());
        Host.Frame(1);
        Assert.Equal(380, button.sizeDelta.x, 3);
        Get<ButtonAnimation>("WideButton").OnPointerExit(new PointerEventData());
        Host.Frame(1);
        Assert.Equal(400, button.sizeDelta.x, 3);
        // Turning the objects off and on restarts their intro: the title goes back to 600 and the
        // back planet to alpha 0.
        title.gameObject.SetActive(false);
        title.gameObject.SetActive(true);
        Assert.Equal(600, title.localPosition.y);
        back.gameObject.SetActive(false);
        back.gameObject.SetActive(true);
        Assert.Equal(0, back.color.a);

        Finish(ball, 10);
        // Right after the finish the star fills are scaled to zero. Star 0 starts its animation on
        // the next frame, while star 2 only starts after a further 0.5 s.
        Assert.Equal(Vector3.zero, Scenes.Built["StarFill 2"].transform.localScale);
        Host.Frame();
        Assert.True(Get<Animation>("Star 0").IsPlaying("Star"));
        Assert.False(Get<Animation>("Star 2").isPlaying);
        Host.Frame(0.5f);
        Assert.True(Get<Animation>("Star 2").IsPlaying("Star"));
    }

    [Fact]
    public void DebugToolsToggleBackgroundAndBall()
    {
        GameObject ball = Play(0);
        Camera cam = Camera.allCameras[0];
        // Each debug call toggles. BlueBox switches between a solid blue background and the skybox
        // with black, and GreenBox does the same with green.
        Get<BlueBox>("BlueBox").ChangeToGreenBox();
        Assert.Equal(CameraClearFlags.Color, cam.clearFlags);
        Assert.Equal(Color.blue, cam.backgroundColor);
        Get<BlueBox>("BlueBox").ChangeToGreenBox();
        Assert.Equal(CameraClearFlags.Skybox, cam.clearFlags);
        Assert.Equal(Color.black, cam.backgroundColor);
        Get<GreenBox>("GreenBox").ChangeToGreenBox();
        Assert.Equal(CameraClearFlags.SolidColor, cam.clearFlags);
        Assert.Equal(Color.green, cam.backgroundColor);
        Get<GreenBox>("GreenBox").ChangeToGreenBox();
        Assert.Equal(CameraClearFlags.Skybox, cam.clearFlags);
        // HideBall hides or shows the ball, the joystick and the flare together.
        Get<HideBall>("HideBall").Hideball();
        Assert.False(ball.activeSelf || Shown("Joystick") || Shown("Flare"));
        Get<HideBall>("HideBall").Hideball();
        Assert.True(ball.activeSelf && Shown("Joystick") && Shown("Flare"));
    }

    [Fact]
    public void AdsShowOnlyWhenLoadedAndTheSecondReloads()
    {
        StartGame();
        AdsController ads = Get<AdsController>("Ads");
        InterstitialAd first = Field<InterstitialAd>(ads, "interstitial"), second = Field<InterstitialAd>(ads, "interstitial2");
        int closed = 0;
        first.OnAdClosed += (sender, args) => closed++;
        // The second call finds the first ad no longer loaded and shows nothing, so the close
        // handler runs only once.
        ads.ShowInter();
        ads.ShowInter();
        Assert.Equal(1, closed);
        Assert.False(first.IsLoaded());
        // Showing the second ad replaces the field with a new, loaded ad, and a later call keeps a
        // loaded one there.
        ads.ShowInter2();
        Assert.False(second.IsLoaded());
        InterstitialAd fresh = Field<InterstitialAd>(ads, "interstitial2");
        Assert.NotSame(second, fresh);
        Assert.True(fresh.IsLoaded());
        ads.ShowInter2();
        Assert.True(Field<InterstitialAd>(ads, "interstitial2").IsLoaded());
        ads.destroyAds();
        Assert.False(Field<InterstitialAd>(ads, "interstitial2").IsLoaded());
    }

    [Fact]
    public void TimeTextIsMinutesAndSeconds()
    {
        // Seconds are cut off (59.9 gives 59) and minutes do not roll over into hours (3725.5
        // gives 62m 5s).
        Assert.Equal("0m 0s", StringConverter.TimeToMinutesAndSeconds(0));
        Assert.Equal("0m 59s", StringConverter.TimeToMinutesAndSeconds(59.9f));
        Assert.Equal("1m 30s", StringConverter.TimeToMinutesAndSeconds(90.5f));
        Assert.Equal("62m 5s", StringConverter.TimeToMinutesAndSeconds(3725.5f));
    }

    [Fact]
    public void StarCountAddsLevelKeyModeAndExtraStarsAndOpensLocks()
    {
        StartGame();
        Assert.Equal(0, Game.NumberOfStars);
        // Three stars come from the 15.5 s finish, one from the key-mode win and one from AddStar,
        // which makes five.
        Finish(Play(0), 15.5f);
        CarryKey(Play(0, true));
        StartGame();
        Get<StarsCounter>("StarsCounter").AddStar();
        Assert.Equal(5, Game.NumberOfStars);
        // The lock of planet 2 needs six stars and is refreshed only by ShowNumber, not by
        // AddStar.
        Assert.True(Shown("PlanetLock 2"));
        Get<StarsCounter>("StarsCounter").AddStar();
        Get<StarsCounter>("StarsCounter").ShowNumber();
        Assert.False(Shown("PlanetLock 2"));
    }

    [Fact]
    public void StarsFollowGoalTimeMultiples()
    {
        // On level 2, a time under 24 s earns three stars, under 36 s two, under 48 s one, and
        // anything slower none. The saved levelStars keeps the best result, which is 3.
        float[] times = { 23.9f, 24.1f, 35.9f, 36.1f, 47.9f, 48.1f };
        int[] stars = { 3, 2, 2, 1, 1, 0 };
        for (int i = 0; i < times.Length; i++)
        {
            Finish(Play(2), times[i]);
            Assert.Equal(stars[i], Enumerable.Range(0, 3).Count(n => Shown("StarFill " + n)));
        }
        Assert.Equal(3, Game.gamedata.levelSvs[2].levelStars);
    }

    [Fact]
    public void BestTimeIsKeptUntilBeaten()
    {
        float[] times = { 25.5f, 30.5f, 15.5f };
        float[] best = { 25.5f, 25.5f, 15.5f };
        for (int i = 0; i < times.Length; i++)
        {
            Finish(Play(0), times[i]);
            Host.Frame(1);
            Assert.Equal(best[i], Game.gamedata.levelSvs[0].bestTime, 2);
            // Only the run that beats the best time shows "new best" and starts its text with
            // "TIME:"; the other runs show "YOUR TIME:".
            Assert.Equal(i == 2, Shown("new") && Shown("best"));
            Assert.StartsWith(i == 2 ? "TIME:" : "YOUR TIME:", Get<Text>("FinishWindow").text);
        }
        StartGame();
        Assert.Equal(15.5f, Game.gamedata.levelSvs[0].bestTime, 2);
    }

    [Fact]
    public void SteeringCyclesJoystickRightLeftAndTilt()
    {
        GameObject ball = Play(0);
        LevelController level = Get<LevelController>("LevelController");
        RectTransform joystick = (RectTransform)Scenes.Built["Joystick"].transform;
        // The default control places the joystick on the right, at anchor 0.83. The cycle then
        // goes 2, 1, 0.
        Assert.Equal(new Vector2(0.83f, 0.28f), joystick.anchorMin);
        int[] controls = { 2, 1, 0 };
        string[] sprites = { "Tilt", "Joystick", "Joystick" };
        float[] anchors = { 0.17f, 0.17f, 0.83f };
        for (int i = 0; i < 3; i++)
        {
            level.ChangeSteering();
            Assert.Equal(controls[i], GameSettings.Control);
            // Control 1, tilt, hides the joystick and turns off the ball's joystick input, but
            // leaves the anchor where it was.
            Assert.Equal(controls[i] != 1, Shown("Joystick"));
            Assert.Equal(controls[i] != 1, ball.GetComponent<Ball>().joysticOn);
            Assert.Equal(sprites[i], Get<Image>("CameraToggle").sprite.name);
            Assert.Equal(anchors[i], joystick.anchorMin.x);
        }
    }

    [Fact]
    public void KeyModeFailureBlocksSuccess()
    {
        GameObject ball = Play(0, true);
        // Level 0's key-mode time runs out within 40 s, which shows the failure window and blocks
        // the ball.
        Host.Frame(40);
        Assert.True(Shown("keyModeFailure"));
        Assert.False(Shown("timer") || Shown("Joystick"));
        Assert.True(ball.GetComponent<Ball>().blocked);
        // After the failure neither the key hole's hint nor a full key delivery does anything, and
        // no key star is saved.
        Scenes.Built["KeyHole"].SendMessage("OnCollisionEnter", new Collision(ball));
        Assert.False(Get<Animation>("keymodeInfo").isPlaying);
        CarryKey(ball);
        Assert.False(Shown("keyModeSuccess"));
        Assert.Equal(0, Game.gamedata.levelSvs[0].keyModeStar);
    }

    [Fact]
    public void PauseIsRefusedOverAResultWindow()
    {
        foreach (string window in new[] { "FinishWindow", "keyModeFailure", "keyModeSuccess" })
        {
            GameObject ball = Play(0, window != "FinishWindow");
            if (window == "FinishWindow")
            {
                Finish(ball, 10);
            }
            else if (window == "keyModeFailure")
            {
                // 41 s is enough to run past the level 0 key-mode limit.
                Host.Frame(41);
            }
            else
            {
                CarryKey(ball);
            }
            Assert.True(Shown(window));
            Click("PauseButton");
            Assert.False(Shown("Pause"));
            // The back key is refused as well, and the game keeps running at time scale 1.
            BackKey();
            Assert.False(Shown("Pause"));
            Assert.Equal(1f, Time.timeScale);
        }
    }
}

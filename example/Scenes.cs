/*
 * Plays the part of the engine's scene files: builds in code the objects that the game's scenes
 * hold, with only what the scripts look up, hold or sit on (tags, names, children, public fields).
 * There is no art: sprites, clips and colours are blank placeholders.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds, on request by scene name, the objects of the menu scene "Main" or of a numbered level
/// scene. Every object goes through Node, which also records it in Built under its name, so Get and
/// the program can reach it later. The small helpers return the object they were given or made, so
/// Ui, Hidden and Tagged calls nest inside one another. Main builds the controller with its 30
/// levels and 4 balls, the menus and their scroll content. A level builds hidden windows, the
/// joystick, the planet and path spheres and the key pieces. Both end with the shared decor.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Masks built from this layer are 1 &lt;&lt; 8 = 256, the bit Physics.Raycast tests against
    /// each object's layer.
    /// </summary>
    public const int PathLayer = 8;

    // The objects of the scenes built so far, by name, for the program and the tests to reach.
    public static readonly Dictionary<string, GameObject> Built = new Dictionary<string, GameObject>();

    /// <summary>
    /// Throws KeyNotFoundException for a name no scene has built; T may be an interface, as
    /// Program's Click uses.
    /// </summary>
    public static T Get<T>(string name)
    {
        return Built[name].GetComponent<T>();
    }

    /// <summary>
    /// "Main" builds the menu scene and any other name must parse as a level id: "25" builds level
    /// 25, while a name such as "Menu" throws FormatException.
    /// </summary>
    public static void Build(string name)
    {
        if (name == "Main")
        {
            BuildMain();
        }
        else
        {
            BuildLevel(int.Parse(name));
        }
    }

    /// <summary>
    /// A later object with the same name replaces the earlier entry in Built, and nothing here
    /// removes entries. So Decor's objects, built in every scene, map to their newest copy, while
    /// names a newer scene lacks keep pointing at old objects.
    /// </summary>
    static GameObject Node(string name, GameObject parent, params Type[] parts)
    {
        GameObject node = new GameObject(name, parts);
        node.transform.parent = parent == null ? null : parent.transform;
        Built[name] = node;
        return node;
    }

    static GameObject Ui(string name, GameObject parent, params Type[] parts)
    {
        // RectTransform is put first, so Ui("X", p, typeof(Text)) yields components RectTransform
        // then Text.
        return Node(name, parent, parts.Prepend(typeof(RectTransform)).ToArray());
    }

    static GameObject Hidden(GameObject node)
    {
        node.SetActive(false);
        return node;
    }

    static GameObject Tagged(GameObject node, string tag)
    {
        node.tag = tag;
        return node;
    }

    static AudioSource Sound(string name, GameObject parent, float seconds)
    {
        AudioSource source = Node(name, parent, typeof(AudioSource)).GetComponent<AudioSource>();
        // 44100 samples per second at 44100 Hz makes the clip's length equal to seconds: 0.5 gives
        // 22050 samples, or 0.5 s. The int cast drops any fractional sample.
        source.clip = AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
        return source;
    }

    static Animation Animated(GameObject node, params string[] states)
    {
        Animation animation = node.AddComponent<Animation>();
        foreach (string state in states)
        {
            // Each state gets its own clip of length 1, stored under the state's name.
            animation.AddClip(new AnimationClip { name = state, length = 1 }, state);
        }
        return animation;
    }

    static void BuildMain()
    {
        GameObject controllerObject = Node("GameController", null);
        GameController controller = controllerObject.AddComponent<GameController>();
        // Level i needs 3i stars, has a goal of 20 + 2i seconds and a key-mode goal of 40 + 2i.
        // Level 0 ("Planet 1") is free with goals of 20 s and 40 s; level 29 ("Planet 30") needs
        // 87 stars with goals of 78 s and 98 s.
        controller.levels = Enumerable.Range(0, 30).Select(id => new Level { id = id, name = "Planet " + (id + 1), starsToUnlock = id * 3, goalTime = 20 + id * 2, keyModeGoalTime = 40 + id * 2 }).ToArray();
        // The prefabs sit under an inactive parent, so they are not active in the hierarchy while
        // only serving as templates.
        GameObject prefabs = Hidden(Node("Prefabs", controllerObject));
        // Costs are indexed by ball id, and the array's length sets the number of balls, here 4;
        // the first ball is free.
        int[] ballCosts = { 0, 3, 10, 25 };
        controller.balls = Enumerable.Range(0, ballCosts.Length).Select(id => new BallsData { id = id, name = "Ball " + (id + 1), starsToUnlock = ballCosts[id], prefab = BallPrefab(id, prefabs) }).ToArray();

        GameObject soundsObject = Node("MenuSounds", null);
        MenuSounds sounds = soundsObject.AddComponent<MenuSounds>();
        // Menu clip lengths in seconds: music 60, star 0.5, click 0.2, scroll 0.3.
        sounds.menuSound = Sound("MenuMusic", soundsObject, 60);
        sounds.starColl = Sound("StarSound", soundsObject, 0.5f);
        sounds.btnClick = Sound("ClickSound", soundsObject, 0.2f);
        sounds.menuScroll = Sound("ScrollSound", soundsObject, 0.3f);

        GameObject levelSelection = Ui("LevelSelection", null);
        SelectionMenu selection = levelSelection.AddComponent<SelectionMenu>();
        GameObject content = Ui("LevelsContent", levelSelection);
        LevelScroll scroll = content.AddComponent<LevelScroll>();
        scroll.levelsContentAdjust = 520;
        scroll.oneLevelDistance = 450;
        scroll.speed = 10;
        scroll.drag = 600;
        scroll.scrollSpeed = 120;
        scroll.menuSounds = sounds;
        selection.lscroll = scroll;
        selection.levelsContent = (RectTransform)content.transform;
        selection.RateWindow = Hidden(Ui("RateWindow", levelSelection));
        // One planet per level. The objects are named from 0 while level names count from 1, so
        // "PlanetLock 0" belongs to "Planet 1".
        for (int id = 0; id < 30; id++)
        {
            GameObject planetObject = Ui("Planet " + id, content, typeof(Image));
            UiPlanet planet = planetObject.AddComponent<UiPlanet>();
            planet.id = id;
            planet.ls = scroll;
            planet.transparent = Color.clear;
            planet.dark = new Color(0.3f, 0.3f, 0.3f);
            planet.glowImg = Ui("PlanetGlow " + id, planetObject, typeof(Image)).GetComponent<Image>();
            // Glows start fully transparent.
            planet.glowImg.color = Color.clear;
            planet.lockObject = Ui("PlanetLock " + id, planetObject, typeof(Image));
            planet.starsInfo = Ui("PlanetStarsInfo " + id, planetObject, typeof(Text));
            planet.starsInfoTxt = planet.starsInfo.GetComponent<Text>();
        }

        GameObject infoObject = Ui("LevelInfo", levelSelection);
        LevelInfoUi info = infoObject.AddComponent<LevelInfoUi>();
        info.ls = scroll;
        // The info panel and the selection menu share the same content RectTransform.
        info.rt = selection.levelsContent;
        info.bestTimeWindow = Ui("BestTimeWindow", infoObject);
        info.bestTime = Ui("BestTime", info.bestTimeWindow, typeof(Text)).GetComponent<Text>();
        info.keyModeWindow = Ui("KeyModeWindow", infoObject);
        info.keyModeStar = Ui("KeyModeStar", info.keyModeWindow);
        info.playWindow = Ui("PlayWindow", infoObject);
        info.playButton = Ui("PlayButton", info.playWindow, typeof(Button)).GetComponent<Button>();
        info.playWindowDis = Ui("PlayWindowDis", infoObject);
        info.starsWindow = Ui("StarsWindow", infoObject);
        info.levelStars = Enumerable.Range(0, 3).Select(i => Ui("LevelStar " + i, info.starsWindow)).ToArray();
        info.nameWindow = Ui("NameWindow", infoObject);
        info.planetName = Ui("PlanetName", info.nameWindow, typeof(Text)).GetComponent<Text>();

        GameObject counterObject = Ui("StarsCounter", null, typeof(Text));
        counterObject.AddComponent<StarsCounter>().star = Ui("CounterStar", counterObject);
        // The star shop starts hidden and is reached only through gameMenu.starShopWindow.
        GameObject starShop = Hidden(Ui("StarShop", null));

        // The main menu starts hidden.
        GameObject mainMenuObject = Hidden(Ui("MainMenu", null));
        mainMenuObject.AddComponent<Menu>();
        MainMenu mainMenu = mainMenuObject.AddComponent<MainMenu>();
        mainMenu.settingsWindow = Hidden(Ui("Settings", mainMenuObject));
        SettingWindUpdate settings = mainMenu.settingsWindow.AddComponent<SettingWindUpdate>();
        // The settings window field points back at the object the component sits on.
        settings.window = mainMenu.settingsWindow;
        settings.hBtn = Ui("HighGraphics", settings.window, typeof(Image));
        settings.lBtn = Ui("LowGraphics", settings.window, typeof(Image));
        settings.jBtn = Ui("JoystickRight", settings.window, typeof(Image));
        settings.jBtnL = Ui("JoystickLeft", settings.window, typeof(Image));
        settings.tBtn = Ui("Tilt", settings.window, typeof(Image));
        settings.mBtn = Ui("MusicSlider", settings.window, typeof(Slider));
        settings.sBtn = Ui("SoundSlider", settings.window, typeof(Slider));
        // Through these listeners, setting a slider's value reaches ChangeMusic or ChangeSound, as
        // Program relies on for music.
        settings.mBtn.GetComponent<Slider>().onValueChanged.AddListener(settings.ChangeMusic);
        settings.sBtn.GetComponent<Slider>().onValueChanged.AddListener(settings.ChangeSound);
        settings.gA = new Sprite { name = "GraphicsOn" };
        settings.gD = new Sprite { name = "GraphicsOff" };
        settings.jBtnA = new Sprite { name = "JoystickOn" };
        settings.jBtnD = new Sprite { name = "JoystickOff" };
        settings.tBtnA = new Sprite { name = "TiltOn" };
        settings.tBtnD = new Sprite { name = "TiltOff" };

        GameObject gameMenuObject = Node("GameMenu", null);
        // The MainShow and MainHide states are added before GameMenu is attached, so the Animation
        // is already on the object when GameMenu arrives.
        Animated(gameMenuObject, "MainShow", "MainHide");
        GameMenu gameMenu = gameMenuObject.AddComponent<GameMenu>();
        gameMenu.mainMenu = mainMenuObject;
        // LevelSelect is a separate empty root, distinct from the "LevelSelection" object that
        // holds SelectionMenu.
        gameMenu.levelSelect = Ui("LevelSelect", null);
        gameMenu.starShopWindow = starShop;
        // MainMenu and GameMenu are linked both ways: gameMenu.mainMenu above, mainMenu.gameMenu
        // here.
        mainMenu.gameMenu = gameMenu;

        GameObject ballSelection = Ui("BallSelection", null);
        BallSelectionMenu ballMenu = ballSelection.AddComponent<BallSelectionMenu>();
        GameObject ballsContent = Ui("BallsContent", ballSelection);
        BallScroll ballScroll = ballsContent.AddComponent<BallScroll>();
        ballScroll.oneLevelDistance = 300;
        ballScroll.speed = 10;
        ballScroll.drag = 600;
        ballScroll.scrollSpeed = 120;
        ballScroll.menuSounds = sounds;
        ballMenu.bScroll = ballScroll;
        // One UiBall per entry in ballCosts, so 4, with ids matching the BallsData ids.
        for (int id = 0; id < ballCosts.Length; id++)
        {
            UiBall ball = Ui("UiBall " + id, ballsContent).AddComponent<UiBall>();
            ball.id = id;
            ball.ls = ballScroll;
            ball.transparent = Color.clear;
            ball.white = Color.white;
            ball.glowImg = Ui("BallGlow " + id, ball.gameObject, typeof(Image)).GetComponent<Image>();
            ball.glowImg.color = Color.clear;
            ball.lockObject = Ui("BallLock " + id, ball.gameObject);
            ball.starsInfo = Ui("BallStarsInfo " + id, ball.gameObject, typeof(Text));
            ball.starsInfoTxt = ball.starsInfo.GetComponent<Text>();
            ball.nameTxt = Ui("BallName " + id, ball.gameObject, typeof(Text)).GetComponent<Text>();
        }

        Node("Ads", null, typeof(AdsController));
        Node("MenuCamera", null, typeof(Camera), typeof(MenuCamera));
        Decor();
    }

    static GameObject BallPrefab(int id, GameObject prefabs)
    {
        // Each prefab carries the Player tag, which is how the program finds the ball once a level
        // has one.
        GameObject prefab = Tagged(Node("Ball prefab " + id, prefabs, typeof(Rigidbody), typeof(SphereCollider)), "Player");
        Ball ball = prefab.AddComponent<Ball>();
        // Speed grows by one per ball: ball 0 has 10 and ball 3 has 13.
        ball.speed = 10 + id;
        ball.tiltSensitivity = 3;
        Gravity gravity = prefab.AddComponent<Gravity>();
        // The gravity mask is the path layer bit, 256, and the update time is 0.1 s.
        gravity.lm = 1 << PathLayer;
        gravity.gravityUpdateTime = 0.1f;
        return prefab;
    }

    // Decorative and graphics-dependent objects that both kinds of scene hold.
    static void Decor()
    {
        Node("Sun", null, typeof(Light), typeof(LightsShadowSwitch));
        Node("Clouds", null, typeof(GraphicSwitch));
        Animated(Node("Aurora", null), "Aurora").gameObject.AddComponent<AnimationSwitch>();
        Node("Moon", null).AddComponent<Rotate>().ySpeed = 1;
        Node("Water", null, typeof(MeshRenderer)).AddComponent<WaterFlow>().xSpeed = 0.1f;
        Node("Asteroid", null).AddComponent<RotateObject>().speed = 20;
        Ui("Halo", null, typeof(RotateThis));
        Ui("BackPlanet", null, typeof(Image)).AddComponent<BehindPlanetOne>().speed = 2;
        SlideTo title = Ui("Title", null).AddComponent<SlideTo>();
        title.targetPos = new Vector3(0, 600, 0);
        title.speed = 5;
        GameObject button = Ui("WideButton", null);
        ((RectTransform)button.transform).sizeDelta = new Vector2(400, 100);
        button.AddComponent<ButtonAnimation>();
        // The pointer object aims at the wide button built just above.
        Node("Pointer", null).AddComponent<DirectionObject>().target = button;
        Sound("Whoosh", null, 0.5f).gameObject.AddComponent<SoundVolumeChanger>();
        Ui("LoadingScreen", null, typeof(loading));
    }

    static void BuildLevel(int id)
    {
        Node("UiCamera", null, typeof(Camera));
        GameObject ui1 = Tagged(Ui("UI_1", null), "UI_1");
        // One hidden loading screen is shared by every LevelButton in the level.
        GameObject loadingScreen = Hidden(Ui("Loading", ui1, typeof(loading)));
        // The finish window is a hidden Text whose text the program reads once a run ends.
        GameObject finish = Hidden(Ui("FinishWindow", ui1, typeof(Text)));
        GameObject next = LevelButton("NextButton", finish, loadingScreen);
        next.GetComponent<LevelButtonHelper>().nextLevel = true;
        // Next starts non-interactable, and its hidden NextLock child holds the NeededStars text.
        next.GetComponent<Button>().interactable = false;
        Ui("NeededStars", Hidden(Ui("NextLock", next)), typeof(Text));
        GameObject stars = Ui("stars", finish);
        // Three stars, each with a "Star" animation state. Their hidden StarFill children wait 0,
        // 0.2 and 0.4 s, and the program counts how many of those fills are active.
        for (int i = 0; i < 3; i++)
        {
            GameObject star = Ui("Star " + i, stars);
            Animated(star, "Star");
            Hidden(Ui("StarFill " + i, star)).AddComponent<Star>().waitTime = 0.2f * i;
        }
        // The "new" and "best" markers start hidden; the program reads "new" as the new-best flag.
        Hidden(Ui("new", finish));
        Hidden(Ui("best", finish));
        LevelButton("FinishRestart", finish, loadingScreen).GetComponent<LevelButtonHelper>().restart = true;
        LevelButton("FinishMenu", finish, loadingScreen).GetComponent<LevelButtonHelper>().goToMenu = true;
        GameObject pause = Hidden(Ui("Pause", ui1));
        // Resume and PauseButton carry the same pause flag, while restart and menu buttons appear
        // in both the finish and pause windows.
        LevelButton("Resume", pause, loadingScreen).GetComponent<LevelButtonHelper>().pause = true;
        LevelButton("PauseRestart", pause, loadingScreen).GetComponent<LevelButtonHelper>().restart = true;
        LevelButton("PauseMenu", pause, loadingScreen).GetComponent<LevelButtonHelper>().goToMenu = true;
        Ui("timer", ui1, typeof(Text), typeof(KeyModeTimer));
        // The key-mode hint starts hidden with a "KeyInfo" state; the program checks whether it
        // plays after the keyhole is touched without the key.
        Animated(Hidden(Ui("keymodeInfo", ui1)), "KeyInfo");
        // Failure offers only a restart, while success offers next level or menu.
        GameObject failure = Hidden(Ui("keyModeFailure", ui1));
        LevelButton("FailureRestart", failure, loadingScreen).GetComponent<LevelButtonHelper>().restart = true;
        GameObject success = Hidden(Ui("keyModeSuccess", ui1));
        LevelButton("SuccessNext", success, loadingScreen).GetComponent<LevelButtonHelper>().nextLevel = true;
        LevelButton("SuccessMenu", success, loadingScreen).GetComponent<LevelButtonHelper>().goToMenu = true;
        LevelButton("PauseButton", ui1, loadingScreen).GetComponent<LevelButtonHelper>().pause = true;
        GameObject ui2 = Tagged(Ui("UI_2", null), "UI_2");
        Hidden(Ui("BackShine", ui2));
        Hidden(Ui("BackShineTwo", ui2));

        GameObject joystickObject = Tagged(Ui("Joystick", null, typeof(Image)), "Joystick");
        Joystic joystick = joystickObject.AddComponent<Joystic>();
        joystick.joyBall = Ui("JoyBall", joystickObject, typeof(Image), typeof(JoysticImg));
        // The joystick knob is limited to 100 units from its centre.
        joystick.ballMaxDist = 100;
        joystick.ballReturnSpeed = 10;
        Tagged(Ui("CameraToggle", null, typeof(Image)), "CameraToggle");
        Slider zoom = Tagged(Ui("CameraSlider", null, typeof(Slider)), "CameraSlider").GetComponent<Slider>();
        zoom.minValue = 1.5f;
        // Camera zoom ranges from 1.5 to 5.
        zoom.maxValue = 5;

        // The planet (radius 9) and path (radius 10) are both centred at the origin. StartPoint
        // (0,10,0), EndPoint (10,0,0), Key (0,0,10) and KeyHole (0,0,-10) all sit 10 units out, on
        // the path sphere's surface, with key and keyhole on opposite sides.
        Tagged(Node("Planet", null, typeof(SphereCollider)), "Planet").GetComponent<SphereCollider>().radius = 9;
        Tagged(Node("Path", null, typeof(SphereCollider), typeof(MeshRenderer)), "Path").GetComponent<SphereCollider>().radius = 10;
        Tagged(Node("StartPoint", null, typeof(MeshRenderer)), "StartPoint").transform.position = new Vector3(0, 10, 0);
        Tagged(Node("EndPoint", null, typeof(MeshRenderer)), "EndPoint").transform.position = new Vector3(10, 0, 0);
        GameObject key = Tagged(Node("Key", null, typeof(AudioSource), typeof(SphereCollider)), "Key");
        key.transform.position = new Vector3(0, 0, 10);
        // A trigger, so the key is reached through OnTriggerEnter, which is how the program picks
        // it up.
        key.GetComponent<SphereCollider>().isTrigger = true;
        // 22050 samples at 44100 Hz makes a 0.5 s key sound.
        key.GetComponent<AudioSource>().clip = AudioClip.Create("KeySound", 22050, 1, 44100, false);
        key.AddComponent<Key>().speed = 5;
        key.GetComponent<Key>().adjust = 1.1f;
        Tagged(Node("KeyHole", null, typeof(SphereCollider), typeof(KeyHole)), "KeyHole").transform.position = new Vector3(0, 0, -10);
        // A single 90-second stereo track.
        Tagged(Node("LvlMusic", null, typeof(AudioSource)), "LvlMusic").AddComponent<MusicVolumeChanger>().musics = new[] { AudioClip.Create("LevelMusic", 44100 * 90, 2, 44100, false) };
        Tagged(Node("Flare", null), "Flare");

        // StringConverter shares the controller's object.
        LevelController level = Tagged(Node("LevelController", null, typeof(StringConverter)), "LevelController").AddComponent<LevelController>();
        // The same 256 mask as the ball's gravity.
        level.LM = 1 << PathLayer;
        level.tiltS = new Sprite { name = "Tilt" };
        level.joyS = new Sprite { name = "Joystick" };

        GameObject cameraObject = Tagged(Node("MainCamera", null, typeof(Camera)), "MainCamera");
        // Levels 9, 19 and 29 get the cube camera with its CameraPos and trigger CubeCenter; every
        // other level gets CameraF.
        if (id % 10 == 9)
        {
            CameraFTwo cubeCamera = cameraObject.AddComponent<CameraFTwo>();
            cubeCamera.speed = 5;
            cubeCamera.lookAtSpeed = 6;
            Tagged(Node("CameraPos", null), "CameraPos").transform.position = new Vector3(0, 0, -30);
            Tagged(Node("CubeCenter", null, typeof(SphereCollider)), "CubeCenter").GetComponent<SphereCollider>().isTrigger = true;
        }
        else
        {
            cameraObject.AddComponent<CameraF>();
        }
        PlayerTopGizmo gizmo = Node("PlayerTopGizmo", null).AddComponent<PlayerTopGizmo>();
        gizmo.speed = 5;
        Node("BlueBox", null, typeof(BlueBox));
        Node("GreenBox", null, typeof(GreenBox));
        Node("HideBall", null, typeof(HideBall));
        Decor();
    }

    static GameObject LevelButton(string name, GameObject parent, GameObject loadingScreen)
    {
        // Every level button is a Button with a LevelButtonHelper. Callers then set one flag on
        // the helper (restart, goToMenu, pause or nextLevel) to pick its action.
        GameObject button = Ui(name, parent, typeof(Button));
        button.AddComponent<LevelButtonHelper>().loading = loadingScreen;
        return button;
    }
}

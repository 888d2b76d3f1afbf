// The host's part of the editor: the game's scenes, built in code in build order, with the objects,
// tags, components and field values the editor's scenes hold. The match scenes are in
// MatchScene.cs.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Registers a builder for every build index and holds the builders for the intro, menu, credits
/// and test scenes. Register must run before any load, because Engine.LoadScene looks the index up,
/// runs its builder and then wakes the objects it made. The main menu and match scenes start from
/// Common, which gives the GameManager its starting values and the rebindable keys' prefab.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Position in this array is the build index, and MatchScene picks its extras by comparing
    /// these strings.
    /// </summary>
    public static readonly string[] Names =
    {
        "Intro", "Scene 0 - MainMenu", "Scene1 - ShowDown", "Scene2 - CavedIn", "Scene3 - CogWheels",
        "Scene4 - Likvidous", "Scene5 - Underground", "SceneX - TutorialTrack", "Credits", "MenuTest"
    };

    public static void Register()
    {
        Engine.RegisterScene(0, Names[0], Intro);
        Engine.RegisterScene(1, Names[1], MainMenuScene);
        for (int i = 2; i <= 7; i++)
        {
            // Each pass needs its own copy: otherwise every lambda would capture the one loop
            // variable i, which is 8 by the time any builder runs, and every match scene would
            // build index 8.
            int index = i;
            Engine.RegisterScene(i, Names[i], () => MatchScene.Build(index));
        }
        Engine.RegisterScene(8, Names[8], Credits);
        Engine.RegisterScene(9, Names[9], MenuTest);
    }

    static void Intro()
    {
        IntroMovie intro = Build.Add<IntroMovie>(Build.Obj("IntroMovie"));
        intro.waitTime = 6;
        GameObject splash = Build.Obj("SplashScreen");
        SplashScreen splashScreen = Build.Add<SplashScreen>(splash);
        splashScreen.text = splash.AddComponent<GUIText>();
        splashScreen.speed = 0.2f;
        splashScreen.startPos = new Vector2(0.5f, -0.1f);
        splashScreen.endPos = new Vector2(0.5f, 0.1f);
    }

    static void Credits()
    {
        Build.Add<Credits>(Build.Obj("Credits")).timer = 5;
    }

    static void MenuTest()
    {
        GameObject menu = Build.Obj("MenuTest");
        Build.Add<MenuTest1>(menu);
        Build.Add<FadeWholeScreen>(menu);
    }

    static void MainMenuScene()
    {
        Common(true);
        Build.Add<MusicPlayer>(Build.Sound("MusicPlayer"));
        Build.Add<GravityNeedle>(Build.Obj("GravityNeedle", null, null, 0, -2));
    }

    /// <summary>What every scene after the intro holds: the GameManager with its scripts and the
    /// rebindable keys' prefab, the GUI scaler, the audio listener and the MainMenu object.</summary>
    public static void Common(bool mainMenu)
    {
        GameObject manager = Build.Obj("GameManager", "GameManager");
        Build.Add<ConfigManager>(manager);
        GameManagerScript gm = Build.Add<GameManagerScript>(manager);
        gm.rebindableManager1 = RebindableKeys();
        gm.player1ShipsLeft = gm.player2ShipsLeft = 3;
        gm.player1Health = gm.player2Health = 100;
        gm.player1FuelMax = gm.player2FuelMax = 100;
        gm.player1AmmoMax = gm.player2AmmoMax = 200;
        gm.player1MissileMax = gm.player2MissileMax = 8;
        Build.Add<ScoreManager>(manager);
        Build.Add<ProfilesManager>(manager);
        Build.Add<PauseMenu>(manager);
        EscapeMenu escapeMenu = Build.Add<EscapeMenu>(manager);
        // The escape menu stays off in the main menu and on in matches. The rebinding menu and
        // gamepad detection start disabled in every scene.
        escapeMenu.enabled = !mainMenu;
        RebindingMenu rebindingMenu = Build.Add<RebindingMenu>(manager);
        rebindingMenu.enabled = false;
        rebindingMenu.gamepadInputsXbox = Build.Textures("xbox", 6);
        rebindingMenu.gamepadInputsLogitech = Build.Textures("logitech", 6);
        rebindingMenu.gamepadNumberP1 = GamepadInput.GamePad.Index.One;
        rebindingMenu.gamepadNumberP2 = GamepadInput.GamePad.Index.Two;
        Build.Add<GamepadDetect>(manager).enabled = false;
        Build.Add<FadeWholeScreen>(manager);
        Build.Add<ScoreBoxManager>(manager);
        Build.Add<ProfileSelectionMenu1>(manager);
        Build.Add<ProfileSelectionMenu2>(manager);

        GameObject screen = Build.Obj("ScreenResolution", "ScreenResolution");
        Build.Add<AspectUtility>(screen);
        Build.Add<ScreenResolution>(screen);

        GameObject listener = Build.Obj("AudioListener", "AudioListener");
        Build.Add<AudioFade>(listener);
        listener.AddComponent<AudioSource>();

        GameObject menu = Build.Obj("MainMenu", "MainMenu");
        // The escape menu is given the MainMenu component as soon as it exists, in both kinds of
        // scene that use Common.
        escapeMenu.mainMenu = Build.Add<MainMenu>(menu);
        menu.AddComponent<AudioSource>();
        if (mainMenu)
        {
            LevelSelector selector = Build.Add<LevelSelector>(menu);
            selector.selection = 1;
            selector.scroll = 0;
            // This takes as many textures as listOfLevels has entries, so that array must already
            // be set when Build.Add returns.
            selector.levelPictures = Build.Textures("level", selector.listOfLevels.Length);
            Build.Add<DeleteProfileManager>(menu);
            menu.AddComponent<GUIText>();
        }
    }

    /// <summary>The rebindable keys' prefab: player 1 on W A S D with F and G to fire, player 2 on
    /// the arrows with right Control and right Shift.</summary>
    static GameObject RebindableKeys()
    {
        GameObject keys = Build.Obj("RebindableManager", "rebindableManager");
        RebindableData data = Build.Add<RebindableData>(keys);
        string[] inputs = { "keyLeft", "keyRight", "keyUp", "keyDown", "keyFire1", "keyFire2" };
        KeyCode[] player1 = { KeyCode.A, KeyCode.D, KeyCode.W, KeyCode.S, KeyCode.F, KeyCode.G };
        KeyCode[] player2 = { KeyCode.LeftArrow, KeyCode.RightArrow, KeyCode.UpArrow, KeyCode.DownArrow, KeyCode.RightControl, KeyCode.RightShift };
        // Entries pair up by position: i = 4 gives "pc1keyFire1" on F and "pc2keyFire1" on
        // RightControl. Player 1's six entries come first in defaultKeys.
        for (int i = 0; i < 6; i++) data.defaultKeys.Add(new RebindableKey { inputName = "pc1" + inputs[i], input = player1[i] });
        for (int i = 0; i < 6; i++) data.defaultKeys.Add(new RebindableKey { inputName = "pc2" + inputs[i], input = player2[i] });
        return Build.Prefab(keys);
    }
}

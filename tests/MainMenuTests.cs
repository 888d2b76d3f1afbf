/*
 * Drives the main menu through the GameTest helpers by pressing keys and waiting. It then reads
 * the menu's fields, PlayerPrefs, engine settings and the GUI draw log. Each test loads the menu
 * scene and waits a moment before the first key, so focus starts on entry 0. The main list holds
 * entries 0 to 4 and wraps at both ends, and the comments trace the focus press by press. Several
 * tests then load the match scene to see a saved setting arrive there.
 */
using UnityEngine;
using Xunit;

public class MainMenuTests : GameTest
{
    /// <summary>
    /// Looked up again on every read rather than cached, so each assertion sees the MainMenu of the
    /// scene loaded at that moment.
    /// </summary>
    static MainMenu Menu { get { return Get<MainMenu>("MainMenu"); } }

    [Fact]
    public void ListWrapsWithASoundOpensPagesGoesBackAndQuitAsks()
    {
        Load(1);
        Wait(0.2f);
        // From 0, Up wraps to 4 and plays the navigation clip, and Down wraps back to 0.
        Press(KeyCode.UpArrow);
        Assert.Equal(4, Menu.mainFocus);
        Assert.Equal("menuAudioNav", Menu.audio.clip.name);
        Press(KeyCode.DownArrow);
        Assert.Equal(0, Menu.mainFocus);
        Press(KeyCode.UpArrow);
        // Up gives 4, the quit entry; Return asks QUIT? and a second Return answers no.
        Press(KeyCode.Return);
        Assert.True(Menu.quit);
        Assert.True(Drawn("QUIT?"));
        Press(KeyCode.Return);
        Assert.False(Menu.quit || Engine.HasQuit);
        // Three Downs from 4 wrap through 0 and 1 to 2, which opens options; Escape closes it.
        Press(KeyCode.DownArrow); Press(KeyCode.DownArrow); Press(KeyCode.DownArrow); Press(KeyCode.Return);
        Assert.True(Menu.optionsMenu);
        Press(KeyCode.Escape);
        Assert.False(Menu.optionsMenu);
        // Three Ups from 2 go 1, 0, then wrap to 4; Left moves the answer to yes, so Return quits.
        Press(KeyCode.UpArrow); Press(KeyCode.UpArrow); Press(KeyCode.UpArrow); Press(KeyCode.Return);
        Press(KeyCode.LeftArrow); Press(KeyCode.Return);
        Assert.True(Engine.HasQuit);
    }

    [Fact]
    public void TrackChoiceStepsWithinItsEndsAndLoadsSelectionPlusOneAfterTheFade()
    {
        Load(1);
        Wait(0.2f);
        Press(KeyCode.Return);
        Wait(0.1f);
        LevelSelector selector = Get<LevelSelector>("MainMenu");
        // Left at the lowest selection, 1, changes nothing; six Rights stop at 5 and raise
        // rightEnd instead of wrapping, and three Lefts leave 2.
        Press(KeyCode.LeftArrow);
        Assert.Equal(1, selector.selection);
        for (int i = 0; i < 6; i++) Press(KeyCode.RightArrow);
        Assert.Equal(5, selector.selection);
        Assert.True(Menu.rightEnd);
        Press(KeyCode.LeftArrow); Press(KeyCode.LeftArrow); Press(KeyCode.LeftArrow);
        Press(KeyCode.Return);
        // At 1.4 seconds the menu scene is still loaded, so the track only arrives after the fade.
        Wait(1.4f);
        Assert.Equal(1, Application.loadedLevel);
        Wait(0.2f);
        Assert.Equal("Scene2 - CavedIn", Application.loadedLevelName);
    }

    [Fact]
    public void TutorialLoadsTheTutorialTrack()
    {
        Load(1);
        Wait(0.2f);
        Press(KeyCode.DownArrow);
        Press(KeyCode.Return);
        Wait(1.6f);
        Assert.Equal("SceneX - TutorialTrack", Application.loadedLevelName);
    }

    [Fact]
    public void GravityChangesWithinItsBoundsIsSavedTurnsTheNeedleAndSetsTheNextMatch()
    {
        Load(1);
        Wait(0.2f);
        Press(KeyCode.Return);
        // Three Ups give 9, stored at once; three more stop at the bound 10, and twelve Downs stop
        // at 1.
        for (int i = 0; i < 3; i++) Press(KeyCode.UpArrow);
        Assert.Equal(9, GameManagerScript.gravity);
        Assert.Equal(9, PlayerPrefs.GetFloat("Gravity"));
        Wait(1);
        // eulerAngles.z is reported between 0 and 360, so subtracting 360 gives the negative angle
        // being compared.
        Assert.Equal(-162, Obj("GravityNeedle").transform.rotation.eulerAngles.z - 360, 0);
        for (int i = 0; i < 3; i++) Press(KeyCode.UpArrow);
        Assert.Equal(10, GameManagerScript.gravity);
        for (int i = 0; i < 12; i++) Press(KeyCode.DownArrow);
        Assert.Equal(1, GameManagerScript.gravity);
        // One Up from 1 gives 2, which the match scene applies as a Physics.gravity of -2 on y.
        Press(KeyCode.UpArrow);
        Load(2);
        Wait(0.1f);
        Assert.Equal(new Vector3(0, -2, 0), Physics.gravity);
    }

    [Fact]
    public void SoundVolumesChangeAreSavedAndTheMusicAndListenerFollow()
    {
        Load(1);
        Wait(6);
        MusicPlayer music = Get<MusicPlayer>("MusicPlayer");
        Assert.True(music.audio.isPlaying);
        // Focus 2 opens options and the next Return opens sound. Five Lefts give ambience 0.5 and
        // one Left on the next row gives sfx 0.9, saved and pushed to the music source and the
        // listener.
        Press(KeyCode.DownArrow); Press(KeyCode.DownArrow); Press(KeyCode.Return); Press(KeyCode.Return);
        for (int i = 0; i < 5; i++) Press(KeyCode.LeftArrow);
        Press(KeyCode.DownArrow);
        Press(KeyCode.LeftArrow);
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("ambienceVolume"), 3);
        Assert.Equal(0.9f, PlayerPrefs.GetFloat("sfxVolume"), 3);
        Assert.Equal(0.5f, music.audio.volume, 3);
        Assert.Equal(0.9f, AudioListener.volume, 3);
        // The static is overwritten first, so the 0.5 read after the reload can only come from
        // PlayerPrefs.
        MainMenu.ambienceVolume = 1;
        Load(1);
        Assert.Equal(0.5f, MainMenu.ambienceVolume, 3);
    }

    [Fact]
    public void VideoAppliesAndSavesAResolutionAndQualityWraps()
    {
        Load(1);
        Wait(0.2f);
        Press(KeyCode.DownArrow); Press(KeyCode.DownArrow); Press(KeyCode.Return);
        Press(KeyCode.DownArrow); Press(KeyCode.Return);
        // Right then Return applies resolution index 1, 1152 wide; each Return on the quality row
        // then steps the setting, 4 then wrapping to 0.
        Press(KeyCode.RightArrow); Press(KeyCode.Return);
        Assert.Equal(1152, Screen.width);
        Assert.Equal(1, PlayerPrefs.GetInt("Resolution"));
        Press(KeyCode.DownArrow);
        Press(KeyCode.Return);
        Assert.Equal(4, PlayerPrefs.GetInt("VideoSetting"));
        Press(KeyCode.Return); Press(KeyCode.Return);
        Assert.Equal(0, PlayerPrefs.GetInt("VideoSetting"));
        Assert.Equal(0, QualitySettings.GetQualityLevel());
        // An index of 99 is out of range; after a trip through the match scene the menu falls back
        // to 1280 x 720 and shows that label.
        PlayerPrefs.SetInt("Resolution", 99);
        Load(2);
        Wait(0.1f);
        Load(1);
        Wait(0.2f);
        Assert.Equal(1280, Screen.width);
        Press(KeyCode.DownArrow); Press(KeyCode.DownArrow); Press(KeyCode.Return);
        Press(KeyCode.DownArrow); Press(KeyCode.Return);
        Assert.True(Drawn("1280 x 720"));
    }

    [Fact]
    public void ControlsOpenFromOptionsAndEscapeComesBack()
    {
        Load(1);
        Wait(0.2f);
        Press(KeyCode.DownArrow); Press(KeyCode.DownArrow); Press(KeyCode.Return);
        Press(KeyCode.DownArrow); Press(KeyCode.DownArrow); Press(KeyCode.Return);
        Wait(0.1f);
        Assert.True(Drawn("ACCEPT"));
        Press(KeyCode.Escape);
        Wait(0.1f);
        Assert.True(Menu.optionsMenu);
        Assert.False(Get<RebindingMenu>("GameManager").enabled);
    }

    [Fact]
    public void RankedMatchesOffIsSavedAndTheNextMatchStartsWithTheDefaultNames()
    {
        Load(1);
        Wait(0.2f);
        Press(KeyCode.DownArrow); Press(KeyCode.DownArrow); Press(KeyCode.Return);
        // The fourth options row toggles ranked matches off; the match then starts at once with
        // the default names and no profile choice.
        for (int i = 0; i < 3; i++) Press(KeyCode.DownArrow);
        Press(KeyCode.Return);
        Assert.Equal(0, PlayerPrefs.GetInt("TurboRanking"));
        Assert.True(Drawn("RANKED MATCHES OFF"));
        Load(2);
        Wait(0.5f);
        GameManagerScript gm = Get<GameManagerScript>("GameManager");
        Assert.True(gm.matchStarted);
        Assert.Equal(new[] { "PLAYER 1", "PLAYER 2" }, new[] { gm.namePlayer[1], gm.namePlayer[2] });
        Assert.False(Get<ProfileSelectionMenu1>("GameManager").player1ProfileOptions);
    }
}

/*
 * Plays scenes through simulated buttons, stick axes and waits, then checks the results: pad
 * buttons thrust and turn ships, pause and resume the match, move through the main menu and the
 * score box, and work the menu test pages. Two tests need no pad: the credits fade and then load
 * the main menu, and the menu test's start loads scene one.
 */
using UnityEngine;
using Xunit;

public class GamepadTests : GameTest
{
    /// <summary>
    /// Tilts the pad's stick to (x, y) for 0.1 s, then centres it for another 0.1 s, so each call
    /// is one push followed by a return to rest.
    /// </summary>
    static void Stick(int pad, float x, float y)
    {
        Input.SetAxis("Pad" + pad + "X", x);
        Input.SetAxis("Pad" + pad + "Y", y);
        Wait(0.1f);
        Input.SetAxis("Pad" + pad + "X", 0);
        Input.SetAxis("Pad" + pad + "Y", 0);
        Wait(0.1f);
    }

    /// <summary>
    /// Stores preferences that put player 1 on a joypad of the given brand and player 2 on the
    /// keyboard, with the pads numbered One and Two. The tests call it before Match(2).
    /// </summary>
    static void Joypad(string brand)
    {
        PlayerPrefs.SetString("controlDeviceP1", "joypad");
        PlayerPrefs.SetString("controlDeviceP2", "keyboard");
        PlayerPrefs.SetString("pc1GamepadBrand", brand);
        PlayerPrefs.SetString("pc2GamepadBrand", "xbox");
        PlayerPrefs.SetString("gamepadNumberP1", "One");
        PlayerPrefs.SetString("gamepadNumberP2", "Two");
    }

    [Fact]
    public void OnAnXboxPadAThrustsTheStickTurnsAndStartPausesAndDrivesTheList()
    {
        Joypad("xbox");
        Match(2);
        Press(KeyCode.Joystick1Button5);
        Wait(0.3f);
        Hold(KeyCode.Joystick1Button0);
        Wait(0.4f);
        Release(KeyCode.Joystick1Button0);
        // Holding A for 0.4 s must leave an upward speed above 5.
        Assert.True(Ship(1).rigidbody.velocity.y > 5);
        Input.SetAxis("Pad1X", 1);
        Wait(0.3f);
        Input.SetAxis("Pad1X", 0);
        // A right stick held for 0.3 s turns the ship the negative way about z; eulerAngles wraps
        // into 0 to 360, so a turn of -10 reads as 350, above 180.
        Assert.True(Ship(1).transform.rotation.eulerAngles.z > 180);
        Press(KeyCode.Joystick1Button7);
        Assert.Equal(0, Time.timeScale);
        // While paused, stick down then A brings up the restart prompt; B backs out of it, and
        // stick up then A resumes at timeScale 1.
        Stick(1, 0, -1);
        Press(KeyCode.Joystick1Button0);
        Assert.True(Drawn("RESTART?"));
        Press(KeyCode.Joystick1Button1);
        Stick(1, 0, 1);
        Press(KeyCode.Joystick1Button0);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void OnALogitechPadBThrustsAndTheRightStickPauses()
    {
        Joypad("logitech");
        Match(2);
        Press(KeyCode.Joystick1Button5);
        Wait(0.3f);
        Hold(KeyCode.Joystick1Button2);
        Wait(0.4f);
        Release(KeyCode.Joystick1Button2);
        Assert.True(Ship(1).rigidbody.velocity.y > 5);
        // On this brand, button 11 pauses and button 2 both thrusts and resumes.
        Press(KeyCode.Joystick1Button11);
        Assert.Equal(0, Time.timeScale);
        Press(KeyCode.Joystick1Button2);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void ThePadMovesThroughTheMainMenuPicksATrackAndGoesBack()
    {
        Load(1);
        Wait(0.2f);
        Stick(1, 0, -1);
        Stick(1, 0, 1);
        Press(KeyCode.Joystick1Button0);
        // A opens the start menu and B closes it; a second A with a push to the right then picks
        // the track, and the load follows after the fade.
        Assert.True(Get<MainMenu>("MainMenu").startMenu);
        Press(KeyCode.Joystick1Button1);
        Assert.False(Get<MainMenu>("MainMenu").startMenu);
        Press(KeyCode.Joystick1Button0);
        Wait(0.1f);
        Stick(1, 1, 0);
        Press(KeyCode.Joystick1Button0);
        Wait(1.6f);
        Assert.Equal("Scene2 - CavedIn", Application.loadedLevelName);
    }

    [Fact]
    public void TheScoreBoxAnswersThePad()
    {
        Joypad("xbox");
        Match(2);
        Get<ScoreBoxManager>("GameManager").GameOver(1);
        Stick(1, 1, 0);
        Press(KeyCode.Joystick1Button0);
        Wait(1.6f);
        Assert.Equal("Scene 0 - MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void CreditsFadeAfterTheirTimerAndLoadTheMainMenu()
    {
        Load("Credits");
        // At 5.2 s the fade has begun (alpha above 0). At 6.4 s the scene is still Credits, and by
        // 6.6 s the main menu has loaded.
        Wait(5.2f);
        Assert.True(Get<Credits>("Credits").alpha > 0);
        Wait(1.2f);
        Assert.Equal("Credits", Application.loadedLevelName);
        Wait(0.2f);
        Assert.Equal("Scene 0 - MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void MenuTestPagesAnswerUpDownAndReturn()
    {
        Load("MenuTest");
        MenuTest1 menu = Get<MenuTest1>("MenuTest");
        Press(KeyCode.DownArrow);
        Press(KeyCode.DownArrow);
        // Two downs without a wait leave the selection at 1, so the second press is not counted.
        // After a 1 s wait, the next down moves it to 2.
        Assert.Equal(1, menu.selGridInt);
        Wait(1);
        Press(KeyCode.DownArrow);
        Press(KeyCode.Return);
        Assert.Equal(2, menu.selGridInt);
        Press(KeyCode.UpArrow);
        Press(KeyCode.Return);
        Assert.True(Drawn("SelectionGrid \"Showdown [Yearwalk] Back\""));
        Press(KeyCode.DownArrow);
        Press(KeyCode.Return);
        Assert.Equal("mainMenu", menu.menu);
        Press(KeyCode.UpArrow); Press(KeyCode.UpArrow); Press(KeyCode.UpArrow);
        Press(KeyCode.Return);
        // Three ups from the lowest entry reach the top one, and Return there quits.
        Assert.True(Engine.HasQuit);
    }

    [Fact]
    public void MenuTestStartFadesAndLoadsSceneOne()
    {
        Load("MenuTest");
        Press(KeyCode.Return);
        // Return starts a fade, not a load: the level is unchanged at once and becomes level 1
        // within 0.5 s.
        Assert.Equal("MenuTest", Application.loadedLevelName);
        Wait(0.5f);
        Assert.Equal(1, Application.loadedLevel);
    }
}

/*
 * Drives the pause menu, and the controls page it opens, inside a running match using arrow keys,
 * Return and Escape. Pausing sets Time.timeScale to 0, and the tests expect 1 again after
 * continue, restart and exit. The controls page holds per player a list of rebindable keys, a
 * gamepad number and a brand. Changes there stay unsaved until Accept writes them to PlayerPrefs.
 * State is read from the EscapeMenu and RebindingMenu on GameManager and from the GUI draw log.
 */
using UnityEngine;
using Xunit;

public class PauseTests : GameTest
{
    /// <summary>
    /// Looked up anew on every read.
    /// </summary>
    static EscapeMenu Pause { get { return Get<EscapeMenu>("GameManager"); } }
    static RebindingMenu Controls { get { return Get<RebindingMenu>("GameManager"); } }

    static void Down(int times) { for (int i = 0; i < times; i++) Press(KeyCode.DownArrow); }

    /// <summary>Pause, then CONTROLS.</summary>
    static void OpenControls()
    {
        Press(KeyCode.Escape);
        Down(3);
        Press(KeyCode.Return);
    }

    [Fact]
    public void PauseStopsTimeContinuesRestartsAsksForSoundAndExits()
    {
        Match(2);
        Press(KeyCode.Escape);
        Assert.Equal(0, Time.timeScale);
        Assert.True(Drawn("\"CONTINUE\" style=lit"));
        // Time.time stays fixed while paused; Return on the lit CONTINUE resumes, and two Escapes
        // open then close the menu.
        float paused = Time.time;
        Wait(1);
        Assert.Equal(paused, Time.time);
        Press(KeyCode.Return);
        Assert.Equal(1, Time.timeScale);
        Press(KeyCode.Escape);
        Press(KeyCode.Escape);
        Assert.Equal(1, Time.timeScale);
        Assert.False(Pause.showMenu);

        Press(KeyCode.Escape);
        // The second row asks RESTART?; the first Return answers no and leaves RESTART lit.
        Down(1);
        Press(KeyCode.Return);
        Assert.True(Drawn("RESTART?"));
        Press(KeyCode.Return);
        Assert.True(Drawn("\"RESTART\" style=lit"));
        // The third row is SOUND. Holding Right half a second takes ambience to its top of 1,
        // holding Left briefly lowers sfx below 0.95, and both are saved as they change.
        Down(1);
        Press(KeyCode.Return);
        Hold(KeyCode.RightArrow);
        Wait(0.5f);
        Release(KeyCode.RightArrow);
        Down(1);
        Hold(KeyCode.LeftArrow);
        Wait(0.2f);
        Release(KeyCode.LeftArrow);
        Down(1);
        Assert.Equal(MainMenu.ambienceVolume, PlayerPrefs.GetFloat("ambienceVolume"));
        Assert.Equal(MainMenu.sfxVolume, PlayerPrefs.GetFloat("sfxVolume"));
        Assert.True(MainMenu.ambienceVolume == 1 && MainMenu.sfxVolume < 0.95f);
        // Two Returns and Escape lead back to the pause list with SOUND lit, still paused.
        Press(KeyCode.Return);
        Press(KeyCode.Return);
        Press(KeyCode.Escape);
        Assert.True(Pause.escMenu && Drawn("Button \"SOUND\" style=lit"));
        Assert.Equal(0, Time.timeScale);
        // EXIT is two rows further; Left picks yes, which restores time before the main menu
        // loads.
        Down(2);
        Press(KeyCode.Return);
        Assert.True(Drawn("EXIT GAME?"));
        Press(KeyCode.LeftArrow);
        Press(KeyCode.Return);
        Assert.Equal(1, Time.timeScale);
        Wait(1.6f);
        Assert.Equal("Scene 0 - MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void RestartYesReloadsTheTrackAndEscapeIsIgnoredAfterTheGameOver()
    {
        Match(3);
        Press(KeyCode.Escape);
        Down(1);
        Press(KeyCode.Return);
        // Right then Return answers yes, and scene 3 loads again with time running.
        Press(KeyCode.RightArrow);
        Press(KeyCode.Return);
        Wait(1.6f);
        Assert.Equal(3, Application.loadedLevel);
        Assert.Equal(1, Time.timeScale);
        // Once the game is over, Escape no longer opens the pause menu.
        Get<ScoreBoxManager>("GameManager").GameOver(1);
        Press(KeyCode.Escape);
        Assert.False(Pause.showMenu);
    }

    [Fact]
    public void RebindingSwapsAClashAcceptSavesAndTheShipUsesTheNewKey()
    {
        Match(2);
        OpenControls();
        // The fourth row is slot 2, stored as pc1keyUp. Escape while waiting for a key stays on
        // the page, and Return starts listening again.
        Down(3);
        Press(KeyCode.Return);
        Press(KeyCode.Escape);
        Assert.True(Controls.enabled && !Pause.escMenu);
        Press(KeyCode.Return);
        // G already belongs to slot 5, so that slot takes W, slot 2's old key.
        Press(KeyCode.G);
        Assert.Equal(KeyCode.G, Controls.rebindKeys[2].input);
        Assert.Equal(KeyCode.W, Controls.rebindKeys[5].input);
        Press(KeyCode.Escape);
        // Leaving with changes raises an alert; Down four and Right twice reach Accept, which
        // closes the page and saves the key code as an int.
        Assert.True(Controls.showUnsavedChangesAlert);
        Down(4);
        Press(KeyCode.RightArrow); Press(KeyCode.RightArrow);
        Press(KeyCode.Return);
        Assert.False(Controls.enabled);
        Assert.Equal((int)KeyCode.G, PlayerPrefs.GetInt("rebindableKey_pc1keyUp"));
        Press(KeyCode.Escape);
        // Back in the match, holding G now thrusts upward.
        Press(KeyCode.F);
        Wait(0.3f);
        Hold(KeyCode.G);
        Wait(0.3f);
        Assert.True(Ship(1).rigidbody.velocity.y > 5);
    }

    [Fact]
    public void CancelKeepsTheOldKeysAndDefaultsBringTheDefaultsBack()
    {
        Match(2);
        OpenControls();
        // Slot 0, the left key, is set to J and then Cancel is chosen: the ship keeps A and
        // nothing is stored.
        Down(1);
        Press(KeyCode.Return);
        Press(KeyCode.J);
        Down(6);
        Press(KeyCode.RightArrow);
        Press(KeyCode.Return);
        Assert.Equal(KeyCode.A, Ship(1).keyLeft);
        Assert.False(PlayerPrefs.HasKey("rebindableKey_pc1keyLeft"));
        // The second try picks Load defaults, which puts A back in slot 0 but still counts as
        // unsaved.
        Press(KeyCode.Return);
        Down(1);
        Press(KeyCode.Return);
        Press(KeyCode.J);
        Assert.Equal(KeyCode.J, Controls.rebindKeys[0].input);
        Down(6);
        Press(KeyCode.Return);
        Assert.Equal(KeyCode.A, Controls.rebindKeys[0].input);
        Assert.True(Controls.unsavedChanges);
    }

    [Fact]
    public void AJoypadIsChosenWithItsBrandAndFoundByItsConfirmButton()
    {
        Match(2);
        OpenControls();
        // Right on the first row selects player 2's device; after the brand, button 0 of joystick
        // 3 binds pad Three with brand xbox.
        Press(KeyCode.RightArrow);
        Press(KeyCode.Return);
        Assert.True(Drawn("Player 2, select a brand"));
        Press(KeyCode.Return);
        Assert.True(Drawn("press a button on your gamepad"));
        Hold(KeyCode.Joystick3Button0);
        Wait(0.1f);
        Release(KeyCode.Joystick3Button0);
        Assert.Equal(GamepadInput.GamePad.Index.Three, Controls.gamepadNumberP2);
        Assert.True(Drawn("\"xbox\" style=SmallButtons name=pc2GamepadBrand"));
        Press(KeyCode.Return);
        Press(KeyCode.Return);
        Press(KeyCode.Return);
        Press(KeyCode.Escape);
        Assert.Equal("keyboard", Controls.controlDeviceP2);
        Assert.False(Controls.settingGamepad);
    }

    [Fact]
    public void TheCursorWrapsAtBothEndsOfRowsAndColumns()
    {
        Match(2);
        OpenControls();
        // Up from the first row wraps to Load defaults, Left and Right wrap between it and Accept,
        // and Down wraps to the first row.
        Press(KeyCode.UpArrow);
        Assert.True(Drawn("name=Load defaults *FOCUS*"));
        Press(KeyCode.LeftArrow);
        Assert.True(Drawn("name=Accept *FOCUS*"));
        Press(KeyCode.RightArrow);
        Assert.True(Drawn("name=Load defaults *FOCUS*"));
        Press(KeyCode.DownArrow);
        Assert.True(Drawn("name=controlDeviceP1 *FOCUS*"));
    }

    [Fact]
    public void TwoPlayersAskingForTheSamePadSwapPadsAndBrands()
    {
        Match(2);
        OpenControls();
        // Player 1 takes pad Two; when player 2 then presses a button on pad Two, player 1 falls
        // back to keyboard, player 2 gets the pad and the brands change places.
        Press(KeyCode.Return);
        Press(KeyCode.LeftArrow);
        Press(KeyCode.Return);
        Hold(KeyCode.Joystick2Button2);
        Wait(0.1f);
        Release(KeyCode.Joystick2Button2);
        Assert.Equal(GamepadInput.GamePad.Index.Two, Controls.gamepadNumberP1);
        Press(KeyCode.RightArrow);
        Press(KeyCode.Return);
        Press(KeyCode.LeftArrow);
        Press(KeyCode.Return);
        Hold(KeyCode.Joystick2Button0);
        Wait(0.1f);
        Release(KeyCode.Joystick2Button0);
        Assert.Equal(new[] { "keyboard", "joypad" }, new[] { Controls.controlDeviceP1, Controls.controlDeviceP2 });
        Assert.Equal(GamepadInput.GamePad.Index.Two, Controls.gamepadNumberP2);
        Assert.Equal(new[] { "xbox", "logitech" }, new[] { Controls.pc1GamepadBrand, Controls.pc2GamepadBrand });
    }
}

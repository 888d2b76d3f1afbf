/*
 * Checks the timed intro sequence and the state of both ships at match start. Each test loads a
 * scene by index and advances game time with Wait. It then reads live objects by name and asserts
 * on their fields.
 */
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void IntroFadesThenLoadsTheMainMenuAfterItsWaitTime()
    {
        Load(0);
        Wait(1);
        IntroMovie intro = Get<IntroMovie>("IntroMovie");
        Assert.True(intro.alpha < 1);
        Vector3 before = Obj("SplashScreen").transform.localPosition;
        // The waits add up to 5.9 seconds, when the intro is still loaded but the splash screen
        // has already moved.
        Wait(4.9f);
        Assert.Equal("Intro", Application.loadedLevelName);
        Assert.NotEqual(before, Obj("SplashScreen").transform.localPosition);
        // At 6.1 seconds the main menu has replaced the intro.
        Wait(0.2f);
        Assert.Equal("Scene 0 - MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void MatchStartGivesBothShipsTheRebindableKeysFreezesThenShowsThem()
    {
        Load(2);
        Wait(0.5f);
        // Player 1 is still inactive 0.5 seconds into scene 2, and active by 1.5 seconds.
        Assert.False(Obj("Player1").activeSelf);
        Wait(1);
        var keys = GameObject.FindWithTag("rebindableManager").GetComponent<RebindableData>().GetCurrentKeys();
        ShipController ship1 = Get<ShipController>("Player1"), ship2 = Get<ShipController>("Player2");
        Assert.True(ship1.gameObject.activeSelf && ship2.gameObject.activeSelf);
        Assert.Equal(RigidbodyConstraints.FreezeAll, ship1.rigidbody.constraints);
        // Key slots 0 to 5 map in order to player 1's left, right, up, down, fire1 and fire2.
        Assert.Equal(new[] { keys[0].input, keys[1].input, keys[2].input, keys[3].input, keys[4].input, keys[5].input },
            new[] { ship1.keyLeft, ship1.keyRight, ship1.keyUp, ship1.keyDown, ship1.keyFire1, ship1.keyFire2 });
        // Player 2 follows the same layout shifted by 6, so slots 6, 8 and 10 are its left, up and
        // fire1.
        Assert.Equal(new[] { keys[6].input, keys[8].input, keys[10].input }, new[] { ship2.keyLeft, ship2.keyUp, ship2.keyFire1 });
        Assert.Equal(100, ship1.health);
        Assert.Equal(200, ship2.ammoCount);
    }
}

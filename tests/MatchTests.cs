/*
 * Plays two-player matches through the GameTest helpers and checks ship physics, weapons, damage,
 * death and respawn, refills, the HUD and the end of a match. Ships are moved by setting transform
 * positions directly. Keys are pressed or held, and time advances in seconds with Wait or frame by
 * frame with Engine.Frame. Live objects are counted with FindObjectsOfType, and HUD checks search
 * the text of the last GUI draw log. The pad at (-60, -49.39) serves as the respawn and refill
 * point throughout.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MatchTests : GameTest
{
    [Fact]
    public void FlyingBurnsFuelRampsTheTurnFollowsMassAndTheCameraFollows()
    {
        Match(2);
        ShipController ship = Ship(1);
        // Twenty frames of thrust burn exactly 0.4 fuel, 0.02 a frame, and the engine sound stops
        // within five frames of release.
        Assert.Equal(0.55f, ship.rigidbody.mass, 3);
        TakeOff();
        Hold(KeyCode.W);
        Engine.Frame();
        float fuel = ship.fuel;
        Assert.True(ship.audio.isPlaying);
        Engine.RunFrames(20);
        Assert.Equal(fuel - 0.4f, ship.fuel, 3);
        Assert.True(ship.rigidbody.velocity.y > 20);
        Release(KeyCode.W);
        Engine.RunFrames(5);
        Assert.False(ship.audio.isPlaying);
        // The player 1 camera holds the ship's height exactly and has zoomed out past size 10.
        Camera cam = GameObject.FindWithTag("Cam1").camera;
        Assert.Equal(ship.transform.position.y, cam.transform.position.y, 3);
        Assert.True(cam.orthographicSize > 10);
        Hold(KeyCode.A);
        Engine.Frame();
        // The turn rate starts below 20, reaches 20 within a second and drops to 5 on release; the
        // burned fuel has left the mass below 0.55.
        float first = ship.rotationSpeed;
        Wait(1);
        Assert.True(first < 20);
        Assert.Equal(20, ship.rotationSpeed);
        Assert.True(ship.transform.rotation.eulerAngles.z > 30);
        Release(KeyCode.A);
        Engine.Frame();
        Assert.Equal(5, ship.rotationSpeed);
        Assert.True(ship.rigidbody.mass < 0.55f);
    }

    [Fact]
    public void WeaponMenuPicksGunAndLauncherAndFireShootsThem()
    {
        Match(2);
        // Three Rights and Down-Right pick the gun, Down-Left the launcher; the gun holds 197
        // rounds and one F fires three projectiles across the three handler types.
        Press(KeyCode.D); Press(KeyCode.D); Press(KeyCode.D);
        Press(KeyCode.S); Press(KeyCode.D);
        Press(KeyCode.S); Press(KeyCode.A);
        TakeOff();
        ShipController ship = Ship(1);
        Assert.Equal(197, ship.ammoMax);
        Press(KeyCode.F);
        Assert.Equal(194, ship.ammoCount);
        Assert.Equal(3, Count<ProjectileHandler>() + Count<ProjectileHandler1>() + Count<ProjectileHandler2>());
        Press(KeyCode.G);
        Assert.Equal(7, ship.missileCount);
        Assert.Equal(1, Count<MissileHandler2>());
        // On the pad, S opens the weapon menu and freezes the body; the enter sound is stopped
        // first so its playing afterwards proves the menu restarted it.
        ship.transform.position = new Vector3(-60, -49.39f, 0);
        Wait(0.1f);
        WeaponMenuPlayer1 menu = Get<WeaponMenuPlayer1>("Player1");
        menu.wpMenuEnterExit.audio.Stop();
        Press(KeyCode.S);
        Assert.True(ship.weaponMenu);
        Assert.Equal(RigidbodyConstraints.FreezeAll, ship.rigidbody.constraints);
        Assert.True(menu.wpMenuEnterExit.audio.isPlaying);
        // Holding D in the menu for half a second brings rounds and maximum both to 200; nine
        // Lefts on the launcher row leave no missiles.
        Hold(KeyCode.D);
        Wait(0.5f);
        Release(KeyCode.D);
        Assert.Equal(new float[] { 200, 200 }, new[] { ship.ammoCount, ship.ammoMax });
        Press(KeyCode.S);
        for (int i = 0; i < 9; i++) Press(KeyCode.A);
        Assert.Equal(0, ship.missileCount);
    }

    /// <summary>
    /// Searches Player plus n and its children for the LauncherController.
    /// </summary>
    static LauncherController Launcher(int n) { return Obj("Player" + n).GetComponentInChildren(typeof(LauncherController)) as LauncherController; }

    [Fact]
    public void MissilesSplitFreezeAndHomeAsTheirHandlersSay()
    {
        Match(2);
        TakeOff();
        // Launcher 1 splits into 24 fragments between 1 and 1.2 seconds after firing.
        Launcher(1).ShootLauncher1();
        Wait(1);
        Assert.Equal(0, Count<MissileHandler1Fragment>());
        Wait(0.2f);
        Assert.Equal(24, Count<MissileHandler1Fragment>());
        Wait(2.5f);
        Launcher(1).ShootLauncher4();
        Wait(0.2f);
        Assert.Equal(24, UnityEngine.Object.FindObjectsOfType(typeof(MissileHandler1Fragment)).Count(f => ((Component)f).CompareTag("MissileFragment1")));

        Wait(0.6f);
        // Player 2 is put 13 below the shooter; launcher 2 damages it and sets its drag to 5,
        // leaves the shooter at full health, and the damage does not grow while paused.
        Obj("Player2").transform.position = Ship(1).transform.position + new Vector3(0, -13, 0);
        Launcher(1).ShootLauncher2();
        Wait(0.5f);
        Assert.True(Ship(2).health < 100);
        Assert.Equal(5, Ship(2).rigidbody.drag);
        Assert.Equal(100, Ship(1).health, 0);
        float health = Ship(2).health;
        Press(KeyCode.Escape);
        Wait(1);
        Assert.Equal(health, Ship(2).health);
        Press(KeyCode.Escape);

        Wait(3.5f);
        // With the target up and to the right, the launcher 3 missile has no sideways speed at 0.8
        // seconds, and by 1.2 seconds has locked on player 2 and moves right.
        Obj("Player2").transform.position = Ship(1).transform.position + new Vector3(15, 15, 0);
        Launcher(1).ShootLauncher3();
        MissileHandler3 homing = (MissileHandler3)UnityEngine.Object.FindObjectsOfType(typeof(MissileHandler3))[0];
        Wait(0.8f);
        Assert.Equal(0, homing.rigidbody.velocity.x, 3);
        Wait(0.4f);
        Assert.Equal(Obj("Player2"), homing.targetPlayer);
        Assert.True(homing.rigidbody.velocity.x > 1);
    }

    [Fact]
    public void BulletsWallsAndDeathsDamageExplodeAndRespawnTheShip()
    {
        Match(2);
        // Two shots 0.3 seconds apart cost player 2 5 health in all; a ship set down at (-100,
        // -59.3) also loses 5.
        Obj("Player2").transform.position = new Vector3(-60, -30, 0);
        Press(KeyCode.F);
        Wait(0.3f);
        Press(KeyCode.F);
        Wait(0.4f);
        Assert.Equal(95, Ship(2).health);

        Obj("Player1").transform.position = new Vector3(-100, -59.3f, 0);
        Wait(0.5f);
        Assert.Equal(95, Ship(1).health);
        Hold(KeyCode.W);
        GameManagerScript gm = Get<GameManagerScript>("GameManager");
        // Thrust is held until the ship is gone, capped at 600 frames; starting with three ships,
        // two remain.
        for (int i = 0; i < 600 && Obj("Player1").activeSelf; i++) Engine.Frame();
        Release(KeyCode.W);
        Engine.Frame();
        Assert.Equal(2, gm.player1ShipsLeft);
        Assert.False(Obj("Player1").activeSelf);
        // The lives display has faded in by 1.5 seconds, and by 4.7 the ship is back on the pad
        // with full health, fuel and control.
        Wait(1.5f);
        Assert.True(Get<FadePlayer1>("Ship1LivesGUI").alpha > 0.5f);
        Wait(3.2f);
        Assert.True(Ship(1).gameObject.activeSelf);
        Assert.True(Vector3.Distance(new Vector3(-60, -49.39f, 0), Ship(1).transform.position) < 0.1f);
        Assert.Equal(100, Ship(1).health);
        Assert.Equal(100, Ship(1).fuel);
        Assert.True(Get<WeaponMenuPlayer1>("Player1").allowShipControl);
        Obj("Player2").transform.position = new Vector3(0, 20, 0);
        // Killing player 2 in the air leaves 24 fragments tagged for that ship on the next frame.
        Kill(2);
        Engine.Frame();
        Assert.Equal(24, UnityEngine.Object.FindObjectsOfType(typeof(Fragment)).Count(f => ((Fragment)f).CompareTag("ShipFragment2")));
    }

    [Fact]
    public void PadAndPlatformsRefillToTheirMaximumsButNotWhilePaused()
    {
        Match(2);
        TakeOff();
        ShipController ship = Ship(1);
        // A launcher shot leaves missiles below their maximum, so their refill can be seen.
        Launcher(1).ShootLauncher1();
        ship.ammoCount = 50;
        ship.fuel = 40;
        ship.health = 30;
        // The platform at 40.61 refills ammo gradually, stops while paused, and after three more
        // seconds reaches 200 rounds and 8 missiles.
        ship.transform.position = new Vector3(0, 40.61f, 0);
        ship.rigidbody.velocity = Vector3.zero;
        Wait(0.5f);
        Assert.True(ship.ammoCount > 50 && ship.ammoCount < 200);
        Press(KeyCode.Escape);
        float ammo = ship.ammoCount;
        Wait(1);
        Assert.Equal(ammo, ship.ammoCount);
        Press(KeyCode.Escape);
        Wait(3);
        Assert.Equal(200, ship.ammoCount);
        Assert.Equal(8, ship.missileCount);
        // The platform at 0.61 refills fuel to 100 but leaves health at 30.
        ship.transform.position = new Vector3(0, 0.61f, 0);
        Wait(2.5f);
        Assert.Equal(100, ship.fuel);
        Assert.Equal(30, ship.health);
        ship.transform.position = new Vector3(-60, -49.39f, 0);
        ship.ammoCount = 10;
        ship.fuel = 90;
        Wait(0.2f);
        // Lifting off the pad and landing again, then four seconds, restores all four to their
        // maximums.
        ship.transform.position = new Vector3(-60, -40, 0);
        Wait(0.2f);
        ship.transform.position = new Vector3(-60, -49.39f, 0);
        Wait(4);
        Assert.Equal(new float[] { 100, 100, 200, 8 }, new[] { ship.fuel, ship.health, ship.ammoCount, ship.missileCount });
    }

    [Fact]
    public void HudShowsTheNamesShipsLeftAndBars()
    {
        Match(2);
        Engine.Frame();
        // Six shipsLeft icons and four bar backgrounds at x 298 are expected across both players;
        // at half health a bar is drawn from x 19.
        Assert.True(Drawn("\"PLAYER 1\" style=theFont") && Drawn("\"PLAYER 2\" style=theFont"));
        Assert.Equal(6, Engine.LastGui.Count(l => l.Contains("texture shipsLeft")));
        Assert.Equal(4, Engine.LastGui.Count(l => l.Contains("_black\" at (298")));
        Ship(1).health = 50;
        Engine.Frame();
        Assert.True(Drawn("_black\" at (19"));
        Assert.True(Drawn("_healthBar\" at (450, 685, 10"));
    }

    /// <summary>
    /// Sends a 500-point ApplyDamage message, used as a kill throughout.
    /// </summary>
    static void Kill(int n) { Obj("Player" + n).SendMessage("ApplyDamage", 500f); }

    [Fact]
    public void LosingTheLastShipEndsTheMatchWithScoresThenPlayAgainOrQuit()
    {
        Match(2);
        // Four kills five seconds apart end the match: time stops and the box shows WINNER, LOSER,
        // 2.0 and -2.0.
        for (int i = 0; i < 4; i++)
        {
            Kill(2);
            Wait(5);
        }
        ScoreBoxManager box = Get<ScoreBoxManager>("GameManager");
        Assert.True(box.gameIsOver);
        Assert.Equal(0, Time.timeScale);
        Assert.True(Drawn("\"WINNER\"") && Drawn("\"LOSER\"") && Drawn("\"2.0\"") && Drawn("\"-2.0\""));
        // Return plays again with time running and player 2 back at three ships; after the next
        // loss, Right then Return leaves for the main menu.
        Press(KeyCode.Return);
        Wait(1.6f);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(3, Get<GameManagerScript>("GameManager").player2ShipsLeft);
        Wait(2.1f);
        for (int i = 0; i < 4; i++)
        {
            Kill(1);
            Wait(5);
        }
        Press(KeyCode.RightArrow);
        Press(KeyCode.Return);
        Wait(1.6f);
        Assert.Equal("Scene 0 - MainMenu", Application.loadedLevelName);
    }
}

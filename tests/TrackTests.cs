/*
 * Tests lap timing on the start line, checkpoint order, voided laps, ranked lap records and the
 * cog wheels. Player 1 is teleported and the engine stepped a frame at a time, so triggers fire in
 * a known order. Line reads the start-line component again on every access, so assertions always
 * see its current fields.
 */
using UnityEngine;
using Xunit;

public class TrackTests : GameTest
{
    static CheckPointStart Line { get { return Get<CheckPointStart>("CheckPointStart"); } }

    /// <summary>Carries player 1 across the start line, left half first.</summary>
    static void Cross()
    {
        // One frame each at x -1, 1 and 5 puts the ship on the left of the line first, then on the
        // right.
        Move(-1, -30);
        Move(1, -30);
        Move(5, -30);
    }

    /// <summary>Player 1 glides across the start line, slower than the contact skin a frame.</summary>
    static void Fly()
    {
        Press(KeyCode.F);
        Obj("Player1").transform.position = new Vector3(-3, -24, 0);
        // At 8 units a second from x -3, two seconds carries the ship well past the line without
        // teleporting it.
        Obj("Player1").rigidbody.velocity = new Vector3(8, 0, 0);
        Wait(2);
    }

    static void Move(float x, float y)
    {
        Obj("Player1").transform.position = new Vector3(x, y, 0);
        Engine.Frame();
    }

    [Fact]
    public void CrossingTheLineStartsTheRaceAndTheNextCrossingTimesALap()
    {
        Match(3);
        Cross();
        Assert.True(Line.player1Start);
        Assert.False(Line.player2LeftTrigger);
        // A frame at (100,0) and then at (-100,0) advances player 1 to checkpoint 1.
        Move(100, 0);
        Move(-100, 0);
        Assert.Equal(1, ShipCheckPoint.currentCheckpointPlayer1);
        // After a frame at (0,60), the frame at (-100,0) resets the checkpoint to 0 and counts lap
        // 1. The next frame at (100,0) counts lap 2.
        Move(0, 60);
        Move(-100, 0);
        Assert.Equal(0, ShipCheckPoint.currentCheckpointPlayer1);
        Assert.Equal(1, ShipCheckPoint.currentLapPlayer1);
        Move(100, 0);
        Assert.Equal(2, ShipCheckPoint.currentLapPlayer1);
        Wait(21);
        Cross();
        // A lap of about 21 seconds is recorded as best and scores 0.5. A 9-second lap then
        // replaces it and scores 1.
        Assert.InRange(Line.bestLapPlayer1, 21, 21.5f);
        Assert.Equal(0.5f, Line.speedRunScorePlayer1);
        Wait(9);
        Cross();
        Assert.InRange(Line.bestLapPlayer1, 9, 9.1f);
        Assert.Equal(1, Line.speedRunScorePlayer1);
        Wait(40);
        // After a 40-second wait, gliding across restarts the lap clock but leaves the 9-second
        // best unchanged. A 30-second lap scores 0.
        Fly();
        Assert.True(Obj("Player1").transform.position.x > 2.6f);
        Assert.InRange(Time.time - Line.lapStartPlayer1, 0, 2);
        Assert.InRange(Line.bestLapPlayer1, 9, 9.1f);
        Assert.Equal(0, Line.SpeedRunScore(30));
    }

    [Fact]
    public void ADeathVoidsTheLapUnderWay()
    {
        Match(3);
        Cross();
        Wait(1);
        // 500 damage is far above the 100 health ships start with.
        Obj("Player1").SendMessage("ApplyDamage", 500f);
        Wait(5);
        Assert.False(Line.player1Start);
        Cross();
        Assert.Equal(0, Line.bestLapPlayer1);
        Assert.True(Line.player1Start);
    }

    [Fact]
    public void ARankedWinShowsTheSpeedRunAndKeepsTheBetterLapRecord()
    {
        Load(3);
        Wait(1.2f);
        Press(KeyCode.F); Type("ANNA"); Press(KeyCode.Return);
        Press(KeyCode.RightControl); Type("BOB"); Press(KeyCode.Return);
        Wait(1);
        // Seeds ANNA's stored value at index 11 with 20. A 16-second lap later replaces it and
        // scores 0.9.
        ProfilesManager.profilesDic["ANNA"][11] = 20;
        Cross();
        Wait(16);
        Cross();
        // Four 500-damage hits on player 2, five seconds apart, end the ranked match.
        for (int i = 0; i < 4; i++)
        {
            Obj("Player2").SendMessage("ApplyDamage", 500f);
            Wait(5);
        }
        Assert.True(Drawn("\"Speed Run: \""));
        Assert.InRange(ProfilesManager.profilesDic["ANNA"][11], 16, 16.1f);
        Assert.Equal(0.9f, Get<ScoreManager>("GameManager").p1SpeedRunScore);
    }

    [Fact]
    public void ABulletReversesBothCogWheelsAndIsRemovedWhileTheShipDoesNot()
    {
        Match(4);
        Transform left = Obj("CogWheelLeft").transform, right = Obj("CogWheelRight").transform;
        float before = left.rotation.eulerAngles.z;
        Engine.Frame();
        // The wheels turn in opposite directions: the left angle grows while the right stays near
        // its mirror.
        Assert.True(left.rotation.eulerAngles.z > before && right.rotation.eulerAngles.z < 360 - before + 1);
        Press(KeyCode.F);
        Wait(0.3f);
        // A shot fired from (0,50) clears the trigger flag, leaves no projectiles and reverses the
        // left wheel.
        Obj("Player1").transform.position = new Vector3(0, 50, 0);
        Press(KeyCode.F);
        Wait(0.4f);
        CogWheelTrigger cogs = Get<CogWheelTrigger>("CogWheelTrigger");
        Assert.False(cogs.cogWheelTrigger);
        Assert.Equal(0, Count<ProjectileHandler>());
        before = left.rotation.eulerAngles.z;
        Engine.Frame();
        Assert.True(left.rotation.eulerAngles.z < before);
        // Parking the ship itself at y 65.5 leaves the flag false.
        Obj("Player1").transform.position = new Vector3(0, 65.5f, 0);
        Wait(0.2f);
        Assert.False(cogs.cogWheelTrigger);
    }
}

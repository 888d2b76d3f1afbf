/*
 * Checks the scoring rules of a ranked match by calling ScoreManager, ScoreBoxManager,
 * SpawnManagerScript and GunController directly instead of playing it out. Ranked seeds both
 * ranking scores, and Finish names the survivor and runs FinalScore. The tests then read totals,
 * handicaps and profile slots.
 */
using UnityEngine;
using Xunit;

/// <summary>The rules the match rests on: scoring, the score box's layout, deaths, guns, refills.</summary>
public class ScoringTests : GameTest
{
    static ScoreManager Score { get { return Get<ScoreManager>("GameManager"); } }

    /// <summary>A ranked match between ANNA and BOB with these former ranking scores.</summary>
    static void Ranked(float anna, float bob)
    {
        PlayerPrefs.DeleteKey("Profiles");
        Load(2);
        Wait(1.2f);
        Press(KeyCode.F); Type("ANNA"); Press(KeyCode.Return);
        Press(KeyCode.RightControl); Type("BOB"); Press(KeyCode.Return);
        Wait(0.5f);
        ProfilesManager.profilesDic["ANNA"][2] = anna;
        ProfilesManager.profilesDic["BOB"][2] = bob;
    }

    static void Finish(int survivor)
    {
        Score.matchWinnerBySurvival = survivor;
        Score.FinalScore();
    }

    [Fact]
    public void TheSurvivorWinsAndTheHandicapStartsAbove20IsRoundedAndCapped()
    {
        // A 20-point gap gives no handicap: 2 and -2, and BOB's ranking becomes 22. A 22 gap gives
        // 0.1, and an 80 gap is capped at 1.4, added to the winner and taken from the loser.
        Ranked(40, 20);
        Finish(2);
        Assert.Equal(new[] { -2f, 2f }, new[] { Score.p1TotalScore, Score.p2TotalScore });
        Assert.Equal(22, ProfilesManager.profilesDic["BOB"][2], 3);
        Ranked(22, 0);
        Finish(2);
        Assert.Equal(0.1f, Score.p2Handicap, 3);
        Assert.Equal(2.1f, Score.p2TotalScore, 3);
        Ranked(100, 20);
        Finish(2);
        Assert.Equal(1.4f, Score.matchWinnerHandicap, 3);
        Assert.Equal(3.4f, Score.p2TotalScore, 3);
        Assert.Equal(-1.4f, Score.p1Handicap, 3);
    }

    [Fact]
    public void ADrawChangesNoRankingAndIsCountedAsTied()
    {
        Ranked(5, 3);
        // Survivor 0 is a draw: rankings stay 5 and 3, and ANNA's slot 5 counts it.
        Finish(0);
        Assert.Equal(new[] { 5f, 3f }, new[] { Score.p1RankingScore, Score.p2RankingScore });
        Assert.Equal(1, ProfilesManager.profilesDic["ANNA"][5]);
    }

    [Fact]
    public void OlderScoringWeighsKillsSuicidesAndShipsLeftAndPicksTheWinnerByScore()
    {
        Ranked(0, 0);
        // Older rules: two killed events for player 2, then a suicide and an unrecognised cause
        // for player 1, with player 2 on one ship, score 1.4 to 0.4 for player 1.
        Score.usingNewWinScenario = false;
        Score.ApplyScorePlayer2("killed");
        Score.ApplyScorePlayer2("killed");
        Score.ApplyScorePlayer1("suicide");
        Score.ApplyScorePlayer1("unknown");
        Get<GameManagerScript>("GameManager").player2ShipsLeft = 1;
        Score.FinalScore();
        Assert.Equal(1.4f, Score.p1TotalScore, 3);
        Assert.Equal(0.4f, Score.p2TotalScore, 3);
        Assert.Equal(1, Score.matchWinnerByScore);
        Assert.Equal(1, ProfilesManager.profilesDic["ANNA"][2], 3);
    }

    [Fact]
    public void ScoreBoxLinesUpBothPanesWhateverOptionalLinesTheWinnerHas()
    {
        Ranked(100, 20);
        Finish(2);
        ScoreBoxManager box = Get<ScoreBoxManager>("GameManager");
        // With the handicap line shown and no speed run line, the loser's pane gets spacing 94 and
        // filler 22; the box also stops time.
        box.GameOver(2);
        Assert.Equal(94, box.gui_LosingPlayerSpacing);
        Assert.Equal(22, box.gui_LineSpacingFillout);
        Assert.True(box.guiShowLine_Handicap && !box.guiShowLine_SpeedRunScore);
        Assert.Equal(new[] { "LOSER", "WINNER" }, new[] { box.guiP1_WinLoseDraw, box.guiP2_WinLoseDraw });
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void AShipDiesOncePerLifeAndBothRunningOutIsADraw()
    {
        Match(2);
        SpawnManagerScript spawn = Get<SpawnManagerScript>("SpawnManager");
        GameManagerScript gm = Get<GameManagerScript>("GameManager");
        // A second death in one life is ignored, so the count falls once and the later kill scores
        // nothing. When both reach zero, the survivor is 0 and MATCH IS TIED is drawn.
        spawn.Die(Obj("Player1"), "suicide");
        spawn.Die(Obj("Player1"), "killed");
        Assert.Equal(2, gm.player1ShipsLeft);
        Assert.Equal(0, Score.p2Kills);
        Wait(5);
        gm.player1ShipsLeft = gm.player2ShipsLeft = 0;
        spawn.Die(Obj("Player1"), "suicide");
        Wait(0.5f);
        spawn.Die(Obj("Player2"), "suicide");
        Wait(4);
        Assert.Equal(0, Score.matchWinnerBySurvival);
        Assert.True(Drawn("MATCH IS TIED"));
    }

    [Fact]
    public void GunsKeepTheirCoolDownAndGunFourNeedsThreeRounds()
    {
        Match(2);
        TakeOff();
        GunController gun = Obj("Player1").GetComponentInChildren(typeof(GunController)) as GunController;
        ShipController ship = Ship(1);
        // Gun 2 in the same moment as gun 1 is refused, so one round goes; gun 4 takes 3, and gun
        // 1 0.2 seconds later is still refused. With 2 rounds gun 4 fires nothing, while the
        // two-round variant spends both.
        gun.ShootGun1();
        gun.ShootGun2();
        Assert.Equal(199, ship.ammoCount);
        Wait(0.1f);
        gun.ShootGun4();
        Assert.Equal(196, ship.ammoCount);
        Wait(0.2f);
        gun.ShootGun1();
        Assert.Equal(196, ship.ammoCount);
        Wait(0.2f);
        ship.ammoCount = 2;
        gun.ShootGun4();
        Assert.Equal(2, ship.ammoCount);
        gun.ShootGun4BulletsLeft2();
        Assert.Equal(0, ship.ammoCount);
    }

    [Fact]
    public void RefillsStopAtTheirMaximums()
    {
        Match(2);
        ShipController ship = Ship(1);
        // With lowered maximums, refills stop at 60 fuel and 5 missiles and health stays at 100.
        ship.fuelMax = 60;
        ship.fuel = 55;
        ship.missileMax = 5;
        ship.missileCount = 4.5f;
        Wait(1);
        Assert.Equal(new[] { 60f, 5f, 100f }, new[] { ship.fuel, ship.missileCount, ship.health });
    }
}

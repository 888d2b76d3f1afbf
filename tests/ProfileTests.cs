/*
 * Tests the profile system. It covers choosing or typing a profile before a ranked match, the
 * ranking list in the main menu, and how results and lap times land in each profile's stat array.
 * Profiles live in the static ProfilesManager.profilesDic keyed by name and are saved to and
 * rebuilt from PlayerPrefs. Tests seed the dictionary with Save or type names through
 * ChooseNewProfiles. They then call the scoring methods directly and read back fixed array slots.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ProfileTests : GameTest
{
    static ProfilesManager Profiles { get { return Get<ProfilesManager>("GameManager"); } }

    /// <summary>A ranked match where both players type a new profile.</summary>
    static void ChooseNewProfiles(string name1, string name2)
    {
        Load(2);
        Wait(1.2f);
        Press(KeyCode.F); Type(name1); Press(KeyCode.Return);
        Press(KeyCode.RightControl); Type(name2); Press(KeyCode.Return);
        Wait(0.5f);
    }

    static void Save(params object[] profiles)
    {
        // Arguments alternate name and float array; an odd count or wrong type throws. The menu
        // scene is loaded so a ProfilesManager exists to save with.
        for (int i = 0; i < profiles.Length; i += 2) ProfilesManager.profilesDic[(string)profiles[i]] = (float[])profiles[i + 1];
        Load(1);
        Profiles.SaveProfiles();
    }

    /// <summary>
    /// Fourteen slots, zero except slot 2, the ranking score the list is sorted by.
    /// </summary>
    static float[] Stats(float score) { float[] s = new float[14]; s[2] = score; return s; }

    [Fact]
    public void EachPlayerTypesANewProfileAndTheMatchStartsWhenBothAreReady()
    {
        Load(2);
        Wait(2.5f);
        Assert.True(Drawn("NEW PROFILE"));
        Press(KeyCode.F);
        Assert.True(Get<ShipController>("Player1").weaponMenu);
        // ANNB, Backspace and A type ANNA; the match starts only once player 2 has entered a name
        // too.
        Type("ANNB"); Press(KeyCode.Backspace); Type("A"); Press(KeyCode.Return);
        Wait(0.5f);
        GameManagerScript gm = Get<GameManagerScript>("GameManager");
        Assert.False(gm.matchStarted);
        Press(KeyCode.RightControl); Type("BOB"); Press(KeyCode.Return);
        Wait(0.5f);
        Assert.True(gm.matchStarted);
        Assert.True(Drawn("\"ANNA\" style=theFont") && Drawn("\"BOB\" style=theFont"));
        Assert.True(Profiles.allowProfilesToLoadAndSave);
    }

    [Fact]
    public void ASavedProfileIsOfferedBestRankingFirstAndKept()
    {
        float[] anna = Stats(5);
        anna[3] = 7;
        Save("BOB", Stats(-1), "ANNA", anna);
        Load(2);
        Wait(1.2f);
        Press(KeyCode.F);
        // ANNA ranks higher and is offered first, so player 1 takes her while Down moves player 2
        // to BOB; her slot 3 stays 7.
        Press(KeyCode.DownArrow); Press(KeyCode.RightControl);
        Wait(0.5f);
        GameManagerScript gm = Get<GameManagerScript>("GameManager");
        Assert.Equal(new[] { "ANNA", "BOB" }, new[] { gm.namePlayer[1], gm.namePlayer[2] });
        Assert.Equal(7, ProfilesManager.profilesDic["ANNA"][3]);
    }

    [Fact]
    public void RankingListDeletesOnDeleteClearsOnClearListAndCancelsOnEscape()
    {
        Save("ANNA", Stats(2), "BOB", Stats(-2), "CARL", Stats(0));
        Load(1);
        Wait(0.2f);
        // Up twice from 0 wraps to the ranking entry, listed from 2 down to -2.
        Press(KeyCode.UpArrow); Press(KeyCode.UpArrow); Press(KeyCode.Return);
        Assert.True(Drawn("1.  ANNA") && Drawn("2.  CARL") && Drawn("3.  BOB"));
        Press(KeyCode.DownArrow); Press(KeyCode.DownArrow);
        // A wrong word clears the text and deletes nothing, and Escape only closes the prompt.
        // DELETE on the third row removes BOB, and Clear list accepts lower case and empties the
        // saved string.
        Press(KeyCode.Delete); Type("nope"); Press(KeyCode.Return);
        Assert.Equal("", Get<GUIText>("MainMenu").text);
        Press(KeyCode.Escape);
        Assert.True(Get<MainMenu>("MainMenu").rankingScoreMenu);
        Wait(0.1f);
        Press(KeyCode.Delete); Type("DELETE"); Press(KeyCode.Return);
        Wait(0.6f);
        Assert.False(ProfilesManager.profilesDic.ContainsKey("BOB"));
        Press(KeyCode.Return);
        Wait(0.3f);
        Type("delete"); Press(KeyCode.Return);
        Assert.Equal("", PlayerPrefs.GetString("Profiles"));
        Wait(0.6f);
        Press(KeyCode.Escape);
        Assert.False(Get<MainMenu>("MainMenu").rankingScoreMenu);
    }

    [Fact]
    public void NewScoringSetsTotalsCountsResultsAddsKillsAndCrashesAndRanks()
    {
        ChooseNewProfiles("ANNA", "BOB");
        // A win for player 2 then a draw: slot 2 holds the latest total rather than a sum, slot 3
        // counts matches, and slots 4 to 6 count wins, draws and losses.
        Profiles.New_ApplyScoresToProfiles(2, -1.5f, 1.5f, 1, 2, 3, 0);
        Profiles.New_ApplyScoresToProfiles(0, -1.5f, 1.5f, 0, 0, 0, 0);
        float[] anna = ProfilesManager.profilesDic["ANNA"], bob = ProfilesManager.profilesDic["BOB"];
        Assert.Equal(new float[] { 2, -1.5f, 2, 0, 1, 1, 1, 5, 2, 3 }, new List<float>(anna).GetRange(1, 10));
        Assert.Equal(new float[] { 1, 1.5f, 2, 1, 1, 0, 2, 1, 1, 0 }, new List<float>(bob).GetRange(1, 10));
    }

    [Fact]
    public void OlderScoringAddsTheMatchChangeToTheRanking()
    {
        ChooseNewProfiles("ANNA", "BOB");
        // The older method adds each change: two wins of 1.4 give 2.8, and slot 4 counts 2.
        Profiles.ApplyScoresToProfiles(1, 1.4f, -1.4f, 0, 0, 0, 0);
        Profiles.ApplyScoresToProfiles(1, 1.4f, -1.4f, 0, 0, 0, 0);
        Assert.Equal(2.8f, ProfilesManager.profilesDic["ANNA"][2], 3);
        Assert.Equal(2, ProfilesManager.profilesDic["ANNA"][4]);
    }

    [Fact]
    public void LapRecordsAreKeptOnlyWhenBetter()
    {
        ChooseNewProfiles("ANNA", "BOB");
        // Slot 11 keeps the lowest lap, and a zero time leaves it alone, so BOB gets 18.
        Profiles.ApplyBestLapsToProfiles(20, 0, 11);
        Profiles.ApplyBestLapsToProfiles(25, 18, 11);
        Profiles.ApplyBestLapsToProfiles(15, 0, 11);
        Assert.Equal(15, ProfilesManager.profilesDic["ANNA"][11]);
        Assert.Equal(18, ProfilesManager.profilesDic["BOB"][11]);
    }

    [Fact]
    public void NothingIsSavedWhileSavingIsNotAllowed()
    {
        // With ranked matches off, scores and laps change nothing and no Profiles key is written.
        PlayerPrefs.SetInt("TurboRanking", 0);
        Load(2);
        Wait(0.5f);
        Profiles.New_ApplyScoresToProfiles(1, 2, -2, 0, 0, 0, 0);
        Profiles.ApplyBestLapsToProfiles(12, 12, 11);
        Assert.Equal(0, ProfilesManager.profilesDic["PLAYER 1"][3]);
        Assert.False(PlayerPrefs.HasKey("Profiles"));
    }

    [Fact]
    public void AProfileSurvivesAReloadFromPlayerPrefs()
    {
        // A name with a comma and space survives saving; clearing the dictionary and loading the
        // menu rebuilds it from PlayerPrefs.
        ChooseNewProfiles("ANNA, THE FIRST", "BOB");
        Profiles.New_ApplyScoresToProfiles(1, 2.25f, -2.25f, 1, 0, 0, 0);
        ProfilesManager.profilesDic.Clear();
        Load(1);
        Wait(0.1f);
        Assert.Equal(2.25f, ProfilesManager.profilesDic["ANNA, THE FIRST"][2]);
        Assert.Equal(1, ProfilesManager.profilesDic["ANNA, THE FIRST"][1]);
        Assert.Equal(2, ProfilesManager.profilesDic["BOB"][1]);
    }
}

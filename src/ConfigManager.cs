/*
 * Holds shared settings that Awake fills in. These are statistic fields with distinct numbers,
 * scene-name strings, minimum and maximum lap times per track, and default player names. Values
 * are set in Awake rather than in the constructor, so any script reading them must run after this
 * Awake.
 */
using System;
using UnityEngine;

[Serializable]
public class ConfigManager : MonoBehaviour
{
    /// <summary>
    /// Internal fields, so other scripts in the same assembly read them directly.
    /// </summary>
    internal string[] defaultNamePlayer;
    internal float iRank;
    internal float iRankingScore;
    internal float iGamesPlayed;
    internal float iGamesWon;
    internal float iGamesTied;
    internal float iGamesLost;
    internal float iKills;
    internal float iDeaths;
    internal float iTimesKilled;
    internal float iTimesCrashed;
    internal float iBestLapRecord_CavedIn;
    internal float iBestLapRecord_CogWheels;
    internal float iBestLapRecord_TutorialTrack;
    internal float lapTimeMin_CavedIn;
    internal float lapTimeMax_CavedIn;
    internal float lapTimeMin_CogWheels;
    internal float lapTimeMax_CogWheels;
    internal float lapTimeMin_TutorialTrack;
    internal float lapTimeMax_TutorialTrack;
    internal string levelName_MainMenu;
    internal string levelName_ShowDown;
    internal string levelName_CavedIn;
    internal string levelName_CogWheels;
    internal string levelName_Likvidous;
    internal string levelName_Underground;
    internal string levelName_TutorialTrack;
    
    public ConfigManager() 
    {
    }
    
    public virtual void  Awake() 
    {
        // Consecutive, distinct values 1 to 13 in declaration order; reusing a number would make
        // two fields equal.
        iRank = 1;
        iRankingScore = 2;
        iGamesPlayed = 3;
        iGamesWon = 4;
        iGamesTied = 5;
        iGamesLost = 6;
        iKills = 7;
        iDeaths = 8;
        iTimesKilled = 9;
        iTimesCrashed = 10;
        iBestLapRecord_CavedIn = 11;
        iBestLapRecord_CogWheels = 12;
        iBestLapRecord_TutorialTrack = 13;
        levelName_MainMenu = "Scene 0 - MainMenu";
        levelName_ShowDown = "Scene1 - ShowDown";
        levelName_CavedIn = "Scene2 - CavedIn";
        levelName_CogWheels = "Scene3 - CogWheels";
        levelName_Likvidous = "Scene4 - Likvidous";
        levelName_Underground = "Scene5 - Underground";
        levelName_TutorialTrack = "SceneX - TutorialTrack";
        // Each track's min is below its max: CavedIn 14–28 and CogWheels 18–36 (max twice the
        // min), TutorialTrack 3–20.
        lapTimeMin_CavedIn = 14;
        lapTimeMax_CavedIn = 28;
        lapTimeMin_CogWheels = 18;
        lapTimeMax_CogWheels = 36;
        lapTimeMin_TutorialTrack = 3;
        lapTimeMax_TutorialTrack = 20;
        // Size 3 lets indices 1 and 2 match player numbers, while index 0 holds "EMPTY".
        defaultNamePlayer = new string[3];
        defaultNamePlayer[0] = "EMPTY";
        defaultNamePlayer[1] = "PLAYER 1";
        defaultNamePlayer[2] = "PLAYER 2";
    }
    
    public virtual void  Start() 
    {
    }
}

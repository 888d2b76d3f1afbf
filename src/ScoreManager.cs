using UnityEngine;
using System;// i need to be able to use string and the standard features from C# \\

[System.Serializable]
public class ScoreManager : MonoBehaviour {

	internal float ptsForKill = 0.4f;
	internal float ptsForSuicide = -0.2f;
	internal float ptsForShipsLeft = 0.2f;
	internal float ptsForMatchWin = 1.2f;
	internal float ptsForSpeedRun;
	internal string p1Name;				// These store the players names \\
	internal string p2Name;
	internal float p1Kills;				// All these variables store the individual score points for each player, broken down by score aspect \\
	internal float p2Kills;
	internal float p1Suicides;
	internal float p2Suicides;
	internal float p1ShipsLeft;
	internal float p2ShipsLeft;
	internal float p1KillScore;
	internal float p2KillScore;
	internal float p1SuicideScore;
	internal float p2SuicideScore;
	internal float p1ShipsLeftScore;
	internal float p2ShipsLeftScore;
	internal float p1SpeedRunScore;
	internal float p2SpeedRunScore;
	internal float p1TotalScore;
	internal float p2TotalScore;
	internal float p1RankingScore;
	internal float p2RankingScore;
	internal float matchWinnerTotalScore;
	internal float matchLoserTotalScore;
	internal float p1FormerRankingScore;
	internal float p2FormerRankingScore;
	internal float p1BestLapThisGame;
	internal float p2BestLapThisGame;
	internal float iBestLapRecordThisLevel;
	internal bool usingNewWinScenario;
	internal int matchWinner;
	internal int matchWinnerByScore;
	internal int matchWinnerBySurvival;
	
	internal float p1Handicap;									// these four variables are handicap related \\
	internal float p2Handicap;
	internal float matchWinnerHandicap;
	internal float formerRankingScoreDifference;
	internal float handicapMax;								// the max handicap a player can receieve is set to be ptsforwin + ptsforshipsleft. (any other value is wack) \\
	internal int handicapDivident;  							// handicaps are the result of the formerrankingscoredifference divided by handicapDivident \\
	internal float minDifferenceForHandicap;
	internal bool aPlayerHasHandicap;
	
	internal string loadedLevelName;					// script stuff \\
	public GameManagerScript gm;
	public CheckPointStart checkPointStart;
	public ProfilesManager pm;						// Profiles Manager script (the same one the MainMenu script uses) \\
	internal bool gameIsOver;
	public ConfigManager cfg;
	internal float p1Record;
	internal float p2Record;
	
	public void Awake () {
		gm = gameObject.GetComponent<GameManagerScript>();
		pm = gameObject.GetComponent<ProfilesManager>();
		// Needs an object tagged GameManager with a ConfigManager in the scene, or this line
		// throws.
		cfg = GameObject.FindWithTag("GameManager").GetComponent<ConfigManager>();
		p1ShipsLeft = gm.player1ShipsLeft;
		p2ShipsLeft = gm.player2ShipsLeft;
		loadedLevelName  = Application.loadedLevelName;
		usingNewWinScenario = true;
		gameIsOver = false;
	}
	
	public void Start () {
	
	}

	public void Update () {

	}
	
	// This function "listens" for the ApplyScorePlayer1 message, which reports the cause of death and adds the proper values to
	// the player's respective score bonus categories depending on whether or not they died by suicide or by the hand of the other player
	
	public void ApplyScorePlayer1(string causeOfDeath){
	
	// A "killed" death of player one counts as a kill for player two; any other string is ignored.
	if (causeOfDeath == "killed") p2Kills += 1;
	if (causeOfDeath == "suicide") p1Suicides += 1;
	
	}
	
	// This function does to player two what the above function does for player one. This is because i found that using a single argument was extremely buggy; 
	// though it may just have been my recklessness in handling the information for the other vars. But it was messy, and i just split it in two for consistency. Opinions?
	
	public void ApplyScorePlayer2(string causeOfDeath){
	
	// A "killed" death of player two is credited to player one as a kill.
	if (causeOfDeath == "killed") p1Kills += 1;
	if (causeOfDeath == "suicide") p2Suicides += 1;
	
	}
	
	
	public void New_FinalScore(){
		
		// Here we apply the variables that are stored in the scoremanager to determine players score bonus and ranking score \\
		
		New_DetermineSpeedRunScores();
		
		// Ships left is one above the game manager's count, so a player with 0 ships left still
		// scores 1 ship, worth 0.2.
		p1ShipsLeft = (float)System.Math.Round((double)(gm.player1ShipsLeft + 1), 0);   																			// +1 is due to random reasons, one of which is that last hazard counts as a "ships left" \\
        p2ShipsLeft = (float)System.Math.Round((double)(gm.player2ShipsLeft + 1), 0);
         p1Kills = (float)System.Math.Round(p1Kills, 0);  																									// +1 is also used when the player dies, but doesnt get a ship left because there is no ship to land) \\
         p2Kills = (float)System.Math.Round(p2Kills, 0);
         p1Suicides = (float)System.Math.Round(p1Suicides, 0);
         p2Suicides = (float)System.Math.Round(p2Suicides, 0);
         
         // Names are read from slots 1 and 2, so namePlayer must hold at least three entries.
         p1Name = gm.namePlayer[1];		 																											// Determine player name \\
		p2Name = gm.namePlayer[2];
		
		// Determine player profile former ranking \\
		p1FormerRankingScore = ProfilesManager.profilesDic[p1Name][(int)cfg.iRankingScore];
		// Both names must already be keys in profilesDic, or the lookup throws.
		p2FormerRankingScore = ProfilesManager.profilesDic[p2Name][(int)cfg.iRankingScore];
		
		
		
		// Determine handicap based on former ranking score difference \\
		
		handicapDivident = 20;																																// each point represents range of 20 OC (if the number is 1 to 20 it will round up to 1 lvl) \\
		// Differences up to 20 give no handicap; the handicap only begins above 20.
		minDifferenceForHandicap = 20;																														// required to make the handicap begin changing at 21 OC \\ 
		// 1.2 + 0.2 gives a cap of 1.4.
		handicapMax = ptsForMatchWin + ptsForShipsLeft; 																									// sets the handicap limit, currently at 1.4 which equals three levels \\ 
		
		formerRankingScoreDifference = p1FormerRankingScore - p2FormerRankingScore;	 																		// determine which ranking score is greater and store that differential for convenience \\
		// If the difference stays within 20 either way, both handicaps keep whatever value they
		// had before this call.
		if (formerRankingScoreDifference > minDifferenceForHandicap)		 																				// if it is greater than 20 points (one lvl) continue \\
		{
		// Example: p1 at 80 and p2 at 30 gives (50 - 20) / 20 = 1.5, rounded to 1.5, then clamped
		// to 1.4 on the next line.
		p2Handicap = (float)System.Math.Round((formerRankingScoreDifference - minDifferenceForHandicap) / handicapDivident, 1); 									// Determine what to divide the difference by and how to round the number \\
		p2Handicap = Mathf.Clamp(p2Handicap, 0, handicapMax);    																							// set the max handicap. currently set at a lvl max of 3 (is equal to 80 OC ranking) (1.4) \\
		p1Handicap = -p2Handicap; 																															// Have Player One receive the inverse of this handicap \\
		}
		else if (formerRankingScoreDifference < -minDifferenceForHandicap)
		{
		p1Handicap = (float)System.Math.Round((Mathf.Abs(formerRankingScoreDifference) - minDifferenceForHandicap) / handicapDivident, 1); 						// Determine what to divide the difference by and how to round the number \\
		p1Handicap = Mathf.Clamp(p1Handicap, 0, handicapMax);    																							// set the max handicap. currently set at a lvl max of 3 (is equal to 80 OC ranking) (1.4) \\
		p2Handicap = -p1Handicap; 																															// Have Player Two receive the inverse of this handicap \\
		}
		
		// Determine the players score depending on who the match winner is \\
		
		if (matchWinnerBySurvival == 1)													// If player 1 won... \\
		{
		// The loser's total is the negative of the winner's, so a match moves the two ranking
		// scores by equal and opposite amounts.
		matchWinnerHandicap = p1Handicap; 												// tell the score manager so that the player profiles and hud can use it accordingly \\
		// Determine the winning players ship left score and storefor convenience  \\
		p1ShipsLeftScore = (float)System.Math.Round(p1ShipsLeft * ptsForShipsLeft, 1);	
		// Example: 3 ships left scores 0.6, so with no speed run and no handicap the total is 1.2
		// + 0.6 = 1.8 and the loser gets -1.8.
		p1TotalScore = (float)System.Math.Round(ptsForMatchWin + p1ShipsLeftScore + p1SpeedRunScore + p1Handicap, 1);    		// Determine and store the winning players total score \\
		p2TotalScore = -p1TotalScore;																					// Determine and store the losing players total score \\
		matchWinnerTotalScore = p1TotalScore;																			// Determine and store the winning players total score \\
		matchLoserTotalScore = p2TotalScore;																			// Determine and store the losing players total score \\
		}
		
		else if (matchWinnerBySurvival == 2)											// If player 2 won... \\
		{
		matchWinnerHandicap = p2Handicap;												// tell the score manager so that the player profiles and hud can use it accordingly \\
		// Determine the winning players ship left score and storefor convenience  \\
		p2ShipsLeftScore = (float)System.Math.Round(p2ShipsLeft * ptsForShipsLeft, 1);			
		p2TotalScore = (float)System.Math.Round(ptsForMatchWin + p2ShipsLeftScore + p2SpeedRunScore + p2Handicap, 1);			// Determine and store the winning players total score \\
		p1TotalScore = -p2TotalScore;																					// Determine and store the losing players total score \\
		matchWinnerTotalScore = p2TotalScore;																			// Determine and store the winning players total score \\
		matchLoserTotalScore = p1TotalScore;																			// Determine and store the losing players total score \\
		}

		else																											// If there is no winner, no one gets bonuses and no one loses ORs\ \\
		{
		// On a draw both totals are zero, so ranking scores stay where they were.
		p1TotalScore = 0;
		p2TotalScore = 0;
		}
		
		// Calculate the new ranking scores \\
		
		p1RankingScore = p1FormerRankingScore + p1TotalScore;
		p2RankingScore = p2FormerRankingScore + p2TotalScore;
		
		
		
		// store the values set above in memory \\
		pm.New_ApplyScoresToProfiles(matchWinnerBySurvival, p1RankingScore, p2RankingScore, p1Kills, p2Kills, p1Suicides, p2Suicides);
	
	}
	
	public void DetermineRankBasedHandicap ()
	{
		formerRankingScoreDifference = p1FormerRankingScore - p2FormerRankingScore;
		// Divides by 10 with no threshold or cap, unlike the handicap in New_FinalScore.
		matchWinnerHandicap = (float)System.Math.Round(formerRankingScoreDifference / 10, 1);
	}
	
	public void New_DetermineSpeedRunScores () {
	
	p1SpeedRunScore = 0;
	p2SpeedRunScore = 0;
		// Speed-run points go only to the survival winner, so matchWinnerBySurvival must be set
		// before this runs.
		if (gm.loadedLevelHasSpeedRun){
		
		p1BestLapThisGame = checkPointStart.bestLapPlayer1;
			p2BestLapThisGame = checkPointStart.bestLapPlayer2;
			
			if (matchWinnerBySurvival == 1)
			{
			p1SpeedRunScore = checkPointStart.speedRunScorePlayer1;
			}
			if (matchWinnerBySurvival == 2)
			{
			p2SpeedRunScore = checkPointStart.speedRunScorePlayer2;
			}

		// Best laps are saved to profiles whenever the level has a speed run, whoever won.
		pm.ApplyBestLapsToProfiles(p1BestLapThisGame, p2BestLapThisGame, iBestLapRecordThisLevel);
		
		}
		
	}
		public void FinalScore () {
		// usingNewWinScenario is set true in Awake, so the new scoring path is the one taken
		// unless something changes it.
		if (usingNewWinScenario)
		{
		New_FinalScore();
		}
		else
		{
		Old_FinalScore();
		}
		
		
		
		}
		
	public void Old_FinalScore(){
		
		// Here we apply the variables that are stored in the scoremanager to determine players score bonus and ranking score \\
		
		DetermineSpeedRunScores();
		
		p1ShipsLeft = (float)System.Math.Round((double)(gm.player1ShipsLeft + 1), 0);
        p2ShipsLeft = (float)System.Math.Round((double)(gm.player2ShipsLeft + 1), 0);
         p1Kills = (float)System.Math.Round(p1Kills, 0);
         p2Kills = (float)System.Math.Round(p2Kills, 0);
         p1Suicides = (float)System.Math.Round(p1Suicides, 0);
         p2Suicides = (float)System.Math.Round(p2Suicides, 0);

		p1ShipsLeftScore = (float)System.Math.Round(p1ShipsLeft * ptsForShipsLeft, 1);
		p2ShipsLeftScore = (float)System.Math.Round(p2ShipsLeft * ptsForShipsLeft, 1);

		p1KillScore = (float)System.Math.Round(p1Kills * ptsForKill, 1);
		p2KillScore = (float)System.Math.Round(p2Kills * ptsForKill, 1);

		p1SuicideScore = (float)System.Math.Round(p1Suicides * ptsForSuicide, 1);
		p2SuicideScore = (float)System.Math.Round(p2Suicides * ptsForSuicide, 1);

		p1TotalScore = (float)System.Math.Round(p1KillScore + p1SuicideScore + p1ShipsLeftScore + p1SpeedRunScore, 1);
		p2TotalScore = (float)System.Math.Round(p2KillScore + p2SuicideScore + p2ShipsLeftScore + p2SpeedRunScore, 1);

		// Each ranking score is the difference of the two totals, so the two are always opposites
		// and a tie gives 0 to both.
		p1RankingScore = (float)System.Math.Round(p1TotalScore - p2TotalScore, 1);
		p2RankingScore = (float)System.Math.Round(p2TotalScore - p1TotalScore, 1);

		if (p1RankingScore > p2RankingScore) matchWinner = matchWinnerByScore = 1;

		if (p2RankingScore > p1RankingScore) matchWinner = matchWinnerByScore = 2;

		if (p2RankingScore == p1RankingScore) matchWinner = matchWinnerByScore = 0;
		
		pm.ApplyScoresToProfiles(matchWinnerByScore, p1RankingScore, p2RankingScore, p1Kills, p2Kills, p1Suicides, p2Suicides);
	
	}
	
	public void DetermineSpeedRunScores()
	{
	
	p1SpeedRunScore = 0;
	p2SpeedRunScore = 0;

		if (gm.loadedLevelHasSpeedRun)
		{
		// In this path both players get their speed-run score, not only the winner.
		p1SpeedRunScore = checkPointStart.speedRunScorePlayer1;
		p1BestLapThisGame = checkPointStart.bestLapPlayer1;

		p2SpeedRunScore = checkPointStart.speedRunScorePlayer2;
		p2BestLapThisGame = checkPointStart.bestLapPlayer2;
		
		pm.ApplyBestLapsToProfiles(p1BestLapThisGame, p2BestLapThisGame, iBestLapRecordThisLevel);

		}
	}
}

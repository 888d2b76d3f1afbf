using UnityEngine;

/// <summary>
/// The right half of the start line; CheckpointLeftTrigger is the left half and is accepted first.
/// Once both halves are set for a player, leaving the line finishes a lap: the first finish starts
/// that player's race and clock, each later one times a lap. The best lap gives the speed-run
/// score, 1 at or under lapTimeMin down to 0 at or over lapTimeMax. A death voids the lap under way.
/// </summary>
public class CheckPointStart : MonoBehaviour {

	public bool player1LeftTrigger;
	public bool player1RightTrigger;
	public bool player2LeftTrigger;
	public bool player2RightTrigger;
	public bool player1Start;
	public bool player2Start;
	public float lapTimeMin;
	public float lapTimeMax;
	public float bestLapPlayer1;
	public float bestLapPlayer2;
	public float speedRunScorePlayer1;
	public float speedRunScorePlayer2;
	internal float lapStartPlayer1;
	internal float lapStartPlayer2;
	internal SpawnManagerScript spawnManager;

	public virtual void Start () {
		spawnManager = (SpawnManagerScript)GameObject.FindWithTag("SpawnManager").GetComponent(typeof(SpawnManagerScript));
	}

	public virtual void Update () {
		// A death voids the lap under way: the next crossing starts the race again.
		if (spawnManager.checkPointResetPlayer1) {
			player1Start = false;
			player1LeftTrigger = false;
			player1RightTrigger = false;
		}
		if (spawnManager.checkPointResetPlayer2) {
			player2Start = false;
			player2LeftTrigger = false;
			player2RightTrigger = false;
		}
	}

	public virtual void OnTriggerEnter (Collider other) {
		if (other.CompareTag("Player1")) {
			if (player1LeftTrigger || (player1Start && !player1RightTrigger))
				player1RightTrigger = true;
		}
		if (other.CompareTag("Player2")) {
			if (player2LeftTrigger || (player2Start && !player2RightTrigger))
				player2RightTrigger = true;
		}
	}

	public virtual void OnTriggerExit (Collider other) {
		if (other.CompareTag("Player1") && player1LeftTrigger && player1RightTrigger) {
			player1LeftTrigger = false;
			player1RightTrigger = false;
			LapFinishPlayer1();
		}
		if (other.CompareTag("Player2") && player2LeftTrigger && player2RightTrigger) {
			player2LeftTrigger = false;
			player2RightTrigger = false;
			LapFinishPlayer2();
		}
	}

	public virtual void LapFinishPlayer1 () {
		LapFinish(ref player1Start, ref lapStartPlayer1, ref bestLapPlayer1, ref speedRunScorePlayer1, ref ShipCheckPoint.currentCheckpointPlayer1, ref ShipCheckPoint.currentLapPlayer1);
	}

	public virtual void LapFinishPlayer2 () {
		LapFinish(ref player2Start, ref lapStartPlayer2, ref bestLapPlayer2, ref speedRunScorePlayer2, ref ShipCheckPoint.currentCheckpointPlayer2, ref ShipCheckPoint.currentLapPlayer2);
	}

	// The first finish starts the race, from the first checkpoint; each later one times a lap.
	void LapFinish (ref bool started, ref float lapStart, ref float bestLap, ref float speedRunScore, ref int checkpoint, ref int lapCount) {
		if (!started) {
			started = true;
			checkpoint = 0;
			lapCount = 0;
		} else {
			float lap = Time.time - lapStart;
			if (bestLap == 0 || lap < bestLap)
				bestLap = lap;
			speedRunScore = SpeedRunScore(bestLap);
		}
		lapStart = Time.time;
	}

	/// <summary>
	/// 1 at or under lapTimeMin, 0 at or over lapTimeMax, in proportion between, to one decimal.
	/// </summary>
	public virtual float SpeedRunScore (float lap) {
		float score = Mathf.Clamp01((lapTimeMax - lap) / (lapTimeMax - lapTimeMin));
		return (float)System.Math.Round(score, 1);
	}
}

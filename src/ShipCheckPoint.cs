/*
 * Holds static per-player checkpoint and lap counters, and stores this object's position as a
 * start point shared by all instances.
 */
using UnityEngine;

[System.Serializable]
public class ShipCheckPoint : MonoBehaviour {
	
public static int	currentCheckpointPlayer1 = 0;
public static int	currentCheckpointPlayer2 = 0;
public static int	currentLapPlayer1;
public static int	currentLapPlayer2;

public static Vector3	startPos;

public Transform[] checkPointArray;

public void Start () {
startPos = transform.position;
}
}

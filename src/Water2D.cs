using UnityEngine;

/// <summary>
/// The Likvidous liquid's state: which ship is in it (Buoyancy2D keeps this up to date, the ships
/// show bubbles from it), which ship SpawnManagerScript is taking out of it because it died, and
/// when a missile splits there.
/// </summary>
public class Water2D : MonoBehaviour {

	public bool player1InWater;
	public bool player2InWater;
	public bool playerDead1;
	public bool playerDead2;
	public float missileTimer = 1.1f;
}

using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// On the liquid's trigger: every body that entered is pushed up against gravity while it stays
/// inside, and Water2D is told which ship is in the liquid. OnTriggerExit lets a body go; a dead
/// ship is sent it by SpawnManagerScript, since a ship that disappears never leaves the trigger.
/// </summary>
public class Buoyancy2D : MonoBehaviour {

	// Above 1 the push beats gravity, so a body rises to the surface.
	public float buoyancy = 1.5f;
	public Water2D water2D;
	internal List<Rigidbody> floating = new List<Rigidbody>();

	public virtual void Awake () {
		water2D = (Water2D)GetComponent(typeof(Water2D));
	}

	public virtual void FixedUpdate () {
		foreach (Rigidbody body in floating) {
			if (body != null)
				body.AddForce(-Physics.gravity * buoyancy, ForceMode.Acceleration);
		}
	}

	public virtual void OnTriggerEnter (Collider other) {
		if (other.rigidbody != null && !floating.Contains(other.rigidbody))
			floating.Add(other.rigidbody);
		if (other.CompareTag("Player1"))
			water2D.player1InWater = true;
		if (other.CompareTag("Player2"))
			water2D.player2InWater = true;
	}

	public virtual void OnTriggerExit (Collider other) {
		floating.Remove(other.rigidbody);
		if (other.CompareTag("Player1"))
			water2D.player1InWater = false;
		if (other.CompareTag("Player2"))
			water2D.player2InWater = false;
	}
}

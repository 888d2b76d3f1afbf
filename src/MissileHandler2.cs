/*
 * Acts as a proximity beam: each frame it damages and slows the nearer ship once that ship is
 * within 7 units. Start caches both player objects, which Update measures against, and schedules
 * removal after timeToLive seconds. Explode spawns the impact effect and an owner-tagged sound
 * object. Direction spins the object and resets its velocity along its local negative y.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class MissileHandler2 : MonoBehaviour 
{
	public float missileSpeed;
	public float damage;
	public float bounceSpeed;
	
	internal float targetDistance;
	internal float activateDistance;
	internal float player1Distance;
	internal float player2Distance;
	
	public GameObject Missile2ExplodeFx;
	public GameObject exploSound;
	
    public ShipController shipController1;
    public ShipController shipController2;
	
	public GameObject player1;
	public GameObject player2;
	
	public int timeToLive;
	
	public virtual IEnumerator Start()
	{
		// Radius inside which Update affects a ship.
		activateDistance = 7f;
		
		player1 = (GameObject) GameObject.FindWithTag("Player1");
		player2 = (GameObject) GameObject.FindWithTag("Player2");
		
		if(this.gameObject.CompareTag("MissilePlayer1"))
		{ 
			shipController1 = (ShipController) GameObject.FindWithTag("Player1").GetComponent(typeof(ShipController));
		}
		if(this.gameObject.CompareTag("MissilePlayer2"))
		{ 
			shipController2 = (ShipController) GameObject.FindWithTag("Player2").GetComponent(typeof(ShipController));
		} 
		
		Destroy (gameObject, timeToLive);
		
		// The code before this yield runs in the same frame as Start, so player1 and player2 are
		// set before the first Update reads them.
		yield return new WaitForSeconds(1);
		
	}
	
	public virtual void Update()
	{
		player1Distance = Vector3.Distance(player1.transform.position, transform.position);
		player2Distance = Vector3.Distance(player2.transform.position, transform.position); 
			
			
		// A ship is hit only if it is in range and strictly closer than the other ship. With ship
		// 1 at 5 units and ship 2 at 9, only ship 1 is hit; at equal distances neither is.
		if (player1Distance < activateDistance)
		{
			if (player1Distance < player2Distance)
			{
				// This runs every frame while in range, so damage is a rate per second, scaled by
				// the frame time.
				player1.SendMessage ("ApplyDamage",damage * Time.deltaTime, SendMessageOptions.DontRequireReceiver);
				// FrostSlow receives the unscaled damage value every frame, unlike ApplyDamage.
				player1.SendMessage ("FrostSlow",damage, SendMessageOptions.DontRequireReceiver);
			}
		}
		
		if (player2Distance < activateDistance)
		{
			if (player2Distance < player1Distance)
			{
				player2.SendMessage ("ApplyDamage",damage * Time.deltaTime, SendMessageOptions.DontRequireReceiver);
				player2.SendMessage ("FrostSlow",damage, SendMessageOptions.DontRequireReceiver);
			}
		}
		
		
	}
	
	//---------------------------------------------
	
	public virtual void Explode()
	{
		// The explosion effect stays in the scene, while the sound object is removed after 2
		// seconds.
		GameObject explosion = (GameObject) Instantiate(Missile2ExplodeFx, transform.position, transform.rotation);
		
		
		if(this.gameObject.CompareTag("MissilePlayer1"))
		{ 
			GameObject explo = (GameObject) Instantiate(exploSound, transform.position, transform.rotation);
			explo.gameObject.tag = "MissilePlayer1";
			Destroy(explo.gameObject, 2);
		}
		if(this.gameObject.CompareTag("MissilePlayer2"))
		{ 
			GameObject explo = (GameObject) Instantiate(exploSound, transform.position, transform.rotation);
			explo.gameObject.tag = "MissilePlayer2";
			Destroy(explo.gameObject, 2);
		} 
	}
	
	public virtual void Direction()
	{
  		// The spin is 1800 degrees per second about z, so a 0.02 s frame turns it 36 degrees.
  		// Velocity is then reset to bounceSpeed along the new local down.
  		transform.Rotate (new Vector3(0, 0, 180) * Time.deltaTime * 10);
		 
  		rigidbody.velocity = transform.TransformDirection (new Vector3 (0, -bounceSpeed, 0));
	}
}

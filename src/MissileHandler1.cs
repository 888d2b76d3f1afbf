/*
 * Drives a missile that flies straight and then bursts into a ring of 24 fragments, with an
 * explosion sound and smoke. Start launches it along its local y axis, adding the firing ship's
 * localVel.y. It then schedules SpreadOne, SoundAndSmokeFX and the missile's own destruction, all
 * for the same delay. Hitting a wall or platform triggers the burst at once, while hitting a ship
 * sends ApplyDamage and removes the missile with no burst. The owner tag on this object decides
 * which ship is read and which fragment tag the burst uses.
 */
using UnityEngine;
using System;

[Serializable]
public class MissileHandler1 : MonoBehaviour 
{
	
	public float missileSpeed;
	public float fragmentSpeed;
	
	/// <summary>
	/// Delay before the burst and self-destruct, set in Awake.
	/// </summary>
	internal float spreadDelayTime;
	public float damage;
	

	public GameObject spread; //Smaller Missiles (particals)
	public GameObject Missile1SmokeFx;
	public GameObject exploSound;
		
	/// <summary>
	/// Ring size and distance for SpreadOne: 24 fragments placed 1 unit from the centre, one every
	/// 15 degrees.
	/// </summary>
	internal int numberOfObjects = 24;
    internal int radius = 1;
	
	internal int i;
    internal GameObject spreadMissile;
	
	internal ShipController shipController1;
	internal ShipController shipController2;
	
	public virtual void Awake()
	{
		// In that one scene the delay is the scene Water2D's missileTimer minus 0.01 seconds;
		// every other scene uses 1.1 seconds.
		if(Application.loadedLevelName=="TestScene4 - Likvidous")
			spreadDelayTime = GameObject.FindWithTag("Water").GetComponent<Water2D>().missileTimer - 0.01f;
		else
			spreadDelayTime = 1.1f;
	
	}
	
	public virtual void Start()
	{
	
		if(this.gameObject.CompareTag("MissilePlayer1"))
		{ 
			shipController1 = (ShipController) GameObject.FindWithTag("Player1").GetComponent(typeof(ShipController));
  			// Local y speed is missileSpeed plus the ship's localVel.y. With missileSpeed 20 and a
  			// ship moving at 5, the missile leaves at 25 along its local up.
  			GetComponent<Rigidbody>().velocity = transform.TransformDirection(new Vector3(0, missileSpeed + shipController1.localVel.y ,0));
		}
		
		if(this.gameObject.CompareTag("MissilePlayer2"))
		{ 
			shipController2 = (ShipController) GameObject.FindWithTag("Player2").GetComponent(typeof(ShipController));
  			GetComponent<Rigidbody>().velocity = transform.TransformDirection(new Vector3(0, missileSpeed + shipController2.localVel.y ,0));
		} 
		
		// The two effects share the delay given to Destroy below, so burst, effects and removal
		// are due at the same moment.
		Invoke("SpreadOne", spreadDelayTime);
		Invoke("SoundAndSmokeFX", spreadDelayTime);
		
		
  		Destroy (gameObject, spreadDelayTime);
	}
	
	//--------------------------------------------------------
	
	public virtual void SpreadOne()
	{
		 for (i = 0; i < numberOfObjects; i++) 
		{
				// The tag is written onto the spread prefab itself before each Instantiate, so
				// each new fragment is created with the owner's fragment tag.
				if(this.gameObject.tag=="MissilePlayer1")	
					spread.tag="MissileFragment1";
				else if(this.gameObject.tag=="MissilePlayer2")	
					spread.tag="MissileFragment2";
				
	        // Fragments sit on a circle in the XY plane. For i = 6, angle is π/2 and pos is (0, 1,
	        // 0), directly above the centre.
	        float angle = i * Mathf.PI * 2 / numberOfObjects;
	            Vector3 pos = new Vector3(Mathf.Cos(angle), Mathf.Sin(angle), 0) * radius;
				GameObject missilePart = (GameObject) Instantiate(spread, pos + transform.position, transform.rotation);
				
				float angleInDegrees = angle * Mathf.Rad2Deg;
				// Each fragment faces world up, then yaws by 90 minus its angle in degrees, so i =
				// 6 gets a yaw of 0. The impulse along local z then sends it along that heading at
				// fragmentSpeed.
				missilePart.transform.forward = new Vector3(0,1,0);
				missilePart.transform.Rotate(0,-angleInDegrees + 90,0);	

				missilePart.rigidbody.AddRelativeForce(0,0,fragmentSpeed,ForceMode.Impulse);
		}		
	}  
	//--------PartialFX -------------------
	
	
	public virtual void SoundAndSmokeFX()
	{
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
		
  		GameObject smoke = (GameObject) Instantiate(Missile1SmokeFx, transform.position, transform.rotation);

  		Destroy (smoke.gameObject, 3);
	}
	
	//---------Collision-------
	
	//Collision Destroy Missile
	public virtual void OnCollisionEnter(Collision collision)
	{
		if(collision.gameObject.CompareTag("Wall") || collision.gameObject.CompareTag("Platform"))
		{
			// Impact with scenery fires the burst immediately instead of waiting for the scheduled
			// delay.
			SoundAndSmokeFX();
			SpreadOne();
  			Destroy (gameObject);
		}
		
		if(collision.gameObject.CompareTag("Player1") || collision.gameObject.CompareTag("Player2"))
		{
			// A direct ship hit deals damage and removes the missile without fragments or effects.
			// DontRequireReceiver means no error is raised if nothing handles ApplyDamage.
			collision.transform.SendMessage ("ApplyDamage",damage, SendMessageOptions.DontRequireReceiver);
			
			Destroy (gameObject);
		}
		
	}

	
	
}

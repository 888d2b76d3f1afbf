/*
 * Launches a missile that releases two rings of fragments and an explosion sound 0.1 seconds after
 * firing. The missile flies on until a collision or until 10 seconds pass. Start folds the firing
 * ship's localVel.y into missileSpeed, so both fragment rings inherit that combined speed.
 * FragmentsOne and FragmentsTwo differ only in prefab and count (16 and 8), and both tag each
 * fragment for the firing player. Ship contact sends ApplyDamage and removes the missile; walls
 * and platforms just remove it.
 */
using UnityEngine;
using System;

[Serializable]
public class MissileHandler4 : MonoBehaviour 
{
	public float missileSpeed;
	public float damage;
	
	public GameObject exploSound;
	public GameObject fragments1;
    public GameObject fragments2;
	
	public ShipController shipController1;
    public ShipController shipController2;
	
	internal int numberOfObjects1 = 16;
    internal int numberOfObjects2 = 8;
    /// <summary>
    /// Both rings start 0.2 units from the missile's centre.
    /// </summary>
    internal float radius = 0.2f;
	
	internal int i;

	//---------inital----------------------
	public virtual void Start()
	{
		if(this.gameObject.CompareTag("MissilePlayer1"))
		{ 
			shipController1 = (ShipController) GameObject.FindWithTag("Player1").GetComponent(typeof(ShipController));
			// Stored back into missileSpeed rather than a local, because the fragment methods read
			// this field for their velocity.
			missileSpeed = missileSpeed + shipController1.localVel.y;
  			rigidbody.velocity = transform.TransformDirection(new Vector3(0, missileSpeed,0));
		}
		
		if(this.gameObject.CompareTag("MissilePlayer2"))
		{ 
			shipController2 = (ShipController)  GameObject.FindWithTag("Player2").GetComponent(typeof(ShipController));
			missileSpeed = missileSpeed + shipController2.localVel.y;
  			rigidbody.velocity = transform.TransformDirection(new Vector3(0, missileSpeed,0));
		} 
		
		
  		// All three share the 0.1-second delay, so both rings and the sound appear at the same
  		// point along the path.
  		Invoke ("FragmentsOne", 0.1F);
  		Invoke ("FragmentsTwo", 0.1F);
		Invoke ("SoundAndSmokeFX", 0.1f);
		
		Destroy (gameObject, 10);
	}
	
	public virtual void FragmentsOne()
	{
		 for (i = 0; i < numberOfObjects1; i++) 
		{
	        // With 16 objects the step is 22.5 degrees: i = 4 gives angle π/2, pos (0, 0.2, 0) and
	        // a yaw of 0 below. The second ring's 8 objects step by 45 degrees.
	        float angle = i * Mathf.PI * 2 / numberOfObjects1;
	            Vector3 pos = new Vector3(Mathf.Cos(angle), Mathf.Sin(angle), 0) * radius;
				GameObject missilePart = (GameObject) Instantiate(fragments1, pos + transform.position, transform.rotation);
				
				float angleInDegrees = angle * Mathf.Rad2Deg;
				
				// Each fragment is tagged for the player who fired it.
				if(this.gameObject.tag=="MissilePlayer1")	
					missilePart.tag="MissileFragment1";
				if(this.gameObject.tag=="MissilePlayer2")	
					missilePart.tag="MissileFragment2";
					
				// Every fragment gets the same velocity, missileSpeed along this missile's local
				// up, taken from the missile's transform rather than the fragment's.
				missilePart.rigidbody.velocity = transform.TransformDirection(new Vector3(0, missileSpeed,0));
				// Orientation is set after the velocity, so the yaw changes where the fragment
				// faces, not the velocity just assigned.
				missilePart.transform.forward = new Vector3(0, 1, 0);
				missilePart.transform.Rotate(0, -angleInDegrees + 90, 0);
		}
	}  
	
	public virtual void FragmentsTwo()
	{
		 for (i = 0; i < numberOfObjects2; i++) 
		{
	        float angle = i * Mathf.PI * 2 / numberOfObjects2;
	            Vector3 pos = new Vector3(Mathf.Cos(angle), Mathf.Sin(angle), 0) * radius;
				GameObject missilePart = (GameObject) Instantiate(fragments2, pos + transform.position, transform.rotation);
				
				float angleInDegrees = angle * Mathf.Rad2Deg;
				
				// A missile with neither owner tag leaves its fragments with the prefab's tag.
				if(this.gameObject.tag=="MissilePlayer1")	
					missilePart.tag="MissileFragment1";
				if(this.gameObject.tag=="MissilePlayer2")	
					missilePart.tag="MissileFragment2";
					
				missilePart.rigidbody.velocity = transform.TransformDirection(new Vector3(0, missileSpeed,0));
				missilePart.transform.forward = new Vector3(0, 1, 0);
				missilePart.transform.Rotate(0, -angleInDegrees + 90, 0);
		}
	}  
	
	//-------OnCollision-----
	
	public virtual void OnCollisionEnter(Collision collision)
	{
		if(collision.gameObject.CompareTag("Wall") || collision.gameObject.CompareTag("Platform"))
			Destroy (gameObject);
		
		if(collision.gameObject.CompareTag("Player1") || collision.gameObject.CompareTag("Player2"))
		{
			collision.transform.SendMessage ("ApplyDamage",damage, SendMessageOptions.DontRequireReceiver);
			Destroy (gameObject);
		}
	}
	
	//SoundANdSmoke&SFX
	public virtual void SoundAndSmokeFX()
	{
		// The sound object takes the owner tag and is removed after 2 seconds; a missile with
		// neither owner tag spawns none.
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
}

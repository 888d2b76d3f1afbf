/*
 * Flies a missile along its local negative y that bounces off scenery and explodes on ships or
 * other projectiles. Start picks the firing ship by owner tag, sets the launch velocity and
 * schedules removal after timeToLive seconds. OnCollisionEnter sends walls and platforms to
 * Direction. Ships get ApplyDamage followed by Explode, and bullets or missiles get Explode alone.
 */
using UnityEngine;
using System;

[Serializable]
public class MissileHandler2_Old : MonoBehaviour 
{
	public float missileSpeed;
	public float damage;
	public float bounceSpeed;
	
	public GameObject Missile2ExplodeFx;
	public GameObject exploSound;
	
    public ShipController shipController1;
    public ShipController shipController2;
	
	public int timeToLive;
	
	public virtual void Start()
	{
		
		if(this.gameObject.CompareTag("MissilePlayer1"))
		{ 
			shipController1 = (ShipController) GameObject.FindWithTag("Player1").GetComponent(typeof(ShipController));
			// The ship's localVel.y is added to a negated missileSpeed: missileSpeed 10 with
			// localVel.y 3 gives (0, -7, 0) in local space.
			rigidbody.velocity = transform.TransformDirection(new Vector3(0, -missileSpeed + shipController1.localVel.y ,0));
		}
		if(this.gameObject.CompareTag("MissilePlayer2"))
		{ 
			shipController2 = (ShipController) GameObject.FindWithTag("Player2").GetComponent(typeof(ShipController));
			rigidbody.velocity = transform.TransformDirection(new Vector3(0, -missileSpeed + shipController2.localVel.y ,0));
		} 
		
		
		Destroy (gameObject, timeToLive);
	}
	
	public virtual void Explode()
	{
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
  		// Each bounce turns the missile by 1800 degrees per second times the frame time. It then
  		// relaunches at bounceSpeed along its new local down, so scenery contact never removes it
  		// before timeToLive.
  		transform.Rotate (new Vector3(0, 0, 180) * Time.deltaTime * 10);
		 
  		rigidbody.velocity = transform.TransformDirection (new Vector3 (0, -bounceSpeed, 0));
	}
	
	//Collision Destroy Missile
	public virtual void OnCollisionEnter(Collision collision)
	{
		if(collision.gameObject.CompareTag("Wall") || collision.gameObject.CompareTag("Platform"))
			Direction();
		
		if(collision.gameObject.CompareTag("Player1") || collision.gameObject.CompareTag("Player2"))
		{
			// Damage is sent before Explode and Destroy, so the ship receives it in the same call
			// that removes the missile.
			collision.transform.SendMessage ("ApplyDamage",damage, SendMessageOptions.DontRequireReceiver);
			Explode();
			Destroy (gameObject);
		}
		
		if(collision.gameObject.CompareTag("Bullet") || collision.gameObject.CompareTag("Missile"))
		{
			Explode();
			Destroy(gameObject);
		}
	}
}

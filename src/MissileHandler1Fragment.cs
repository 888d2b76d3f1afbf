/*
 * A burst fragment that removes itself after timeToLive seconds, or on touching a wall, platform
 * or ship. Ships it hits receive its integer damage through ApplyDamage.
 */
using UnityEngine;
using System;

[Serializable]
public class MissileHandler1Fragment : MonoBehaviour 
{
	public int damage;
	public float fragmentSpeed;
	
	public int timeToLive;

	
	public virtual void Start()
	{ 
  		Destroy (gameObject, timeToLive);
	}
	
	//Collision Destroy Missile
	public virtual void OnCollisionEnter(Collision collision)
	{
		if(collision.gameObject.tag == "Wall" || collision.gameObject.tag == "Platform")
			Destroy (gameObject);
		
		if(collision.gameObject.tag == "Player1" || collision.gameObject.tag == "Player2")
		{
			collision.transform.SendMessage ("ApplyDamage",damage, SendMessageOptions.DontRequireReceiver);
			Destroy (gameObject);
		}
	}

	
}

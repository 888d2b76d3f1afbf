/*
 * Handles a projectile's collisions: other bullets are ignored, walls and platforms destroy it,
 * and players receive its damage before it is destroyed.
 */
using UnityEngine;

[System.Serializable]
public class ProjectileHandler : MonoBehaviour {
	
	public	float	damage;
	
	public void OnCollisionEnter (Collision collision){
			if(collision.transform.tag == "Bullet")
			{
			// Stops later contacts between this pair of colliders.
			Physics.IgnoreCollision(collider, collision.collider);
			}
			if(collision.transform.tag == "Wall" || collision.transform.tag == "Platform")
			{
			Destroy (gameObject);
			}
			if (collision.transform.tag == "Player1" || collision.transform.tag == "Player2")
			{
			collision.transform.SendMessage("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
			Destroy(gameObject);
			
			}
	}
}

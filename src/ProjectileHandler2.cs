/*
 * Ignores other bullets and destroys the projectile on hitting a wall, platform or player, passing
 * its damage to players first.
 */
using UnityEngine;

[System.Serializable]
public class ProjectileHandler2 : MonoBehaviour {

public	float	damage;

	public void OnCollisionEnter (Collision collision){
			if(collision.transform.tag == "Bullet")
			{
			Physics.IgnoreCollision(collider, collision.collider);
			}
			if(collision.transform.tag == "Wall" || collision.transform.tag == "Platform")
			{
			Destroy (gameObject);
			}
			if (collision.transform.tag == "Player1" || collision.transform.tag == "Player2")
			{
			// No error is raised if the target lacks an ApplyDamage receiver.
			collision.transform.SendMessage("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
			Destroy(gameObject);
			
			}
	}
}

/*
 * Destroys the projectile after ten seconds or on hitting a wall, platform or player, sending
 * damage to players and ignoring other bullets.
 */
using UnityEngine;

[System.Serializable]
public class ProjectileHandler1 : MonoBehaviour {
	
	public	float	damage;

	public void Start (){
		// Removes shots that never hit anything; a collision destroys them sooner.
		Destroy(gameObject, 10);
	}
	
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
			collision.transform.SendMessage("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
			Destroy(gameObject);
			
			}
	}
}

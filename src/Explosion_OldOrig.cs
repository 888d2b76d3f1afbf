/*
 * Reacts when this particle system hits an object. A Player1 or Player2 hit plays the hit sound
 * panned left or right, and each collision event pushes the hit rigidbody with half the particle
 * velocity and sends it ApplyDamage.
 */
using UnityEngine;

public class Explosion_OldOrig : MonoBehaviour {

	public AudioClip hitSound;
	public float damage;
	
	private ParticleSystem.CollisionEvent[] collisionEvents = new ParticleSystem.CollisionEvent[16];

	public void OnParticleCollision (GameObject other) {

		if(other.gameObject.CompareTag("Player1"))
		{
			audio.pan = -0.5f;
			audio.PlayOneShot(hitSound);
		}
		
		if(other.gameObject.CompareTag("Player2"))
		{
			audio.pan = 0.5f;
			audio.PlayOneShot(hitSound);
		}

		int safeLength = particleSystem.safeCollisionEventSize;
		// Grows the reusable buffer to the size the particle system reports as safe, so
		// GetCollisionEvents can return every event.
		if (collisionEvents.Length < safeLength)
			collisionEvents = new ParticleSystem.CollisionEvent[safeLength];
		
		int numCollisionEvents = particleSystem.GetCollisionEvents (other, collisionEvents);

		for (int i = 0; i < numCollisionEvents; i++) {

		if(other.rigidbody) {
				Vector3 pos = collisionEvents[i].intersection;
				Vector3 force = collisionEvents[i].velocity * 0.5f;
				other.rigidbody.AddForce (force);
				// This is sent once per collision event, so several events in one call deal damage
				// several times.
				other.transform.SendMessage ("ApplyDamage", damage , SendMessageOptions.DontRequireReceiver);
				}
			}	
		}	
	}

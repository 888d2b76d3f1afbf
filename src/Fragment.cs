using UnityEngine;

public class Fragment : MonoBehaviour {
	
	internal int timeToLive = 15;
	public int damage;
	
	internal Vector3 eulerAngleVelocity;
	float rndValue;
	
	
	public void Start () {
		// Fragments disappear after 15 seconds even if they hit nothing.
		Destroy (gameObject, timeToLive);
		// The integer range gives a spin of -1000 to 999 degrees per second about Z.
		rndValue = Random.Range (-1000, 1000);
		eulerAngleVelocity = new Vector3 (0, 0, rndValue);
	}
	
	
	public void FixedUpdate()	// using FixedUpdate since we are working with physics
	{	
		Quaternion deltaRotation = Quaternion.Euler (eulerAngleVelocity * Time.deltaTime);
		rigidbody.MoveRotation (rigidbody.rotation * deltaRotation);
	}
	
	public void OnCollisionEnter(Collision collision){
		//when impacts on walls, destroy
		if(collision.gameObject.tag == "Wall" || collision.gameObject.tag == "Platform"){
			Destroy (gameObject);
		}
		
		//when impacts hit player 1 or player 2
		if(collision.gameObject.tag == "Player1" || collision.gameObject.tag == "Player2")
		{
			// Either player tag takes damage. Receivers without ApplyDamage raise no error.
			collision.transform.SendMessage ("ApplyDamage", damage , SendMessageOptions.DontRequireReceiver);
			Destroy (gameObject);
		}
	}
}

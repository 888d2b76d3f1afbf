/*
 * Spawns bullets from the ship in several firing patterns, all sharing one cooldown and taking
 * ammo from the ship's ShipController. Each bullet travels along the muzzle's local up axis at
 * bulletSpeed plus the ship's local y velocity. Each bullet also ignores collisions with the root
 * collider and triggers the shot sound. The patterns are a single shot, a single shot with random
 * sideways spread, alternating right/left shots, a triple shot that needs 3 ammo, and two- and
 * one-bullet forms of the triple shot that have no ammo threshold.
 */
using UnityEngine;

public class GunController : MonoBehaviour
{		
    public GameObject      bullet1;
    public GameObject      bullet2;  
    public GameObject      bullet3;  
   
    public AudioClip       bulletSound;
	
	public ShipController  shipController;

    /// <summary>
    /// In units per second along the muzzle's local y before the ship's own speed is added.
    /// </summary>
    internal float         bulletSpeed    =   80;     // Bullet Speed    
	
	/// <summary>
	/// Each shoot method sets its own delay before the check, so one cooldown is shared across
	/// patterns. A 0.3 s triple shot also blocks a 0.1 s single shot for 0.3 s.
	/// </summary>
	internal float         fireRate; 
	internal float         nextFire;
	
	internal bool          firedRight;
	
	/// <summary>
	/// Both tags fetch the same component; under any other tag, shipController keeps its inspector
	/// value.
	/// </summary>
	public void Awake()
	{
		if (gameObject.tag == "Player1")
		{
			shipController  =  (ShipController) GetComponent(typeof(ShipController)); 
		}
		
		if (gameObject.tag == "Player2")
		{
			shipController  =  (ShipController) GetComponent(typeof(ShipController));
		}
	}
	
	public void ShootGun1()
	{	
		fireRate = 0.1f;
		
		// The <= comparison blocks a shot at exactly nextFire. A shot at t = 2.0 sets nextFire to
		// 2.1, and the next one fires once Time.time passes 2.1.
		if (Time.time <= nextFire)
		{
			return;
		}
		
		nextFire            = Time.time + fireRate;
		GameObject bullet = (GameObject) Instantiate (bullet1, transform.position, transform.rotation);
		// A ship moving 5 along its local y gives the bullet 85, turned into world space by the
		// muzzle's rotation.
		bullet.rigidbody.velocity = transform.TransformDirection(new Vector3(0,bulletSpeed + shipController.localVel.y, 0));
		// Stops the new bullet from hitting the ship that fired it.
		Physics.IgnoreCollision(bullet.collider, transform.root.collider);
			
		BulletSound(); 
		
		shipController.ammoCount = shipController.ammoCount - 1;
	}
	
	public void ShootGun2()
	{	
		fireRate = 0.1f;
		
		// Only x is used, giving a sideways speed between -10 and 10; it is drawn on every call,
		// including those that end on cooldown.
		Vector2     sprayBullets                   = Random.insideUnitCircle * 10;
		
		if (Time.time <= nextFire)
		{
			return;
		}
		
		nextFire                                   = Time.time + fireRate;
		GameObject  bulletSpray                    = (GameObject) Instantiate (bullet1, transform.position, transform.rotation);
		bulletSpray.rigidbody.velocity             = transform.TransformDirection(new Vector3(sprayBullets.x, bulletSpeed + shipController.localVel.y, 0));
		Physics.IgnoreCollision(bulletSpray.collider, transform.root.collider);
			
		BulletSound(); 
		
		shipController.ammoCount                   = shipController.ammoCount - 1;
	}
	
	public void ShootGun3()
	{	
		fireRate = 0.1f;
		
		if (Time.time <= nextFire)
		{
			return;
		}
		
		// firedRight starts false, so the first shot comes from the right offset (1, -0.4) using
		// bullet1; the next comes from (-1, -0.4) using bullet2. Rotating each offset by the ship
		// keeps it relative to the hull.
		if (!firedRight)
		{
			nextFire                               = Time.time + fireRate;
			Vector3     bullet3offset              = new Vector3 (1,-0.4f,0);
			Vector3     bullet3Pos                 = transform.rotation * bullet3offset;
			GameObject  bulletRight                = (GameObject) Instantiate (bullet1, transform.position + bullet3Pos, transform.rotation);
			bulletRight.rigidbody.velocity         = transform.TransformDirection(new Vector3(0,bulletSpeed + shipController.localVel.y,0));
			Physics.IgnoreCollision(bulletRight.collider, transform.root.collider);
			
			BulletSound(); 
			
			shipController.ammoCount               = shipController.ammoCount - 1;
			
			firedRight                             = true;
		}
		else if (firedRight == true)
		{
			nextFire                               = Time.time + fireRate;
			Vector3     bullet4offset              = new Vector3 (-1,-0.4f,0);
			Vector3     bullet4Pos                 = transform.rotation * bullet4offset;
			GameObject  bulletLeft                 = (GameObject) Instantiate (bullet2, transform.position + bullet4Pos, transform.rotation);
			bulletLeft.rigidbody.velocity          = transform.TransformDirection(new Vector3(0,bulletSpeed + shipController.localVel.y,0));
			Physics.IgnoreCollision(bulletLeft.collider, transform.root.collider);
			
			BulletSound(); 
			
			shipController.ammoCount               = shipController.ammoCount - 1;	
			
			firedRight                             = false;
		}

	}
	
	public void ShootGun4()
	{	
		fireRate                                   = 0.3f;
		
		Vector3     mBullet3offset                 = new Vector3 (1,-0.5f,0);
		Vector3     mBullet3Pos                    = transform.rotation * mBullet3offset;
		
		Vector3     mBullet4offset                 = new Vector3 (-1,-0.5f,0);
		Vector3     mBullet4Pos                    = transform.rotation * mBullet4offset;
			
		// Under 3 ammo this fires nothing, so the smaller variants below must be called instead.
		if (Time.time <= nextFire || shipController.ammoCount < 3)
		{
			return;
		}
		
		nextFire                                   = Time.time + fireRate;
		GameObject  mBullet                        = (GameObject) Instantiate (bullet1, transform.position, transform.rotation);
		// bullet1 fires from the centre, bullet2 from the right offset and bullet3 from the left,
		// each costing one ammo.
		GameObject  mBullet3                       = (GameObject) Instantiate (bullet2, transform.position + mBullet3Pos, transform.rotation);
		GameObject  mBullet4                       = (GameObject) Instantiate (bullet3, transform.position + mBullet4Pos, transform.rotation);
		
		mBullet.rigidbody.velocity                 = transform.TransformDirection (new Vector3(0,bulletSpeed + shipController.localVel.y,0));
		mBullet3.rigidbody.velocity                = transform.TransformDirection(new Vector3(0,bulletSpeed + shipController.localVel.y,0));
		mBullet4.rigidbody.velocity                = transform.TransformDirection(new Vector3(0,bulletSpeed + shipController.localVel.y,0));
		
		Physics.IgnoreCollision(mBullet.collider, transform.root.collider);
		Physics.IgnoreCollision(mBullet3.collider, transform.root.collider);
		Physics.IgnoreCollision(mBullet4.collider, transform.root.collider);
			
		BulletSound(); 
		
		shipController.ammoCount                   = shipController.ammoCount - 3;
	}
	
	/// <summary>
	/// Only the two side bullets fire; there is no ammo threshold, and 2 is subtracted.
	/// </summary>
	public void ShootGun4BulletsLeft2()
	{	
		Vector3     mBullet3offset    = new Vector3 (1,-0.5f,0);
		Vector3     mBullet3Pos       = transform.rotation * mBullet3offset;
		
		Vector3     mBullet4offset    = new Vector3 (-1,-0.5f,0);
		Vector3     mBullet4Pos       = transform.rotation * mBullet4offset;
		
		fireRate = 0.3f;
		
		if (Time.time <= nextFire)
		{
			return;
		}
		
		nextFire            = Time.time + fireRate;
		GameObject  mBullet3          = (GameObject) Instantiate (bullet2, transform.position + mBullet3Pos, transform.rotation);
		GameObject  mBullet4          = (GameObject) Instantiate (bullet3, transform.position + mBullet4Pos, transform.rotation);
		
		mBullet3.rigidbody.velocity       = transform.TransformDirection(new Vector3(0,bulletSpeed + shipController.localVel.y,0));
		mBullet4.rigidbody.velocity       = transform.TransformDirection(new Vector3(0,bulletSpeed + shipController.localVel.y,0));
		
		Physics.IgnoreCollision(mBullet3.collider, transform.root.collider);
		Physics.IgnoreCollision(mBullet4.collider, transform.root.collider);
			
		BulletSound(); 
		
		shipController.ammoCount = shipController.ammoCount - 2;
		
	}
	
	/// <summary>
	/// Fires the centre bullet alone on the 0.3 s triple-shot cooldown, unlike ShootGun1's 0.1 s.
	/// </summary>
	public void ShootGun4BulletsLeft1()
	{	
		fireRate = 0.3f;
		
		if (Time.time <= nextFire)
		{
			return;
		}
		
		nextFire            = Time.time + fireRate;
		GameObject  bullet5           = (GameObject) Instantiate (bullet1, transform.position, transform.rotation);
		bullet5.rigidbody.velocity        = transform.TransformDirection(new Vector3(0,bulletSpeed + shipController.localVel.y,0));
		Physics.IgnoreCollision(bullet5.collider, transform.root.collider);
			
		BulletSound(); 
		
		shipController.ammoCount = shipController.ammoCount - 1;
	}
	
	/// <summary>
	/// Sound plays only when this object is tagged MissilePlayer1 or MissilePlayer2; other tags,
	/// including Player1 and Player2, stay silent. An AudioSource must be attached.
	/// </summary>
	public void BulletSound()
	{
		if (gameObject.CompareTag("MissilePlayer1"))
		{
			audio.PlayOneShot(bulletSound);
		}
		
		if (gameObject.CompareTag("MissilePlayer2"))
		{
			audio.PlayOneShot(bulletSound);
		}  
	}
}

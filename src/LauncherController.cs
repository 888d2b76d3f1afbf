/*
 * Spawns one of four missile prefabs at this object's position on request, with one cooldown
 * shared by all four launchers. Each ShootLauncher method checks nextFire, instantiates its
 * prefab, decrements missileCount on the owning ShipController and may copy an owner tag onto the
 * clone. The missile scripts read that owner tag in Start to pick the firing ship. Awake fills
 * shipController, which every successful shot reads. MissileSound plays the launch clip through
 * this object's AudioSource.
 */
using UnityEngine;
using System;

[Serializable]
public class LauncherController : MonoBehaviour
{
	public GameObject missile1; //just a missile
	public GameObject missile2; //lasser beam
	public GameObject missile3;	//spread missile
	public GameObject missile4; //FrostBeam
	
	public AudioClip missileSound;
	/// <summary>
	/// Set from this object in Awake when it is tagged Player1 or Player2; otherwise it keeps the
	/// inspector value.
	/// </summary>
	public ShipController shipController;
		
	/// <summary>
	/// fireRate is set to 0.7 by each shoot method before use. nextFire holds the Time.time up to
	/// which every launcher refuses to fire.
	/// </summary>
	internal float fireRate;
	internal float damage;
	internal float nextFire;
	
	public virtual void Awake()
	{
			// Both tags fetch the same component; any other tag leaves shipController untouched.
			if(this.gameObject.tag == "Player1")
				shipController= (ShipController) this.GetComponent(typeof(ShipController));
			if(this.gameObject.tag == "Player2"){
				shipController= (ShipController) this.GetComponent(typeof(ShipController));
			}
	}
	
	//-------------------------------------------
	
	public virtual void AddTag()
	{
		
	}
	
	//---------------------Missile Launchers -----------------------
	
	public virtual void ShootLauncher1()
	{
		fireRate = 0.7f;
		// Cooldown check: a shot at t = 3.0 sets nextFire to 3.7, so calls up to and including 3.7
		// return without firing. Because nextFire is shared, firing any launcher also blocks the
		// other three.
		if(Time.time <= nextFire) 
			return;
				
		nextFire = Time.time + fireRate;
		
      	GameObject missile1Clone = (GameObject) Instantiate(missile1, transform.position , transform.rotation);
		// Keeps the new missile from colliding with the launching ship's root, since it spawns at
		// this transform's position.
		Physics.IgnoreCollision(missile1Clone.collider, transform.root.collider);

		MissileSound();
		
		// Reached only after the cooldown passes, so rejected calls do not lower the count.
		shipController.missileCount--;
		
			// The clone keeps its prefab tag unless this launcher's object carries one of the two
			// owner tags.
			if(this.gameObject.tag== "MissilePlayer1")	
				missile1Clone.tag = "MissilePlayer1";
			
			if(this.gameObject.tag== "MissilePlayer2")	
				missile1Clone.tag = "MissilePlayer2";
	}
	
	
	public virtual void ShootLauncher2()
	{
		fireRate = 0.7f;
		// The spawn offset is ten units along this transform's local negative y. With no rotation
		// the beam appears at position + (0, -10, 0); rotated 180 degrees about z, it appears ten
		// units above.
		Vector3 down = new Vector3(0, -10, 0);
		Vector3 firingVector = transform.rotation * down;
		
		
		if(Time.time <= nextFire) 
			return;
				
		nextFire = Time.time + fireRate;
		
      	GameObject missile2Clone = (GameObject) Instantiate(missile2, transform.position + firingVector, transform.rotation);
		
		shipController.missileCount--;
		
			if(this.gameObject.tag== "MissilePlayer1")	
				missile2Clone.tag = "MissilePlayer1";
			
			if(this.gameObject.tag== "MissilePlayer2")	
				missile2Clone.tag = "MissilePlayer2";
	}
	
	
	

	
	public virtual void ShootLauncher3()
	{
		fireRate = 0.7f;
		if(Time.time <= nextFire) 
			return;
				
		nextFire = Time.time + fireRate;
		
      	// Same sequence as ShootLauncher1 but with the missile3 prefab; the local missile1Clone
      	// holds that spread missile.
      	GameObject missile1Clone = (GameObject) Instantiate(missile3, transform.position , transform.rotation);
		Physics.IgnoreCollision(missile1Clone.collider, transform.root.collider);

		MissileSound();
		
		shipController.missileCount--;
		
			if(this.gameObject.tag== "MissilePlayer1")	
				missile1Clone.tag = "MissilePlayer1";
			
			if(this.gameObject.tag== "MissilePlayer2")	
				missile1Clone.tag = "MissilePlayer2";
	}
	
	
	
	public virtual void ShootLauncher4()
	{
		fireRate = 0.7f;
		if(Time.time <= nextFire) 
			return;
				
		nextFire = Time.time + fireRate;
		
      	// Same cooldown, spawn and tagging as the others, using missile4, with no MissileSound
      	// call.
      	GameObject missile1Clone = (GameObject) Instantiate(missile4, transform.position , transform.rotation);
		Physics.IgnoreCollision(missile1Clone.collider, transform.root.collider);
		
		shipController.missileCount--;
		
			if(this.gameObject.tag== "MissilePlayer1")	
				missile1Clone.tag = "MissilePlayer1";
			
			if(this.gameObject.tag== "MissilePlayer2")	
				missile1Clone.tag = "MissilePlayer2";
	}
	
	//----------------Sound AND SFX---------------------------------
	
	public virtual void MissileSound()
	{
		
		// The clip plays only when this object has an owner tag. PlayOneShot lets overlapping
		// launches layer rather than cut each other off.
		if(this.gameObject.CompareTag("MissilePlayer1"))
		{ 
			GetComponent<AudioSource>().clip = missileSound;
			GetComponent<AudioSource>().PlayOneShot(missileSound);
		} 
		
		if(this.gameObject.CompareTag("MissilePlayer2"))
		{ 
			GetComponent<AudioSource>().clip = missileSound;
			GetComponent<AudioSource>().PlayOneShot(missileSound);
		} 		
	}
		
}

/*
 * A homing missile that launches straight, then steers toward the nearest ship within
 * homingMaxRange. Update picks targetPlayer again every frame and schedules Homing 0.9 seconds
 * later, so steering starts about 0.9 seconds after launch. Each Homing call uses the target
 * chosen by that later time. Homing blends the velocity toward the target at a speed scaled by
 * CalculateAngleFactorOffSet, and NoTarget arms a separate timer while no ship is in range. The
 * missile is removed on scenery or ship contact, after missileTimeOut seconds, or after
 * noTargetTimeOut seconds without a target.
 */
using UnityEngine;
using System;

[Serializable]
public class MissileHandler3 : MonoBehaviour 
{
	internal float targetDistance;
	internal float player1Distance;
	internal float player2Distance;
	internal float targetAngle;
	internal float angleFactor;
	
	/// <summary>
	/// These are absolute Time.time deadlines; noTargetSelfDestructTime is zero whenever the
	/// no-target timer is disarmed.
	/// </summary>
	internal float missileSelfDestructTime;
	internal float noTargetSelfDestructTime;
	internal bool  noTargetTimerIsSet;
	
	public float damage;
	public float missileLaunchSpeed;
	public float homingMaxRange;
	public float homingSpeed;
	public float missileTurnSpeed;
	
	public float homingSpeedScale;
	public float homingTurnAccelScale;
	public float missileTimeOut;
	public float noTargetTimeOut;
	
	public Transform  homingTarget;
	public GameObject targetPlayer;
	
	public GameObject player1;
	public GameObject player2;
	
	public ShipController shipController1;
    public ShipController shipController2;
	
	//---------inital----------------------
	
	public virtual void Start()
	{
		player1 = (GameObject) GameObject.FindWithTag("Player1");
		player2 = (GameObject) GameObject.FindWithTag("Player2");
		
		if(this.gameObject.CompareTag("MissilePlayer1"))
		{ 
			shipController1 = (ShipController) player1.GetComponent(typeof(ShipController));
			rigidbody.velocity = transform.TransformDirection(new Vector3(0, missileLaunchSpeed + shipController1.localVel.y ,0));
		}
		else if(this.gameObject.CompareTag("MissilePlayer2"))
		{ 
			shipController2 = (ShipController) player2.GetComponent(typeof(ShipController));
			rigidbody.velocity = transform.TransformDirection(new Vector3(0, missileLaunchSpeed + shipController2.localVel.y ,0));
		} 
		
		missileSelfDestructTime = Time.time + missileTimeOut;
	}
	
	//--------Find----- Homing------------------
	
	public virtual void Update()
	{
		player1Distance = Vector3.Distance(player1.transform.position, transform.position);
		player2Distance = Vector3.Distance(player2.transform.position, transform.position); 
	
		// The nearer ship in range wins. At equal distances, or at exactly homingMaxRange, no
		// branch runs and the previous target is kept; the target is cleared only when both ships
		// are beyond range.
		if (player1Distance < homingMaxRange  && player1Distance < player2Distance) 
		{
			targetPlayer= player1;
			targetDistance = player1Distance;
		}
		if (player2Distance < homingMaxRange  && player2Distance < player1Distance) 
		{
			targetPlayer= player2;
			targetDistance = player2Distance;
		}
		else if (player1Distance > homingMaxRange  && player2Distance > homingMaxRange)
			targetPlayer = null;
		
		if(Time.time >= missileSelfDestructTime)
			Destroy(gameObject);
		
		// Invoke is scheduled on every frame, so after the first 0.9 seconds Homing runs roughly
		// once per frame.
		Invoke ("Homing", 0.9F);
	}
	
	public virtual void NoTarget()
	{
		// The first call without a target arms the deadline, and later calls destroy the missile
		// once it passes. Homing disarms the timer whenever a target reappears, so only an
		// unbroken stretch without a target counts.
		if(noTargetTimerIsSet == false)
		{
			noTargetTimerIsSet= true;
			noTargetSelfDestructTime = Time.time + noTargetTimeOut;
		}
		
		else if (Time.time >= noTargetSelfDestructTime  && noTargetSelfDestructTime != 0)
			Destroy(gameObject);
		
	}
		
	public virtual void Homing()
	{
		
		
		if(targetPlayer == null)
		{
			NoTarget();
		}
		
		else
		{
			noTargetSelfDestructTime = 0;
			noTargetTimerIsSet= false;
		
			homingTarget = targetPlayer.transform;
		
			Vector3 desiredVelocity = (homingTarget.transform.position - transform.position);
		
			// Measured before normalising: the angle in degrees between the direction to the
			// target and the missile's forward axis.
			targetAngle = Vector3.Angle(desiredVelocity, transform.forward);
			
			desiredVelocity.Normalize();
			
			CalculateAngleFactorOffSet();
			
			// Grows the factor faster than linearly: 180 with homingTurnAccelScale 180 becomes 180
			// × 2 = 360.
			angleFactor = angleFactor * (1 + (angleFactor/homingTurnAccelScale));
			
			// Target speed is homingSpeed × angleFactor / homingSpeedScale. The blend per frame is
			// deltaTime × missileTurnSpeed / 100, so a higher turn speed closes the gap to the
			// desired velocity sooner.
			rigidbody.velocity = Vector3.Lerp(rigidbody.velocity, desiredVelocity * (homingSpeed * (angleFactor/homingSpeedScale)),  Time.deltaTime * (missileTurnSpeed/100));
		
			transform.LookAt(transform.position + rigidbody.velocity);
			// LookAt points local z along the velocity. Pitching 90 degrees then brings local y
			// onto that direction, the same axis used for the launch.
			transform.Rotate(90,0,0);
		}	 
	}
	
	public virtual void CalculateAngleFactorOffSet()
	{
		// Maps the angle to a factor that peaks at 180 when the target is 90 degrees off forward:
		// 0 gives 90, 90 gives 180, 135 gives 135 and 180 gives 90. Values under 1 are raised to 1
		// at the end.
		if(targetAngle >= 0 && targetAngle <= 90f)
			angleFactor = targetAngle + 90;

		if(targetAngle > 90f && targetAngle <= 180f)
			{
			angleFactor = targetAngle - 90;
			angleFactor = Mathf.Abs(angleFactor - 180);
		}
		
		if(targetAngle > 180f && targetAngle <= 270f)
		{
			angleFactor = targetAngle - 90;
			angleFactor = Mathf.Abs(angleFactor - 180);
		}
		
		if(targetAngle > 270f && targetAngle <= 360f)
			angleFactor = targetAngle - 270;
		
		if(angleFactor < 1)
			angleFactor = 1;
	}
		
	//-------OnCollision-----
	
	public virtual void OnCollisionEnter(Collision collision)
	{
		if(collision.gameObject.CompareTag("Wall") || collision.gameObject.CompareTag("Platform"))
			Destroy (gameObject);
		
		if(collision.gameObject.CompareTag("Player1") || collision.gameObject.CompareTag("Player2"))
		{
			collision.gameObject.SendMessage ("ApplyDamage",damage, SendMessageOptions.DontRequireReceiver);
			Destroy (gameObject);
		}
	}
		
}

/*
 * Drives one player's ship from that player's keyboard or gamepad settings. Update reads input and
 * sets the isThrusting and isRotatingLeft/Right flags, and FixedUpdate turns those flags into
 * rigidbody forces. Update also caps speed, recomputes mass from the fuel, missiles and bullets on
 * board, checks health and handles the thrust sound and particles. Collisions, ApplyDamage and
 * FrostSlow change health, drag and frostSlowed, and deaths are reported to SpawnManagerScript.
 * setControls has to load health, fuel, ammo and key bindings from GameManagerScript before input
 * or the health check means anything.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ShipController : MonoBehaviour{
	public GamepadInput.GamepadState state;
	public string gamepadNumber;
	public EscapeMenu escMenu;
	public bool gamepadPressStartAllowed = false;
	public GamepadInput.GamePad.Index gamepadIndex;
	public Vector2 gamepadLeftStick;
	public ScoreBoxManager gameover;
	public int maxVelocity = 400;
	public int thrust = 1; //the thruster power
	public float thrustScale = 0.21f;
	/// <summary>
	/// Current torque magnitude, grown by Rotate while a rotate input is held. It is reset to
	/// rotationSpeedMin when the input is released.
	/// </summary>
	internal float rotationSpeed;
	internal float rotationSpeedFactor;
	public float rotationSpeedMin;
	public float rotationSpeedMax;
	public float rotationSpeedFactorMin;
	public float rotationSpeedFactorMax;
	public float rotationSpeedFactorDivident;
	public float rotationSpeedFactorStep;
	/// <summary>
	/// Marks that a rotate input was held on an earlier frame, so the speed reset runs once on
	/// release and not on every idle frame.
	/// </summary>
	public bool rotationButtonBeingPressed = false;
	public float fuelDecreaseFactor;
	public float smokeTrailTreshold;
	public bool allowedToRotateRight;
	public bool allowedToRotateLeft;
	/// <summary>
	/// Set by FrostSlow. While it is true, Update applies frost damage each frame.
	/// </summary>
	internal bool frostSlowed = false;

	public Transform spawnPos;
	internal Vector3 forwardDirection = new Vector3(0,1,0);
	internal Vector3 localVel;
	internal int shipsLeft;
	internal float health = 0;
	internal float healthMax = 0;
	internal float fuel = 0;
	internal float fuelMax = 0;
	internal float currentVel;
	internal float ammoCount = 0;
	internal float ammoMax = 0;
	internal float missileCount = 0;
	internal float missileMax = 0;
	/// <summary>
	/// Mass at zero cargo. Start sets the same values again and splits the 0.2 difference to full
	/// weight evenly between bullets, missiles and fuel.
	/// </summary>
	internal float emptyShipWeight = 0.35f;
	internal float fullShipWeight = 0.55f;
	internal float cargoWeightSpan;
	internal float bulletsWeightUnit;
	internal float bulletsWeightFull;
	internal float missilesWeightUnit;
	internal float missilesWeightFull;
	internal float fuelWeightUnit;
	internal float fuelWeightFull;
	internal float currentBulletsWeight;
	internal float currentMissilesWeight;
	internal float currentFuelWeight;
	internal float currentTotalWeight;
	internal float currentCargoWeight;
	internal float weightMass;
	internal string gamepadBrand;
	internal string pcControlDevice;
	internal KeyCode keyRight;
	internal KeyCode keyLeft;
	internal KeyCode keyUp;
	internal KeyCode keyDown;
	internal KeyCode keyFire1;
	internal KeyCode keyFire2;
	internal string joyRotate;
	internal string joyUp;
	internal string joyFire1;
	internal string joyFire2;
	
	public GameObject explosion;
	public AudioClip thrustSound;
	public GameObject hitSound;
	public GameObject landingSound;
	public GameObject trail1;
	public GameObject trail2;
	public GameObject platformImpact;

	internal bool weaponMenu = false;
	internal bool fuelEmpty = false;
	internal bool isPaused = false;
	internal bool firstTimeLanded = false;
	/// <summary>
	/// Volume removed on each step of ThrustSoundStop.
	/// </summary>
	internal float fadeScale = 0.8f;

	public bool playerIsDead = false;
	internal bool likvidous = false;
	public GameObject bubbles;
	public GameObject thrustEmitter;
	public GameObject frost;
	internal Water2D water2D;
	internal SpawnManagerScript spawnMan;
	internal GameManagerScript gameMan;
	internal GunController gunController;
	internal ProfileSelectionMenu1 profileSelectionMenu1;
	internal ProfileSelectionMenu2 profileSelectionMenu2;

	internal bool isThrusting;
	internal bool isRotatingLeft;
	internal bool isRotatingRight;
	public bool impact = false;
	
	/// <summary>
	/// Finds the managers by tag. It throws if the tagged objects or their components are missing.
	/// The Water2D lookup and the likvidous flag only happen in that one named scene.
	/// </summary>
	public virtual void Awake () {
		
		profileSelectionMenu1 = (ProfileSelectionMenu1)GameObject.FindWithTag("GameManager").GetComponent(typeof(ProfileSelectionMenu1));
		profileSelectionMenu2 = (ProfileSelectionMenu2)GameObject.FindWithTag("GameManager").GetComponent(typeof(ProfileSelectionMenu2));
		spawnMan = (SpawnManagerScript)GameObject.FindWithTag("SpawnManager").GetComponent(typeof(SpawnManagerScript));
		gameMan = (GameManagerScript)GameObject.FindWithTag("GameManager").GetComponent(typeof(GameManagerScript));
		gunController = (GunController)gameObject.GetComponentInChildren(typeof(GunController));
		escMenu = (EscapeMenu)GameObject.FindWithTag("GameManager").GetComponent(typeof(EscapeMenu));
		if(Application.loadedLevelName == "Scene4 - Likvidous")
		{
		water2D = (Water2D)GameObject.FindWithTag("Water").GetComponent(typeof(Water2D));
		likvidous = true;
		}

	}
	
	/// <summary>
	/// Runs after Awake, so the tagged managers are already found. The per-player stats and
	/// bindings still come later, from setControls.
	/// </summary>
	public virtual void Start () {
		allowedToRotateRight = true;
		allowedToRotateLeft = true;
		gameover = (ScoreBoxManager)GameObject.FindWithTag("GameManager").GetComponent(typeof(ScoreBoxManager));
		gamepadPressStartAllowed = true;
		audio.loop = true;
		SettingsForShipMovement();

		emptyShipWeight = 0.35f;
		fullShipWeight = 0.55f;
		// Worked example: the span is 0.55 − 0.35 = 0.2, and each third is about 0.0667. A bullet
		// then weighs about 0.000333, a missile about 0.00833 and one unit of fuel about 0.000667.
		// So 200 bullets, 8 missiles and 100 fuel together bring the mass to 0.55.
		cargoWeightSpan = fullShipWeight - emptyShipWeight;
		bulletsWeightFull = cargoWeightSpan/3;
		bulletsWeightUnit = bulletsWeightFull/200;
		missilesWeightFull = cargoWeightSpan/3;
		missilesWeightUnit = missilesWeightFull/8;
		fuelWeightFull = cargoWeightSpan/3;
		fuelWeightUnit = fuelWeightFull/100;
		// Each thrusting frame burns 20/1000 = 0.02 fuel. Trails show above 190 in the ×3.6 speed
		// scale, which is a raw speed of about 52.8 units per second.
		fuelDecreaseFactor = 20;
		smokeTrailTreshold = 190;

	}
	/// <summary>
	/// Resets the movement tuning. rotationSpeed itself is not set here, so it stays at 0 until the
	/// first rotate release sets it to rotationSpeedMin.
	/// </summary>
	public virtual void SettingsForShipMovement(){

		maxVelocity = 400;
		thrust = 1;
		thrustScale = 0.21f;
		 	rotationSpeedMin = 5;
			rotationSpeedMax = 20;
			rotationSpeedFactorMin = 1;
			rotationSpeedFactorMax = 13;
			rotationSpeedFactorDivident = 20;
			rotationSpeedFactorStep = 0.8f;
			rotationSpeedFactor = rotationSpeedFactorMin;
	}
	
	/// <summary>
	/// Grows rotationSpeed by factor²/divisor, then steps the factor up to its cap. Trace from a
	/// reset: speed 5 with factor 1 gives 5.05, and the factor becomes 1.8. Next call gives 5.05 +
	/// 1.8²/20 ≈ 5.21. At factor 13 each call adds 8.45, and the speed is capped at 20. Holding
	/// both directions calls this twice in one frame.
	/// </summary>
	public virtual void Rotate(){
		//Just made a small equation to smooth the rotation speed
		rotationSpeed = rotationSpeed + (rotationSpeedFactor*(rotationSpeedFactor / rotationSpeedFactorDivident ));
		if(rotationSpeedFactor < rotationSpeedFactorMax)
			rotationSpeedFactor = rotationSpeedFactor + rotationSpeedFactorStep;
		else rotationSpeedFactor = rotationSpeedFactorMax;
		
		// Clamps the speed to rotationSpeedMax. The factor is clamped separately above.
		if(!(rotationSpeed <= rotationSpeedMax))
			rotationSpeed = rotationSpeedMax;
	}

	
	/// <summary>
	/// Applies forces on the physics step from flags that Update sets. Left and right torques can
	/// both apply and cancel each other.
	/// </summary>
	public virtual void FixedUpdate (){
		if(isThrusting){
			// Adds a velocity change of 1.21 along the ship's local up on every physics step while
			// thrusting. maxVelocity is enforced afterwards, in Update.
			rigidbody.AddRelativeForce(forwardDirection*(thrustScale+thrust),ForceMode.VelocityChange);

		}
			
			if(isRotatingLeft) {
				rigidbody.AddRelativeTorque(new Vector3(0,0,rotationSpeed));
			}
			if(isRotatingRight) {
				rigidbody.AddRelativeTorque(new Vector3(0,0,-rotationSpeed));
			}
	}

	public virtual void Update (){

		
		// Releasing a rotate key clears only that direction, so the other held key keeps turning.
		if(Input.GetKeyUp(keyLeft))
			isRotatingLeft = false;

		if(Input.GetKeyUp(keyRight)) 
			isRotatingRight = false;

		// Speeds are compared in a ×3.6 scale. The same scale is used for the trail threshold, the
		// speed cap and currentVel.
		float velMagnitude = rigidbody.velocity.magnitude;
		float trailVelMagnitude = velMagnitude * 3.6f;
		if(trailVelMagnitude > smokeTrailTreshold) {
			trail1.particleSystem.Play();
			trail2.particleSystem.Play();
		}
		else {
			trail1.particleSystem.Stop();
			trail2.particleSystem.Stop();
		}
		//control device differentiation
		if(!profileSelectionMenu1.player1ProfileOptions &&
		   !profileSelectionMenu2.player2ProfileOptions &&
		   !gameover.gameIsOver)
		{
		
		// Input is read only while neither profile menu is open and the game is not over.
		// pcControlDevice and gamepadBrand come from setControls.
		if(pcControlDevice == "keyboard")
		{
			if(Input.GetKey(keyUp)){
			if(fuel > 0.1f && weaponMenu == false){
					if(fuelEmpty == false && audio.isPlaying == false) {
						audio.volume = 1;
						ThrustSoundPlay();
						thrustEmitter.particleSystem.Play();
					}
					isThrusting = true;
					// Fuel can drop below zero by up to one step. Thrust stops once fuel is at or
					// below 0.1.
					fuel = fuel - (fuelDecreaseFactor/1000);
				}
				else isThrusting = false;
			}
			else isThrusting = false;
				
			
			// When neither key is held and a rotate was active, the rotation state resets to its
			// minimums.
			if(Input.GetKey(keyRight) || Input.GetKey(keyLeft))
			{
				if(Input.GetKey(keyLeft)){
					rotationButtonBeingPressed = true;
					isRotatingLeft = true;
					Rotate();
				}
				if(Input.GetKey(keyRight)){ 
					rotationButtonBeingPressed = true;
					isRotatingRight = true;
					Rotate();
				}
			}
			else if(rotationButtonBeingPressed == true)
					{
						rotationButtonBeingPressed = false;
						rotationSpeedFactor = rotationSpeedFactorMin;
						rotationSpeed = rotationSpeedMin;
						isRotatingLeft = false;
						isRotatingRight = false;
					}
		}

		if(pcControlDevice == "joypad") {

			// Maps the configured pad name to a GamePad index. Any other value keeps the previous
			// index.
			string gamepadNumberForSwitch = gamepadNumber;
			switch(gamepadNumberForSwitch) {
			case "One":
				gamepadIndex = GamepadInput.GamePad.Index.One;
				break;
			case "Two":
				gamepadIndex = GamepadInput.GamePad.Index.Two;
				break;
			case "Three":
				gamepadIndex = GamepadInput.GamePad.Index.Three;
				break;
			case "Four":
				gamepadIndex = GamepadInput.GamePad.Index.Four;
				break;
			}

			// Xbox 360 controller
			if(gamepadBrand == "xbox"){

				// Stick right (x > 0.1) turns right and clears any left turn. Stick left does the
				// opposite. The 0.1 dead zone ignores small drift.
				state = GamepadInput.GamePad.GetState(gamepadIndex, "xbox");
				gamepadLeftStick = 
						GamepadInput.GamePad.GetAxis
						(GamepadInput.GamePad.Axis.LeftStick, gamepadIndex);
				
				if(gamepadLeftStick.x > 0.1f)
					isRotatingLeft = false;
				
				if(gamepadLeftStick.x < -0.1f)
					isRotatingRight = false;
				
				// Gamepad menu call //
				if(state.Start == false)
				gamepadPressStartAllowed = true;
				
				// Edge detection: Start must be released before it can pause again, so holding it
				// pauses only once.
				if(state.Start && gamepadPressStartAllowed == true){
					gamepadPressStartAllowed = false;
					if(gameObject.tag == "Player1") {
						print ("P 1 Pressed start");
						escMenu.PauseGame(1);
					}
					if(gameObject.tag == "Player2") {
						print ("P 2 Pressed start");
						escMenu.PauseGame(2);
					}
				}
				
				// Thruster //
				if(state.A){ // "A" button
					if(fuel > 0.1f && weaponMenu == false){
						if(fuelEmpty == false && audio.isPlaying == false) {
							audio.volume = 1;
							ThrustSoundPlay();
							thrustEmitter.particleSystem.Play();
						}
						isThrusting = true;
						fuel = fuel - (fuelDecreaseFactor/1000);
					}
					else isThrusting = false;
				}
				else isThrusting = false;
				
				// Starts a fade coroutine every frame that A is up, not only on release.
				if(state.A == false || weaponMenu){
					StartCoroutine(ThrustSoundStop());
					thrustEmitter.particleSystem.Stop();
				}
					
				// Stick rotating //
				if(gamepadLeftStick.x > 0.1f || gamepadLeftStick.x < -0.1f) {
					
					// Same release reset as on the keyboard, applied when the stick returns inside
					// the dead zone.
					if(gamepadLeftStick.x > 0.1f) { 
						
							rotationButtonBeingPressed = true;
							isRotatingRight = true;
							Rotate();
					}

					if(gamepadLeftStick.x < -0.1f) { 
						
							rotationButtonBeingPressed = true;
							isRotatingLeft = true;
							Rotate();
					}
				}
				else if(rotationButtonBeingPressed == true)
						{
							rotationButtonBeingPressed = false;
							rotationSpeedFactor = rotationSpeedFactorMin;
							rotationSpeed = rotationSpeedMin;
							isRotatingLeft = false;
							isRotatingRight = false;
						}
				}
			
			// Logitech Rumble Pad, PC View
			if(gamepadBrand == "logitech") {
				// The Logitech branch mirrors the Xbox one. The right-stick click pauses and B
				// thrusts.
				state = GamepadInput.GamePad.GetState(gamepadIndex, "logitech");
				gamepadLeftStick = 
					GamepadInput.GamePad.GetAxis
					(GamepadInput.GamePad.Axis.LeftStick, gamepadIndex);
				
				if(gamepadLeftStick.x > 0.1f)
					isRotatingLeft = false;

				if(gamepadLeftStick.x < -0.1f)
					isRotatingRight = false;

				// The right-stick click uses the same latch as Start, so holding it pauses only
				// once.
				if(state.RightStick == false)
				gamepadPressStartAllowed = true;

				if(state.RightStick && gamepadPressStartAllowed == true){
					gamepadPressStartAllowed = false;
					if(gameObject.tag == "Player1") escMenu.PauseGame(1);
					if(gameObject.tag == "Player2") escMenu.PauseGame(2);
				}

				// Thruster //
				if(state.B){ // "B" button	
					if(fuel > 0.1f && weaponMenu == false){
						if(fuelEmpty == false && audio.isPlaying == false) {
							audio.volume = 1;
							ThrustSoundPlay();
							thrustEmitter.particleSystem.Play();
						}
						isThrusting = true;
						fuel = fuel - (fuelDecreaseFactor/1000);
					}
					else isThrusting = false;
				}
				else isThrusting = false;

				if(state.B == false || weaponMenu){
					StartCoroutine(ThrustSoundStop());
					thrustEmitter.particleSystem.Stop();
				}
				
				// Stick rotating //
				if(gamepadLeftStick.x > 0.1f || gamepadLeftStick.x < -0.1f) {
					
					if(gamepadLeftStick.x > 0.1f) {
							rotationButtonBeingPressed = true;
							isRotatingRight = true;
							Rotate();
					}
					if(gamepadLeftStick.x < -0.1f) {
							rotationButtonBeingPressed = true;
							isRotatingLeft = true;
							Rotate();
					}
				}
				else if(rotationButtonBeingPressed == true)
						{
							rotationButtonBeingPressed = false;
							rotationSpeedFactor = rotationSpeedFactorMin;
							rotationSpeed = rotationSpeedMin;
							isRotatingLeft = false;
							isRotatingRight = false;
						}
				}
			}

		}

		// The limit is on the speed times 3.6, so the raw velocity is clamped to maxVelocity / 3.6,
		// about 111 units per second.
		if(maxVelocity < trailVelMagnitude) {
			rigidbody.velocity = Vector3.ClampMagnitude(rigidbody.velocity, maxVelocity / 3.6f);
		}
		
		// Mass follows the current cargo. With empty fuel, no missiles and no bullets, it falls
		// back to 0.35.
		currentFuelWeight = fuelWeightUnit*fuel;
		currentMissilesWeight = missilesWeightUnit*missileCount;
		currentBulletsWeight = bulletsWeightUnit*ammoCount;
		currentCargoWeight = currentFuelWeight + currentMissilesWeight + currentBulletsWeight;
		currentTotalWeight = emptyShipWeight + currentCargoWeight;
		rigidbody.mass = currentTotalWeight;

		// Stored in the ×3.6 scale for OnCollisionEnter. That method therefore sees the speed from
		// the last Update, not the impact speed.
		currentVel = gameObject.rigidbody.velocity.magnitude * 3.6f;
		localVel = transform.InverseTransformDirection(rigidbody.velocity);

		// CHECK HEALTH
		if(health < 0.01f && playerIsDead == false) {
			// Catches health that reaches zero outside ApplyDamage. This happens if setControls
			// has not yet loaded health, since it starts at 0. The ship then dies with cause
			// "unknown". Health above 0.01 clears playerIsDead again, for example after respawn
			// values are set.
			playerIsDead = true;
			frostSlowed = false;
			spawnMan.Die(gameObject, "unknown");
			rigidbody.drag = 0.9f;
			print("Died from unknown causes!");
		}	else if(health > 0.01f) playerIsDead = false;
		// REMOVES SOUND OF THRUST IF GAME PAUSED/ESCMENU CALLED
		if(Time.timeScale == 0){
			// Mutes the thrust while time is frozen by setting volume to 0. The next thrust start
			// sets the volume back to 1.
			audio.loop = true;
			audio.clip = thrustSound;
			audio.volume = 0;
			thrustEmitter.particleSystem.Stop();
		}
		
		// REMOVES SOUND OF THRUST IF NO MORE FUEL
		if(fuel > 0.1f) fuelEmpty = false;
		else {
			// Below 0.1 fuel the thrust sound and emitter stop, and the sound stops looping.
			fuelEmpty = true;
		}
		if(fuelEmpty){
			audio.loop = false;
			audio.clip = thrustSound;
			audio.Stop();
			thrustEmitter.particleSystem.Stop();
		}
		
		// REMOVES SOUND WHEN NOT PRESSING FORWARD BUTTON
		if(Input.GetKeyUp(keyUp)  || weaponMenu)
		{
			// Key release or an open weapon menu fades the thrust sound out.
			StartCoroutine(ThrustSoundStop());
			thrustEmitter.particleSystem.Stop();
		}

		// While frost is active, damage of 6 a second is applied, scaled by the frame time. When
		// frost is not active, drag and the frost particles are reset every frame.
		if(frostSlowed) ApplyDamage(6 * Time.deltaTime);
		else {
			frostSlowed = false;
			rigidbody.drag = 0.9f;
			frost.particleSystem.Stop();
		}

		// Only the liquid scene has a Water2D reference, so bubbles are updated only there.
		if(likvidous) IfLikvidous(); 
	}
	
	/// <summary>
	/// For 4 seconds it raises drag to 5, plays the frost effects and sets the flag, so Update
	/// applies 6 × 4 = 24 damage in total. If the ship dies meanwhile, ApplyDamage clears the flag
	/// and drag early.
	/// </summary>
	public virtual IEnumerator FrostSlow(){
		rigidbody.drag = 5;
		frostSlowed = true;
		frost.particleSystem.Play();
		frost.audio.Play();
		yield return new WaitForSeconds(4);
		frostSlowed = false;
		rigidbody.drag = 0.9f;
	}
	/// <summary>
	/// Tag-based outcomes. Bullets, missiles and fragments of either player only play the hit
	/// sound. Other objects apply the damage.
	/// </summary>
	public virtual void OnCollisionEnter(Collision collision)
	{
		// A platform hit above 32 in the ×3.6 scale, about 8.9 raw units per second, kills the
		// ship.
		if(collision.gameObject.CompareTag("Platform") && currentVel > 32) {
			firstTimeLanded = false;
			playerIsDead = true;
			spawnMan.Die(gameObject, "suicide");
			
		}
		
		if(collision.gameObject.CompareTag("BulletPlayer1"))
			HitSound();
		
		if(collision.gameObject.CompareTag("BulletPlayer2"))
			HitSound();
		
		if(collision.gameObject.CompareTag("MissilePlayer1"))
			HitSound();
		
		if(collision.gameObject.CompareTag("MissilePlayer2"))
			HitSound();
		
		if(collision.gameObject.CompareTag("ShipFragment1"))
			HitSound();
		
		if(collision.gameObject.CompareTag("ShipFragment2"))
			HitSound();
			
		if(collision.gameObject.CompareTag("MissileFragment1"))
			HitSound();
		
		if(collision.gameObject.CompareTag("MissileFragment2"))
			HitSound();
		
		// A slow wall touch below 25 costs 5 health. A wall touch above 25 kills the ship. Exactly
		// 25 does neither.
		if(collision.gameObject.CompareTag("Wall") && currentVel < 25)
		{
			health = health - 5;
			LandingSound();
			if(health < 0.01f && playerIsDead == false) {
				firstTimeLanded = false;
				playerIsDead = true;
				spawnMan.Die(gameObject, "suicide");
			}
		}
		
		if(collision.gameObject.CompareTag("Wall") && currentVel > 25) {
			firstTimeLanded = false;
			playerIsDead = true;
			spawnMan.Die(gameObject, "suicide");
		}
		
		// Any collision between the two player ships kills this ship. The other ship runs the same
		// check on its own side.
		if((gameObject.tag == "Player1" || gameObject.tag == "Player2") 
			&& (collision.gameObject.CompareTag("Player2") || collision.gameObject.CompareTag("Player1"))) {
			firstTimeLanded = false;
			playerIsDead = true;
			spawnMan.Die(gameObject, "suicide");
		}
	}
	
	/// <summary>
	/// Subtracts the damage and reports a "killed" death once, when health first drops under 0.01.
	/// playerIsDead blocks a second report.
	/// </summary>
	public virtual void ApplyDamage(float damage){
		health = health - damage;
		
		if(health < 0.01f && playerIsDead == false) {
			firstTimeLanded = false;
			playerIsDead = true;
			rigidbody.drag = 0.9f;
			frostSlowed = false;
			spawnMan.Die(gameObject, "killed");
		}
	}
	
	/// <summary>
	/// Copies one player's starting stats and bindings, chosen by this object's tag, and fills the
	/// cargo to its maximums. An object tagged neither Player1 nor Player2 keeps its zero stats.
	/// </summary>
	public virtual void setControls(){

		if(gameObject.tag == "Player1"){

			missileMax = gameMan.player1MissileMax;
			missileCount = gameMan.player1MissileMax;
			ammoMax = gameMan.player1AmmoMax;
			ammoCount = gameMan.player1AmmoMax;
			health = gameMan.player1Health;
			healthMax = gameMan.player1Health;
			fuel = gameMan.player1FuelMax;
			fuelMax = gameMan.player1FuelMax;
			pcControlDevice = gameMan.pc1ControlDevice;
			gamepadBrand = gameMan.pc1GamepadBrand;
			gamepadNumber = gameMan.gamepadNumberP1;
			keyRight = gameMan.pc1keyRight;
			keyLeft = gameMan.pc1keyLeft;
			keyUp = gameMan.pc1keyUp;
			keyDown = gameMan.pc1keyDown;
			keyFire1 = gameMan.pc1keyFire1;
			keyFire2 = gameMan.pc1keyFire2;
		}

		if(gameObject.tag == "Player2") {
			
			missileMax = gameMan.player2MissileMax;
			missileCount = gameMan.player2MissileMax;
			ammoMax = gameMan.player2AmmoMax;
			ammoCount = gameMan.player2AmmoMax;
			health = gameMan.player2Health;
			healthMax = gameMan.player2Health;
			fuel = gameMan.player2FuelMax;
			fuelMax = gameMan.player2FuelMax;
			pcControlDevice = gameMan.pc2ControlDevice;
			gamepadBrand = gameMan.pc2GamepadBrand;
			gamepadNumber = gameMan.gamepadNumberP2;
			keyRight = gameMan.pc2keyRight;
			keyLeft = gameMan.pc2keyLeft;
			keyUp = gameMan.pc2keyUp;
			keyDown = gameMan.pc2keyDown;
			keyFire1 = gameMan.pc2keyFire1;
			keyFire2 = gameMan.pc2keyFire2;
		}
	}
	
	/// <summary>
	/// The sound is skipped while SpawnManagerScript marks this player as dead.
	/// </summary>
	public virtual void PlatformImpactSound(){
		if(gameObject.tag == "Player1" && spawnMan.player1Dead == false) platformImpact.audio.Play();
		if(gameObject.tag == "Player2" && spawnMan.player2Dead == false) platformImpact.audio.Play();
	}
	
	public virtual void LandingSound(){landingSound.audio.Play();}
	public virtual void HitSound(){hitSound.audio.Play();}
	
	/// <summary>
	/// Always swaps the clip back to thrust, because the pause and fuel branches in Update also set
	/// it.
	/// </summary>
	public virtual void ThrustSoundPlay() {
		audio.clip = thrustSound;
		audio.Play();
	}
	/// <summary>
	/// Worked example: volume 1 drops to 0.2, then to −0.6, so the loop ends after two waits and
	/// the sound stops.
	/// </summary>
	public virtual IEnumerator ThrustSoundStop() {
		while(audio.volume > 0.01f){
			audio.volume = audio.volume - fadeScale;
			yield return new WaitForSeconds(0.001f);
		}
		audio.Stop();
	}

	/// <summary>
	/// Plays bubbles while Water2D reports this player in the water, and stops them otherwise.
	/// </summary>
	public virtual void IfLikvidous()
	{
		if(gameObject.tag == "Player1") {
			if(water2D.player1InWater)
				bubbles.particleSystem.Play();
			else bubbles.particleSystem.Stop();
		}
		
		if(gameObject.tag == "Player2") {
			if(water2D.player2InWater)
				bubbles.particleSystem.Play();
			else bubbles.particleSystem.Stop();
		}
	}
}

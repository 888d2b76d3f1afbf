/*
 * Runs the death and respawn cycle for the two player ships and ends the match once a player runs
 * out of ships. Awake looks up the collaborating components by tag. Die freezes and hides a ship,
 * scores the death, counts down its ships and either starts a timed respawn coroutine or starts
 * PlayerIsOutOfShips. The player1Dead and player2Dead flags are shared between Die and the spawn
 * coroutines; they block repeat deaths until a respawn has fully finished. In the Likvidous scene,
 * IfLikvidous detaches a dead ship's collider from the water's buoyancy.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SpawnManagerScript : MonoBehaviour {
	
	//the players explosion animation asset.
	
	public GameObject explosionPlayer1;
	public GameObject explosionPlayer2;
	
	//Sound an sound bucket.
	
	public GameObject exploSound1;
	public GameObject exploSound2;
	
	public GameObject startAnimSound1;
	public GameObject startAnimSound2;
	
	//Light objects
	
	public GameObject lightPlayer1;
	public GameObject lightPlayer2;
	
	//GUI
	
	public GUISkin customSkin;
	public GUIStyle customGuiStyle;
	
	//Misc
	
	public float spawnAnimPause; //this is how long to wait after becoming visable, before the spawn animation runs, acts as a delay.
	/// <summary>
	/// Static and shared by every instance; Die's parameter of the same name hides it, so Die never
	/// writes to it.
	/// </summary>
	[System.NonSerialized]
	public static GameObject deadPlayer; //dead player variable
	
	//Waypooints
	public Transform spwnP1;
	public Transform spwnP2;
	
	internal string causeOfDeath;
		
	internal bool player1Dead;
	internal bool player2Dead;
	internal bool player1IsOutOfShips;
	internal bool player2IsOutOfShips;
	/// <summary>
	/// One-shot latch: PlayerIsOutOfShips clears it on its first run, and nothing in this class
	/// sets it back, so the game-over sequence runs at most once per instance.
	/// </summary>
	internal bool allow_PlayerIsOutShips = true;
	/// <summary>
	/// 0 means a draw, 1 means player 1 wins and 2 means player 2 wins, as set by
	/// DetermineMatchWinnerBySurvival.
	/// </summary>
	internal int matchWinner;
	/// <summary>
	/// Set true when a ship dies and cleared partway through its respawn coroutine.
	/// </summary>
	internal bool checkPointResetPlayer1;
	internal bool checkPointResetPlayer2;
	
	internal FadePlayer1 fadePlayer1;
	internal FadePlayer2 fadePlayer2;
	internal FadeWholeScreen fadeWholeScreen;
	internal ScoreBoxManager gameOver;
	internal GameManagerScript gameManager;
	internal ScoreManager scoreManager;
	internal ShipController explodedPlayer1;
	internal ShipController explodedPlayer2;
	internal Water2D water2D;

	//ship colliders passed to the liquid buoyancy script.
	
	public Collider shipCollider1;
	public Collider shipCollider2;
	
	// Important scaling script, required for almost all GUI.
	
	public AspectUtility guiScale;

	internal WeaponMenuPlayer1 allowControlPlayer1;
	internal WeaponMenuPlayer2 allowControlPlayer2;
	
	public virtual void  Awake () {
		
		//fetch scripts attached to spawnmanager and player ships.
		guiScale = (AspectUtility)GameObject.FindWithTag("ScreenResolution").GetComponent(typeof(AspectUtility));
		gameManager = (GameManagerScript)GameObject.FindWithTag("GameManager").GetComponent(typeof(GameManagerScript));
		scoreManager= (ScoreManager)GameObject.FindWithTag("GameManager").GetComponent(typeof(ScoreManager));
		fadeWholeScreen= (FadeWholeScreen)GameObject.FindWithTag("GameManager").GetComponent(typeof(FadeWholeScreen));
		explodedPlayer1 = (ShipController)GameObject.FindWithTag("Player1").GetComponent(typeof(ShipController));
		explodedPlayer2 = (ShipController)GameObject.FindWithTag("Player2").GetComponent(typeof(ShipController));
		allowControlPlayer1= (WeaponMenuPlayer1)GameObject.FindWithTag("Player1").GetComponent(typeof(WeaponMenuPlayer1));
		allowControlPlayer2= (WeaponMenuPlayer2)GameObject.FindWithTag("Player2").GetComponent(typeof(WeaponMenuPlayer2));
		fadePlayer1= (FadePlayer1)GameObject.FindWithTag("Ship1LivesGUI").GetComponent(typeof(FadePlayer1));
		fadePlayer2= (FadePlayer2)GameObject.FindWithTag("Ship2LivesGUI").GetComponent(typeof(FadePlayer2));
		// Here both dead flags are still false, so this call only caches the Water2D component
		// when the Likvidous scene is loaded.
		IfLikvidous();
		gameOver = (ScoreBoxManager)GameObject.FindWithTag("GameManager").GetComponent(typeof(ScoreBoxManager));
	}
	
	public virtual void  Start () {

		// Started by name so it can be stopped by name; AnimSoundAtBeggining follows 0.1 s later.
		StartCoroutine("FreezeShipsAtBeginning");
		Invoke("AnimSoundAtBeggining", 0.1f);
	}
	
	public virtual void  Update () {
	}
	
	/// <summary>
	/// Ends the match: waits 1 s, picks the winner, starts the score tally, then waits 3 s before
	/// showing the game-over box. If both ships run out within that first second, the latch still
	/// lets only one run through.
	/// </summary>
	public virtual IEnumerator  PlayerIsOutOfShips () {
		if (allow_PlayerIsOutShips == true) {
			allow_PlayerIsOutShips = false;
			yield return new WaitForSeconds(1);
			//set the match winner by survival
			if (scoreManager.usingNewWinScenario == true)
				scoreManager.matchWinnerBySurvival = matchWinner = DetermineMatchWinnerBySurvival();
					
			// Unity runs a started coroutine up to its first yield right away. So if FinalScore
			// sets matchWinnerByScore before it yields, the read below sees it.
			scoreManager.StartCoroutine("FinalScore");
			
			if (scoreManager.usingNewWinScenario == false)
				matchWinner = scoreManager.matchWinnerByScore;

			yield return new WaitForSeconds (3);
			gameOver.GameOver(matchWinner);
			
			}
	}

	/// <summary>
	/// Both out gives 0, only player 1 out gives 2, and only player 2 out gives 1. If neither is
	/// out, the method returns whatever matchWinner already holds; the int default is 0.
	/// </summary>
	public virtual int  DetermineMatchWinnerBySurvival () {
		if (player1IsOutOfShips == true) {
			if (player2IsOutOfShips == true) {
				matchWinner = 0;
			} else {
				matchWinner = 2;
			}
		} else if (player2IsOutOfShips == true) {
			matchWinner = 1;
		}
		return matchWinner;
	}
	
	public virtual void Die (GameObject deadPlayer, string causeOfDeath){
		//Destroy Player 1		
		
		if (deadPlayer.gameObject.CompareTag("Player1")){		
	
			// Guards against a second hit while the explosion or respawn is still running; the
			// flag is cleared only at the end of SpawnPlayer1.
			if (player1Dead == true){
				return;
			}
			
			
			explodedPlayer1.thrustEmitter.particleSystem.Stop();
			explodedPlayer1.frost.particleSystem.Stop();
			explodedPlayer1.audio.Stop();
			StartCoroutine(explodedPlayer1.ThrustSoundStop()); //start muting emmitter sound
			player1Dead = true;
			exploSound1.audio.Play();

			// The score is applied before the ship count drops.
			checkPointResetPlayer1 = true;			
			
			//pass the scoremanager the cause of death
			
			scoreManager.ApplyScorePlayer1(causeOfDeath);
			
			//play explostion asset
			
			var copy = (GameObject)Instantiate(explosionPlayer1, deadPlayer.transform.position, deadPlayer.transform.rotation);
	        // The explosion copy removes itself after 7 s, whatever happens to the ship.
	        Destroy(copy, 7);
			explodedPlayer1.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
			explodedPlayer1.gameObject.SetActive(false);
			
			explodedPlayer1.rigidbody.velocity = Vector3.zero;
	        explodedPlayer1.rigidbody.angularVelocity = Vector3.zero;

			// A count of 0 still leaves one life. Only reaching -1 ends the game, so a player
			// starting with 2 ships left dies three times: 2 to 1, 1 to 0, then 0 to -1.
			gameManager.player1ShipsLeft = gameManager.player1ShipsLeft - 1;

			// The ship is moved to its spawn point while inactive, so it reappears there when
			// reactivated.
			explodedPlayer1.transform.position = spwnP1.position;
			explodedPlayer1.transform.rotation = spwnP1.rotation;
			
			//spawn the player, if it has ships left.
			if (gameManager.player1ShipsLeft == -1){
				player1IsOutOfShips = true;
				StartCoroutine("PlayerIsOutOfShips");
			} else {
				StartCoroutine("SpawnPlayer1");
			}
			
			return;		
		
		}
		
	//-- Player 2 is dead

	if (deadPlayer.gameObject.CompareTag("Player2")){
	
			
	if (player2Dead == true){
		return;
		}
		// Mirrors the player 1 branch, but with player 2's fields, spawn point and coroutine.
		explodedPlayer2.thrustEmitter.particleSystem.Stop();
		explodedPlayer2.frost.particleSystem.Stop();
		explodedPlayer2.audio.Stop();
		StartCoroutine(explodedPlayer2.ThrustSoundStop()); //start muting emmitter sound
		player2Dead = true;
		StartCoroutine(explodedPlayer2.ThrustSoundStop()); //start muting emmitter sound
		exploSound2.audio.Play();
		checkPointResetPlayer2 = true;
		
		//pass the scoremanager the cause of death
			scoreManager.ApplyScorePlayer2(causeOfDeath);
			
		var copy = (GameObject)Instantiate(explosionPlayer2, deadPlayer.transform.position, deadPlayer.transform.rotation);
        Destroy(copy, 7);
		explodedPlayer2.gameObject.SetActive(false);
		explodedPlayer2.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
		explodedPlayer2.rigidbody.velocity = Vector3.zero;
        explodedPlayer2.rigidbody.angularVelocity = Vector3.zero;
		
		gameManager.player2ShipsLeft = gameManager.player2ShipsLeft - 1;
		
		explodedPlayer2.transform.position = spwnP2.position;
		explodedPlayer2.transform.rotation = spwnP2.rotation;

				//spawn the player, if it has ships left.
			if (gameManager.player2ShipsLeft == -1){
				player2IsOutOfShips = true;
				StartCoroutine("PlayerIsOutOfShips");
			} else {
				StartCoroutine("SpawnPlayer2");
			}
			return;			
		}
	}
	
	/// <summary>
	/// Respawns player 1 over about 4.6 s (0.5 + 2 + 0.01 + 0.3 + 1 + 0.8). Control stays off the
	/// whole time, and Die keeps ignoring player 1 until player1Dead clears near the end.
	/// </summary>
	public virtual IEnumerator  SpawnPlayer1 () {
		allowControlPlayer1.allowShipControl = false;
		// player1Dead is still true here, so in the Likvidous scene the buoyancy release runs for
		// this ship.
		IfLikvidous();
		yield return new WaitForSeconds (0.5f);

		StartCoroutine (fadePlayer1.fadeOut());

		yield return new WaitForSeconds(2);

		// Health and fuel are reset from gameManager's values rather than from the ship's own.
		explodedPlayer1.health = gameManager.player1Health;
		explodedPlayer1.fuel = gameManager.player1FuelMax;

		explodedPlayer1.fuelEmpty = false;
		explodedPlayer1.playerIsDead = false;

		checkPointResetPlayer1 = false;
		// The ship is switched on muted, with its thrust emitter and light off, then switched off
		// again 0.01 s later before the fade-in.
		explodedPlayer1.gameObject.SetActive(true);
		explodedPlayer1.gameObject.audio.mute = true;
		explodedPlayer1.thrustEmitter.gameObject.SetActive(false);
		lightPlayer1.SetActive(false);

		yield return new WaitForSeconds (0.01f);
		explodedPlayer1.gameObject.SetActive(false);

		fadePlayer1.fadeIn();
		yield return new WaitForSeconds(0.3f);

		// The platform objects are looked up by tag on every respawn, and each one must carry an
		// Animation.
		GameObject.FindWithTag("PlatformAnimationAPlayer1").animation.Play();
		GameObject.FindWithTag("PlatformAnimationBPlayer1").animation.Play();
		startAnimSound1.audio.Play();

		yield return new WaitForSeconds(1);

		explodedPlayer1.gameObject.SetActive(true);
	
		yield return new WaitForSeconds(0.8f);
		player1Dead = false;
		// These constraints keep the ship on the XY plane, turning only about Z; FreezeAll from
		// Die is lifted only here.
		explodedPlayer1.rigidbody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
		explodedPlayer1.thrustEmitter.particleSystem.Stop();
		explodedPlayer1.audio.Stop();		
		StartCoroutine(explodedPlayer1.ThrustSoundStop());
		
		explodedPlayer1.frostSlowed = false;
		explodedPlayer1.gameObject.audio.mute = false;
		explodedPlayer1.thrustEmitter.gameObject.SetActive(true);
		lightPlayer1.SetActive(true);
		allowControlPlayer1.allowShipControl = true;	
	}
	
	/// <summary>
	/// Same sequence as SpawnPlayer1, except that the wait before the platform animation is
	/// spawnAnimPause rather than a fixed 0.3 s.
	/// </summary>
	public virtual IEnumerator  SpawnPlayer2 () {
		allowControlPlayer2.allowShipControl = false;
		IfLikvidous();
		yield return new WaitForSeconds (0.5f);
		StartCoroutine (fadePlayer2.fadeOut());
		yield return new WaitForSeconds(2);
		
		explodedPlayer2.health = gameManager.player2Health;
		explodedPlayer2.fuel = gameManager.player2FuelMax;

		explodedPlayer2.fuelEmpty = false;
		explodedPlayer2.playerIsDead = false;

		checkPointResetPlayer2 = false;
		explodedPlayer2.gameObject.SetActive(true);
		explodedPlayer2.gameObject.audio.mute = true;
		explodedPlayer2.thrustEmitter.gameObject.SetActive(false);
		lightPlayer2.SetActive(false);
		
		yield return new WaitForSeconds (0.01f);
		explodedPlayer2.gameObject.SetActive(false);
		fadePlayer2.fadeIn();
		yield return new WaitForSeconds(spawnAnimPause);
		
		GameObject.FindWithTag("PlatformAnimationAPlayer2").animation.Play();
		GameObject.FindWithTag("PlatformAnimationBPlayer2").animation.Play();
		startAnimSound2.audio.Play();
		yield return new WaitForSeconds(1);
		explodedPlayer2.gameObject.SetActive(true);

		yield return new WaitForSeconds(0.8f);
		player2Dead = false;
		explodedPlayer2.rigidbody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
		explodedPlayer2.thrustEmitter.particleSystem.Stop();
		explodedPlayer2.audio.Stop();		
		StartCoroutine(explodedPlayer2.ThrustSoundStop()); //start muting emmitter sound
		
		
		explodedPlayer2.frostSlowed = false;
		explodedPlayer2.gameObject.audio.mute = false;
		explodedPlayer2.thrustEmitter.gameObject.SetActive(true);
		lightPlayer2.SetActive(true);
		allowControlPlayer2.allowShipControl = true;			
	}
	
	/// <summary>
	/// At scene start this hides both ships with their lights off and freezes their rigidbodies.
	/// After 1 s it shows the ships again, and after a further 0.8 s it turns the lights back on.
	/// It does not change the constraints back.
	/// </summary>
	public virtual IEnumerator  FreezeShipsAtBeginning () {
		lightPlayer1.SetActive(false);
		lightPlayer2.SetActive(false);
		
		yield return new WaitForSeconds (0.01f);
		explodedPlayer1.gameObject.SetActive(false);
		explodedPlayer2.gameObject.SetActive(false);
		explodedPlayer1.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
		explodedPlayer2.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
		
		yield return new WaitForSeconds(1); //small delay to for GUIscale.
		
		explodedPlayer1.gameObject.SetActive(true);
		explodedPlayer2.gameObject.SetActive(true);
		
		yield return new WaitForSeconds(0.8f);
		lightPlayer1.SetActive(true);
		lightPlayer2.SetActive(true);
	}
	
	public virtual void  AnimSoundAtBeggining () {

		startAnimSound1.audio.Play();
		startAnimSound2.audio.Play();
	}
	
	/// <summary>
	/// Acts only when the loaded scene name matches exactly.
	/// </summary>
	public virtual void  IfLikvidous () {
		//IF LIKVIDOUS only - render the death particles interact with liquid, so the particles, are like shards of glass, fragmenting with the corruption of the liquid, rather than glowing pixels floating away smoothly as in air.
		if (	Application.loadedLevelName== "Scene4 - Likvidous"){
			
		water2D = (Water2D)GameObject.FindWithTag("Water").GetComponent(typeof(Water2D));	
			if (player1Dead == true){
				// For each dead ship, the flag is raised around four OnTriggerExit messages
				// carrying that ship's collider, then lowered again. SendMessage calls
				// OnTriggerExit on every script on the water object that defines it, not only on
				// Buoyancy2D.
				water2D.playerDead1 = true;
					for (int i=0; i < 4; i++) GameObject.FindWithTag("Water").GetComponent("Buoyancy2D").SendMessage("OnTriggerExit", shipCollider1);
				water2D.playerDead1 = false;
			}
			if (player2Dead == true){
				water2D.playerDead2 = true;
				for (int i=0; i < 4; i++)GameObject.FindWithTag("Water").GetComponent("Buoyancy2D").SendMessage("OnTriggerExit", shipCollider2);
				water2D.playerDead2 = false;
			}
		}
	}
	public virtual void Main() {}
}

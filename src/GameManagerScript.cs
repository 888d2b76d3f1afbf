/*
 * Sets up each scene for a two-player ship game and keeps each ship's input settings up to date.
 * Awake fetches sibling managers, spawns the rebindable-input prefab and reads control devices.
 * Start applies the stored gravity and turbo-ranking settings and then runs the level setup. That
 * setup either hands the main menu to the profiles manager or assigns default names, binds both
 * ships, configures speed-run checkpoints and, when ranking is off, marks both players ready,
 * which starts the match after short delays. Update rebinds a ship once spawning allows control
 * and again when a dead player is back.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using Boo.Lang.Runtime;

[Serializable]
public class GameManagerScript : MonoBehaviour
{
	public SpawnManagerScript            spawnManager;
	
	public RebindableData                rebindableData;
	public GameObject                    rebindableManager1;
	
	public GameObject                    dontDestroyOnLoad;
	
	/// <summary>
	/// Static, so all instances and other scripts share one value; Start loads it from PlayerPrefs
	/// and turns it into a downward Physics.gravity.
	/// </summary>
	[NonSerialized]
	public static float                  gravity;
	
	/// <summary>
	/// Indexed by player number 1 or 2; Awake sizes it 3, so index 0 goes unused.
	/// </summary>
	internal String[]                    namePlayer;
	internal String                      playerName;
	internal int                         playerNumber;
	/// <summary>
	/// Same 1-or-2 indexing as namePlayer; PlayerIsReady starts the match once both entries are
	/// true.
	/// </summary>
	internal bool[]                      playerIsReady;
	internal bool                        matchStarted;
	internal bool                        playingWithProfiles;
	
	/// <summary>
	/// Set by SetControlsOnShips when a death is reported, and cleared in Update once the spawn
	/// manager shows that player alive again.
	/// </summary>
	public bool                          player1Dead;
	public bool                          player2Dead;
	
	/// <summary>
	/// While true, Update waits until the spawn manager allows control of both ships, binds both
	/// once, then clears it; Start resets it to false.
	/// </summary>
	public bool                          playersNotSpawned;
	
	internal String                      loadedLevelName;
	internal bool                        loadedLevelHasSpeedRun;
	
	internal int                      x;
	
	public bool                      aPlayerIsDead;
	
	internal ShipController          shipControlP1;
	internal ShipController          shipControlP2;
	
	internal WeaponMenuPlayer1       weaponMenuP1;
	internal WeaponMenuPlayer2       weaponMenuP2;
	
	private List<RebindableKey>      rebindKeys;
	private List<RebindableAxis>     rebindAxes;
	
	public string pc1GamepadBrand;
	public string pc2GamepadBrand;
	
	public string gamepadNumberP1;
	public string gamepadNumberP2;
	
	/// <summary>
	/// Fallbacks used by the get methods below when the matching PlayerPrefs key reads as empty.
	/// </summary>
	public string gamepadNumberP1Default;
	public string gamepadNumberP2Default;
	
	public string pc1GamepadBrandDefault;
	public string pc2GamepadBrandDefault;
	
	public string pc1ControlDeviceDefault;
	public string pc2ControlDeviceDefault;
	
	public string pc1ControlDevice;
	public string pc2ControlDevice;
	
	public KeyCode pc1keyLeft;
	public KeyCode pc1keyRight;
	public KeyCode pc1keyUp;
	public KeyCode pc1keyDown;
	public KeyCode pc1keyFire1;
	public KeyCode pc1keyFire2;
	
	public KeyCode pc2keyLeft;
	public KeyCode pc2keyRight;
	public KeyCode pc2keyUp;
	public KeyCode pc2keyDown;
	public KeyCode pc2keyFire1;
	public KeyCode pc2keyFire2;
	
	public int                       player1ShipsLeft;
	public int                       player2ShipsLeft;
	public int                       player1Health;
	public int                       player2Health;
	public float                     player1FuelMax;
	public float                     player2FuelMax;
	public int                       player1AmmoMax;
	public int                       player2AmmoMax;
	public int                       player1MissileMax;
	public int                       player2MissileMax;
	public int                       turboRanking;
	
	internal ScoreManager            sm;
	internal ProfilesManager         pm;
	internal ConfigManager           cfg;
	internal CheckPointStart         cps;
	
	public GameManagerScript()
	{
		gamepadNumberP1Default        =   "One";  
		gamepadNumberP2Default        =   "Two";
	
		pc1GamepadBrandDefault        =   "xbox";
		pc2GamepadBrandDefault        =   "xbox"; 
	
		pc1ControlDeviceDefault       =   "keyboard";
		pc2ControlDeviceDefault       =   "keyboard";                
	}
	
	public void Awake()
	{	
		loadedLevelName               =   Application.loadedLevelName;

		// cfg is only assigned further down, so this check compares the scene name directly; the
		// pause menu stays off in the main menu.
		if (loadedLevelName == "Scene 0 - MainMenu")
		{
			((Behaviour) GetComponent (typeof(PauseMenu))).enabled = false;
		}
		
		// ScoreManager, ProfilesManager and ConfigManager must be on this same GameObject, because
		// Start and the level setup use them without null checks.
		sm                            =   (ScoreManager) gameObject.GetComponent (typeof (ScoreManager));
		pm                            =   (ProfilesManager) gameObject.GetComponent (typeof (ProfilesManager));
	    cfg                           =   (ConfigManager) gameObject.GetComponent (typeof (ConfigManager));
		
		// The spawned copy must carry the "rebindableManager" tag, or the lookup below finds
		// nothing.
		Instantiate(rebindableManager1, transform.position, transform.rotation);
		
		rebindableData                =   (RebindableData) GameObject.FindWithTag ("rebindableManager").GetComponent (typeof (RebindableData));
		
		getControlDevices();
		
		namePlayer                    =   new String[3];
		playerIsReady                 =   new bool[3];
	}
	
	public void Start()
	{	
		playersNotSpawned             =   false; 
		
		// The spawn manager is only looked up outside the main menu; Update reads it only behind
		// the dead and not-spawned flags, so the main menu never touches it.
		if (loadedLevelName != cfg.levelName_MainMenu)
		{
			spawnManager              =   (SpawnManagerScript)GameObject.FindWithTag ("SpawnManager").GetComponent (typeof (SpawnManagerScript));
		}
		
		if (PlayerPrefs.HasKey ("Gravity"))
		{
			gravity                   =   PlayerPrefs.GetFloat ("Gravity");
		}
		else
		{
			gravity                   =   6f;                        // Default is 6  
		}
             
        // With the default of 6 this gives (0, -6, 0).
        Physics.gravity               = new Vector3 (0, -gravity, 0);                        
		
		// 1 means ranking on; SettingsForLoadedLevel treats any other stored value as off.
		if (PlayerPrefs.HasKey ("TurboRanking"))
		{
			turboRanking              =   PlayerPrefs.GetInt ("TurboRanking");
		}
		else 
		{
			turboRanking              =   1;	
		}
		
		pm.playingWithTurboRanking    =   turboRanking;
		
		StartCoroutine ("SettingsForLoadedLevel");
		StartCoroutine ("getGamepadNumbers");
		StartCoroutine ("getGamepadBrands");
	}
	
	public void SetupForMainMenu()
	{
		pm.SetupForMainMenu();
	}
	
	public void SetupForTurboRankingON()
	{
		pm.SetupForTurboRankingON();
	}
	
	/// <summary>
	/// With ranking off, no name entry is waited for. Both ready coroutines wait 0.1 s, and only
	/// the one that runs second sees both flags true, so MatchStarted runs once.
	/// </summary>
	public void SetupForTurboRankingOFF()
	{
		playingWithProfiles           =   false;
		pm.SetupForTurboRankingOFF();
		
		StartCoroutine (PlayerIsReady (1, true));
		StartCoroutine (PlayerIsReady (2, true));
	}
	
	public void SettingsForLoadedLevel()
	{	
		if (loadedLevelName == cfg.levelName_MainMenu)
		{
			SetupForMainMenu();
		}
		else
		{
			// Names land after a 0.1 s delay, taken from the config's defaults at indexes 1 and 2.
			StartCoroutine (SetPlayerName (1, cfg.defaultNamePlayer[1]));
			StartCoroutine (SetPlayerName (2, cfg.defaultNamePlayer[2]));
			// Passing false binds both ships now; the 0 player id is ignored on this path.
			SetControlsOnShips (false, 0);
			
			// Runs before the ranking check because the tutorial track forces turboRanking to 0,
			// which sends this scene down the OFF branch.
			SettingsIfSpeedRunLevel();
			
			if (turboRanking == 1)
			{
				SetupForTurboRankingON();
			}
			else
			{
				// Start copied the stored value into pm, so after the tutorial override pm could
				// still say 1; this brings it in line.
				pm.playingWithTurboRanking   =   0;
				SetupForTurboRankingOFF();
			}
		}
	}
	
	/// <summary>
	/// Only three levels count as speed runs. Each finds the checkpoint start and copies its
	/// lap-time bounds and best-lap record from the config. Any other level returns early, leaving
	/// cps unset and loadedLevelHasSpeedRun false.
	/// </summary>
	public void SettingsIfSpeedRunLevel()
	{
		if (loadedLevelName == cfg.levelName_CavedIn)
		{
			cps                          =   (CheckPointStart) GameObject.FindWithTag ("CheckPointStart").GetComponent (typeof (CheckPointStart));
			
			cps.lapTimeMin               =   cfg.lapTimeMin_CavedIn;
			cps.lapTimeMax               =   cfg.lapTimeMax_CavedIn;
			sm.iBestLapRecordThisLevel   =   cfg.iBestLapRecord_CavedIn;
		}
		else if (loadedLevelName == cfg.levelName_CogWheels)
		{
			cps                          =   (CheckPointStart) GameObject.FindWithTag ("CheckPointStart").GetComponent (typeof (CheckPointStart));
			
			cps.lapTimeMin               =   cfg.lapTimeMin_CogWheels;
			cps.lapTimeMax               =   cfg.lapTimeMax_CogWheels;
			sm.iBestLapRecordThisLevel   =   cfg.iBestLapRecord_CogWheels;
		}
		else if (loadedLevelName == cfg.levelName_TutorialTrack)
		{
			cps                          =   (CheckPointStart) GameObject.FindWithTag ("CheckPointStart").GetComponent (typeof (CheckPointStart));
			
			cps.lapTimeMin               =   cfg.lapTimeMin_TutorialTrack;
			cps.lapTimeMax               =   cfg.lapTimeMax_TutorialTrack;
			sm.iBestLapRecordThisLevel   =   cfg.iBestLapRecord_TutorialTrack;
			
			// Applies to this scene only; the stored PlayerPrefs value is not changed.
			turboRanking                 =   0;
		}
		else
		{
			return;
		}
		
		// The profiles and score managers share the same checkpoint component.
		pm.cps                           =   cps;
		sm.checkPointStart               =   cps;
		
		loadedLevelHasSpeedRun           =   true;
	}
	
	/// <summary>
	/// playerNumber must be 0 to 2 to fit namePlayer; the parameters hide the same-named fields,
	/// which stay unchanged.
	/// </summary>
	public IEnumerator SetPlayerName (int playerNumber, string playerName)
	{
		yield return new WaitForSeconds (0.1f);
		
		namePlayer[playerNumber]        = playerName;
	}
	
	public IEnumerator PlayerIsReady (int playerNumber, bool readyState)
	{
		yield return new WaitForSeconds (0.1f);
		
		playerIsReady[playerNumber]     = readyState;
		
		if (playerIsReady[1] == true && playerIsReady[2] == true)
		{
			StartCoroutine (MatchStarted());
		}
	}
	
	/// <summary>
	/// Profiles are only enabled when player 1's name differs from the default; player 2's name is
	/// not checked. The names are handed to the profiles manager either way.
	/// </summary>
	public IEnumerator MatchStarted()
	{
		yield return new WaitForSeconds (0.1f);
		
		matchStarted = true;
		
		if (namePlayer[1] != cfg.defaultNamePlayer[1])
		{
			playingWithProfiles = true;
			
			pm.allowProfilesToLoadAndSave = true;
		}
		else
		{
			playingWithProfiles = false;
			pm.allowProfilesToLoadAndSave = false;
			
			pm.SetupForTurboRankingOFF();
		}
		
		pm.SetNamesForThisMatch (namePlayer[1], namePlayer[2]);
	}
	
	/// <summary>
	/// Finds the Player1-tagged ship and refreshes the bindings, device, brand and gamepad number
	/// from their sources. These fields are all filled before the ship's setControls and the weapon
	/// menu's SetControlDevice are called. Key indexes 0–5 are left, right, up, down, fire 1 and
	/// fire 2.
	/// </summary>
	public void SetControlsOnP1Ship()
	{
		shipControlP1    = (ShipController) GameObject.FindWithTag ("Player1").GetComponent (typeof (ShipController));
		weaponMenuP1     = (WeaponMenuPlayer1) GameObject.FindWithTag ("Player1").GetComponent (typeof (WeaponMenuPlayer1));
		
		rebindKeys       = rebindableData.GetCurrentKeys();
		rebindAxes       = rebindableData.GetCurrentAxes();
		
		getControlDevices();
		getGamepadBrands();
		getGamepadNumbers();
		
		pc1keyLeft       = rebindKeys[0].input;
		pc1keyRight      = rebindKeys[1].input;	
		pc1keyUp         = rebindKeys[2].input;
		pc1keyDown       = rebindKeys[3].input;
		pc1keyFire1      = rebindKeys[4].input;
		pc1keyFire2      = rebindKeys[5].input;
		
		shipControlP1.setControls();
		weaponMenuP1.SetControlDevice();
	}
	
	public void SetControlsOnP2Ship()
	{
		// Player 2 uses key indexes 6–11 in the same order, so the key list needs at least 12
		// entries.
		shipControlP2    = (ShipController) GameObject.FindWithTag ("Player2").GetComponent (typeof (ShipController));
		weaponMenuP2     = (WeaponMenuPlayer2) GameObject.FindWithTag ("Player2").GetComponent (typeof (WeaponMenuPlayer2));
		
		rebindKeys       = rebindableData.GetCurrentKeys();
		rebindAxes       = rebindableData.GetCurrentAxes();
		
		getControlDevices();
		getGamepadBrands();
		getGamepadNumbers();
		
		pc2keyLeft       = rebindKeys[6].input;
		pc2keyRight      = rebindKeys[7].input;	
		pc2keyUp         = rebindKeys[8].input;
		pc2keyDown       = rebindKeys[9].input;
		pc2keyFire1      = rebindKeys[10].input;
		pc2keyFire2      = rebindKeys[11].input;
		
		shipControlP2.setControls();
		weaponMenuP2.SetControlDevice();
	}
	
	/// <summary>
	/// Arguments are loosely typed and compared through Boo runtime helpers. A reported death only
	/// sets flags: id 3 marks both players, 1 or 2 marks one, and Update rebinds after respawn. For
	/// example, (true, 3) sets both flags. A false first argument binds both ships now.
	/// </summary>
	public void SetControlsOnShips (object _aPlayerIsDead, object playerId)
	{
		if (RuntimeServices.ToBool (_aPlayerIsDead))
		{
			if (RuntimeServices.EqualityOperator (playerId, 3))
			{
				player1Dead    =   true;
				player2Dead    =   true;
			}
			
			if (RuntimeServices.EqualityOperator (playerId, 1))
			{
				player1Dead    =   true;
			}
			
			if (RuntimeServices.EqualityOperator (playerId, 2))
			{
				player2Dead    =   true;
			}
		}
		else
		{
			SetControlsOnP1Ship();
			SetControlsOnP2Ship();
		}
	}
	
	/// <summary>
	/// Only player 1's key decides the branch, and a missing key reads as an empty string. If it is
	/// empty, both players get defaults; otherwise both are read from PlayerPrefs, even if player
	/// 2's value is empty.
	/// </summary>
	public void getGamepadNumbers()
	{
		if (PlayerPrefs.GetString ("gamepadNumberP1") == string.Empty)
		{
			gamepadNumberP1  =  gamepadNumberP1Default;
			gamepadNumberP2  =  gamepadNumberP2Default;
		}
		else
		{
			gamepadNumberP1          =   PlayerPrefs.GetString ("gamepadNumberP1");
			gamepadNumberP2          =   PlayerPrefs.GetString ("gamepadNumberP2");
		}			
	}
	
	/// <summary>
	/// Same rule as the gamepad numbers: player 1's key decides for both.
	/// </summary>
	public void getGamepadBrands()
	{	
		if (PlayerPrefs.GetString ("pc1GamepadBrand") == string.Empty)
		{
			pc1GamepadBrand     =   pc1GamepadBrandDefault;
			pc2GamepadBrand     =   pc2GamepadBrandDefault;
		}
		else
		{
			pc1GamepadBrand       =   PlayerPrefs.GetString ("pc1GamepadBrand");
			pc2GamepadBrand       =   PlayerPrefs.GetString ("pc2GamepadBrand");
		}
	}
	
	/// <summary>
	/// Same rule again, keyed on "controlDeviceP1".
	/// </summary>
	public void getControlDevices()
	{	
		if (PlayerPrefs.GetString ("controlDeviceP1") == string.Empty)
		{
			pc1ControlDevice     =   pc1ControlDeviceDefault;
			pc2ControlDevice     =   pc2ControlDeviceDefault;
		}
		else
		{
			pc1ControlDevice       =    PlayerPrefs.GetString ("controlDeviceP1");
			pc2ControlDevice       =    PlayerPrefs.GetString ("controlDeviceP2");
		}
	}
	
	public void Update()
	{
		if (playersNotSpawned)
		{
			if (spawnManager.allowControlPlayer1.allowShipControl && spawnManager.allowControlPlayer2.allowShipControl)
			{
				SetControlsOnP1Ship();
				SetControlsOnP2Ship();
				playersNotSpawned     =   false;
			}
		}
		
		// Rebinds only when this flag says dead and the spawn manager says alive; clearing the
		// flag stops this from repeating every frame.
		if (player1Dead && !spawnManager.player1Dead)
		{
			SetControlsOnP1Ship();
			player1Dead               =   false;
		}
		
		if (player2Dead && !spawnManager.player2Dead)
		{
			print ("P2 revived");
			SetControlsOnP2Ship();
			player2Dead               =   false;
		}
	}
}

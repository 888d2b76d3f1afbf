using UnityEngine;
using System.Collections;

/// <summary>
/// In-flight loadout menu for player two. It picks the active gun and launcher, sets ammo, missiles
/// and fuel, fires the chosen weapons, and freezes the ship while the menu is open.
/// </summary>
[System.Serializable]
public class WeaponMenuPlayer2 : MonoBehaviour 
{	
	internal bool styleSelection;
	
	// WEAPON MENU
	internal int gunSelection = 1;
	/// <summary>
	/// Filled in Start with four gun fire methods. A gunSelection of 1..4 maps to index 0..3.
	/// </summary>
	internal System.Action[] gunArray;
	
	/// <summary>
	/// Ranges over 1..4. The menu's left/right handlers stop it at both ends, so
	/// ShootLauncherArray(launcherSelection-1) always stays inside the four-entry launcherArray.
	/// </summary>
	internal int launcherSelection = 1;
	internal System.Action[] launcherArray;
	
	/// <summary>
	/// True while the loadout menu is open. It is mirrored into shipController.weaponMenu every
	/// time it changes, so the two must be set together.
	/// </summary>
	internal bool weaponMenu;
	/// <summary>
	/// Cleared whenever the menu opens. After a close it is set again straight away (missile key)
	/// or through Invoke("AllowFire", 0.2f).
	/// </summary>
	internal bool allowFire;
	/// <summary>
	/// Stays false until OnStartFreeze has waited one second. Until then Update ignores all input.
	/// </summary>
	internal bool allowShipControl; //added for the start of the level. brings controls online once the level is started
	
	/// <summary>
	/// Update only handles menu input while this holds "WeaponMenuPlayer2".
	/// </summary>
	public string menu = "WeaponMenuPlayer2";

	// GENERATED INPUT VARIABLES
	internal string pcControlDevice;
	internal string gamepadBrand;
	public string gamepadNumber;
	internal GamepadInput.GamepadState state;
	public GUIStyle customGuiStyle;

	//set up references in editor
	// GUI REFERENCES
	public GUIStyle sliderBox;
	public GUIStyle sliderBoxCursor;
	public GUIStyle sliderBoxMissile;
	public GUIStyle sliderBoxMissileCursor;
	public GUIStyle sliderThumb;
	public GUIStyle sliderThumbCursor;
	public GUIStyle sliderBG;

	public Texture2D weaponMenuBG;
	public Texture2D weaponMenuCursor2;
	
	/// <summary>
	/// Set false after one stick step and true again once the stick returns inside -0.1..0.1. This
	/// way one push gives one step, not one step per frame.
	/// </summary>
	public bool gamepadMenuMoveXAllowed;
	public bool gamepadMenuMoveYAllowed;
	
	
	public EscapeMenu escMenu;
	public ScoreBoxManager gameover;
	
	/// <summary>
	/// Which menu row has the cursor. Rows 1..5 are gun, launcher, ammo, missiles and fuel, and
	/// up/down wraps from gun to fuel.
	/// </summary>
	private CurrentFocusPlayer2 currentFocusPlayer2 = CurrentFocusPlayer2.player2button1;

	// AUTO GENERATED INITIALIZATION VARIABLES
	internal GunController gunCon;
	internal LauncherController launcherCon;
	internal ShipController shipController;
	internal FuelTrigger2 ft;
	internal GameManagerScript gm;
	/// <summary>
	/// HorizontalSlider works in floats. OnGUI writes this back each pass, and the keys step it
	/// before the draw.
	/// </summary>
	internal float gunSlider; //use float as a work around to get the correct value
	internal float launcherSlider; 
	internal float ammoSlider;
	internal float fuelSlider;
	internal float missileSlider;
	
	public ProfileSelectionMenu2 profileSelectionMenu2;
	
	public AspectUtility guiScale;
	
	public string weightText;
	/// <summary>
	/// Total weight times 1000. Its whole-number text is drawn in the menu.
	/// </summary>
	internal float weight;
	
	public GameObject wpMenuEnterExit;
	public GameObject wpMenuUpDown;
	public GameObject wpMenuLeftRight;
	public GameObject wpMenuLeftRightAmmo;
	public GameObject wpMenuLeftRightFuel;


	//populate components
	public virtual void  Awake ()
	{
		// Every lookup here fails with an exception if the tagged object or the component is
		// absent from the scene.
		guiScale = GameObject.FindWithTag("ScreenResolution").GetComponent<AspectUtility>();
	
		escMenu = GameObject.FindWithTag("GameManager").GetComponent<EscapeMenu>();
	
		profileSelectionMenu2 = GameObject.FindWithTag("GameManager").GetComponent<ProfileSelectionMenu2>();
	
		gm = GameObject.FindWithTag("GameManager").GetComponent<GameManagerScript>();
	
		// Fuel trigger for player two's spawn. Its allowWeaponMenu gates opening the menu, and
		// each close clears it.
		ft = GameObject.FindWithTag("Spawn2").GetComponentInChildren(typeof(FuelTrigger2)) as FuelTrigger2;

		// Gun and launcher controllers come from this ship's children. Start binds their fire
		// methods, so they must exist before Start runs.
		gunCon = gameObject.GetComponentInChildren(typeof(GunController)) as GunController;
		launcherCon = gameObject.GetComponentInChildren(typeof(LauncherController)) as LauncherController;
		shipController = gameObject.GetComponent(typeof(ShipController)) as ShipController;
	}		


	
	public virtual void  LateUpdate ()
	{
		//round the weight to a whole number and convert it to a string for display
		weight = shipController.currentTotalWeight*1000;
		weightText = (weight.ToString("f0")) as string;
	}

	/// <summary>
	/// Runs after every Awake, so gm, gunCon and launcherCon are already set when they are read
	/// here.
	/// </summary>
	public virtual void  Start ()
	{
		gameover = GameObject.FindWithTag("GameManager").GetComponent<ScoreBoxManager>();

		//call this function to set the control scheme	based on what the player chooses previously in the start screen
		SetControlDevice();
		
		//allow menu movement
		gamepadMenuMoveXAllowed = true;
		gamepadMenuMoveYAllowed = true;

		//WPMENU		
		gunArray = new System.Action[]{gunCon.ShootGun1,gunCon.ShootGun2,gunCon.ShootGun3,gunCon.ShootGun4};
		launcherArray = new System.Action[]{launcherCon.ShootLauncher1,launcherCon.ShootLauncher2,launcherCon.ShootLauncher3,launcherCon.ShootLauncher4};			

		//default
		allowFire = false;
		
		//ship control
		weaponMenu = true; //start the game in the menu
		// The ship controller reads its own flag, so it is set alongside ours.
		shipController.weaponMenu = true;

	}
	
	/// <summary>
	/// Update starts this every frame. The first run ends one second after the first Update and
	/// turns control on. Later runs only set it true again.
	/// </summary>
	public virtual IEnumerator  OnStartFreeze ()
	{
		yield return new WaitForSeconds(1f);
		allowShipControl = true;
	}
	
	public virtual void  AllowFire ()
	{
		allowFire = true;
	}

	/// <summary>
	/// Copies player two's choices from the game manager. pcControlDevice picks keyboard
	/// ("keyboard") or gamepad ("joypad").
	/// </summary>
	public virtual void  SetControlDevice ()
	{
		//call the game manager variables? to set the keyboard and/or gamepad keys
		pcControlDevice = gm.pc2ControlDevice as string;
		gamepadBrand = gm.pc2GamepadBrand as string;
		gamepadNumber = gm.gamepadNumberP2 as string;
	}

	public virtual void  Update ()
	{
		//Stuff to happen at game start


		// Started by name on every frame. See OnStartFreeze.
		StartCoroutine("OnStartFreeze");

		// FIRE GUN.
		
		//Keyboard
		//if keyboard control is enabled
		//allow firing the selected gun if we have ammunition && not disabled && not reloading && weapon menu closed
		if(!profileSelectionMenu2.player2ProfileOptions && !escMenu.showMenu && !gameover.gameIsOver) //prevent this if the escmenu is active
		{
			if(allowShipControl)
			{
				//keyboard controls
				if(pcControlDevice == "keyboard")
				{
			
					// GetKey repeats while held. Time.time > gunCon.nextFire is what limits the
					// fire rate.
					if(Input.GetKey(gm.pc2keyFire1) && allowFire && weaponMenu == false && shipController.ammoCount > 0 && Time.time > gunCon.nextFire) 
					{
						// Selection 4 fires all its guns when at least 3 rounds remain. With 2 or
						// 1 left, ShootGun4BulletsLeft2/1 runs first and then the normal
						// selection-4 shot.
						if (gunSelection == 4 && shipController.ammoCount >= 3) //fire all guns n selection
							ShootGunArray(gunSelection-1);
							
						if(gunSelection == 4 && shipController.ammoCount == 2) //fire up to 2 guns in selection
						{
							gunCon.ShootGun4BulletsLeft2();
							ShootGunArray(gunSelection-1);
						}
							
						if(gunSelection == 4 && shipController.ammoCount == 1)
						{
							gunCon.ShootGun4BulletsLeft1();
							ShootGunArray(gunSelection-1);
						}
						
						else if(gunSelection != 4) //if gunselection is not option 4, fire normally
							ShootGunArray(gunSelection-1);
					}
				
				
					// FIRE MISSILE.
					//closes the menu when open, otherwise fires if we have missiles && not reloading
					if (Input.GetKeyDown (gm.pc2keyFire2)) 
					{
						if(weaponMenu == true) 
						{
							WpMenuEnterExit();
							// Firing is re-enabled at once here. The gun path checks allowFire
							// earlier in the same frame, so this press cannot shoot a gun on that
							// frame.
							allowFire = true;
							ft.allowWeaponMenu = false;
							weaponMenu = false;
							shipController.weaponMenu = false;
							// Leaves the ship free to move but keeps it in its Z plane, with X and
							// Y rotation still locked.
							gameObject.rigidbody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
						} 
				
						else if (weaponMenu == false && shipController.missileCount > 0 && Time.time > launcherCon.nextFire)
						{
							ShootLauncherArray(launcherSelection-1);
						}
					}				
					
					
					// OPEN WEAPON MENU
					// Only allow weapon menu if we are in a spot with a spot for one.
					// The press that opens the menu is not also read by the menu block below.
					bool menuWasOpen = weaponMenu;
					if (Input.GetKeyDown (gm.pc2keyDown)
						&& ft.allowWeaponMenu
						&& !escMenu.showMenu) 
					{
							// The sliders start from the ship's current values, so the steps below
							// build on what the ship actually holds.
							ammoSlider = shipController.ammoCount;
							missileSlider = shipController.missileCount;
							fuelSlider = shipController.fuel;
							allowFire = false;
							weaponMenu = true;
							// Only the sound call depends on this if, and it comes once the flag
							// it checks is set. The other lines run on every qualifying press,
							// even when the menu is already open.
							if(menuWasOpen == false)
								WpMenuEnterExit();
							shipController.weaponMenu = true;
							// FreezeAll holds the ship still while the loadout is being changed.
							gameObject.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
					}
				
					// The ship is frozen again on every frame the menu stays open.
					if(menu == "WeaponMenuPlayer2" && !escMenu.showMenu && weaponMenu && menuWasOpen) //and only work if the weapon menu is open
					{
						//weapon menu mods
						gameObject.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
						
						// GetKeyDown, so holding the fire key does not reopen and close the menu.
						// The gun check above already failed this frame because allowFire was
						// false.
						if(Input.GetKeyDown(gm.pc2keyFire1))
						{
							// Called while weaponMenu is still true, so the close sound plays.
							WpMenuEnterExit();
							weaponMenu = false;
							ft.allowWeaponMenu = false;
							weaponMenu = false;
							shipController.weaponMenu = false;
							gameObject.rigidbody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
							// The 0.2 s delay keeps the fire press that closed the menu from also
							// firing the gun.
							Invoke ("AllowFire", 0.2f);
						}

						//based on the cursor location, allow the player to change the sliders 
						//while preventing them from being able to change other sliders
						switch(currentFocusPlayer2) 
						{
							case CurrentFocusPlayer2.player2button1: //gun selection
								//if up, switch to fuel
								if(Input.GetKeyDown(gm.pc2keyUp))
								{
									// Up from the first row wraps to fuel, the last row.
									currentFocusPlayer2 = CurrentFocusPlayer2.player2button5; //5
									WpMenuUpDown();
								}
								//if right, add to the slider
								else if(Input.GetKeyDown(gm.pc2keyRight))
								{
									// Clamp first, then step. From 4 the slider becomes 5, and
									// WpMenuLeftRightGun then plays no sound because 5 is outside
									// 1..4. gunSelection itself never leaves 1..4.
									gunSlider = Mathf.Clamp(gunSlider,1,4) +1;
									if(gunSelection < 4)
										gunSelection++;
									WpMenuLeftRightGun();
								}
								//if left, subtract from the slider
								else if(Input.GetKeyDown(gm.pc2keyLeft))
								{
									gunSlider = Mathf.Clamp(gunSlider,1,4) -1;
									if(gunSelection>1)
										gunSelection--;
									WpMenuLeftRightGun();
								}
								//if down, switch to launcher selection
								else if(Input.GetKeyDown(gm.pc2keyDown))
								{
									currentFocusPlayer2 = CurrentFocusPlayer2.player2button2;
									WpMenuUpDown();
								}					
							break;
						
							case CurrentFocusPlayer2.player2button2: //launcher selection
								//if up, switch to gun selection
								if(Input.GetKeyDown(gm.pc2keyUp))
								{
									currentFocusPlayer2 = CurrentFocusPlayer2.player2button1;
									WpMenuUpDown();
								}
								//if right, add to the slider
								else if(Input.GetKeyDown(gm.pc2keyRight))
								{
									// Same pattern as the gun row: 4+1 gives 5 and 1-1 gives 0,
									// while launcherSelection stays in 1..4.
									launcherSlider = Mathf.Clamp(launcherSlider,1,4) +1;
									if(launcherSelection < 4)
										launcherSelection++;
									WpMenuLeftRightLauncher();
								}
								//if left, subtract from the slider
								else if(Input.GetKeyDown(gm.pc2keyLeft))
								{
									launcherSlider = Mathf.Clamp(launcherSlider,1,4) -1;
									if(launcherSelection>1)
										launcherSelection--;
									WpMenuLeftRightLauncher();
								}
								//if down, switch to ammoSlider
								else if(Input.GetKeyDown(gm.pc2keyDown))
								{
									currentFocusPlayer2 = CurrentFocusPlayer2.player2button3;
									WpMenuUpDown();
								}					
							break;
						
							case CurrentFocusPlayer2.player2button3: //ammo
								//if up, switch to launcher
								if(Input.GetKeyDown(gm.pc2keyUp))
								{
									currentFocusPlayer2 = CurrentFocusPlayer2.player2button2;
									WpMenuUpDown();
								}
								//if right, add to the slider
								else if(Input.GetKey(gm.pc2keyRight))
								{
									// Ammo count and max are set together. From 199 the slider is
									// 201, and from 1 going left it is -1. At those values
									// WpMenuLeftRightAmmo stays silent and clamps both to 0..200.
									ammoSlider = Mathf.Clamp(ammoSlider,1,199) +2;
									shipController.ammoCount = ammoSlider;
									shipController.ammoMax = ammoSlider;
									WpMenuLeftRightAmmo();
								}
								//if left, subtract from the slider
								else if(Input.GetKey(gm.pc2keyLeft))
								{
									ammoSlider = Mathf.Clamp(ammoSlider,1,199) -2;
									shipController.ammoCount = ammoSlider;
									shipController.ammoMax = ammoSlider;
									WpMenuLeftRightAmmo();
								}
								//if down, switch to missile selection
								else if(Input.GetKeyDown(gm.pc2keyDown))
								{
									currentFocusPlayer2 = CurrentFocusPlayer2.player2button4;
									WpMenuUpDown();
								}					
							break;
						
							case CurrentFocusPlayer2.player2button4: //missiles
								//if up, switch to ammo selection
								if(Input.GetKeyDown(gm.pc2keyUp))
								{
									currentFocusPlayer2 = CurrentFocusPlayer2.player2button3;
									WpMenuUpDown();
								}
								//if right, add to the slider
								else if(Input.GetKeyDown(gm.pc2keyRight))
								{
									// One step per press. From 8 this gives 9 and from 0 it gives
									// -1. WpMenuLeftRightMissile then pulls missileMax and
									// missileCount back into 0..8.
									missileSlider = Mathf.Clamp(missileSlider,0,8) +1;
									shipController.missileCount = missileSlider;
									shipController.missileMax = missileSlider;
									WpMenuLeftRightMissile();
								}
								//if left, subtract from the slider
								else if(Input.GetKeyDown(gm.pc2keyLeft))
								{
									missileSlider = Mathf.Clamp(missileSlider,0,8) -1;
									shipController.missileCount = missileSlider;
									shipController.missileMax = missileSlider;
									WpMenuLeftRightMissile();
								}
								//if down, switch to fuel
								else if(Input.GetKeyDown(gm.pc2keyDown))
								{
									currentFocusPlayer2 = CurrentFocusPlayer2.player2button5; //5
									WpMenuUpDown();
								}					
							break;
						
							case CurrentFocusPlayer2.player2button5: //fuel
								//if up, switch to missiles
								if(Input.GetKeyDown(gm.pc2keyUp))
								{
									currentFocusPlayer2 = CurrentFocusPlayer2.player2button4; //4
									WpMenuUpDown();
								}
								//if right, add to the slider
								else if(Input.GetKey(gm.pc2keyRight))
								{
									// Held key, one unit per frame. From 99 it becomes 100 and
									// from 1 it becomes 0. The sound only plays inside 1..99.
									fuelSlider = Mathf.Clamp(fuelSlider,1,99) +1;
									shipController.fuel = fuelSlider;
									shipController.fuelMax = fuelSlider;
									WpMenuLeftRightFuel();
								}
								//if left, subtract from the slider
								else if(Input.GetKey(gm.pc2keyLeft))
								{
									fuelSlider = Mathf.Clamp(fuelSlider,1,99) -1;
									shipController.fuel = fuelSlider;
									shipController.fuelMax = fuelSlider;
									WpMenuLeftRightFuel();
								}
								//if down, switch to gun selection
								else if(Input.GetKeyDown(gm.pc2keyDown))
								{
									currentFocusPlayer2 = CurrentFocusPlayer2.player2button1;
									WpMenuUpDown();
								}					
							break;
							
						}//switch
					}//weapon menu

				}
			

				//gamepad controls
				if(pcControlDevice == "joypad")
				{

//HANDLE XBOX CONTROLLER INPUT--------------------------------------------------------------------
					//get access to the current xbox/logitech controller FIRST gamepad 
					Vector2 leftStick = GamepadInput.GamePad.GetAxis(GamepadInput.GamePad.Axis.LeftStick, GamepadInput.GamePad.Index.One);

					if(gamepadBrand == "xbox")
					{
						if(gamepadNumber == "One")
						{
							// For any other gamepadNumber, state keeps its value from an earlier
							// frame.
							state = GamepadInput.GamePad.GetState(GamepadInput.GamePad.Index.One,"xbox");
							leftStick = GamepadInput.GamePad.GetAxis(GamepadInput.GamePad.Axis.LeftStick, GamepadInput.GamePad.Index.One);
						}

						if(gamepadNumber == "Two")
						{
							state = GamepadInput.GamePad.GetState(GamepadInput.GamePad.Index.Two,"xbox");
							leftStick = GamepadInput.GamePad.GetAxis(GamepadInput.GamePad.Axis.LeftStick, GamepadInput.GamePad.Index.Two);
						}

						//shoot xb 
						if(state.RightShoulder && allowFire && weaponMenu == false && shipController.ammoCount > 0 && Time.time > gunCon.nextFire) 
						{
							if (gunSelection == 4 && shipController.ammoCount >= 3) //fire all guns n selection
								ShootGunArray(gunSelection-1);
							
							if(gunSelection == 4 && shipController.ammoCount == 2) //fire up to 2 guns in selection
							{
								gunCon.ShootGun4BulletsLeft2();
								ShootGunArray(gunSelection-1);
							}
							
							if(gunSelection == 4 && shipController.ammoCount == 1)
							{
								gunCon.ShootGun4BulletsLeft1();
								ShootGunArray(gunSelection-1);
							}
						
							else if(gunSelection != 4) //if gunselection is not option 4, fire normally
								ShootGunArray(gunSelection-1);
							}

						// FIRE MISSILE.
						if (state.LeftShoulder && allowFire && weaponMenu == false && weaponMenu == false && allowFire && shipController.missileCount > 0 && Time.time > launcherCon.nextFire)
						{
							ShootLauncherArray(launcherSelection-1);
						}

						//OPEN WEAPON MENU 
						//Only allow weapon menu if we are in a spot with a spot for one.
						if (leftStick.y < -0.1f
							&& ft.allowWeaponMenu
							&& !escMenu.showMenu) 
						{
								ammoSlider = shipController.ammoCount;
								missileSlider = shipController.missileCount;
								fuelSlider = shipController.fuel;
								allowFire = false;
								weaponMenu = true;
								shipController.weaponMenu = true;
								gameObject.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
						}


					//WEAPON MENU------------------------------------------------------------------------------------
					if(menu == "WeaponMenuPlayer2" && !escMenu.showMenu && weaponMenu) //and only work if the weapon menu is open
					{
						//weapon menu mods
						gameObject.rigidbody.constraints = RigidbodyConstraints.FreezeAll;

						//gamepad one
						if(leftStick.y > -0.1f && leftStick.y < 0.1f)
							gamepadMenuMoveYAllowed = true;
						if(leftStick.x > -0.1f && leftStick.x < 0.1f)
							gamepadMenuMoveXAllowed = true;

						// Both shoulders close the menu. On this path the close sound is not
						// played, and firing returns after 0.2 s.
						if(state.LeftShoulder)
						{
							weaponMenu = false;
							ft.allowWeaponMenu = false;
							weaponMenu = false;
							shipController.weaponMenu = false;
							gameObject.rigidbody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
							Invoke ("AllowFire", 0.2f);
						}

						if(state.RightShoulder == true)
						{
							weaponMenu = false;
							ft.allowWeaponMenu = false;
							shipController.weaponMenu = false;
							gameObject.rigidbody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
							Invoke ("AllowFire", 0.2f);
						}
						
						//based on the cursor location, allow the player to change the sliders 
						//while preventing them from being able to change other sliders
						switch(currentFocusPlayer2) 
						{
							case CurrentFocusPlayer2.player2button1: //gun
								//if up, switch to fuel
								if(leftStick.y > 0.3f && gamepadMenuMoveYAllowed)
								{
									currentFocusPlayer2 = CurrentFocusPlayer2.player2button5;
									WpMenuUpDown();
									gamepadMenuMoveYAllowed = false;
								}
								//if right, add to the slider
								else if(leftStick.x > 0.3f && gamepadMenuMoveXAllowed)
								{
									gunSlider = Mathf.Clamp(gunSlider,1,4) +1;
									if(gunSelection < 4)
										gunSelection++;
									WpMenuLeftRightGun();
									gamepadMenuMoveXAllowed = false;
								}
								//if left, subtract from the slider
								else if(leftStick.x < -0.3f && gamepadMenuMoveXAllowed)
								{
									gunSlider = Mathf.Clamp(gunSlider,1,4) -1;
									if(gunSelection>1)
										gunSelection--;
									WpMenuLeftRightGun();
									gamepadMenuMoveXAllowed = false;
								}
								//if down, switch to launcher
								else if(leftStick.y < -0.3f && gamepadMenuMoveYAllowed)
								{
									currentFocusPlayer2 = CurrentFocusPlayer2.player2button2;
									WpMenuUpDown();
									gamepadMenuMoveYAllowed = false;
								}					
							break;
						
							case CurrentFocusPlayer2.player2button2: //launcher
								//if up, switch to gun
								if(leftStick.y > 0.3f && gamepadMenuMoveYAllowed)
								{
									currentFocusPlayer2 = CurrentFocusPlayer2.player2button1;
									WpMenuUpDown();
									gamepadMenuMoveYAllowed = false;
								}
								//if right, add to the slider
								else if(leftStick.x > 0.3f && gamepadMenuMoveXAllowed)
								{
									launcherSlider = Mathf.Clamp(launcherSlider,1,4) +1;
									if(launcherSelection < 4)
										launcherSelection++;
									WpMenuLeftRightLauncher();
									gamepadMenuMoveXAllowed = false;
								}
								//if left, subtract from the slider
								else if(leftStick.x < -0.3f && gamepadMenuMoveXAllowed)
								{
									launcherSlider = Mathf.Clamp(launcherSlider,1,4) -1;
									if(launcherSelection>1)
										launcherSelection--;
									WpMenuLeftRightLauncher();
									gamepadMenuMoveXAllowed = false;
								}
								//if down, switch to ammo
								else if(leftStick.y < -0.3f && gamepadMenuMoveYAllowed)
								{
									currentFocusPlayer2 = CurrentFocusPlayer2.player2button3;
									WpMenuUpDown();
									gamepadMenuMoveYAllowed = false;
								}					
							break;
							
							case CurrentFocusPlayer2.player2button3: //ammo
								//if up, switch to launcher
								if(leftStick.y > 0.3f && gamepadMenuMoveYAllowed)
								{
									currentFocusPlayer2 = CurrentFocusPlayer2.player2button2;
									WpMenuUpDown();
									gamepadMenuMoveYAllowed = false;
								}
								//if right, add to the slider
								else if(leftStick.x > 0.3f)
								{
									ammoSlider = Mathf.Clamp(ammoSlider,1,199) +1;
									shipController.ammoCount = ammoSlider;
									shipController.ammoMax = ammoSlider;
									WpMenuLeftRightAmmo();
								}
								//if left, subtract from the slider
								else if(leftStick.x < -0.3f)
								{
									ammoSlider = Mathf.Clamp(ammoSlider,1,199) -1;
									shipController.ammoCount = ammoSlider;
									shipController.ammoMax = ammoSlider;
									WpMenuLeftRightAmmo();
								}
								//if down, switch to missiles
								else if(leftStick.y < -0.3f && gamepadMenuMoveYAllowed)
								{
									currentFocusPlayer2 = CurrentFocusPlayer2.player2button4;
									WpMenuUpDown();
									gamepadMenuMoveYAllowed = false;
								}					
							break;
							
							case CurrentFocusPlayer2.player2button4: //missiles
								//if up, switch to ammo
								if(leftStick.y > 0.3f && gamepadMenuMoveYAllowed)
								{
									currentFocusPlayer2 = CurrentFocusPlayer2.player2button3;
									WpMenuUpDown();
									gamepadMenuMoveYAllowed = false;
								}
								//if right, add to the slider
								else if(leftStick.x > 0.3f && gamepadMenuMoveXAllowed)
								{
									missileSlider = Mathf.Clamp(missileSlider,0,8) +1;
									shipController.missileCount = missileSlider;
									shipController.missileMax = missileSlider;
									WpMenuLeftRightMissile();
									gamepadMenuMoveXAllowed = false;
								}
								//if left, subtract from the slider
								else if(leftStick.x < -0.3f && gamepadMenuMoveXAllowed)
								{
									missileSlider = Mathf.Clamp(missileSlider,0,8) -1;
									shipController.missileCount = missileSlider;
									shipController.missileMax = missileSlider;
									WpMenuLeftRightMissile();
									gamepadMenuMoveXAllowed = false;
								}
								//if down, switch to fuel
								else if(leftStick.y < -0.3f && gamepadMenuMoveYAllowed)
								{
									currentFocusPlayer2 = CurrentFocusPlayer2.player2button5;
									WpMenuUpDown();
									gamepadMenuMoveYAllowed = false;
								}					
							break;
						
							case CurrentFocusPlayer2.player2button5: //fuel
								//if up, switch to missiles
								if(leftStick.y > 0.3f && gamepadMenuMoveYAllowed)
								{
									currentFocusPlayer2 = CurrentFocusPlayer2.player2button4;
									WpMenuUpDown();
									gamepadMenuMoveYAllowed = false;
								}
								//if right, add to the slider
								else if(leftStick.x > 0.3f)
								{
									fuelSlider = Mathf.Clamp(fuelSlider,1,99) +1;
									shipController.fuel = fuelSlider;
									shipController.fuelMax = fuelSlider;
									WpMenuLeftRightFuel();
								}
								//if left, subtract from the slider
								else if(leftStick.x < -0.3f)
								{
									fuelSlider = Mathf.Clamp(fuelSlider,1,99) -1;
									shipController.fuel = fuelSlider;
									shipController.fuelMax = fuelSlider;
									WpMenuLeftRightFuel();
								}
								//if down, switch to gun
								else if(leftStick.y < -0.3f && gamepadMenuMoveYAllowed)
								{
									currentFocusPlayer2 = CurrentFocusPlayer2.player2button1;
									WpMenuUpDown();
									gamepadMenuMoveYAllowed = false;
								}					
							break;
						}//switch
					}
				}//xbox controller

					
//HANDLE LOGITECH CONTROLLER INPUT--------------------------------------------------------------------

					if(gamepadBrand == "logitech")
					{
						// Same handling as the Xbox block, with the pad read under the "logitech"
						// mapping.
						if(gamepadNumber == "One")
						{
							state = GamepadInput.GamePad.GetState(GamepadInput.GamePad.Index.One,"logitech");
							leftStick = GamepadInput.GamePad.GetAxis(GamepadInput.GamePad.Axis.LeftStick, GamepadInput.GamePad.Index.One);
						}
					
						if(gamepadNumber == "Two")
						{
							state = GamepadInput.GamePad.GetState(GamepadInput.GamePad.Index.Two,"logitech");
							leftStick = GamepadInput.GamePad.GetAxis(GamepadInput.GamePad.Axis.LeftStick, GamepadInput.GamePad.Index.Two);
						}
						//shoot log 
						if(state.RightShoulder && allowFire && weaponMenu == false && shipController.ammoCount > 0 && Time.time > gunCon.nextFire) 
						{
							if (gunSelection == 4 && shipController.ammoCount >= 3) //fire all guns n selection
								ShootGunArray(gunSelection-1);
							
							if(gunSelection == 4 && shipController.ammoCount == 2) //fire up to 2 guns in selection
							{
								gunCon.ShootGun4BulletsLeft2();
								ShootGunArray(gunSelection-1);
							}
							
							if(gunSelection == 4 && shipController.ammoCount == 1)
							{
								gunCon.ShootGun4BulletsLeft1();
								ShootGunArray(gunSelection-1);
							}
						
							else if(gunSelection != 4) //if gunselection is not option 4, fire normally
								ShootGunArray(gunSelection-1);
						}

						// FIRE MISSILE.
						if (state.LeftShoulder && allowFire && weaponMenu == false && weaponMenu == false && allowFire && shipController.missileCount > 0 && Time.time > launcherCon.nextFire)
						{
							ShootLauncherArray(launcherSelection-1);
						}
						
						//OPEN WEAPON MENU 
						//Only allow weapon menu if we are in a spot with a spot for one.
						if (leftStick.y < -0.1f
							&& ft.allowWeaponMenu
							&& !escMenu.showMenu) 
						{
								ammoSlider = shipController.ammoCount;
								missileSlider = shipController.missileCount;
								fuelSlider = shipController.fuel;
								allowFire = false;
								weaponMenu = true;
								shipController.weaponMenu = true;
								gameObject.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
						}
						
						
						//WEAPON MENU------------------------------------------------------------------------------------
						if(menu == "WeaponMenuPlayer2" && !escMenu.showMenu && weaponMenu) //and only work if the weapon menu is open
						{
							//weapon menu mods
							gameObject.rigidbody.constraints = RigidbodyConstraints.FreezeAll;

							//gamepad one
							if(leftStick.y > -0.1f && leftStick.y < 0.1f)
								gamepadMenuMoveYAllowed = true;
							if(leftStick.x > -0.1f && leftStick.x < 0.1f)
								gamepadMenuMoveXAllowed = true;

							if(state.LeftShoulder)
							{
								weaponMenu = false;
								ft.allowWeaponMenu = false;
								weaponMenu = false;
								shipController.weaponMenu = false;
								gameObject.rigidbody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
								Invoke ("AllowFire", 0.2f);
							}
							
							if(state.RightShoulder == true)
							{
								weaponMenu = false;
								ft.allowWeaponMenu = false;
								shipController.weaponMenu = false;
								gameObject.rigidbody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
								Invoke ("AllowFire", 0.2f);
							}
							
							//based on the cursor location, allow the player to change the sliders 
							//while preventing them from being able to change other sliders
							switch(currentFocusPlayer2) 
							{
								case CurrentFocusPlayer2.player2button1: //gun
									//if up, switch to fuel
									if(leftStick.y > 0.3f && gamepadMenuMoveYAllowed)
									{
										currentFocusPlayer2 = CurrentFocusPlayer2.player2button5;
										WpMenuUpDown();
										gamepadMenuMoveYAllowed = false;
									}
									//if right, add to the slider
									else if(leftStick.x > 0.3f && gamepadMenuMoveXAllowed)
									{
										gunSlider = Mathf.Clamp(gunSlider,1,4) +1;
										if(gunSelection < 4)
											gunSelection++;
										WpMenuLeftRightGun();
										gamepadMenuMoveXAllowed = false;
									}
									//if left, subtract from the slider
									else if(leftStick.x < -0.3f && gamepadMenuMoveXAllowed)
									{
										gunSlider = Mathf.Clamp(gunSlider,1,4) -1;
										if(gunSelection>1)
											gunSelection--;
										WpMenuLeftRightGun();
										gamepadMenuMoveXAllowed = false;
									}
									//if down, switch to launcher
									else if(leftStick.y < -0.3f && gamepadMenuMoveYAllowed)
									{
										currentFocusPlayer2 = CurrentFocusPlayer2.player2button2;
										WpMenuUpDown();
										gamepadMenuMoveYAllowed = false;
									}					
								break;
								
								case CurrentFocusPlayer2.player2button2: //launcher
									//if up, switch to gun
									if(leftStick.y > 0.3f && gamepadMenuMoveYAllowed)
									{
										currentFocusPlayer2 = CurrentFocusPlayer2.player2button1;
										WpMenuUpDown();
										gamepadMenuMoveYAllowed = false;
									}
									//if right, add to the slider
									else if(leftStick.x > 0.3f && gamepadMenuMoveXAllowed)
									{
										launcherSlider = Mathf.Clamp(launcherSlider,1,4) +1;
										if(launcherSelection < 4)
											launcherSelection++;
										WpMenuLeftRightLauncher();
										gamepadMenuMoveXAllowed = false;
									}
									//if left, subtract from the slider
									else if(leftStick.x < -0.3f && gamepadMenuMoveXAllowed)
									{
										launcherSlider = Mathf.Clamp(launcherSlider,1,4) -1;
										if(launcherSelection>1)
											launcherSelection--;
										WpMenuLeftRightLauncher();
										gamepadMenuMoveXAllowed = false;
									}
									//if down, switch to ammo
									else if(leftStick.y < -0.3f && gamepadMenuMoveYAllowed)
									{
										currentFocusPlayer2 = CurrentFocusPlayer2.player2button3;
										WpMenuUpDown();
										gamepadMenuMoveYAllowed = false;
									}					
								break;
								
								case CurrentFocusPlayer2.player2button3: //ammo
									//if up, switch to launcher
									if(leftStick.y > 0.3f && gamepadMenuMoveYAllowed)
									{
										currentFocusPlayer2 = CurrentFocusPlayer2.player2button2;
										WpMenuUpDown();
										gamepadMenuMoveYAllowed = false;
									}
									//if right, add to the slider
									else if(leftStick.x > 0.3f)
									{
										ammoSlider = Mathf.Clamp(ammoSlider,1,199) +2;
										shipController.ammoCount = ammoSlider;
										shipController.ammoMax = ammoSlider;
										WpMenuLeftRightAmmo();
									}
									//if left, subtract from the slider
									else if(leftStick.x < -0.3f)
									{
										ammoSlider = Mathf.Clamp(ammoSlider,1,199) -2;
										shipController.ammoCount = ammoSlider;
										shipController.ammoMax = ammoSlider;
										WpMenuLeftRightAmmo();
									}
									//if down, switch to missiles
									else if(leftStick.y < -0.3f && gamepadMenuMoveYAllowed)
									{
										currentFocusPlayer2 = CurrentFocusPlayer2.player2button4;
										WpMenuUpDown();
										gamepadMenuMoveYAllowed = false;
									}					
								break;
								
								case CurrentFocusPlayer2.player2button4: //missiles
									//if up, switch to ammo
									if(leftStick.y > 0.3f && gamepadMenuMoveYAllowed)
									{
										currentFocusPlayer2 = CurrentFocusPlayer2.player2button3;
										WpMenuUpDown();
										gamepadMenuMoveYAllowed = false;
									}
									//if right, add to the slider
									else if(leftStick.x > 0.3f && gamepadMenuMoveXAllowed)
									{
										missileSlider = Mathf.Clamp(missileSlider,0,8) +1;
										shipController.missileCount = missileSlider;
										shipController.missileMax = missileSlider;
										WpMenuLeftRightMissile();
										gamepadMenuMoveXAllowed = false;
									}
									//if left, subtract from the slider
									else if(leftStick.x < -0.3f && gamepadMenuMoveXAllowed)
									{
										missileSlider = Mathf.Clamp(missileSlider,0,8) -1;
										shipController.missileCount = missileSlider;
										shipController.missileMax = missileSlider;
										WpMenuLeftRightMissile();
										gamepadMenuMoveXAllowed = false;
									}
									//if down, switch to fuel
									else if(leftStick.y < -0.3f && gamepadMenuMoveYAllowed)
									{
										currentFocusPlayer2 = CurrentFocusPlayer2.player2button5;
										WpMenuUpDown();
										gamepadMenuMoveYAllowed = false;
									}					
								break;
								
								case CurrentFocusPlayer2.player2button5: //fuel
									//if up, switch to missiles
									if(leftStick.y > 0.3f && gamepadMenuMoveYAllowed)
									{
										currentFocusPlayer2 = CurrentFocusPlayer2.player2button4;
										WpMenuUpDown();
										gamepadMenuMoveYAllowed = false;
									}
									//if right, add to the slider
									else if(leftStick.x > 0.3f)
									{
										fuelSlider = Mathf.Clamp(fuelSlider,1,99) +1;
										shipController.fuel = fuelSlider;
										shipController.fuelMax = fuelSlider;
										WpMenuLeftRightFuel();
									}
									//if left, subtract from the slider
									else if(leftStick.x < -0.3f)
									{
										fuelSlider = Mathf.Clamp(fuelSlider,1,99) -1;
										shipController.fuel = fuelSlider;
										shipController.fuelMax = fuelSlider;
										WpMenuLeftRightFuel();
									}
									//if down, switch to gun
									else if(leftStick.y < -0.3f && gamepadMenuMoveYAllowed)
									{
										currentFocusPlayer2 = CurrentFocusPlayer2.player2button1;
										WpMenuUpDown();
										gamepadMenuMoveYAllowed = false;
									}					
								break;
							}//switch
						}
					}//logitech controller
				}//gamepad	
			}//allowShipControl
		}//if gm	
	}//update
	
	
	public virtual void  OnGUI ()
	{

		// Must run before any drawing so that the fixed rects below scale to the screen.
		guiScale.GUIScale();
		
		//weapons menu
		if(weaponMenu)
		{
			float sliderWidth = 221;
			int sliderHeightAdjust = 20;
			int sliderWidthAdjust = 265;
	
			//background
			GUILayout.BeginArea(new Rect(640,guiScale.originalHeight - 350,640,300),weaponMenuBG);
				
				GUI.Label(new Rect(26, 64,28,20), weightText, customGuiStyle);
				
				GUILayout.BeginArea(new Rect(0,0,600,300));
			
				//GUN
				if(currentFocusPlayer2 == CurrentFocusPlayer2.player2button1)
				{	
					gunSlider = GUI.HorizontalSlider(new Rect(sliderWidthAdjust,83,sliderWidth,sliderHeightAdjust), gunSlider,1,4, sliderBG, sliderBoxCursor);	
					GUI.DrawTexture(new Rect(493,91,18,18), weaponMenuCursor2);
				}
				else
				{	
					gunSlider = GUI.HorizontalSlider(new Rect(sliderWidthAdjust,83,sliderWidth,sliderHeightAdjust), gunSlider,1,4, sliderBG, sliderBox);	
				}				
				
				//LAUNCHER
				if(currentFocusPlayer2 == CurrentFocusPlayer2.player2button2)
				{	
					launcherSlider = GUI.HorizontalSlider(new Rect(sliderWidthAdjust,121,sliderWidth,sliderHeightAdjust), launcherSlider,1,4, sliderBG, sliderBoxCursor);	
					GUI.DrawTexture(new Rect(493,128,18,18), weaponMenuCursor2);
				}
				else
				{	
					launcherSlider = GUI.HorizontalSlider(new Rect(sliderWidthAdjust,121,sliderWidth,sliderHeightAdjust), launcherSlider,1,4, sliderBG, sliderBox);	
				}
				
				//AMMO
				if(currentFocusPlayer2 == CurrentFocusPlayer2.player2button3)
				{	
					// The thumb is drawn from shipController.ammoCount, not ammoSlider, and the
					// result overwrites ammoSlider on every GUI pass. The displayed range is
					// 0..200.
					ammoSlider = GUI.HorizontalSlider(new Rect(sliderWidthAdjust,165,sliderWidth,sliderHeightAdjust), shipController.ammoCount, 0, 200, sliderBG, sliderThumbCursor);	
					GUI.DrawTexture(new Rect(493,167,18,18), weaponMenuCursor2);
				}
				else
				{	
					ammoSlider = GUI.HorizontalSlider(new Rect(sliderWidthAdjust,165,sliderWidth,sliderHeightAdjust), shipController.ammoCount, 0, 200, sliderBG, sliderThumb);	
				}

				//MISSILES
				if(currentFocusPlayer2 == CurrentFocusPlayer2.player2button4)
				{	
					// Missiles are shown from missileCount over 0..8.
					missileSlider = GUI.HorizontalSlider(new Rect(sliderWidthAdjust,195,sliderWidth,sliderHeightAdjust), shipController.missileCount, 0, 8, sliderBG, sliderBoxMissileCursor);	
					GUI.DrawTexture(new Rect(493,197,18,18), weaponMenuCursor2);
				}
				else
				{	
					missileSlider = GUI.HorizontalSlider(new Rect(sliderWidthAdjust,195,sliderWidth,sliderHeightAdjust), shipController.missileCount, 0, 8, sliderBG, sliderBoxMissile);	
				}	
				
				//FUEL
				if(currentFocusPlayer2 == CurrentFocusPlayer2.player2button5)
				{	
					// Fuel is shown from shipController.fuel over 0..100.
					fuelSlider = GUI.HorizontalSlider(new Rect(sliderWidthAdjust,225,sliderWidth,sliderHeightAdjust), shipController.fuel, 0, 100, sliderBG, sliderThumbCursor);	
					GUI.DrawTexture(new Rect(493,227,18,18), weaponMenuCursor2);
				}
				else
				{	
					fuelSlider = GUI.HorizontalSlider(new Rect(sliderWidthAdjust,225,sliderWidth,sliderHeightAdjust), shipController.fuel, 0, 100, sliderBG, sliderThumb);	
				}				
			
				GUILayout.EndArea();
			GUILayout.EndArea();
		}
	}

	public virtual void  ShootGunArray ( int gunSelection )
	{
		// Takes a zero-based index (selection minus 1). Values outside 0..3 throw
		// IndexOutOfRangeException.
		gunArray[gunSelection](); 
	}
	
	public virtual void  ShootLauncherArray ( int launcherSelection )
	{
		launcherArray[launcherSelection](); 
	}
	
	//SOUND FX
	public virtual void  WpMenuEnterExit ()
	{
		
		if(weaponMenu)
			wpMenuEnterExit.audio.Play();
	}


	public virtual void  WpMenuUpDown ()
	{
		wpMenuUpDown.audio.Play();
	}
	
	public virtual void  WpMenuLeftRightGun ()
	{
		// No sound once the slider has been stepped past 1..4.
		if(gunSlider >= 1 && gunSlider <= 4)
			wpMenuLeftRight.audio.Play();
	}
	
	public virtual void  WpMenuLeftRightLauncher ()
	{
		if(launcherSlider >= 1 && launcherSlider <= 4)
			wpMenuLeftRight.audio.Play();
	}
	
	public virtual void  WpMenuLeftRightMissile ()
	{
		// Inside 0..8 it plays the sound. Outside that range it is silent and missileMax and
		// missileCount are clamped back to 0..8 instead.
		if(missileSlider >= 0 && missileSlider <= 8)
		{
			wpMenuLeftRight.audio.Play();
		}
		
		else
		{
			if(shipController.missileMax > 8)
				shipController.missileMax = 8;
			
			if(shipController.missileMax < 0)
				shipController.missileMax = 0;
			
			shipController.missileCount = Mathf.Clamp(shipController.missileCount, 0, 8);
		}
	}
	
	public virtual void  WpMenuLeftRightAmmo ()
	{
		// Silent at 0 or at 200 and beyond, which signals the end of the range; there ammoCount
		// and ammoMax are clamped back to 0..200.
		if(ammoSlider >= 1 && ammoSlider <= 199)
			wpMenuLeftRightAmmo.audio.Play();
		else
		{
			shipController.ammoCount = Mathf.Clamp(shipController.ammoCount, 0, 200);
			shipController.ammoMax = Mathf.Clamp(shipController.ammoMax, 0, 200);
		}
	}
	
	public virtual void  WpMenuLeftRightFuel ()
	{
		if(fuelSlider >= 1 && fuelSlider <= 99)
			wpMenuLeftRightFuel.audio.Play();
	}
	public virtual void Main ()
	{
	}
}

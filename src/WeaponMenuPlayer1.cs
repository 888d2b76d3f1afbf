/*
 * Runs player one's loadout menu and weapon input. The keyboard, or a gamepad of either brand the
 * code knows, moves focus over five rows that pick a gun and a launcher and set the ship's ammo,
 * missile and fuel amounts; with the menu closed, the same inputs fire the chosen weapons. Awake
 * finds the other components by tag or on this object, Start binds the four gun and four launcher
 * methods into delegate arrays and opens the menu, and Update takes input only after a one-second
 * start delay. ShipController shares the menu flag, counts and maxima this script writes, and
 * FuelTrigger1's allowWeaponMenu flag gates reopening. OnGUI draws the menu from the same slider
 * fields and ship values that Update steps, and the WpMenu methods play sounds and pull values
 * that left their range back in.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class WeaponMenuPlayer1 : MonoBehaviour
{
	bool styleSelection;
	/// <summary>
	/// One-based gun choice kept in 1..4 by the guards in Update; firing indexes gunArray with
	/// gunSelection-1, so a selection of 3 calls the third entry, ShootGun3.
	/// </summary>
	int gunSelection = 1;
	/// <summary>
	/// Filled in Start with GunController's four shoot methods in order, so index 0 calls
	/// ShootGun1.
	/// </summary>
	Action[] gunArray;
	/// <summary>
	/// One-based launcher choice, kept in 1..4 the same way and mapped to launcherArray index 0..3.
	/// </summary>
	int launcherSelection = 1;
	Action[] launcherArray;
	
	//MENU
	bool weaponMenu;
	/// <summary>
	/// Gates the gun on the keyboard and both weapons on a gamepad. It is false while the menu is
	/// open and comes back either at once (keyboard Fire2 close) or through AllowFire 0.2 s after
	/// the other closes.
	/// </summary>
	bool allowFire;
	/// <summary>
	/// Stays false until OnStartFreeze sets it one second after the first Update; until then Update
	/// ignores all input.
	/// </summary>
	internal bool allowShipControl;
	/// <summary>
	/// The options block in Update runs only while this equals its starting literal, so any other
	/// value stops focus moves, value steps and the closes that live in that block.
	/// </summary>
	public string menu = "WeaponMenuPlayer1";
	/// <summary>
	/// Which row has focus: button1 gun, 2 launcher, 3 ammo, 4 missiles, 5 fuel, as the switch
	/// cases and OnGUI use them; down from 5 wraps to 1 and up from 1 wraps to 5.
	/// </summary>
	CurrentFocusPlayer1 currentFocusPlayer1 = CurrentFocusPlayer1.player1button1;
	
	//CONTROL
	string pcControlDevice;
	/// <summary>
	/// Kept across frames and refreshed in Update only when gamepadNumber is "One" or "Two".
	/// </summary>
	GamepadInput.GamepadState state;
	/// <summary>
	/// Compared with "xbox" and "logitech"; any other value leaves the joypad path reading pad
	/// one's stick and acting on nothing.
	/// </summary>
	string gamepadBrand;
	public string gamepadNumber;

	//OBJECTS
	public GUIStyle customGuiStyle;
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
	/// Edge latches for the stick. A row move or a latched value step clears one, and it is set
	/// again only when that axis comes back inside ±0.1, so one push gives one step; ammo and fuel
	/// steps skip the X latch and repeat every frame.
	/// </summary>
	public bool gamepadMenuMoveXAllowed;
	public bool gamepadMenuMoveYAllowed;
	public EscapeMenu escMenu;
	public ScoreBoxManager gameover;
	GunController gunCon;
	LauncherController launcherCon;
	ShipController shipController;
	/// <summary>
	/// Found under the object tagged Spawn1. Its allowWeaponMenu must be true for a menu open, and
	/// every close in Update sets it false.
	/// </summary>
	FuelTrigger1 ft;
	GameManagerScript gm;
	/// <summary>
	/// gunSlider and launcherSlider are the values the 1..4 sliders in OnGUI draw and the sound
	/// checks test. They step next to gunSelection and launcherSelection but are held apart from
	/// them.
	/// </summary>
	float gunSlider;
	float launcherSlider;
	/// <summary>
	/// ammoSlider, missileSlider and fuelSlider are copied from the ship when the menu opens,
	/// stepped in Update and written to the ship. OnGUI then overwrites them with what each drawn
	/// slider returns for the ship's amount.
	/// </summary>
	float ammoSlider;
	float fuelSlider;
	float missileSlider;
	public ProfileSelectionMenu1 profileSelectionMenu1;
	public AspectUtility guiScale;
	
	//TEXT
	public string weightText;
	float weight;
	
	//SOUND
	public GameObject wpMenuEnterExit;
	public GameObject wpMenuUpDown;
	/// <summary>
	/// Plays for gun, launcher and missile steps; ammo and fuel use the two objects below.
	/// </summary>
	public GameObject wpMenuLeftRight;
	public GameObject wpMenuLeftRightAmmo;
	public GameObject wpMenuLeftRightFuel;
	
	/// <summary>
	/// Finds three components on the object tagged GameManager, FuelTrigger1 under the object
	/// tagged Spawn1, and the gun, launcher and ship controllers on this object or its children.
	/// Start relies on these, since it binds methods of gunCon and launcherCon and SetControlDevice
	/// reads gm.
	/// </summary>
	public void Awake()
	{
		guiScale = (AspectUtility) GameObject.FindWithTag("ScreenResolution").GetComponent(typeof(AspectUtility));
		profileSelectionMenu1 = (ProfileSelectionMenu1) GameObject.FindWithTag("GameManager").GetComponent(typeof(ProfileSelectionMenu1));
		escMenu = (EscapeMenu) GameObject.FindWithTag("GameManager").GetComponent(typeof(EscapeMenu));
		gm = (GameManagerScript) GameObject.FindWithTag("GameManager").GetComponent(typeof(GameManagerScript));
		ft = (FuelTrigger1) GameObject.FindWithTag("Spawn1").GetComponentInChildren(typeof(FuelTrigger1));
		gunCon = (GunController) gameObject.GetComponentInChildren(typeof(GunController));
		launcherCon = (LauncherController) gameObject.GetComponentInChildren(typeof(LauncherController));
		shipController = (ShipController) gameObject.GetComponent(typeof(ShipController));
	}
	
	/// <summary>
	/// Shows the ship's total weight times 1000 with no decimals, so 0.8504 gives about 850.4 and
	/// the text "850". Running in LateUpdate picks up weight changes made in any Update this frame.
	/// </summary>
	public void LateUpdate()
	{
		weight = shipController.currentTotalWeight * 1000;
		weightText = weight.ToString ("f0");
	}
	
	public void Start () 
	{
		// This is looked up in Start, not Awake, so ScoreBoxManager only has to exist by the first
		// frame.
		gameover = (ScoreBoxManager) GameObject.FindWithTag("GameManager").GetComponent(typeof(ScoreBoxManager));
		// Copies player one's device, brand and pad number from GameManagerScript once; later
		// changes there are not seen unless SetControlDevice runs again.
		SetControlDevice();
		gamepadMenuMoveXAllowed = true;
		gamepadMenuMoveYAllowed = true;
		
		// Entry order matches the one-based selection: gunSelection 1 reaches ShootGun1 through
		// index 0.
		gunArray = new Action[4];
		gunArray[0] = gunCon.ShootGun1;
		gunArray[1] = gunCon.ShootGun2;
		gunArray[2] = gunCon.ShootGun3;
		gunArray[3] = gunCon.ShootGun4;
		
		launcherArray = new Action[4];
		launcherArray[0] = launcherCon.ShootLauncher1;
		launcherArray[1] = launcherCon.ShootLauncher2;
		launcherArray[2] = launcherCon.ShootLauncher3;
		launcherArray[3] = launcherCon.ShootLauncher4;
		
		// The menu is open from the start and the ship is told so. allowFire keeps its default
		// false, so the gun and the gamepad launcher cannot fire until a close brings it back.
		weaponMenu = true;
		shipController.weaponMenu = true;
	}
	
	/// <summary>
	/// Waits one second of scaled game time, then turns on ship control.
	/// </summary>
	public IEnumerator OnStartFreeze()	
	{	
		yield return new WaitForSeconds (1);
		allowShipControl = true;
	}
	
	/// <summary>
	/// Called by name through Invoke 0.2 s after a Fire1 or shoulder close, so for that short time
	/// a fire input still held does not shoot.
	/// </summary>
	public void AllowFire ()
	{
		allowFire = true;
	}
	
	public void SetControlDevice ()
	{
		pcControlDevice = gm.pc1ControlDevice;
		gamepadBrand = gm.pc1GamepadBrand;
		gamepadNumber = gm.gamepadNumberP1;
	}
	
	/// <summary>
	/// Handles all input in one pass. Nothing runs while profile options, the escape menu or game
	/// over are showing, or before allowShipControl; keyboard and joypad paths are separate, each
	/// with firing, opening the menu and a five-row options switch.
	/// </summary>
	public void Update () 
	{
		// Starts another OnStartFreeze each frame. The first to finish, one second after the first
		// Update, sets the flag, and later ones set a flag that is already true.
		StartCoroutine( "OnStartFreeze" );
		
		
		if ( 
			profileSelectionMenu1.player1ProfileOptions == false && 
			escMenu.showMenu == false &&
			gameover.gameIsOver == false && 
			allowShipControl 
			)
		{
			//PC CONTROLS
			if ( pcControlDevice == "keyboard" ) 
			{		
				//GUN
				if ( Input.GetKey( gm.pc1keyFire1 ) && allowFire && weaponMenu == false &&  shipController.ammoCount > 0 && (Time.time > gunCon.nextFire) ) 
				{
					// Gun 4 has three separate checks, each reading ammoCount when it runs: at 3
					// or more it fires directly, and at exactly 2 or 1 it first calls the matching
					// BulletsLeft method and then fires. Guns 1 to 3 fire through the final
					// else-if.
					if ( gunSelection == 4 && !(shipController.ammoCount < 3) )
						ShootGunArray(gunSelection-1);
					
					if (  gunSelection == 4 &&  shipController.ammoCount == 2 )
					{
						gunCon.ShootGun4BulletsLeft2();
						ShootGunArray(gunSelection-1);
					}
					
					if (  gunSelection == 4 &&  shipController.ammoCount == 1 ) 
					{
						gunCon.ShootGun4BulletsLeft1();
						ShootGunArray(gunSelection-1);
					}
					else if ( gunSelection != 4 )
						ShootGunArray(gunSelection-1);
				}	
				
				//LAUNCHER FIRE AND WEAPON MENU ON / OFF
				if (Input.GetKeyDown( gm.pc1keyFire2))
				{
					// Fire2 closes an open menu; otherwise it fires the chosen launcher if
					// missiles remain and its cooldown has passed. Closing here sets allowFire at
					// once, unlike the Fire1 close below.
					if ( weaponMenu ) 
					{
						// The exit sound must play before weaponMenu is cleared, because
						// WpMenuEnterExit plays only while the flag is true.
						WpMenuEnterExit();
						allowFire = true;
						ft.allowWeaponMenu = false;
						weaponMenu = false;
						shipController.weaponMenu = false;
						// Freezing X and Y rotation and Z position keeps the ship moving in its
						// plane; while the menu is open FreezeAll holds it still instead.
						rigidbody.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezePositionZ;
					}
					else
					{
						if ( shipController.missileCount > 0 && (Time.time > launcherCon.nextFire) )
							ShootLauncherArray(launcherSelection-1);
					}
				}	
				
				//WEAPON MENU ON
				// The press that opens the menu is not also read by the options below.
				bool menuWasOpen = weaponMenu;
				// Opening needs ft.allowWeaponMenu, which every close clears, so once closed the
				// menu cannot reopen until something sets that flag again.
				if ( Input.GetKeyDown( gm.pc1keyDown ) ) 
				{
					if ( ft.allowWeaponMenu && escMenu.showMenu == false ) 
					{
						// The three sliders start from the ship's current amounts, so the first
						// step moves from there.
						ammoSlider = shipController.ammoCount;
						missileSlider = shipController.missileCount;
						fuelSlider = shipController.fuel;
						allowFire = false;
						weaponMenu = true;
						// The enter sound plays only on the press that opens the menu, once the
						// flag that WpMenuEnterExit checks is set.
						if ( menuWasOpen == false ) 
							WpMenuEnterExit();
						// ShipController.weaponMenu mirrors this script's flag at every open and
						// close, on both input paths.
						shipController.weaponMenu = true;
						rigidbody.constraints = RigidbodyConstraints.FreezeAll;
					}
				}
				
				//WEAPON MENU OPTIONS
				if ( menu == "WeaponMenuPlayer1" && escMenu.showMenu == false && weaponMenu && menuWasOpen )
				{
					// Reapplied every frame while the menu is open, so nothing else can loosen the
					// freeze meanwhile.
					rigidbody.constraints = RigidbodyConstraints.FreezeAll;
					
					//WEAPON MENU OFF
					if ( Input.GetKeyDown( gm.pc1keyFire1 ) ) 
					{
						// Same order as the Fire2 close: sound first, then the flag. The focus
						// switch below still runs in this same frame after the close.
						WpMenuEnterExit();
						weaponMenu = false;
						ft.allowWeaponMenu = false;
						weaponMenu = false;
						shipController.weaponMenu = false;
						rigidbody.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezePositionZ;
						Invoke("AllowFire", 0.2f);
					}
	
					switch ( currentFocusPlayer1 ) 
					{
						
						//player1button1
						case CurrentFocusPlayer1.player1button1 : 
						{
							if ( Input.GetKeyDown( gm.pc1keyUp ) ) 
							{
								// Up from the gun row wraps to the fuel row.
								currentFocusPlayer1 = CurrentFocusPlayer1.player1button5;
								WpMenuUpDown();
							}
							else if ( Input.GetKeyDown( gm.pc1keyRight ) ) 
							{
								// gunSlider and gunSelection step apart. gunSlider can reach 5 or
								// 0, which mutes the sound, while gunSelection stays in 1..4 by
								// its own guard; from 4, Right gives gunSlider 5, no click and
								// gunSelection still 4.
								gunSlider = Mathf.Clamp(gunSlider, 1, 4) + 1;
								if ( gunSelection < 4 ) 
									gunSelection++;
								WpMenuLeftRightGun();
							}
							else if ( Input.GetKeyDown( gm.pc1keyLeft ) ) 
							{
								// From 1, Left gives gunSlider 0, no click, and gunSelection stays
								// 1.
								gunSlider = Mathf.Clamp(gunSlider, 1, 4) - 1;
								if ( gunSelection > 1 ) 
									gunSelection--;
								WpMenuLeftRightGun();
							}
							else if ( Input.GetKeyDown( gm.pc1keyDown ) ) 
							{
								currentFocusPlayer1 = CurrentFocusPlayer1.player1button2;
								WpMenuUpDown();
							}
						}
						
						break;
						
						//player1button2
						case CurrentFocusPlayer1.player1button2 : 
						{
							if ( Input.GetKeyDown( gm.pc1keyUp ) ) 
							{
								currentFocusPlayer1 = CurrentFocusPlayer1.player1button1;
								WpMenuUpDown();
							}
							else if ( Input.GetKeyDown( gm.pc1keyRight ) ) 
							{
								// Same scheme as the gun row: launcherSlider can leave 1..4 by
								// one, launcherSelection cannot.
								launcherSlider = Mathf.Clamp(launcherSlider, 1, 4) + 1;
								if ( launcherSelection < 4 ) 
									launcherSelection++;
								WpMenuLeftRightLauncher();
							}
							else if ( Input.GetKeyDown( gm.pc1keyLeft ) ) 
							{
								launcherSlider = Mathf.Clamp(launcherSlider, 1, 4) - 1;
								if ( launcherSelection > 1 ) 
									launcherSelection--;
								WpMenuLeftRightLauncher();
							}
							else if ( Input.GetKeyDown( gm.pc1keyDown ) ) 
							{
								currentFocusPlayer1 = CurrentFocusPlayer1.player1button3;
								WpMenuUpDown();
							}
						}
						
						break;
						
						//player1button3
						case CurrentFocusPlayer1.player1button3 : 
						{
							if ( Input.GetKeyDown( gm.pc1keyUp ) ) 
							{
								currentFocusPlayer1 = CurrentFocusPlayer1.player1button2;
								WpMenuUpDown();
							}
							else if ( Input.GetKey( gm.pc1keyRight ) ) 
							{
								// Clamp runs before the step, so one press can leave the slider
								// one step outside 1..199, up to 201 going right and down to -1
								// going left. Holding Right from 199 gives 201, and the next press
								// clamps back to 199 and gives 201 again; WpMenuLeftRightAmmo then
								// clamps the ship's values to 0..200. This side uses GetKey,
								// so the value moves by 2 every frame while the key is held.
								ammoSlider = Mathf.Clamp(ammoSlider, 1, 199) + 2;
								// Count and maximum are set together, so after each step the ship
								// holds exactly its new maximum.
								shipController.ammoCount = ammoSlider;
								shipController.ammoMax = ammoSlider;
								WpMenuLeftRightAmmo();
							}
							else if ( Input.GetKey( gm.pc1keyLeft ) ) 
							{
								// Going left from 1 gives -1, which WpMenuLeftRightAmmo clamps to
								// 0 in ammoCount and ammoMax. The gun branch needs ammoCount > 0,
								// so that blocks firing until the slider is raised again.
								ammoSlider = Mathf.Clamp(ammoSlider, 1, 199) - 2;
								shipController.ammoCount = ammoSlider;
								shipController.ammoMax = ammoSlider;
								WpMenuLeftRightAmmo();
							}
							else if ( Input.GetKeyDown( gm.pc1keyDown ) ) 
							{
								currentFocusPlayer1 = CurrentFocusPlayer1.player1button4;
								WpMenuUpDown();
							}
						}
						
						break;
						
						//player1button4
						case CurrentFocusPlayer1.player1button4 : 
						{
							if (Input.GetKeyDown( gm.pc1keyUp ) ) 
							{
								currentFocusPlayer1 = CurrentFocusPlayer1.player1button3;
								WpMenuUpDown();
							}
							else if ( Input.GetKeyDown( gm.pc1keyRight ) ) 
							{
								// The range is 0..8 before the step, so one press can reach 9 or
								// -1. WpMenuLeftRightMissile then pulls missileMax and
								// missileCount back into 0..8.
								missileSlider = Mathf.Clamp(missileSlider, 0, 8) + 1;
								shipController.missileCount = missileSlider;
								shipController.missileMax = missileSlider;
								WpMenuLeftRightMissile();
							}
							else if ( Input.GetKeyDown( gm.pc1keyLeft ) ) 
							{
								// From 0, Left gives -1, and WpMenuLeftRightMissile brings
								// missileMax and missileCount back to 0.
								missileSlider = Mathf.Clamp(missileSlider, 0, 8) - 1;
								shipController.missileCount = missileSlider;
								shipController.missileMax = missileSlider;
								WpMenuLeftRightMissile();
							}
							else if ( Input.GetKeyDown( gm.pc1keyDown ) ) 
							{
								currentFocusPlayer1 = CurrentFocusPlayer1.player1button5;
								WpMenuUpDown();
							}
						}
							
						break;
						
						//player1button5
						case CurrentFocusPlayer1.player1button5 : 
						{
							if ( Input.GetKeyDown( gm.pc1keyUp ) ) 
							{
								currentFocusPlayer1 = CurrentFocusPlayer1.player1button4;
								WpMenuUpDown();
							}
							else if ( Input.GetKey( gm.pc1keyRight ) ) 
							{
								// GetKey, as with ammo, moves fuel by 1 every frame while held.
								// From 99 it reaches 100 and from 1 it reaches 0;
								// WpMenuLeftRightFuel only mutes the sound there and does not
								// clamp.
								fuelSlider = Mathf.Clamp(fuelSlider, 1, 99) + 1;
								shipController.fuel = fuelSlider;
								shipController.fuelMax = fuelSlider;
								WpMenuLeftRightFuel();
							}
							else if ( Input.GetKey( gm.pc1keyLeft ) ) 
							{
								fuelSlider = Mathf.Clamp(fuelSlider, 1, 99) - 1;
								shipController.fuel = fuelSlider;
								shipController.fuelMax = fuelSlider;
								WpMenuLeftRightFuel();
							}
							else if ( Input.GetKeyDown( gm.pc1keyDown ) ) 
							{
								// Down from the fuel row wraps to the gun row.
								currentFocusPlayer1 = CurrentFocusPlayer1.player1button1;
								WpMenuUpDown();
							}
						}
						
						break;
					}
				}
			} //PC CONTROLS
			
			
			//GAMEPAD//CONTROLS
			if ( pcControlDevice == "joypad" ) 
			{
				// Pad one's stick is the default; each brand branch reads it again for the chosen
				// pad.
				Vector2 leftStick = GamepadInput.GamePad.GetAxis( GamepadInput.GamePad.Axis.LeftStick, GamepadInput.GamePad.Index.One );
				#region XBOX
				if ( gamepadBrand == "xbox" ) 
				{
					// If gamepadNumber is neither "One" nor "Two", state keeps its earlier value
					// and leftStick stays on pad one.
					if ( gamepadNumber == "One" ) 
					{
						state = GamepadInput.GamePad.GetState( GamepadInput.GamePad.Index.One, "xbox" );
						leftStick = GamepadInput.GamePad.GetAxis( GamepadInput.GamePad.Axis.LeftStick, GamepadInput.GamePad.Index.One );
					}
					if ( gamepadNumber == "Two" ) {
						state = GamepadInput.GamePad.GetState( GamepadInput.GamePad.Index.Two, "xbox" );
						leftStick = GamepadInput.GamePad.GetAxis( GamepadInput.GamePad.Axis.LeftStick, GamepadInput.GamePad.Index.Two );
					}
				
					//GUN
					if (state.RightShoulder && allowFire && weaponMenu == false && shipController.ammoCount > 0  && (Time.time > gunCon.nextFire) ) 
					{
						// Same gun-4 handling as the keyboard path, driven by the right shoulder
						// while held. The left shoulder fires the launcher under the same
						// allowFire and closed-menu rules, plus missiles left and launcher
						// cooldown.
						if ( gunSelection == 4 && !(shipController.ammoCount < 3) )
							ShootGunArray(gunSelection-1);
						
						if ( gunSelection == 4 && shipController.ammoCount == 2 )
						{
							gunCon.ShootGun4BulletsLeft2();
							ShootGunArray(gunSelection-1);
						}
						
						if ( gunSelection == 4 && shipController.ammoCount == 1 ) 
						{
							gunCon.ShootGun4BulletsLeft1();
							ShootGunArray(gunSelection-1);
						}
						else if ( gunSelection != 4 )
							ShootGunArray(gunSelection-1);
					}
					
					//LAUNCHER
					if (state.LeftShoulder && allowFire && weaponMenu == false )
					if (weaponMenu == false && allowFire && shipController.missileCount > 0  && (Time.time > launcherCon.nextFire) )
						ShootLauncherArray(launcherSelection-1);
					
					
					//WEAPON MENU
					if ( leftStick.y < -0.1f && ft.allowWeaponMenu && escMenu.showMenu == false ) 
					{
						// Any stick push below -0.1 opens the menu, with no enter sound on this
						// path, and while held it copies the ship's amounts into the sliders again
						// each frame. Unlike the keyboard path, the options block runs in the same
						// frame the menu opens.
						ammoSlider = shipController.ammoCount;
						missileSlider = shipController.missileCount;
						fuelSlider = shipController.fuel;
						allowFire = false;
						weaponMenu = true;
						shipController.weaponMenu = true;
						rigidbody.constraints = RigidbodyConstraints.FreezeAll;
					}
				
					//WEAPON MENU OPTIONS
					if ( menu == "WeaponMenuPlayer1" && escMenu.showMenu == false && weaponMenu )
					{
						rigidbody.constraints = RigidbodyConstraints.FreezeAll;
						
						// An axis coming back inside ±0.1 sets its latch again, so each push past
						// 0.3 gives one move.
						if ( leftStick.y > -0.1f && leftStick.y < 0.1f ) 
							gamepadMenuMoveYAllowed = true;
						if ( leftStick.x > -0.1f && leftStick.x < 0.1f ) 
							gamepadMenuMoveXAllowed = true;
	
						//WEAPON MENU OFF
						if ( state.LeftShoulder ) 
						{
							// Either shoulder, here and in the next block, closes the menu without
							// the exit sound; firing comes back 0.2 s later through AllowFire.
							weaponMenu = false;
							ft.allowWeaponMenu = false;
							shipController.weaponMenu = false;
							rigidbody.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezePositionZ;
							Invoke("AllowFire", 0.2f);
						}
						
						if ( state.RightShoulder ) 
						{
							weaponMenu = false;
							ft.allowWeaponMenu = false;
							shipController.weaponMenu = false;
							rigidbody.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezePositionZ;
							Invoke("AllowFire", 0.2f);
						}
		
						switch ( currentFocusPlayer1 ) 
						{
							
							//player1button1
							case CurrentFocusPlayer1.player1button1 : 
							{
								// Up is positive y here, so a push past 0.3 up from the gun row
								// wraps to fuel and clears the Y latch.
								if ( leftStick.y > 0.3f && gamepadMenuMoveYAllowed ) 
								{
									currentFocusPlayer1 = CurrentFocusPlayer1.player1button5;
									WpMenuUpDown();
									gamepadMenuMoveYAllowed = false;
								}
								else if (leftStick.x > 0.3f && gamepadMenuMoveXAllowed ) 
								{
									// From gunSlider 4 this gives 5, which mutes the sound, while
									// gunSelection stays 4.
									gunSlider = Mathf.Clamp(gunSlider, 1, 4) + 1;
									if ( gunSelection < 4 ) 
										gunSelection++;
									WpMenuLeftRightGun();
									gamepadMenuMoveXAllowed = false;
								}
								else if ( leftStick.x < -0.3f && gamepadMenuMoveXAllowed ) 
								{
									gunSlider = Mathf.Clamp(gunSlider, 1, 4) - 1;
									if ( gunSelection > 1 ) 
										gunSelection--;
									WpMenuLeftRightGun();
									gamepadMenuMoveXAllowed = false;
								}
								else if ( leftStick.y < -0.3f && gamepadMenuMoveYAllowed ) 
								{
									currentFocusPlayer1 = CurrentFocusPlayer1.player1button2;
									WpMenuUpDown();
									gamepadMenuMoveYAllowed = false;
								}
							}
							
							break;
							
							//player1button2
							case CurrentFocusPlayer1.player1button2 : 
							{
								if ( leftStick.y > 0.3f && gamepadMenuMoveYAllowed) 
								{
									currentFocusPlayer1 = CurrentFocusPlayer1.player1button1;
									WpMenuUpDown();
									gamepadMenuMoveYAllowed = false;
								}
								else if ( leftStick.x > 0.3f && gamepadMenuMoveXAllowed ) 
								{
									launcherSlider = Mathf.Clamp(launcherSlider, 1, 4) + 1;
									if ( launcherSelection < 4 ) 
										launcherSelection++;
									WpMenuLeftRightLauncher();
									gamepadMenuMoveXAllowed = false;
								}
								else if ( leftStick.x < -0.3f && gamepadMenuMoveXAllowed ) 
								{
									launcherSlider = Mathf.Clamp(launcherSlider, 1, 4) - 1;
									if ( launcherSelection > 1 ) 
										launcherSelection--;
									WpMenuLeftRightLauncher();
									gamepadMenuMoveXAllowed = false;
								}
								else if ( leftStick.y < -0.3f && gamepadMenuMoveYAllowed ) 
								{
									currentFocusPlayer1 = CurrentFocusPlayer1.player1button3;
									WpMenuUpDown();
									gamepadMenuMoveYAllowed = false;
								}
							}
							
							break;
							
							//player1button3
							case CurrentFocusPlayer1.player1button3 : 
							{
								if ( leftStick.y > 0.3f && gamepadMenuMoveYAllowed ) 
								{
									currentFocusPlayer1 = CurrentFocusPlayer1.player1button2;
									WpMenuUpDown();
									gamepadMenuMoveYAllowed = false;
								}
								else if ( leftStick.x > 0.3f ) 
								{
									// No X latch here, so ammo moves by 2 every frame the stick
									// stays past 0.3, like the held keyboard key.
									ammoSlider = Mathf.Clamp(ammoSlider, 1, 199) + 2;
									shipController.ammoCount = ammoSlider;
									shipController.ammoMax = ammoSlider;
									WpMenuLeftRightAmmo();
								}
								else if ( leftStick.x < -0.3f ) 
								{
									ammoSlider = Mathf.Clamp(ammoSlider, 1, 199) - 2;
									shipController.ammoCount = ammoSlider;
									shipController.ammoMax = ammoSlider;
									WpMenuLeftRightAmmo();
								}
								else if ( leftStick.y < -0.3f && gamepadMenuMoveYAllowed ) 
								{
									currentFocusPlayer1 = CurrentFocusPlayer1.player1button4;
									WpMenuUpDown();
									gamepadMenuMoveYAllowed = false;
								}
							}
							
							break;
							
							//player1button4
							case CurrentFocusPlayer1.player1button4 : 
							{
								if ( leftStick.y > 0.3f && gamepadMenuMoveYAllowed ) 
								{
									currentFocusPlayer1 = CurrentFocusPlayer1.player1button3;
									WpMenuUpDown();
									gamepadMenuMoveYAllowed = false;
								}
								else if ( leftStick.x > 0.3f && gamepadMenuMoveXAllowed ) 
								{
									// Missile steps do use the X latch: one step per push.
									missileSlider = Mathf.Clamp(missileSlider, 0, 8) + 1;
									shipController.missileCount = missileSlider;
									shipController.missileMax = missileSlider;
									WpMenuLeftRightMissile();
									gamepadMenuMoveXAllowed = false;
								}
								else if ( leftStick.x < -0.3f && gamepadMenuMoveXAllowed ) 
								{
									missileSlider = Mathf.Clamp(missileSlider, 0, 8) - 1;
									shipController.missileCount = missileSlider;
									shipController.missileMax = missileSlider;
									WpMenuLeftRightMissile();
									gamepadMenuMoveXAllowed = false;
								}
								else if ( leftStick.y < -0.3f && gamepadMenuMoveYAllowed ) 
								{
									currentFocusPlayer1 = CurrentFocusPlayer1.player1button5;
									WpMenuUpDown();
									gamepadMenuMoveYAllowed = false;
								}
							}
								
							break;
							
							//player1button5
							case CurrentFocusPlayer1.player1button5 : 
							{
								if ( leftStick.y > 0.3f && gamepadMenuMoveYAllowed ) 
								{
									currentFocusPlayer1 = CurrentFocusPlayer1.player1button4;
									WpMenuUpDown();
									gamepadMenuMoveYAllowed = false;
								}
								else if ( leftStick.x > 0.3f ) 
								{
									// Fuel, like ammo, steps every frame the stick is held past
									// 0.3.
									fuelSlider = Mathf.Clamp(fuelSlider, 1, 99) + 1;
									shipController.fuel = fuelSlider;
									shipController.fuelMax = fuelSlider;
									WpMenuLeftRightFuel();
								}
								else if ( leftStick.x < -0.3f ) 
								{
									fuelSlider = Mathf.Clamp(fuelSlider, 1, 99) - 1;
									shipController.fuel = fuelSlider;
									shipController.fuelMax = fuelSlider;
									WpMenuLeftRightFuel();
								}
								else if ( leftStick.y < -0.3f && gamepadMenuMoveYAllowed ) 
								{
									currentFocusPlayer1 = CurrentFocusPlayer1.player1button1;
									WpMenuUpDown();
									gamepadMenuMoveYAllowed = false;
								}
							}
							
							break;
						}
					}
				}
				#endregion
				
				#region LOGITECH
				// Repeats the xbox region step for step, passing "logitech" to GetState.
				if ( gamepadBrand == "logitech" ) 
				{
					if ( gamepadNumber == "One" ) 
					{
						state = GamepadInput.GamePad.GetState( GamepadInput.GamePad.Index.One, "logitech" );
						leftStick = GamepadInput.GamePad.GetAxis( GamepadInput.GamePad.Axis.LeftStick, GamepadInput.GamePad.Index.One );
					}
					if ( gamepadNumber == "Two" ) 
					{
						state = GamepadInput.GamePad.GetState( GamepadInput.GamePad.Index.Two, "logitech" );
						leftStick = GamepadInput.GamePad.GetAxis( GamepadInput.GamePad.Axis.LeftStick, GamepadInput.GamePad.Index.Two );
					}
				
					//GUN
					if ( state.RightShoulder && allowFire && weaponMenu == false && shipController.ammoCount > 0  && (Time.time > gunCon.nextFire) ) 
					{
						if ( gunSelection == 4 && !(shipController.ammoCount < 3) )
							ShootGunArray(gunSelection-1);
						
						if ( gunSelection == 4 && shipController.ammoCount == 2 )
						{
							gunCon.ShootGun4BulletsLeft2();
							ShootGunArray(gunSelection-1);
						}
						
						if ( gunSelection == 4 && shipController.ammoCount == 1 ) 
						{
							gunCon.ShootGun4BulletsLeft1();
							ShootGunArray(gunSelection-1);
						}
						else if ( gunSelection != 4 )
							ShootGunArray(gunSelection-1);
					}
					
					//LAUNCHER
					if ( state.LeftShoulder && allowFire && weaponMenu == false )
					if (weaponMenu == false && allowFire && shipController.missileCount > 0  && (Time.time > launcherCon.nextFire) )
						ShootLauncherArray(launcherSelection-1);
					
					
					//WEAPON MENU
					if ( leftStick.y < -0.1f && ft.allowWeaponMenu && escMenu.showMenu == false ) 
					{
						// As on the xbox path, a push below -0.1 opens the menu and copies the
						// ship's amounts again each frame it is held.
						ammoSlider = shipController.ammoCount;
						missileSlider = shipController.missileCount;
						fuelSlider = shipController.fuel;
						allowFire = false;
						weaponMenu = true;
						shipController.weaponMenu = true;
						rigidbody.constraints = RigidbodyConstraints.FreezeAll;
					}
				
					//WEAPON MENU OPTIONS
					if ( menu == "WeaponMenuPlayer1" && escMenu.showMenu == false && weaponMenu )
					{
						rigidbody.constraints = RigidbodyConstraints.FreezeAll;
						
						if ( leftStick.y > -0.1f && leftStick.y < 0.1f ) 
							gamepadMenuMoveYAllowed = true;
						if ( leftStick.x > -0.1f && leftStick.x < 0.1f ) 
							gamepadMenuMoveXAllowed = true;
	
						//WEAPON MENU OFF
						if ( state.LeftShoulder ) 
						{
							weaponMenu = false;
							ft.allowWeaponMenu = false;
							shipController.weaponMenu = false;
							rigidbody.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezePositionZ;
							Invoke("AllowFire", 0.2f);
						}
						
						if ( state.RightShoulder ) 
						{
							weaponMenu = false;
							ft.allowWeaponMenu = false;
							shipController.weaponMenu = false;
							rigidbody.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezePositionZ;
							Invoke("AllowFire", 0.2f);
						}
		
						switch ( currentFocusPlayer1 ) 
						{
							
							//player1button1
							case CurrentFocusPlayer1.player1button1 : 
							{
								if ( leftStick.y > 0.3f && gamepadMenuMoveYAllowed ) 
								{
									currentFocusPlayer1 = CurrentFocusPlayer1.player1button5;
									WpMenuUpDown();
									gamepadMenuMoveYAllowed = false;
								}
								else if (leftStick.x > 0.3f && gamepadMenuMoveXAllowed ) 
								{
									gunSlider = Mathf.Clamp(gunSlider, 1, 4) + 1;
									if ( gunSelection < 4 ) 
										gunSelection++;
									WpMenuLeftRightGun();
									gamepadMenuMoveXAllowed = false;
								}
								else if ( leftStick.x < -0.3f && gamepadMenuMoveXAllowed ) 
								{
									gunSlider = Mathf.Clamp(gunSlider, 1, 4) - 1;
									if ( gunSelection > 1 ) 
										gunSelection--;
									WpMenuLeftRightGun();
									gamepadMenuMoveXAllowed = false;
								}
								else if ( leftStick.y < -0.3f && gamepadMenuMoveYAllowed ) 
								{
									currentFocusPlayer1 = CurrentFocusPlayer1.player1button2;
									WpMenuUpDown();
									gamepadMenuMoveYAllowed = false;
								}
							}
							
							break;
							
							//player1button2
							case CurrentFocusPlayer1.player1button2 : 
							{
								if ( leftStick.y > 0.3f && gamepadMenuMoveYAllowed) 
								{
									currentFocusPlayer1 = CurrentFocusPlayer1.player1button1;
									WpMenuUpDown();
									gamepadMenuMoveYAllowed = false;
								}
								else if ( leftStick.x > 0.3f && gamepadMenuMoveXAllowed ) 
								{
									launcherSlider = Mathf.Clamp(launcherSlider, 1, 4) + 1;
									if ( launcherSelection < 4 ) 
										launcherSelection++;
									WpMenuLeftRightLauncher();
									gamepadMenuMoveXAllowed = false;
								}
								else if ( leftStick.x < -0.3f && gamepadMenuMoveXAllowed ) 
								{
									launcherSlider = Mathf.Clamp(launcherSlider, 1, 4) - 1;
									if ( launcherSelection > 1 ) 
										launcherSelection--;
									WpMenuLeftRightLauncher();
									gamepadMenuMoveXAllowed = false;
								}
								else if ( leftStick.y < -0.3f && gamepadMenuMoveYAllowed ) 
								{
									currentFocusPlayer1 = CurrentFocusPlayer1.player1button3;
									WpMenuUpDown();
									gamepadMenuMoveYAllowed = false;
								}
							}
							
							break;
							
							//player1button3
							case CurrentFocusPlayer1.player1button3 : 
							{
								if ( leftStick.y > 0.3f && gamepadMenuMoveYAllowed ) 
								{
									currentFocusPlayer1 = CurrentFocusPlayer1.player1button2;
									WpMenuUpDown();
									gamepadMenuMoveYAllowed = false;
								}
								else if ( leftStick.x > 0.3f ) 
								{
									// Unlatched, 2 per frame, as in the xbox region.
									ammoSlider = Mathf.Clamp(ammoSlider, 1, 199) + 2;
									shipController.ammoCount = ammoSlider;
									shipController.ammoMax = ammoSlider;
									WpMenuLeftRightAmmo();
								}
								else if ( leftStick.x < -0.3f ) 
								{
									ammoSlider = Mathf.Clamp(ammoSlider, 1, 199) - 2;
									shipController.ammoCount = ammoSlider;
									shipController.ammoMax = ammoSlider;
									WpMenuLeftRightAmmo();
								}
								else if ( leftStick.y < -0.3f && gamepadMenuMoveYAllowed ) 
								{
									currentFocusPlayer1 = CurrentFocusPlayer1.player1button4;
									WpMenuUpDown();
									gamepadMenuMoveYAllowed = false;
								}
							}
							
							break;
							
							//player1button4
							case CurrentFocusPlayer1.player1button4 : 
							{
								if ( leftStick.y > 0.3f && gamepadMenuMoveYAllowed ) 
								{
									currentFocusPlayer1 = CurrentFocusPlayer1.player1button3;
									WpMenuUpDown();
									gamepadMenuMoveYAllowed = false;
								}
								else if ( leftStick.x > 0.3f && gamepadMenuMoveXAllowed ) 
								{
									missileSlider = Mathf.Clamp(missileSlider, 0, 8) + 1;
									shipController.missileCount = missileSlider;
									shipController.missileMax = missileSlider;
									WpMenuLeftRightMissile();
									gamepadMenuMoveXAllowed = false;
								}
								else if ( leftStick.x < -0.3f && gamepadMenuMoveXAllowed ) 
								{
									missileSlider = Mathf.Clamp(missileSlider, 0, 8) - 1;
									shipController.missileCount = missileSlider;
									shipController.missileMax = missileSlider;
									WpMenuLeftRightMissile();
									gamepadMenuMoveXAllowed = false;
								}
								else if ( leftStick.y < -0.3f && gamepadMenuMoveYAllowed ) 
								{
									currentFocusPlayer1 = CurrentFocusPlayer1.player1button5;
									WpMenuUpDown();
									gamepadMenuMoveYAllowed = false;
								}
							}
								
							break;
							
							//player1button5
							case CurrentFocusPlayer1.player1button5 : 
							{
								if ( leftStick.y > 0.3f && gamepadMenuMoveYAllowed ) 
								{
									currentFocusPlayer1 = CurrentFocusPlayer1.player1button4;
									WpMenuUpDown();
									gamepadMenuMoveYAllowed = false;
								}
								else if ( leftStick.x > 0.3f ) 
								{
									// Unlatched, 1 per frame; reaching 0 or 100 only mutes the
									// sound.
									fuelSlider = Mathf.Clamp(fuelSlider, 1, 99) + 1;
									shipController.fuel = fuelSlider;
									shipController.fuelMax = fuelSlider;
									WpMenuLeftRightFuel();
								}
								else if ( leftStick.x < -0.3f ) 
								{
									fuelSlider = Mathf.Clamp(fuelSlider, 1, 99) - 1;
									shipController.fuel = fuelSlider;
									shipController.fuelMax = fuelSlider;
									WpMenuLeftRightFuel();
								}
								else if ( leftStick.y < -0.3f && gamepadMenuMoveYAllowed ) 
								{
									currentFocusPlayer1 = CurrentFocusPlayer1.player1button1;
									WpMenuUpDown();
									gamepadMenuMoveYAllowed = false;
								}
							}
							
							break;
						}
					}
				}
				#endregion
			} //GAMEPAD//CONTROLS
		} //IS OVER
	} //FUNCTION
	
	/// <summary>
	/// Applies the GUI scale every call and draws the menu only while weaponMenu is true. Each
	/// slider's return value is written back into its field, which Update steps from next.
	/// </summary>
	public void OnGUI()
	{
		
		//CALCULATIONS
		int x = AspectUtility.xOffset;
        int y = AspectUtility.yOffset;
		
		//SCALE
		guiScale.GUIScale();
		
		//WEAPONMENU
		if ( weaponMenu ) 
		{
			// All five rows share this size and left edge; the focused row gets the cursor style
			// and the cursor texture at x 493 on its own line.
			int sliderLength = 221;
			int sliderHeight = 20;
			int xPosition = 265;
			
			//BG
			GUILayout.BeginArea ( new Rect (x+0,guiScale.originalHeight-350, 640, 300), weaponMenuBG );
			
			//WEIGHT
			GUI.Label ( new Rect(26,64, 28, 20), weightText, customGuiStyle);
			
			// Nested area at the background's origin; the two EndArea calls at the end close it
			// and then the outer one.
			GUILayout.BeginArea ( new Rect (0, 0, 600, 300) );
			
			if ( currentFocusPlayer1 == CurrentFocusPlayer1.player1button1 ) 
			{
				// Gun and launcher sliders show gunSlider and launcherSlider over 1..4, not
				// gunSelection or launcherSelection.
				gunSlider = GUI.HorizontalSlider(new Rect(xPosition, 83, sliderLength, sliderHeight), gunSlider, 1, 4, sliderBG, sliderBoxCursor);
				GUI.DrawTexture (new Rect (493,91,18,18), weaponMenuCursor2);
			}
			else 
			{
				gunSlider = GUI.HorizontalSlider(new Rect(xPosition, 83, sliderLength, sliderHeight), gunSlider, 1, 4, sliderBG, sliderBox);
			}
			
			if ( currentFocusPlayer1 == CurrentFocusPlayer1.player1button2 ) 
			{
				launcherSlider = GUI.HorizontalSlider(new Rect(xPosition, 121, sliderLength, sliderHeight), launcherSlider, 1, 4, sliderBG, sliderBoxCursor);
				GUI.DrawTexture (new Rect (493,128,18,18), weaponMenuCursor2);
			}
			else 
			{
				launcherSlider = GUI.HorizontalSlider(new Rect(xPosition, 121, sliderLength, sliderHeight), launcherSlider, 1, 4, sliderBG, sliderBox);
			}
			
			if ( currentFocusPlayer1 == CurrentFocusPlayer1.player1button3 ) 
			{
				// Ammo, missile and fuel sliders show the ship's own amounts over 0..200, 0..8 and
				// 0..100, and what they return replaces ammoSlider, missileSlider and fuelSlider.
				ammoSlider = GUI.HorizontalSlider(new Rect(xPosition, 165, sliderLength, sliderHeight), shipController.ammoCount, 000, 200, sliderBG, sliderThumbCursor);
				GUI.DrawTexture (new Rect (493,167,18,18), weaponMenuCursor2);
			}
			else 
			{
				ammoSlider = GUI.HorizontalSlider(new Rect(xPosition, 165, sliderLength, sliderHeight), shipController.ammoCount, 000, 200, sliderBG, sliderThumb);
			}
			
			if ( currentFocusPlayer1 == CurrentFocusPlayer1.player1button4 ) 
			{
				missileSlider = GUI.HorizontalSlider(new Rect(xPosition, 195, sliderLength, sliderHeight), shipController.missileCount, 0, 8, sliderBG, sliderBoxMissileCursor);
				GUI.DrawTexture (new Rect (493,197,18,18), weaponMenuCursor2);
			}
			else 
			{
				missileSlider = GUI.HorizontalSlider(new Rect(xPosition, 195, sliderLength, sliderHeight), shipController.missileCount, 0, 8, sliderBG, sliderBoxMissile);
			}
			
			if ( currentFocusPlayer1 == CurrentFocusPlayer1.player1button5 ) 
			{
				fuelSlider = GUI.HorizontalSlider(new Rect(xPosition, 225, sliderLength, sliderHeight), shipController.fuel, 0, 100, sliderBG, sliderThumbCursor);
				GUI.DrawTexture (new Rect (493,227,18,18), weaponMenuCursor2);
			}
			else 
			{
				fuelSlider = GUI.HorizontalSlider(new Rect(xPosition, 225, sliderLength, sliderHeight), shipController.fuel, 0, 100, sliderBG, sliderThumb);
			}
			
			GUILayout.EndArea();
			GUILayout.EndArea();
		}
	}
	
	/// <summary>
	/// The parameter is a zero-based index that hides the field of the same name; callers pass the
	/// selection minus one, which the guards keep in 0..3.
	/// </summary>
	public void ShootGunArray(int gunSelection)
	{
		gunArray[gunSelection]();
	}
	
	public void ShootLauncherArray(int launcherSelection)
	{
		launcherArray[launcherSelection]();
	}
	
	/// <summary>
	/// Plays only while weaponMenu is true, so callers call it after setting the flag on open and
	/// before clearing it on close.
	/// </summary>
	public void WpMenuEnterExit ()
	{
		if ( weaponMenu )
			wpMenuEnterExit.audio.Play();
	}
	
	public void WpMenuUpDown ()
	{
		wpMenuUpDown.audio.Play();
	}
	
	
	/// <summary>
	/// Silent when gunSlider is outside 1..4; the empty branch does nothing else. Right from 4
	/// gives 5 and no click.
	/// </summary>
	public void WpMenuLeftRightGun ()
	{
		if ( gunSlider < 1 || gunSlider > 4 ) 
		{
		}
		else
			wpMenuLeftRight.audio.Play();
	
	}
	
	/// <summary>
	/// Same check for launcherSlider: a click only inside 1..4.
	/// </summary>
	public void WpMenuLeftRightLauncher ()
	{
		if ( launcherSlider < 1 || launcherSlider > 4 ) 
		{
		}
		else
			wpMenuLeftRight.audio.Play();
	}
	
	public void WpMenuLeftRightMissile ()
	{
		// When out of range, no sound plays, and missileMax and missileCount are pulled back
		// into 0..8.
		if ( missileSlider < 0  || missileSlider > 8 )
		{
			
			// Example: Right at 8 gives missileSlider 9, the ship's max and count become 9, and
			// both come back to 8 here.
			if ( shipController.missileMax > 8 )
					shipController.missileMax = 8;
			if ( shipController.missileMax < 0 )
					shipController.missileMax = 0;
			shipController.missileCount = Mathf.Clamp(shipController.missileCount, 0, 8);
		}
		else
			wpMenuLeftRight.audio.Play();
	}
	
	/// <summary>
	/// The sound range is 1..199, one step inside the 0..200 range kept on the ship's values.
	/// </summary>
	public void WpMenuLeftRightAmmo ()
	{
		// When out of range, no sound plays, and ammoCount and ammoMax are pulled back into 0..200.
		if ( ammoSlider < 1 || ammoSlider > 199 ) 
		{
			shipController.ammoCount = Mathf.Clamp(shipController.ammoCount, 0, 200);
			shipController.ammoMax = Mathf.Clamp(shipController.ammoMax, 0, 200);
		}
		else
			wpMenuLeftRightAmmo.audio.Play();
	}
	
	/// <summary>
	/// Only mutes the sound outside 1..99; fuel and fuelMax keep the stepped value.
	/// </summary>
	public void WpMenuLeftRightFuel ()
	{
		if ( fuelSlider < 1 || fuelSlider > 99 )
		{
		}
		else
			wpMenuLeftRightFuel.audio.Play();
	}
} //SCRIPT END

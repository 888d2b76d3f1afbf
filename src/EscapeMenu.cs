/*
 * Runs an in-game pause menu driven by a set of boolean flags (escMenu, soundEscMenu, restartGame,
 * exitGame) and one focus enum per screen. Update reads keyboard and gamepad input each frame,
 * moves the focus enums and switches between screens by flipping those flags. OnGUI draws
 * whichever screens have their flag set and gives GUI focus to the control that matches each focus
 * enum. Gamepad presses are edge-detected through the "Allowed" flags: a consumer clears a flag
 * when it acts, and gamepadAssignControls sets it again only once the button is released or the
 * stick returns near centre. Confirming Restart or Exit starts a coroutine that fades audio and
 * the screen, then loads a scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class EscapeMenu : MonoBehaviour
{
	/// <summary>
	/// Gates all menu input handling in Update. PauseGame sets it; ContinueGame and both
	/// scene-loading coroutines clear it.
	/// </summary>
	public bool showMenu;
		
	public GameManagerScript gm;
	
	/// <summary>
	/// Highlighted item on the main pause list. Pressing down in Update steps through ContinueGame,
	/// Restart, Sound, Controller and ExitGame, then wraps back to ContinueGame; pressing up steps
	/// in reverse.
	/// </summary>
	public EscMenuFocus escMenuFocus = EscMenuFocus.ContinueGame;
	
	/// <summary>
	/// True while the main pause list is drawn and navigated. Each submenu clears it while that
	/// submenu is open.
	/// </summary>
	internal bool escMenu;
	/// <summary>
	/// Cycles through AmbienceVolume, SoundFxVolume and Back, wrapping at both ends.
	/// </summary>
	public SoundEscMenuFocus soundEscMenuFocus = SoundEscMenuFocus.AmbienceVolume;
	internal bool soundEscMenu;
	public ContinuGameFocus continueGameFocus = ContinuGameFocus.No;
	internal bool continuegame;	
	/// <summary>
	/// Left or right input toggles this between Yes and No while the restart confirmation is open.
	/// </summary>
	public RestartGameMenuFocus restartGameMenuFocus = RestartGameMenuFocus.No;
	internal bool restartGame;
	public ExitGameMenuFocus exitGameMenuFocus = ExitGameMenuFocus.No;
	internal bool exitGame;
	/// <summary>
	/// Set when the Controller item is confirmed.
	/// </summary>
	public bool controllerMenu;
	
	public AudioSource listener;
	public Texture2D escapeMenuBKG;
	public Texture2D infoTextBKG;
	
	public GUISkin customSKin;
	public GUIStyle lit;
	public GUIStyle litLarge;
	public GUIStyle litSmall;
	public GUIStyle infoTextFont;
	
	public AspectUtility guiScale;
	public ScoreBoxManager gameOver;
	
	public MainMenu mainMenu;
	public RebindingMenu rebindingMenu;
	
	/// <summary>
	/// Last gamepad state read for the active brand; gamepadAssignControls refreshes it only for
	/// the "xbox" and "logitech" brands.
	/// </summary>
	internal GamepadInput.GamepadState state;
	
	/// <summary>
	/// Gamepad polling in Update runs only when this equals "joypad".
	/// </summary>
	public string pcControlDevice = "joypad";
	/// <summary>
	/// Edge latches. A consumer sets a flag to false after acting, so holding an input triggers
	/// only one action. gamepadAssignControls sets it true again once the input is released.
	/// </summary>
	public bool gamepadMenuMoveXAllowed;
	public bool gamepadMenuMoveYAllowed;
	public bool gamepadMenuPressAAllowed;
	public bool gamepadMenuPressBAllowed;
	/// <summary>
	/// Hold state of the brand-mapped confirm and back buttons, refreshed by gamepadAssignControls.
	/// </summary>
	public bool buttonA;
	public bool buttonB;
	
	public Vector2 gamepadLeftStick;
	/// <summary>
	/// Chooses which player's gamepad settings Update reads. The Escape key always passes 1.
	/// </summary>
	public int playerPausedId;
		
	public GamepadInput.GamePad.Index gamepadIndex;
	public string gamepadActiveBrand;
	
	public AudioFade audioFade;
		
	/// <summary>
	/// Resolves references by tag in Awake, so they exist before any Update runs. ScoreBoxManager
	/// comes from this same GameObject.
	/// </summary>
	public virtual void Awake ()
	{
		guiScale = (AspectUtility)GameObject.FindWithTag("ScreenResolution").GetComponent(typeof(AspectUtility));
		gm = (GameManagerScript)GameObject.FindWithTag("GameManager").GetComponent(typeof(GameManagerScript));
		gameOver = (ScoreBoxManager)GetComponent(typeof(ScoreBoxManager));
		audioFade = (AudioFade)GameObject.FindWithTag("AudioListener").GetComponent(typeof(AudioFade));
	}
	
	public virtual void Start ()
	{
		// Taken from the object tagged GameManager. This is the component that the Escape check in
		// Update reads.
		rebindingMenu = (RebindingMenu)GameObject.FindWithTag("GameManager").GetComponent(typeof(RebindingMenu));
		
		// All latches start armed, so the first press or stick push registers.
		gamepadMenuMoveXAllowed = true;
		gamepadMenuMoveYAllowed = true;
		gamepadMenuPressAAllowed = true;
		gamepadMenuPressBAllowed = true;
		
		listener = (AudioSource)GameObject.Find("AudioListener").GetComponent(typeof(AudioSource));
		// The ambience source ignores AudioListener.volume, which Update sets to the SFX volume.
		// This keeps the two volume settings independent.
		listener.audio.ignoreListenerVolume = true;
		
		Screen.showCursor = false;
		escMenu = false;
		showMenu = false;
		soundEscMenu = false;
		continuegame = false;
		restartGame = false;
		exitGame = false;
	}
	
	/// <summary>
	/// Toggles pause. It first freezes time and sets showMenu. If the main list was closed, it
	/// opens the list; otherwise it restores time and hides everything. When a submenu is open,
	/// escMenu is false, so a second call reopens the main list rather than unpausing. Example: in
	/// the Sound screen, Escape makes Update call this and set escMenu true. OnGUI then sees the
	/// same Escape key event, clears soundEscMenu and keeps escMenu true, which returns the player
	/// to the main list.
	/// </summary>
	public virtual void PauseGame ( int playerId  ){playerPausedId = playerId;
		Time.timeScale = 0;
		showMenu = true;
		if(escMenu == false){
			escMenu = true;
			Screen.lockCursor = true;
		}
		else if(escMenu == true)
		{
			Time.timeScale = 1;
			escMenu = false;
			showMenu = false;
		}
	}
	
	/// <summary>
	/// Maps brand-specific buttons onto buttonA and buttonB: A and B for "xbox", B and X for
	/// "logitech". Any other brand refreshes neither the stick nor the buttons.
	/// </summary>
	public virtual void gamepadAssignControls (){
		if(gamepadActiveBrand == "xbox")
		{
			gamepadLeftStick =  GamepadInput.GamePad.GetAxis ( GamepadInput.GamePad.Axis.LeftStick, gamepadIndex, false); 
			state = GamepadInput.GamePad.GetState ( gamepadIndex, "xbox", false);
			
			// Releasing a button re-arms its latch. This runs before the pressed check, so a held
			// button stays true without re-arming.
			if(state.A == false)
			{
				gamepadMenuPressAAllowed = true;
				buttonA = false;
			}
			if(state.B == false)
			{
				gamepadMenuPressBAllowed = true;
				buttonB = false;
			}
			if(state.A)
				buttonA = true;
			if(state.B)
				buttonB = true;
		}
		if(gamepadActiveBrand == "logitech")
		{
			gamepadLeftStick =  GamepadInput.GamePad.GetAxis ( GamepadInput.GamePad.Axis.LeftStick, gamepadIndex, false); 
			state = GamepadInput.GamePad.GetState ( gamepadIndex, "logitech", false);
			
			if(state.B == false)
			{
				gamepadMenuPressAAllowed = true;
				buttonA = false;
			}
			if(state.X == false)
			{
				gamepadMenuPressBAllowed = true;
				buttonB = false;
			}
			if(state.B)
				buttonA = true;
			if(state.X)
				buttonB = true;
		}
		
		// Navigation elsewhere needs the stick past ±0.3, but re-arming needs it back inside ±0.1.
		// Example: pushing to 0.5 moves once; holding 0.5, or easing back to 0.2, moves no
		// further; returning to 0.05 allows the next move.
		if(gamepadLeftStick.y > -.1f && gamepadLeftStick.y < .1f)
			gamepadMenuMoveYAllowed = true;	
		if(gamepadLeftStick.x > -.1f && gamepadLeftStick.x < .1f)
			gamepadMenuMoveXAllowed = true;	
	}
	
	public virtual void Update (){
		// The method named MainMenu hides the MainMenu type inside this class, so global:: is
		// needed to reach its static volume fields. Both volumes are pushed to the audio system
		// every frame.
		listener.volume = global::MainMenu.ambienceVolume;
		AudioListener.volume = global::MainMenu.sfxVolume;
		
		if(pcControlDevice == "joypad")
		{	
			// Copies the paused player's brand and pad number. Strings other than "One" through
			// "Four" leave gamepadIndex unchanged.
			if(playerPausedId ==1)
			{
				gamepadActiveBrand = gm.pc1GamepadBrand;
				string gpIndexNum = gm.gamepadNumberP1;
				if(gpIndexNum == "One")
	  				gamepadIndex = GamepadInput.GamePad.Index.One;		
				else if(gpIndexNum == "Two")
					gamepadIndex = GamepadInput.GamePad.Index.Two;		
				else if(gpIndexNum == "Three")
					gamepadIndex = GamepadInput.GamePad.Index.Three;		
				else if(gpIndexNum == "Four")
					gamepadIndex = GamepadInput.GamePad.Index.Four;					
			
				// When this player does not use a joypad, the stick and button fields keep their
				// last values.
				if(gm.pc1ControlDevice == "joypad")
					gamepadAssignControls();
			}
			if(playerPausedId ==2)
			{
				gamepadActiveBrand = gm.pc2GamepadBrand;
				string gpIndexNum = gm.gamepadNumberP2;
				if(gpIndexNum == "One")
	  				gamepadIndex = GamepadInput.GamePad.Index.One;		
				else if(gpIndexNum == "Two")
					gamepadIndex = GamepadInput.GamePad.Index.Two;		
				else if(gpIndexNum == "Three")
					gamepadIndex = GamepadInput.GamePad.Index.Three;		
				else if(gpIndexNum == "Four")
					gamepadIndex = GamepadInput.GamePad.Index.Four;			
					
				if(gm.pc2ControlDevice == "joypad")
					gamepadAssignControls();
			}
		}
		
		 // Escape always pauses or unpauses as player 1, but is ignored after game over or while
		 // the rebinding menu is active.
		 if(Input.GetKeyDown("escape") && gameOver.gameIsOver == false 
		  											&& rebindingMenu.rebindingMenuActive == false)
		{
			PauseGame(1);
		}
		
		// The screen blocks below run in order within one frame. A block that opens a later
		// block's screen uses return where the same key press would otherwise be handled again by
		// that later block.
		if(showMenu)
		{
			if(exitGame) 
			{
				// Back button returns to the main list. There is no return here, so the main list
				// block below also runs this frame.
				if((buttonB && gamepadMenuPressBAllowed)
				 ) {
					gamepadMenuPressBAllowed = false;
					escMenu = true;
					exitGame = false;
				}
				switch(exitGameMenuFocus)
				{
				case ExitGameMenuFocus.Yes:
					// The Return key counts only on the frame it goes down, and the gamepad A
					// press clears its latch, so holding either cannot start the coroutine twice.
					if(Input.GetKeyDown("return") || (buttonA 
												&& gamepadMenuPressAAllowed)) 
					{
						gamepadMenuPressAAllowed = false;
						StartCoroutine( MainMenu() );
					}
					
					
					// With only two options, left and right both flip the focus. Clearing the X
					// latch limits each stick push to one flip.
					if(Input.GetKeyDown("right") || Input.GetKeyDown("left") || 
						(gamepadLeftStick.x > .3f && gamepadMenuMoveXAllowed) || 
						(gamepadLeftStick.x < -.3f && gamepadMenuMoveXAllowed))
					{
						exitGameMenuFocus = ExitGameMenuFocus.No;		
						mainMenu.MenuAudioNav();
						gamepadMenuMoveXAllowed=false;
					}
				break;
				case ExitGameMenuFocus.No:
					if(Input.GetKeyDown("return") || (buttonA 
												&& gamepadMenuPressAAllowed))  {
						gamepadMenuPressAAllowed = false;
						escMenu = true;
						exitGame = false;
						// The return stops the main list block, which runs later in this frame,
						// from treating the same Return press as a selection.
						return;
					}
					if(Input.GetKeyDown("right") || Input.GetKeyDown("left") || 
						(gamepadLeftStick.x > .3f && gamepadMenuMoveXAllowed) ||
						(gamepadLeftStick.x < -.3f && gamepadMenuMoveXAllowed))
					{
						gamepadMenuMoveXAllowed=false;
						mainMenu.MenuAudioNav();
						exitGameMenuFocus = ExitGameMenuFocus.Yes;	
					}
				break;	
				}
			}
			
			if(restartGame) 
			{
				if((buttonB && gamepadMenuPressBAllowed)) 
				{
					gamepadMenuPressBAllowed = false;
					escMenu = true;
					restartGame = false;
				}
				switch(restartGameMenuFocus)
				{
				case RestartGameMenuFocus.Yes:
					if(Input.GetKeyDown("return") || (buttonA 
												&& gamepadMenuPressAAllowed)) {
						StartCoroutine( RestartGame() );
						gamepadMenuPressAAllowed = false;
					}
					
					
					if(Input.GetKeyDown("right") || Input.GetKeyDown("left") ||
						(gamepadLeftStick.x > .3f && gamepadMenuMoveXAllowed) ||
						(gamepadLeftStick.x < -.3f && gamepadMenuMoveXAllowed))
					{
						restartGameMenuFocus = RestartGameMenuFocus.No;		
						mainMenu.MenuAudioNav();
						gamepadMenuMoveXAllowed=false;
					}
				break;
				case RestartGameMenuFocus.No:
					if(Input.GetKeyDown("return") || (buttonA 
												&& gamepadMenuPressAAllowed) )	{
						gamepadMenuPressAAllowed = false;
						restartGame = false;
						escMenu = true;
						return;
					}
					if(Input.GetKeyDown("right") || Input.GetKeyDown("left") ||
						(gamepadLeftStick.x > .3f && gamepadMenuMoveXAllowed) ||
						(gamepadLeftStick.x < -.3f && gamepadMenuMoveXAllowed)) 
					{
						restartGameMenuFocus = RestartGameMenuFocus.Yes;	
						mainMenu.MenuAudioNav();
						gamepadMenuMoveXAllowed=false;
					}
				break;	
				}
			}
			
			// While the RebindingMenu on this GameObject is enabled, this block only plays menu
			// sounds. It gates gamepad input with that component's own latches.
			if(((RebindingMenu)gameObject.GetComponent(typeof(RebindingMenu))).enabled) 
			{
				if(Input.GetKeyDown("return") || (buttonA 
						&& ((RebindingMenu)gameObject.GetComponent(typeof(RebindingMenu))).gamepadMenuPressAAllowed) ) 
					mainMenu.MenuAudioSelect();
				if(Input.GetKeyDown("right") || Input.GetKeyDown("left") || 
					(gamepadLeftStick.x > .3f && ((RebindingMenu)gameObject.GetComponent(typeof(RebindingMenu))).gamepadMenuMoveXAllowed) || 
					(gamepadLeftStick.x < -.3f && ((RebindingMenu)gameObject.GetComponent(typeof(RebindingMenu))).gamepadMenuMoveXAllowed))
					 mainMenu.MenuAudioNav();
				if(Input.GetKeyDown("up") || Input.GetKeyDown("down") ||
					(gamepadLeftStick.y > .3f && ((RebindingMenu)gameObject.GetComponent(typeof(RebindingMenu))).gamepadMenuMoveYAllowed) || 
					(gamepadLeftStick.y < -.3f && ((RebindingMenu)gameObject.GetComponent(typeof(RebindingMenu))).gamepadMenuMoveYAllowed))
					 mainMenu.MenuAudioNav();	
			}
			
			if(escMenu)	
			{
				// Plays select and navigate sounds for the main list unless another overlay flag
				// is set. It runs before the switch below, because the switch clears
				// gamepadMenuMoveYAllowed when it moves focus, which would otherwise silence the
				// gamepad sound.
				if(mainMenu.rankingScoreMenu == false && mainMenu.quit == false &&
					exitGame == false && restartGame == false)
				{
					if(Input.GetKeyDown("return") || (buttonA 
													&& gamepadMenuPressAAllowed)) 
						mainMenu.MenuAudioSelect();
					if(Input.GetKeyDown("up") || Input.GetKeyDown("down") ||
						(gamepadLeftStick.y > .3f && gamepadMenuMoveYAllowed) ||
						(gamepadLeftStick.y < -.3f && gamepadMenuMoveYAllowed)) 
						mainMenu.MenuAudioNav();	
				}
			
				switch(escMenuFocus)
				{
					case EscMenuFocus.ContinueGame:
						if(Input.GetKeyDown("return") || (buttonA 
														&& gamepadMenuPressAAllowed)) 
						{
							ContinueGame();
							gamepadMenuPressAAllowed = false;
						}
						else if(Input.GetKeyDown("up") || (gamepadLeftStick.y > .3f && gamepadMenuMoveYAllowed))
						{
							escMenuFocus = EscMenuFocus.ExitGame;
							gamepadMenuMoveYAllowed=false;
						}
						else if(Input.GetKeyDown("down") || (gamepadLeftStick.y < -.3f && gamepadMenuMoveYAllowed))
						{
							escMenuFocus = EscMenuFocus.Restart;
							gamepadMenuMoveYAllowed=false;
						}
						
					break;
					case EscMenuFocus.Restart:
						if(Input.GetKeyDown("return") || (buttonA 
														&& gamepadMenuPressAAllowed))  
						{
							// Opens the restart confirmation. Its block runs earlier in Update, so
							// it first handles input on the next frame; clearing the A latch stops
							// a still-held A from confirming there immediately.
							gamepadMenuPressAAllowed = false;
							restartGame = true;
							escMenu = false;
						}
								
						if(Input.GetKeyDown("up") || (gamepadLeftStick.y > .3f && gamepadMenuMoveYAllowed))
						{
							escMenuFocus = EscMenuFocus.ContinueGame;
							gamepadMenuMoveYAllowed=false;
						}
						else if(Input.GetKeyDown("down") || (gamepadLeftStick.y < -.3f && gamepadMenuMoveYAllowed)) 
						{
							escMenuFocus = EscMenuFocus.Sound;
							gamepadMenuMoveYAllowed=false;
						}
						
					break;
					case EscMenuFocus.Sound:
						if(Input.GetKeyDown("return") || (buttonA 
													&& gamepadMenuPressAAllowed))  
						{
							gamepadMenuPressAAllowed = false;
							escMenu = false;
							soundEscMenu = true;
							// The return keeps the Sound block below from handling the same Return
							// press this frame, which would immediately close the screen if its
							// focus were on Back.
							return;
						}
							
						if(Input.GetKeyDown("up") || (gamepadLeftStick.y > .3f && gamepadMenuMoveYAllowed))
						{
							escMenuFocus = EscMenuFocus.Restart;
							gamepadMenuMoveYAllowed=false;
						}
						else if(Input.GetKeyDown("down") || (gamepadLeftStick.y < -.3f && gamepadMenuMoveYAllowed)) 
						{
							escMenuFocus = EscMenuFocus.Controller;
							gamepadMenuMoveYAllowed=false;
						}
						
					break;
					case EscMenuFocus.Controller:
						if(Input.GetKeyDown("return") || (buttonA 
													&& gamepadMenuPressAAllowed))  
						{
							// Enables the RebindingMenu on this GameObject and calls its Start
							// again, then hides the main list.
							gamepadMenuPressAAllowed = false;
							((RebindingMenu)gameObject.GetComponent(typeof(RebindingMenu))).enabled = true;
							((RebindingMenu)gameObject.GetComponent(typeof(RebindingMenu))).Start();
							escMenu = false;
							controllerMenu = true;
							return;
						}
						if(Input.GetKeyDown("up") || (gamepadLeftStick.y > .3f && gamepadMenuMoveYAllowed))
						{
							escMenuFocus = EscMenuFocus.Sound;
							gamepadMenuMoveYAllowed=false;
						}
						else if(Input.GetKeyDown("down") || (gamepadLeftStick.y < -.3f && gamepadMenuMoveYAllowed))
						{
							escMenuFocus = EscMenuFocus.ExitGame;
							gamepadMenuMoveYAllowed=false;
						}
					break;
					
					case EscMenuFocus.ExitGame:
						if(Input.GetKeyDown("return") || (buttonA 
													&& gamepadMenuPressAAllowed))  
						{
							gamepadMenuPressAAllowed = false;
							exitGame = true;
							escMenu = false;
						}
								
						if(Input.GetKeyDown("up") || (gamepadLeftStick.y > .3f && gamepadMenuMoveYAllowed))
						{
							escMenuFocus = EscMenuFocus.Controller;
							gamepadMenuMoveYAllowed=false;
							// Leaves the switch once focus has moved.
							break;
						}
						else if(Input.GetKeyDown("down") || (gamepadLeftStick.y < -.3f && gamepadMenuMoveYAllowed)) 
						{
							escMenuFocus = EscMenuFocus.ContinueGame;
							gamepadMenuMoveYAllowed=false;
							break;
						}
						
					break;
				}	
			}
			
			//-----------Audio-------
			if(soundEscMenu) 
			{
				// Volumes are written to PlayerPrefs on every frame while the Sound screen is
				// open.
				PlayerPrefs.SetFloat("sfxVolume", global::MainMenu.sfxVolume);
				PlayerPrefs.SetFloat("ambienceVolume", global::MainMenu.ambienceVolume);
				
				if((buttonB && gamepadMenuPressBAllowed)) 
				{
					gamepadMenuPressBAllowed = false;
					escMenu = true;
					soundEscMenu = false;
				}
				
				switch(soundEscMenuFocus)
				{
					case SoundEscMenuFocus.AmbienceVolume:
						// Uses GetKey (held), not GetKeyDown, and never clears the X latch, so the
						// volume changes 0.01 on every frame the input is held. Example: holding
						// right from 0.50 for 10 frames gives 0.60; the clamp stops the value at
						// 1. The step counts frames, so it still works while Time.timeScale is 0.
						if(Input.GetKey("right") || (gamepadLeftStick.x > .3f && gamepadMenuMoveXAllowed))
							global::MainMenu.ambienceVolume = Mathf.Clamp(global::MainMenu.ambienceVolume + 0.01f, 0f, 1f);
						if(Input.GetKey("left") || (gamepadLeftStick.x < -.3f && gamepadMenuMoveXAllowed))
							global::MainMenu.ambienceVolume = Mathf.Clamp(global::MainMenu.ambienceVolume - 0.01f, 0f, 1f);
							
						if(Input.GetKeyDown("up") || (gamepadLeftStick.y > .3f && gamepadMenuMoveYAllowed))
						{
							soundEscMenuFocus = SoundEscMenuFocus.Back;
							gamepadMenuMoveYAllowed=false;
						}
						else if(Input.GetKeyDown("down") || (gamepadLeftStick.y < -.3f && gamepadMenuMoveYAllowed))
						{
							soundEscMenuFocus = SoundEscMenuFocus.SoundFxVolume;
							gamepadMenuMoveYAllowed=false;
						}
					break;
					case SoundEscMenuFocus.SoundFxVolume:
						if(Input.GetKey("right") || (gamepadLeftStick.x > .3f && gamepadMenuMoveXAllowed))
						{
							global::MainMenu.sfxVolume = Mathf.Clamp(global::MainMenu.sfxVolume + 0.01f, 0f, 1f);
							// Plays a sound on each step so the new SFX level can be heard.
							mainMenu.MenuAudioNavSoundFX();
							
						}
						if(Input.GetKey("left") || (gamepadLeftStick.x < -.3f && gamepadMenuMoveXAllowed))
						{
							global::MainMenu.sfxVolume = Mathf.Clamp(global::MainMenu.sfxVolume - 0.01f, 0f, 1f);
							mainMenu.MenuAudioNavSoundFX();
							
						}
							
						if(Input.GetKeyDown("up") || (gamepadLeftStick.y > .3f && gamepadMenuMoveYAllowed))
						{
							soundEscMenuFocus = SoundEscMenuFocus.AmbienceVolume;
							gamepadMenuMoveYAllowed=false;
						}
						else if(Input.GetKeyDown("down") || (gamepadLeftStick.y < -.3f && gamepadMenuMoveYAllowed))
						{
							soundEscMenuFocus = SoundEscMenuFocus.Back;
							gamepadMenuMoveYAllowed=false;
						}
					break;
					
					case SoundEscMenuFocus.Back:
						if(Input.GetKeyDown("return")|| (buttonA 
													&& gamepadMenuPressAAllowed))  
						{
							gamepadMenuPressAAllowed = false;
							// break exits the switch after returning to the main list.
							buttonA = false;
							soundEscMenu = false;
							escMenu = true;
							break;
						}
						if(Input.GetKeyDown("up") || (gamepadLeftStick.y > .3f && gamepadMenuMoveYAllowed))
						{
							soundEscMenuFocus = SoundEscMenuFocus.SoundFxVolume;
							gamepadMenuMoveYAllowed=false;
						}
						else if(Input.GetKeyDown("down") || (gamepadLeftStick.y < -.3f && gamepadMenuMoveYAllowed))
						{
							soundEscMenuFocus = SoundEscMenuFocus.AmbienceVolume;
							gamepadMenuMoveYAllowed=false;
						}
					break;
				}	
			}			
		}
	}
	
	/// <summary>
	/// Buttons here are drawn only for their look; their return values are ignored, so every action
	/// comes from Update. Layout is scaled by AspectUtility, and a negative GUI.depth draws this
	/// GUI above GUI with a higher depth.
	/// </summary>
	public virtual void OnGUI (){
		int menuOffsetX = AspectUtility.xOffset;
		int menuOffsetY = AspectUtility.yOffset;
		
		guiScale.GUIScale();
		
		GUI.skin = customSKin;
		GUILayout.BeginArea(AspectUtility.screenRect);
		GUI.depth = -4600;
		
		if(escMenu)
		{
			int listPadding = 10;
			int menuButtonHeight = 15;
			
			// Panel is 150 by 200, offset horizontally by AspectUtility.xOffset so it follows the
			// scaled screen rect.
			GUILayout.BeginArea(new Rect(menuOffsetX + 565, 200, 150, 200), escapeMenuBKG);
			GUILayout.BeginVertical();
			GUILayout.Space(listPadding);
				GUILayout.BeginHorizontal();
				GUILayout.FlexibleSpace();
				GUILayout.Label("PAUSE", litLarge);
				GUILayout.FlexibleSpace();
				GUILayout.EndHorizontal();
				
				GUILayout.BeginVertical();
				GUILayout.Space(30);
			
				GUI.SetNextControlName("ContinueGame");	
				// The main list picks the highlighted style directly from escMenuFocus.
				if(escMenuFocus == EscMenuFocus.ContinueGame)
					GUILayout.Button("CONTINUE", lit, GUILayout.Height(menuButtonHeight));
				else
					GUILayout.Button("CONTINUE", GUILayout.Height(menuButtonHeight));
				
				GUILayout.Space(listPadding);
					
				GUI.SetNextControlName("Restart");	
				if(escMenuFocus == EscMenuFocus.Restart)
					GUILayout.Button("RESTART", lit, GUILayout.Height(menuButtonHeight));
				else
					GUILayout.Button("RESTART", GUILayout.Height(menuButtonHeight));
					
				GUILayout.Space(listPadding);
					
				GUI.SetNextControlName("Sound");
				if(escMenuFocus == EscMenuFocus.Sound)
					GUILayout.Button("SOUND", lit, GUILayout.Height(menuButtonHeight));
				else
					GUILayout.Button("SOUND", GUILayout.Height(menuButtonHeight));
					
				GUILayout.Space(listPadding);
							
				GUI.SetNextControlName("Controller");
				if(escMenuFocus == EscMenuFocus.Controller)
					GUILayout.Button("CONTROLS", lit, GUILayout.Height(menuButtonHeight));
				else
					GUILayout.Button("CONTROLS", GUILayout.Height(menuButtonHeight));
			
				GUILayout.Space(listPadding);
					
				GUI.SetNextControlName("ExitGame");
				if(escMenuFocus == EscMenuFocus.ExitGame)
					GUILayout.Button("EXIT GAME", lit, GUILayout.Height(menuButtonHeight));
				else
					GUILayout.Button("EXIT GAME", GUILayout.Height(menuButtonHeight));
							
				GUILayout.Space(30);
			GUILayout.EndVertical();
			GUILayout.EndVertical();
			GUILayout.EndArea();
		
			// Names set by SetNextControlName let FocusControl move GUI focus to match
			// escMenuFocus.
			switch(escMenuFocus)
			{
				case EscMenuFocus.ContinueGame:
					GUI.FocusControl("ContinueGame");	
				break;
				case EscMenuFocus.Restart:
					GUI.FocusControl("Restart");
				break;
				case EscMenuFocus.Sound:
					GUI.FocusControl("Sound");
				break;
				case EscMenuFocus.Controller:
					GUI.FocusControl("Controller");
				break;
				case EscMenuFocus.ExitGame:		
					GUI.FocusControl("ExitGame");
				break;
				default:
				break;
			}
			
		}
		if(soundEscMenu)
		{	
			// An Escape key event here returns to the main list. This pairs with the Escape
			// handling in Update through PauseGame.
			if(Event.current.Equals(Event.KeyboardEvent("escape")))
			{
				soundEscMenu = false;
				escMenu = true;
			}
			// Otherwise, while this submenu is shown, escMenu is forced to false on every GUI event
			// so the main list stays hidden, even if PauseGame set it.
			else escMenu = false;	
			
			GUILayout.BeginArea(new Rect(menuOffsetX + 565, 200, 150, 200), escapeMenuBKG);
			GUILayout.BeginVertical();
			
				GUILayout.BeginHorizontal();
				GUILayout.FlexibleSpace();
				GUILayout.Label("SOUND", litLarge);
				GUILayout.FlexibleSpace();		
				GUILayout.EndHorizontal();
				
				
				GUILayout.BeginVertical();
				GUILayout.FlexibleSpace();
				GUILayout.EndVertical();
						
				GUI.SetNextControlName("Ambience Volume");
				GUILayout.BeginHorizontal();		
				GUILayout.FlexibleSpace();	
				// Unlike the main list, these labels pick their style from the currently focused
				// control name. That name is set by the FocusControl calls at the end of this
				// block.
				if(GUI.GetNameOfFocusedControl() == "Ambience Volume")
					GUILayout.Label("AMBIENCE", lit);
				else
					GUILayout.Label("AMBIENCE");
				GUILayout.FlexibleSpace();		
				GUILayout.EndHorizontal();
					
					GUILayout.BeginVertical();
				
					GUILayout.Space(10);
					// The slider writes its result back to the static field, so dragging with the
					// mouse also changes the volume; its 0–1 range matches the clamp used in
					// Update.
					global::MainMenu.ambienceVolume = GUILayout.HorizontalSlider(global::MainMenu.ambienceVolume, 0f, 1f, GUILayout.Height(15));
					GUILayout.EndVertical();
				GUILayout.BeginVertical();
				GUILayout.FlexibleSpace();
				GUILayout.EndVertical();
					
				GUILayout.BeginHorizontal();
				GUILayout.FlexibleSpace();
				GUI.SetNextControlName("SFX Volume");
				if(GUI.GetNameOfFocusedControl() == "SFX Volume")
					GUILayout.Label("SOUND FX", lit);
				else
					GUILayout.Label("SOUND FX");
				GUILayout.FlexibleSpace();
				GUILayout.EndHorizontal();
				
				GUILayout.BeginVertical();
				GUILayout.Space(10);
				GUILayout.EndVertical();
				global::MainMenu.sfxVolume = GUILayout.HorizontalSlider(global::MainMenu.sfxVolume, 0f, 1f, GUILayout.Height(15));
				
				GUILayout.BeginVertical();
				GUILayout.FlexibleSpace();
				GUILayout.EndVertical();
				GUI.SetNextControlName("Back");
				GUILayout.Button("BACK");
				GUILayout.BeginVertical();
				GUILayout.FlexibleSpace();
				GUILayout.EndVertical();
			GUILayout.EndVertical();
			GUILayout.EndArea();
			
			switch(soundEscMenuFocus)
			{
				case SoundEscMenuFocus.AmbienceVolume:
					GUI.FocusControl("Ambience Volume");
				break;
				case SoundEscMenuFocus.SoundFxVolume:
					GUI.FocusControl("SFX Volume");
				break;
				case SoundEscMenuFocus.Back:
					GUI.FocusControl("Back");
				break;
				default:
				break;
			}
		}
		
		
		// Same Escape and escMenu handling as the Sound screen, applied to the restart
		// confirmation.
		if(restartGame)
		{	
			if(Event.current.Equals(Event.KeyboardEvent("escape")))
			{
				restartGame = false;
				escMenu = true;
			}
			else escMenu = false;	
			
			GUILayout.BeginArea(new Rect(menuOffsetX + 565, 200, 150, 200), escapeMenuBKG);
				GUILayout.BeginVertical();
				GUILayout.BeginVertical();
				GUILayout.FlexibleSpace();
				GUILayout.BeginHorizontal();
				GUILayout.FlexibleSpace();
				GUILayout.Label("RESTART?", lit);
				GUILayout.FlexibleSpace();
				GUILayout.EndHorizontal();
				
				GUILayout.BeginVertical();
				GUILayout.FlexibleSpace();
				GUILayout.EndVertical();
				GUILayout.BeginHorizontal();
				
				// Restart and exit dialogs use the same control names, "Yes" and "No".
				GUI.SetNextControlName("Yes");	
				if(GUI.GetNameOfFocusedControl() == "Yes")
					GUILayout.Button("YES", lit);
				else
					GUILayout.Button("YES");
				
				GUI.SetNextControlName("No");	
				if(GUI.GetNameOfFocusedControl() == "No")
					GUILayout.Button("NO", lit);
				else
					GUILayout.Button("NO");
				
				GUILayout.EndHorizontal();
				
				GUILayout.FlexibleSpace();
				
				GUILayout.EndVertical();
				GUILayout.EndVertical();
			GUILayout.EndArea();
			
			// Sets GUI focus from restartGameMenuFocus; the highlight reads that focus through
			// GetNameOfFocusedControl.
			switch(restartGameMenuFocus)
			{
				case RestartGameMenuFocus.Yes:
					GUI.FocusControl("Yes");
				break;
				case RestartGameMenuFocus.No:		
					GUI.FocusControl("No");
				break;	
			}
		}
		
		// Exit confirmation, laid out the same way as the restart one.
		if(exitGame)
		{	
			if(Event.current.Equals(Event.KeyboardEvent("escape")))
			{
				exitGame = false;
				escMenu = true;
			}
			else escMenu = false;	
			
			GUILayout.BeginArea(new Rect(menuOffsetX + 565, 200, 150, 200), escapeMenuBKG);
				GUILayout.BeginVertical();
				GUILayout.BeginVertical();
				GUILayout.FlexibleSpace();
				GUILayout.BeginHorizontal();
				GUILayout.FlexibleSpace();
				GUILayout.Label("EXIT GAME?", lit);
				GUILayout.FlexibleSpace();
				GUILayout.EndHorizontal();
				
				GUILayout.BeginVertical();
				GUILayout.FlexibleSpace();
				GUILayout.EndVertical();
				GUILayout.BeginHorizontal();
				
				GUI.SetNextControlName("Yes");	
				if(GUI.GetNameOfFocusedControl() == "Yes")
					GUILayout.Button("YES", lit);
				else
					GUILayout.Button("YES");
				
				GUI.SetNextControlName("No");	
				if(GUI.GetNameOfFocusedControl() == "No")
					GUILayout.Button("NO", lit);
				else
					GUILayout.Button("NO");
				
				GUILayout.EndHorizontal();
				
				GUILayout.FlexibleSpace();
				
				GUILayout.EndVertical();
				GUILayout.EndVertical();
			GUILayout.EndArea();
			
			switch(exitGameMenuFocus)
			{
				case ExitGameMenuFocus.Yes:
					GUI.FocusControl("Yes");
				break;
				case ExitGameMenuFocus.No:		
					GUI.FocusControl("No");
				break;	
			}
		}
		
		GUILayout.EndArea();
	}	
	
	/// <summary>
	/// Time.timeScale is set to 1 because WaitForSeconds counts scaled time and would never finish
	/// while paused. The audio fade and the wait both last 1.5 seconds, and then the scene is
	/// loaded by name.
	/// </summary>
	public virtual IEnumerator MainMenu (){StartCoroutine(audioFade.FadeAllAudio(1.5f, Fade.Out));
		Time.timeScale = 1;
		showMenu = false;
		
		((FadeWholeScreen)gameObject.GetComponent(typeof(FadeWholeScreen))).fadeOut();
		yield return new WaitForSeconds(1.5f);
		Application.LoadLevel("Scene 0 - MainMenu");	
	}
	
	/// <summary>
	/// Same fade and timing as MainMenu, but reloads the currently loaded level by index.
	/// </summary>
	public virtual IEnumerator RestartGame (){StartCoroutine(audioFade.FadeAllAudio(1.5f, Fade.Out));
		Time.timeScale = 1;
		showMenu = false;
		
		((FadeWholeScreen)gameObject.GetComponent(typeof(FadeWholeScreen))).fadeOut();
		yield return new WaitForSeconds(1.5f);
		Application.LoadLevel(Application.loadedLevel);	
	}
	
	/// <summary>
	/// Resumes the game and hides the menu. It leaves escMenuFocus and the other screen flags
	/// unchanged.
	/// </summary>
	public virtual void ContinueGame (){
		Time.timeScale = 1;
		showMenu = false;
		escMenu = false;
	}
}

/*
 * Runs a two-player controls menu, drawn with immediate-mode GUI, where each player picks keyboard
 * or gamepad, picks a gamepad brand and pad, and rebinds six keyboard actions. Update reads
 * keyboard and gamepad input and changes the state fields, and OnGUI draws those fields and moves
 * the selector. The selector is a row and column index into menuRows, whose cell strings double as
 * GUI control names, so focusing a name highlights that cell. Changes stay local, with
 * unsavedChanges set, until Accept calls SaveKeysAndAxes, which writes them to PlayerPrefs and the
 * GameManagerScript and then calls RebindableData.SaveKeys. MenuItemBack resets the selector,
 * hands control back to the main or escape menu and disables this component.
 */
using KeyCode = UnityEngine.KeyCode;

[System.Serializable]
public class RebindingMenu : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Pixel gaps used only as GUILayout.Space values in OnGUI: mellemRum between action labels,
	/// mellemrumStor above the key rows and mellemrumMenuItems between buttons.
	/// </summary>
	internal int mellemRum = 10;

	internal int mellemrumStor = 30;

	internal int mellemrumMenuItems = 13;

	public int counterOfColumns = 1;

	/// <summary>
	/// Holds player 2's brand while the pads are swapped, so player 1 can take it over in the same
	/// Update pass.
	/// </summary>
	internal string player2OriginalBrand;

	/// <summary>
	/// Set to "keyboard" when player 1 switches from keyboard to joypad, and checked when a pad
	/// clash is resolved to decide whether player 2 drops back to keyboard.
	/// </summary>
	internal string player1OriginalControlDevice;

	internal string player2OriginalControlDevice;

	public System.Type activeMenu = typeof(string);

	public string pc1GamepadBrand;

	public string pc2GamepadBrand;

	public string playerControlDevice;

	public string controlDevice;

	public string deadPlayer;

	/// <summary>
	/// Last pad index reported by GamepadDetect during assignment, before it is copied into
	/// gamepadNumberP1 or gamepadNumberP2.
	/// </summary>
	public GamepadInput.GamePad.Index gamepadNumber;

	/// <summary>
	/// Saved to and loaded from PlayerPrefs as the enum name (for example "One") and parsed back
	/// with Enum.Parse in Start.
	/// </summary>
	public GamepadInput.GamePad.Index gamepadNumberP1;

	public GamepadInput.GamePad.Index gamepadNumberP2;

	/// <summary>
	/// Which player (1 or 2) the brand prompt and the pad detection are for, set when that player's
	/// device cell is switched to joypad.
	/// </summary>
	public int gamepadDetectPlayerNumber;

	/// <summary>
	/// Stick edge-trigger flags: a move past 0.3 clears them, and gamepadAssignControls re-arms
	/// them only once the stick is back inside ±0.1, so holding the stick moves the selector one
	/// step.
	/// </summary>
	public bool gamepadMenuMoveXAllowed;

	public bool gamepadMenuMoveYAllowed;

	/// <summary>
	/// Button edge-trigger flags: cleared when a press is acted on and re-armed by
	/// gamepadAssignControls only while the mapped button is up, so a held button fires once.
	/// </summary>
	public bool gamepadMenuPressAAllowed;

	public bool gamepadMenuPressBAllowed;

	public bool rebindingMenuActive;

	/// <summary>
	/// Brand highlighted in the brand prompt; left or right flips it, and OnGUI focuses the
	/// matching button.
	/// </summary>
	private	BrandChoice brandChoice = BrandChoice.Xbox;

	/// <summary>
	/// True while the brand prompt is open. It blocks Return handling and menu navigation and leads
	/// to settingGamepad once a brand is confirmed.
	/// </summary>
	internal bool settingBrand = false;

	/// <summary>
	/// Brand-mapped "confirm" and "back" state from gamepadAssignControls: A and B on xbox, B and X
	/// on logitech.
	/// </summary>
	public bool buttonA;

	public bool buttonB;

	internal GamepadInput.GamepadState state;

	public GamepadInput.GamePad.Index gamepadIndex;

	public UnityEngine.Vector2 gamepadLeftStick;

	internal EscapeMenu escMenu;

	public string gamepadActivePlayer;

	public string gamepadActiveBrand;

	/// <summary>
	/// Holds the texture set for the current player's brand while OnGUI draws that player's gamepad
	/// rows; index 0–5 matches the six actions.
	/// </summary>
	public UnityScript.Lang.Array gamepadInputs = new UnityScript.Lang.Array();

	public UnityEngine.Texture[] gamepadInputsXbox;

	public UnityEngine.Texture[] gamepadInputsLogitech;

	public GamepadDetect gamepadDetect;

	public GameManagerScript gameManager;

	public SpawnManagerScript spawnManager;

	public MainMenu mainMenu;

	public string controlDeviceP1;

	public string controlDeviceP2;

	/// <summary>
	/// Labels for the six actions in the middle column, in the same order as rebindKeys 0–5 and
	/// 6–11.
	/// </summary>
	public UnityScript.Lang.Array controlGuiNames = new UnityScript.Lang.Array(new object[] { "LEFT", "RIGHT", "UP/THRUST", "DOWN/SHIPMENU", "FIRE 1", "FIRE 2" });

	public AspectUtility guiScale;

	public UnityEngine.GUISkin customSkin;

	public UnityEngine.GUIStyle bottomRow;

	public UnityEngine.GUIStyle litLarge;

	public UnityEngine.GUIStyle lit;

	public UnityEngine.GUIStyle infoTextFont;

	public UnityEngine.Texture2D rebindMenuBKG;

	public UnityEngine.Texture2D rebindMenuAlertBoxBG;

	/// <summary>
	/// Index into rebindKeys of the entry being rebound, chosen by DetermineRebindId.
	/// </summary>
	public int rebindId;

	public RebindableData rebindableManager;

	/// <summary>
	/// False after MenuItemBack, so the next OnGUI focuses the first cell of menuRows again.
	/// </summary>
	private bool focusSet = false;

	/// <summary>
	/// Row and column of the focused cell in menuRows; every cell lookup in this class uses
	/// menuRows[selectorRowPosition][selectorColumnPosition].
	/// </summary>
	private int selectorRowPosition = 0;

	private int selectorColumnPosition = 0;

	/// <summary>
	/// Row widths before and after a vertical move; when they differ the column resets to 0 so the
	/// index stays inside the new row.
	/// </summary>
	public int nextColumnCount = 0;

	public int currentColumncount = 0;

	/// <summary>
	/// Focus grid in the keyboard-only layout of 8 rows: device, six key rows, then the three
	/// bottom buttons. ChangeMenu replaces it with a 9-row layout that adds a brand row at index 1.
	/// Every string must match a SetNextControlName in OnGUI for focus to work.
	/// </summary>
	public UnityScript.Lang.Array menuRows = new UnityScript.Lang.Array(new object[] { new UnityScript.Lang.Array(new object[] { "controlDeviceP1", "controlDeviceP2" }), new UnityScript.Lang.Array(new object[] { "pc1keyLeft", "pc2keyLeft" }), new UnityScript.Lang.Array(new object[] { "pc1keyRight", "pc2keyRight" }), new UnityScript.Lang.Array(new object[] { "pc1keyUp", "pc2keyUp" }), new UnityScript.Lang.Array(new object[] { "pc1keyDown", "pc2keyDown" }), new UnityScript.Lang.Array(new object[] { "pc1keyFire1", "pc2keyFire1" }), new UnityScript.Lang.Array(new object[] { "pc1keyFire2", "pc2keyFire2" }), new UnityScript.Lang.Array(new object[] { "Load defaults", "Cancel", "Accept" }) });

	public int menuRowsCount;

	public string[] guiControlNames = new string[] { "PLAYER 1 LEFT", "PLAYER 1 RIGHT", "PLAYER 1 UP", "PLAYER 1 DOWN", "PLAYER 1 FIRE 1", "PLAYER 1 FIRE 2", "PLAYER 2 LEFT", "PLAYER 2 RIGHT", "PLAYER 2 UP", "PLAYER 2 DOWN", "PLAYER 2 FIRE 1", "PLAYER 2 FIRE 2" };

	public System.Collections.Generic.List<RebindableKey> rebindKeys;

	private System.Collections.Generic.List<RebindableAxis> rebindAxes;

	private	bool showingMenu = true;

	/// <summary>
	/// True while waiting for the next key press to bind to objToRebind; Update captures it and
	/// OnGUI shows the prompt.
	/// </summary>
	internal bool rebinding;

	/// <summary>
	/// Set by every edit; when it is true, escape or back shows the unsaved-changes alert instead
	/// of leaving.
	/// </summary>
	public bool unsavedChanges;

	public bool showUnsavedChangesAlert;

	/// <summary>
	/// True while waiting for a player to press a button on the pad to be assigned; it blocks most
	/// other menu actions until detection finishes or escape cancels.
	/// </summary>
	public bool settingGamepad;

	/// <summary>
	/// True when either player's device is "joypad"; it selects the 9-row layout and enables the
	/// gamepad confirm and back paths in Update.
	/// </summary>
	public bool playingWithGamepad;

	private	bool rebindingAxPo;

	private	bool rebindingAxNe;

	private	bool rebindingJoypad;

	/// <summary>
	/// inputName of the rebindKeys entry being rebound, compared against each entry when the key
	/// arrives; cleared after the bind.
	/// </summary>
	private string objToRebind = string.Empty;

	public string gamepadToAssignBrand;

	/// <summary>
	/// Starts a rebind only if the chosen player uses the keyboard, so key rows of a gamepad player
	/// do nothing on Return.
	/// </summary>
	public virtual void GetPlayerControlDevice(object playerId)
	{
		// A playerId equal to 1 picks player 1's device; any other value picks player 2's.
		controlDevice = !Boo.Lang.Runtime.RuntimeServices.EqualityOperator(playerId, 1) ? controlDeviceP2 : controlDeviceP1;
		if (controlDevice == "keyboard")
		{
			Rebind();
		}
	}

	/// <summary>
	/// Caches the row count of menuRows; Start calls it before CheckForGamepads, so it holds the
	/// count of the initial 8-row layout.
	/// </summary>
	public virtual void countRows()
	{
		menuRowsCount = menuRows.Count;
	}

	/// <summary>
	/// Works as a toggle: a second call while rebinding cancels it, and otherwise it starts a
	/// rebind for the focused cell.
	/// </summary>
	public virtual void Rebind()
	{
		if (rebinding)
		{
			rebinding = false;
		}
		else
		{
			rebinding = true;
			// The id comes from the focused cell's name, so the selector must be on a key row
			// before this runs.
			rebindId = DetermineRebindId();
			objToRebind = rebindKeys[rebindId].inputName;
		}
	}

	/// <summary>
	/// Swaps the focus grid. "withGamepad" inserts the pc1/pc2GamepadBrand row at index 1, which
	/// shifts every key row down by one. Any other string leaves menuRows as it was.
	/// </summary>
	public virtual void ChangeMenu(object menu)
	{
		if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(menu, "withoutGamepad"))
		{
			menuRows = new UnityScript.Lang.Array(new object[] { new UnityScript.Lang.Array(new object[] { "controlDeviceP1", "controlDeviceP2" }), new UnityScript.Lang.Array(new object[] { "pc1keyLeft", "pc2keyLeft" }), new UnityScript.Lang.Array(new object[] { "pc1keyRight", "pc2keyRight" }), new UnityScript.Lang.Array(new object[] { "pc1keyUp", "pc2keyUp" }), new UnityScript.Lang.Array(new object[] { "pc1keyDown", "pc2keyDown" }), new UnityScript.Lang.Array(new object[] { "pc1keyFire1", "pc2keyFire1" }), new UnityScript.Lang.Array(new object[] { "pc1keyFire2", "pc2keyFire2" }), new UnityScript.Lang.Array(new object[] { "Load defaults", "Cancel", "Accept" }) });
		}
		if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(menu, "withGamepad"))
		{
			menuRows = new UnityScript.Lang.Array(new object[] { new UnityScript.Lang.Array(new object[] { "controlDeviceP1", "controlDeviceP2" }), new UnityScript.Lang.Array(new object[] { "pc1GamepadBrand", "pc2GamepadBrand" }), new UnityScript.Lang.Array(new object[] { "pc1keyLeft", "pc2keyLeft" }), new UnityScript.Lang.Array(new object[] { "pc1keyRight", "pc2keyRight" }), new UnityScript.Lang.Array(new object[] { "pc1keyUp", "pc2keyUp" }), new UnityScript.Lang.Array(new object[] { "pc1keyDown", "pc2keyDown" }), new UnityScript.Lang.Array(new object[] { "pc1keyFire1", "pc2keyFire1" }), new UnityScript.Lang.Array(new object[] { "pc1keyFire2", "pc2keyFire2" }), new UnityScript.Lang.Array(new object[] { "Load defaults", "Cancel", "Accept" }) });
		}
	}

	/// <summary>
	/// Sets a player's device string; save also pushes it into GameManagerScript at once. Player
	/// numbers other than 1 or 2 are ignored.
	/// </summary>
	public virtual void controlDeviceChange(int player, string device, bool save)
	{
		if (player == 1)
		{
			controlDeviceP1 = device;
			if (save)
			{
				gameManager.pc1ControlDevice = controlDeviceP1;
			}
		}
		else if (player == 2)
		{
			controlDeviceP2 = device;
			if (save)
			{
				gameManager.pc2ControlDevice = controlDeviceP2;
			}
		}
	}

	/// <summary>
	/// Finds the rebindKeys entry whose inputName equals the focused cell's string, by linear
	/// search.
	/// </summary>
	public virtual int DetermineRebindId()
	{
		for (int i = 0; i < rebindKeys.Count; i++)
		{
			if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(rebindKeys[i].inputName, Boo.Lang.Runtime.RuntimeServices.GetSlice(menuRows[selectorRowPosition], string.Empty, new object[] { selectorColumnPosition })))
			{
				return i;
			}
		}
		// With no match, such as the selector on the device row, it falls back to index 0, the
		// first key entry.
		return 0;
	}

	/// <summary>
	/// Closes the menu and resets rebinding, column count, focus and selector to the top-left cell
	/// so the next opening starts clean.
	/// </summary>
	public virtual void MenuItemBack()
	{
		rebinding = false;
		currentColumncount = 0;
		focusSet = false;
		selectorRowPosition = 0;
		selectorColumnPosition = 0;
		// The menu returns to whichever screen opened it: the main menu's options screen in the
		// main-menu scene, otherwise the escape menu on this same GameObject.
		if (UnityEngine.Application.loadedLevelName == "Scene 0 - MainMenu")
		{
			mainMenu.optionsMenu = true;
		}
		else
		{
			((EscapeMenu)gameObject.GetComponent(typeof(EscapeMenu))).escMenu = true;
		}
			((RebindingMenu)gameObject.GetComponent(typeof(RebindingMenu))).enabled = false;
	}

	/// <summary>
	/// Writes pad numbers, brands and devices to PlayerPrefs and mirrors them into
	/// GameManagerScript, then RebindableData saves the keys.
	/// </summary>
	public virtual void SaveKeysAndAxes()
	{
		// Enum names such as "One" are stored here, and Start reads them back with Enum.Parse; a
		// stored value that is not a name in the enum would make Parse throw.
		UnityEngine.PlayerPrefs.SetString("gamepadNumberP1", (gamepadNumberP1).ToString());
		UnityEngine.PlayerPrefs.SetString("gamepadNumberP2", (gamepadNumberP2).ToString());
		UnityEngine.PlayerPrefs.SetString("pc1GamepadBrand", pc1GamepadBrand);
		UnityEngine.PlayerPrefs.SetString("pc2GamepadBrand", pc2GamepadBrand);
		gameManager.gamepadNumberP1 = (gamepadNumberP1).ToString();
		gameManager.gamepadNumberP2 = (gamepadNumberP2).ToString();
		gameManager.pc1GamepadBrand = pc1GamepadBrand;
		gameManager.pc2GamepadBrand = pc2GamepadBrand;
		gameManager.pc1ControlDevice = controlDeviceP1;
		gameManager.pc2ControlDevice = controlDeviceP2;
		UnityEngine.PlayerPrefs.SetString("controlDeviceP1", controlDeviceP1);
		UnityEngine.PlayerPrefs.SetString("controlDeviceP2", controlDeviceP2);
		rebindableManager.SaveKeys();
	}

	/// <summary>
	/// Restores default devices, keys and axes and reloads the lists so the GUI shows them. Gamepad
	/// numbers and brands are not touched, and nothing is written until Accept.
	/// </summary>
	public virtual void LoadDefaults()
	{
		controlDeviceP1 = gameManager.pc1ControlDeviceDefault;
		controlDeviceP2 = gameManager.pc2ControlDeviceDefault;
		rebindableManager.ActivateDefaultKeys();
		rebindableManager.ActivateDefaultAxes();
		// The lists are fetched again after the reset so OnGUI and the rebind loop work on the
		// current keys.
		rebindKeys = rebindableManager.GetCurrentKeys();
		rebindAxes = rebindableManager.GetCurrentAxes();
	}

	/// <summary>
	/// Brings playingWithGamepad and the menuRows layout in line with the two device strings; it is
	/// called after every device change.
	/// </summary>
	public virtual void CheckForGamepads()
	{
		if (controlDeviceP1 == "joypad" || controlDeviceP2 == "joypad")
		{
			playingWithGamepad = true;
			ChangeMenu("withGamepad");
		}
		else
		{
			playingWithGamepad = false;
			ChangeMenu("withoutGamepad");
		}
	}

	/// <summary>
	/// Only player 1 or 2 changes; other numbers are ignored. The brand is stored locally until
	/// SaveKeysAndAxes.
	/// </summary>
	public virtual void gamePadBrandChange(int player, string brand)
	{
		if (player == 1)
		{
			pc1GamepadBrand = brand;
		}
		else if (player == 2)
		{
			pc2GamepadBrand = brand;
		}
	}

	/// <summary>
	/// Tells Update whether pad detection may finish this frame: a detection must be in progress
	/// and the confirm button must be re-armed.
	/// </summary>
	public virtual bool checkIfAllowedToSetGamepad()
	{
		// Outside the main menu the pad is polled here again, so released buttons can re-arm the
		// press flags before the check.
		if (UnityEngine.Application.loadedLevelName != "Scene 0 - MainMenu")
		{
			gamepadAssignControls();
		}
		return (settingGamepad && gamepadMenuPressAAllowed);
	}

	/// <summary>
	/// The order matters: GameManagerScript must be found and asked for its devices before the
	/// devices are copied, and the devices must be set before CheckForGamepads picks the layout.
	/// </summary>
	public virtual void Start()
	{
		settingBrand = false;
		// SpawnManagerScript exists only outside the main-menu scene; it is used later by Accept
		// to restore ship controls.
		if (UnityEngine.Application.loadedLevelName != "Scene 0 - MainMenu")
		{
			spawnManager = (SpawnManagerScript)UnityEngine.GameObject.FindWithTag("SpawnManager").GetComponent("SpawnManagerScript");
		}
		countRows();
		gameManager = (GameManagerScript)UnityEngine.GameObject.Find("GameManager").GetComponent(typeof(GameManagerScript));
		gameManager.getControlDevices();
		controlDeviceP1 = gameManager.pc1ControlDevice;
		controlDeviceP2 = gameManager.pc2ControlDevice;
		// If either saved pad number is missing, only the GameManagerScript brands are taken and
		// both pad numbers keep their field defaults; otherwise all four values come from
		// PlayerPrefs.
		if (UnityEngine.PlayerPrefs.GetString("gamepadNumberP1") == string.Empty || UnityEngine.PlayerPrefs.GetString("gamepadNumberP2") == string.Empty)
		{
			pc1GamepadBrand = gameManager.pc1GamepadBrand;
			pc2GamepadBrand = gameManager.pc2GamepadBrand;
		}
		else
		{
			gamepadNumberP1 = (GamepadInput.GamePad.Index)System.Enum.Parse(typeof(GamepadInput.GamePad.Index), UnityEngine.PlayerPrefs.GetString("gamepadNumberP1"));
			gamepadNumberP2 = (GamepadInput.GamePad.Index)System.Enum.Parse(typeof(GamepadInput.GamePad.Index), UnityEngine.PlayerPrefs.GetString("gamepadNumberP2"));
			pc1GamepadBrand = UnityEngine.PlayerPrefs.GetString("pc1GamepadBrand");
			pc2GamepadBrand = UnityEngine.PlayerPrefs.GetString("pc2GamepadBrand");
		}
		// GamepadDetect sits on the same GameObject; Update enables it only while a pad is being
		// assigned.
		gamepadDetect = (GamepadDetect)gameObject.GetComponent(typeof(GamepadDetect));
		CheckForGamepads();
		guiScale = (AspectUtility)UnityEngine.GameObject.FindWithTag("ScreenResolution").GetComponent(typeof(AspectUtility));
		mainMenu = (MainMenu)UnityEngine.GameObject.Find("MainMenu").GetComponent(typeof(MainMenu));
		// Saved keys are activated before the lists are read, so the menu opens showing the stored
		// bindings.
		rebindableManager = (RebindableData)UnityEngine.GameObject.FindWithTag("rebindableManager").GetComponent(typeof(RebindableData));
		rebindableManager.ActivateSavedKeys();
		rebindKeys = rebindableManager.GetCurrentKeys();
		rebindAxes = rebindableManager.GetCurrentAxes();
		// This EscapeMenu is looked up on the "GameManager"-tagged object, while MenuItemBack and
		// the escape-cancel path use the one on this GameObject.
		escMenu = (EscapeMenu)UnityEngine.GameObject.FindWithTag("GameManager").GetComponent(typeof(EscapeMenu));
	}

	/// <summary>
	/// Polls the active pad and turns its buttons into brand-independent confirm and back flags,
	/// and re-arms the edge-trigger flags. If the brand is neither "xbox" nor "logitech", state and
	/// stick are left unchanged.
	/// </summary>
	public virtual void gamepadAssignControls()
	{
		if (gamepadActiveBrand == "xbox")
		{
			state = GamepadInput.GamePad.GetState(gamepadIndex, "xbox", false);
			gamepadLeftStick = GamepadInput.GamePad.GetAxis(GamepadInput.GamePad.Axis.LeftStick, gamepadIndex, false);

			// A released button re-arms its flag and clears its pressed state; a held button only
			// sets pressed, so the flag stays as the last action left it.
			if (!state.A)
			{
				gamepadMenuPressAAllowed = true;
				buttonA = false;
			}
			if (!state.B)
			{
				gamepadMenuPressBAllowed = true;
				buttonB = false;
			}
			if (state.A)
			{
				buttonA = true;
			}
			if (state.B)
			{
				buttonB = true;
			}
		}
		// Logitech pads use B as confirm and X as back, which is why buttonA follows state.B here.
		if (gamepadActiveBrand == "logitech")
		{
			state = GamepadInput.GamePad.GetState(gamepadIndex, "logitech", false);
			gamepadLeftStick = GamepadInput.GamePad.GetAxis(GamepadInput.GamePad.Axis.LeftStick, gamepadIndex, false);

			if (!state.B)
			{
				gamepadMenuPressAAllowed = true;
				buttonA = false;
			}
			if (!state.X)
			{
				gamepadMenuPressBAllowed = true;
				buttonB = false;
			}
			if (state.B)
			{
				buttonA = true;
			}
			if (state.X)
			{
				buttonB = true;
			}
		}
		// This dead zone re-arms stick movement. With y at -0.5 the selector moves once and the
		// flag clears; it re-arms only when y comes back between -0.1 and 0.1.
		if (!(gamepadLeftStick.y <= -0.1f || gamepadLeftStick.y >= 0.1f))
		{
			gamepadMenuMoveYAllowed = true;
		}
		if (!(gamepadLeftStick.x <= -0.1f || gamepadLeftStick.x >= 0.1f))
		{
			gamepadMenuMoveXAllowed = true;
		}
	}

	/// <summary>
	/// Runs each frame in this order: choose the active player's pad, handle the brand prompt,
	/// finish pad detection, handle menu actions, then capture a key for a pending rebind.
	/// </summary>
	public virtual void Update()
	{
		if (rebinding == false)
		{
			rebindingMenuActive = false;
		}
		else
		{
			rebindingMenuActive = true;
		}
		// In the main menu player 1's pad always drives the menu and is treated as a joypad; in
		// game the paused player's pad and device are used.
		if (UnityEngine.Application.loadedLevelName == "Scene 0 - MainMenu")
		{
			gamepadActivePlayer = gameManager.gamepadNumberP1;
			gamepadActiveBrand = gameManager.pc1GamepadBrand;
			playerControlDevice = "joypad";
		}
		if (UnityEngine.Application.loadedLevelName != "Scene 0 - MainMenu")
		{
			if (escMenu.playerPausedId == 1)
			{
				gamepadActivePlayer = gameManager.gamepadNumberP1;
				gamepadActiveBrand = gameManager.pc1GamepadBrand;
				playerControlDevice = gameManager.pc1ControlDevice;
			}
			if (escMenu.playerPausedId == 2)
			{
				gamepadActivePlayer = gameManager.gamepadNumberP2;
				gamepadActiveBrand = gameManager.pc2GamepadBrand;
				playerControlDevice = gameManager.pc2ControlDevice;
			}
		}
		// With no gamepad player the stick is read from any pad, so it can still move the selector
		// in OnGUI.
		if (playingWithGamepad == false)
		{
			state = GamepadInput.GamePad.GetState(GamepadInput.GamePad.Index.Any, "xbox", false);
			gamepadLeftStick = GamepadInput.GamePad.GetAxis(GamepadInput.GamePad.Axis.LeftStick, GamepadInput.GamePad.Index.Any, false);
		}
		if (playingWithGamepad == true)
		{
			// Turns the stored pad name into a pad index; an unmatched name keeps the previous
			// gamepadIndex.
			if (gamepadActivePlayer == "One")
			{
				gamepadIndex = GamepadInput.GamePad.Index.One;
			}
			else if (gamepadActivePlayer == "Two")
			{
				gamepadIndex = GamepadInput.GamePad.Index.Two;
			}
			else if (gamepadActivePlayer == "Three")
			{
				gamepadIndex = GamepadInput.GamePad.Index.Three;
			}
			else if (gamepadActivePlayer == "Four")
			{
				gamepadIndex = GamepadInput.GamePad.Index.Four;
			}
			// Buttons are polled only when the player driving the menu is on a joypad, so a
			// keyboard player's pad cannot confirm.
			if (playerControlDevice == "joypad")
			{
				gamepadAssignControls();
			}
		}
		// Brand prompt: left or right toggles between the two brands, and Return, Space or confirm
		// stores the brand for gamepadDetectPlayerNumber and moves on to pad detection.
		if (settingBrand)
		{
			if (brandChoice == BrandChoice.Logitech)
			{
				if (UnityEngine.Input.GetKeyDown(KeyCode.Return) || UnityEngine.Input.GetKeyDown(KeyCode.Space) || (buttonA && gamepadMenuPressAAllowed))
				{
					// The flag is cleared first so this press must be released before it can count
					// again, for example in the detection check that follows.
					gamepadMenuPressAAllowed = false;
					gamePadBrandChange(gamepadDetectPlayerNumber, "logitech");
					settingBrand = false;
					gamepadToAssignBrand = "logitech";
					settingGamepad = true;
				}
				// Left and right do the same thing here, since two choices just flip; the stick
				// must pass ±0.3 with the move flag armed.
				if (UnityEngine.Input.GetKeyDown(KeyCode.LeftArrow) || UnityEngine.Input.GetKeyDown(KeyCode.RightArrow) || ((!(gamepadLeftStick.x <= 0.3f) && gamepadMenuMoveXAllowed) || (!(gamepadLeftStick.x >= -0.3f) && gamepadMenuMoveXAllowed)))
				{
					gamepadMenuMoveXAllowed = false;
					brandChoice = BrandChoice.Xbox;
				}
			}
			else if (brandChoice == BrandChoice.Xbox)
			{
				if (UnityEngine.Input.GetKeyDown(KeyCode.Return) || UnityEngine.Input.GetKeyDown(KeyCode.Space) || (buttonA && gamepadMenuPressAAllowed))
				{
					gamepadMenuPressAAllowed = false;
					gamePadBrandChange(gamepadDetectPlayerNumber, "xbox");
					settingBrand = false;
					gamepadToAssignBrand = "xbox";
					settingGamepad = true;
				}
				if (UnityEngine.Input.GetKeyDown(KeyCode.LeftArrow) || UnityEngine.Input.GetKeyDown(KeyCode.RightArrow) || ((!(gamepadLeftStick.x <= 0.3f) && gamepadMenuMoveXAllowed) || (!(gamepadLeftStick.x >= -0.3f) && gamepadMenuMoveXAllowed)))
				{
					gamepadMenuMoveXAllowed = false;
					brandChoice = BrandChoice.Logitech;
				}
			}
		}
		string tempOriginalBrand = null;
		// During pad detection GamepadDetect is enabled each frame with the chosen brand until it
		// reports a pad other than Any.
		if (checkIfAllowedToSetGamepad())
		{
			gamepadMenuPressAAllowed = false;
			gamepadMenuPressBAllowed = false;
			((GamepadDetect)gameObject.GetComponent(typeof(GamepadDetect))).enabled = true;
			gamepadDetect.brand = gamepadToAssignBrand;
			// The detector reports Any until a button is pressed on some pad, so this block runs
			// once, on the frame a pad is found.
			if (gamepadDetect.gamepadNumber != GamepadInput.GamePad.Index.Any)
			{
				gamepadNumber = gamepadDetect.gamepadNumber;
				// Player 1 picked a pad that joypad player 2 already holds, so the players
				// exchange pads and brands rather than share one.
				if (gamepadDetectPlayerNumber == 1)
				{
					if (gamepadNumberP2 == gamepadNumber && controlDeviceP2 == "joypad")
					{
						// If player 1 came from keyboard, player 2 is moved to keyboard, since
						// player 1 takes the shared pad.
						if (player1OriginalControlDevice == "keyboard")
						{
							controlDeviceChange(2, "keyboard", false);
						}
						// Player 2 takes player 1's previous pad and brand, and the old player 2
						// brand is kept so player 1 can take it next.
						if (controlDeviceP1 == "joypad")
						{
							player2OriginalBrand = pc2GamepadBrand;
							gamepadNumberP2 = gamepadNumberP1;
							pc2GamepadBrand = pc1GamepadBrand;
						}
						// Player 1 gets the detected pad along with the brand it had under player
						// 2.
						gamepadNumberP1 = gamepadNumber;
						pc1GamepadBrand = player2OriginalBrand;
					}
					else
					{
						gamepadNumberP1 = gamepadNumber;
					}
				}
				// The same exchange for player 2; tempOriginalBrand carries player 1's old brand
				// to player 2.
				if (gamepadDetectPlayerNumber == 2)
				{
					if (gamepadNumberP1 == gamepadNumber && controlDeviceP1 == "joypad")
					{
						if (player2OriginalControlDevice == "keyboard")
						{
							controlDeviceChange(1, "keyboard", false);
						}
						if (controlDeviceP2 == "joypad")
						{
							tempOriginalBrand = pc1GamepadBrand;
							gamepadNumberP1 = gamepadNumberP2;
							pc1GamepadBrand = pc2GamepadBrand;
						}
						gamepadNumberP2 = gamepadNumber;
						pc2GamepadBrand = tempOriginalBrand;
					}
					else
					{
						gamepadNumberP2 = gamepadNumber;
						UnityEngine.MonoBehaviour.print((((("Player number " + gamepadDetectPlayerNumber) + " Has been given gamepadNumber ") + gamepadNumber)));
					}
				}
				// The detector is reset to Any and disabled so the next assignment starts fresh,
				// and the edit is marked unsaved.
				gamepadDetect.gamepadNumber = GamepadInput.GamePad.Index.Any;
				gamepadMenuPressAAllowed = false;
				((GamepadDetect)gameObject.GetComponent(typeof(GamepadDetect))).enabled = false;
				CheckForGamepads();
				settingGamepad = false;
				unsavedChanges = true;
			}
		}
		// showingMenu is set true when it is declared and not changed in this class, so this block
		// runs every frame.
		if (showingMenu)
		{
			// Escape or gamepad back leaves the menu, but only when no rebind or detection is in
			// progress. With unsaved changes it shows the alert and hides the escape menu instead.
			if ((UnityEngine.Input.GetKeyDown("escape") && rebinding == false && settingGamepad == false) || (playingWithGamepad && buttonB && gamepadMenuPressBAllowed && settingGamepad == false && rebinding == false))
			{
				gamepadMenuPressAAllowed = false;
				gamepadMenuPressBAllowed = false;
				mainMenu.gamepadMenuPressAAllowed = false;
				mainMenu.gamepadMenuPressBAllowed = false;
				if (unsavedChanges)
				{
					escMenu.escMenu = false;
					showUnsavedChangesAlert = true;
				}
				else
				{
					unsavedChanges = false;
					showUnsavedChangesAlert = false;
					MenuItemBack();
				}
			}
			// Escape during pad detection cancels it by returning that player to keyboard and
			// rebuilding the layout; the GamepadDetect component is left as it was.
			if (UnityEngine.Input.GetKeyDown("escape") && settingGamepad)
			{
				if (UnityEngine.Application.loadedLevelName != "Scene 0 - MainMenu")
				{
					((EscapeMenu)gameObject.GetComponent(typeof(EscapeMenu))).escMenu = false;
				}
				controlDeviceChange(gamepadDetectPlayerNumber, "keyboard", false);
				CheckForGamepads();
				settingGamepad = false;
				unsavedChanges = false;
			}
			// Gamepad confirm on the device row: keyboard switches to joypad and opens the brand
			// prompt, and joypad switches back to keyboard. The column picks the player.
			if ((buttonA && gamepadMenuPressAAllowed && selectorRowPosition == 0 && settingGamepad == false))
			{
				gamepadMenuPressAAllowed = false;
				gamepadMenuPressBAllowed = false;
				unsavedChanges = true;
				// The cell string decides the player: column 0 is "controlDeviceP1" and column 1
				// is "controlDeviceP2".
				if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(Boo.Lang.Runtime.RuntimeServices.GetSlice(menuRows[selectorRowPosition], string.Empty, new object[] { selectorColumnPosition }), "controlDeviceP1"))
				{
					if (controlDeviceP1 == "keyboard")
					{
						player1OriginalControlDevice = controlDeviceP1;
						controlDeviceChange(1, "joypad", false);
						gamepadDetectPlayerNumber = 1;
						settingBrand = true;
					}
					else
					{
						controlDeviceChange(1, "keyboard", false);
					}
					CheckForGamepads();
				}
				if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(Boo.Lang.Runtime.RuntimeServices.GetSlice(menuRows[selectorRowPosition], string.Empty, new object[] { selectorColumnPosition }), "controlDeviceP2"))
				{
					if (controlDeviceP2 == "keyboard")
					{
						player2OriginalControlDevice = controlDeviceP2;
						controlDeviceChange(2, "joypad", false);
						gamepadDetectPlayerNumber = 2;
						settingBrand = true;
					}
					else
					{
						controlDeviceChange(2, "keyboard", false);
					}
					CheckForGamepads();
				}
			}
			// Gamepad confirm on the brand row (row 1 exists only in the gamepad layout) flips
			// between "xbox" and "logitech"; any brand other than "xbox" becomes "xbox".
			if (((playingWithGamepad && buttonA && gamepadMenuPressAAllowed && selectorRowPosition == 1 && settingGamepad == false)))
			{
				gamepadMenuPressAAllowed = false;
				unsavedChanges = true;
				if (selectorRowPosition == 1)
				{
					if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(Boo.Lang.Runtime.RuntimeServices.GetSlice(menuRows[selectorRowPosition], string.Empty, new object[] { selectorColumnPosition }), "pc1GamepadBrand"))
					{
						if (pc1GamepadBrand == "xbox")
						{
							gamePadBrandChange(1, "logitech");
						}
						else
						{
							gamePadBrandChange(1, "xbox");
						}
					}
					if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(Boo.Lang.Runtime.RuntimeServices.GetSlice(menuRows[selectorRowPosition], string.Empty, new object[] { selectorColumnPosition }), "pc2GamepadBrand"))
					{
						if (pc2GamepadBrand == "xbox")
						{
							gamePadBrandChange(2, "logitech");
						}
						else
						{
							gamePadBrandChange(2, "xbox");
						}
					}
				}
			}
			// Return on the first 8 rows. Row 0 toggles the device as gamepad confirm does. Key
			// rows start a rebind, and which rows are key rows depends on the layout.
			if (UnityEngine.Input.GetKeyDown(KeyCode.Return) && selectorRowPosition < 8 && settingGamepad == false && settingBrand == false)
			{
				if (selectorRowPosition == 0)
				{
					if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(Boo.Lang.Runtime.RuntimeServices.GetSlice(menuRows[selectorRowPosition], string.Empty, new object[] { selectorColumnPosition }), "controlDeviceP1"))
					{
						if (controlDeviceP1 == "keyboard")
						{
							player1OriginalControlDevice = controlDeviceP1;
							controlDeviceChange(1, "joypad", false);
							gamepadDetectPlayerNumber = 1;
							settingBrand = true;
						}
						else
						{
							controlDeviceChange(1, "keyboard", false);
						}
						CheckForGamepads();
					}
					if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(Boo.Lang.Runtime.RuntimeServices.GetSlice(menuRows[selectorRowPosition], string.Empty, new object[] { selectorColumnPosition }), "controlDeviceP2"))
					{
						if (controlDeviceP2 == "keyboard")
						{
							player2OriginalControlDevice = controlDeviceP2;
							controlDeviceChange(2, "joypad", false);
							gamepadDetectPlayerNumber = 2;
							settingBrand = true;
						}
						else
						{
							controlDeviceChange(2, "keyboard", false);
						}
						CheckForGamepads();
					}
				}
				// 9-row layout: rows 2–7 are the keys, and the column picks the player, whose
				// device must be keyboard for the rebind to start.
				if (menuRows.Count > 8 && selectorRowPosition < 8 && selectorRowPosition > 1)
				{
					if (selectorColumnPosition == 0)
					{
						GetPlayerControlDevice(1);
					}
					else if (selectorColumnPosition == 1)
					{
						GetPlayerControlDevice(2);
					}
				}
				// 8-row layout: rows 1–6 are the keys, and the rebind starts without a device
				// check.
				if (menuRows.Count == 8 && selectorRowPosition < 7 && selectorRowPosition > 0)
				{
					Rebind();
				}
			}
			// Accept by Return or gamepad confirm saves everything and closes the menu. In game it
			// first restores ship control according to spawn state.
			if ((UnityEngine.Input.GetKeyDown(KeyCode.Return) && Boo.Lang.Runtime.RuntimeServices.EqualityOperator(Boo.Lang.Runtime.RuntimeServices.GetSlice(menuRows[selectorRowPosition], string.Empty, new object[] { selectorColumnPosition }), "Accept")) || (playingWithGamepad && buttonA && gamepadMenuPressAAllowed && Boo.Lang.Runtime.RuntimeServices.EqualityOperator(Boo.Lang.Runtime.RuntimeServices.GetSlice(menuRows[selectorRowPosition], string.Empty, new object[] { selectorColumnPosition }), "Accept") && settingGamepad == false && settingBrand == false))
			{
				gamepadMenuPressAAllowed = false;
				mainMenu.gamepadMenuPressAAllowed = false;
				escMenu.gamepadMenuPressAAllowed = false;
				unsavedChanges = false;
				showUnsavedChangesAlert = false;
				if (UnityEngine.Application.loadedLevelName == "Scene 0 - MainMenu")
				{
					SaveKeysAndAxes();
					MenuItemBack();
				}
				else
				{
					SaveKeysAndAxes();
					// Neither ship accepts control, so GameManagerScript is flagged that players
					// are not spawned; otherwise SetControlsOnShips is called with 3, 1, 2 or 0
					// depending on which players are dead.
					if (!spawnManager.allowControlPlayer1.allowShipControl && !spawnManager.allowControlPlayer2.allowShipControl)
					{
						gameManager.playersNotSpawned = true;
					}
					else if (spawnManager.player1Dead && spawnManager.player2Dead)
					{
						((GameManagerScript)UnityEngine.GameObject.FindWithTag("GameManager").GetComponent(typeof(GameManagerScript))).SetControlsOnShips(true, 3);
					}
					else if (spawnManager.player1Dead)
					{
						((GameManagerScript)UnityEngine.GameObject.FindWithTag("GameManager").GetComponent(typeof(GameManagerScript))).SetControlsOnShips(true, 1);
					}
					else if (spawnManager.player2Dead)
					{
						((GameManagerScript)UnityEngine.GameObject.FindWithTag("GameManager").GetComponent(typeof(GameManagerScript))).SetControlsOnShips(true, 2);
					}
					else if (!spawnManager.player1Dead && !spawnManager.player2Dead)
					{
						((GameManagerScript)UnityEngine.GameObject.FindWithTag("GameManager").GetComponent(typeof(GameManagerScript))).SetControlsOnShips(false, 0);
					}
					MenuItemBack();
				}
			}
			// Load defaults resets devices and keys but keeps the menu open and marks the result
			// unsaved.
			if ((UnityEngine.Input.GetKeyDown(KeyCode.Return) && Boo.Lang.Runtime.RuntimeServices.EqualityOperator(Boo.Lang.Runtime.RuntimeServices.GetSlice(menuRows[selectorRowPosition], string.Empty, new object[] { selectorColumnPosition }), "Load defaults")) || (playingWithGamepad && buttonA && gamepadMenuPressAAllowed && Boo.Lang.Runtime.RuntimeServices.EqualityOperator(Boo.Lang.Runtime.RuntimeServices.GetSlice(menuRows[selectorRowPosition], string.Empty, new object[] { selectorColumnPosition }), "Load defaults") && settingGamepad == false && settingBrand == false))
			{
				gamepadMenuPressAAllowed = false;
				LoadDefaults();
				unsavedChanges = true;
			}
			else if ((UnityEngine.Input.GetKeyDown(KeyCode.Return) && Boo.Lang.Runtime.RuntimeServices.EqualityOperator(Boo.Lang.Runtime.RuntimeServices.GetSlice(menuRows[selectorRowPosition], string.Empty, new object[] { selectorColumnPosition }), "Cancel")) || (playingWithGamepad && buttonA && gamepadMenuPressAAllowed && Boo.Lang.Runtime.RuntimeServices.EqualityOperator(Boo.Lang.Runtime.RuntimeServices.GetSlice(menuRows[selectorRowPosition], string.Empty, new object[] { selectorColumnPosition }), "Cancel") && settingGamepad == false && settingBrand == false))
			{
				gamepadMenuPressAAllowed = false;
				escMenu.gamepadMenuPressAAllowed = false;
				mainMenu.gamepadMenuPressAAllowed = false;
				unsavedChanges = false;
				showUnsavedChangesAlert = false;
				MenuItemBack();
			}
		}
		// Capture for a pending rebind: escape cancels, Return is ignored, and any other key
		// becomes the new binding.
		if (rebinding)
		{
			if (rebindingJoypad) return;
			if (UnityEngine.Input.GetKeyDown("escape"))
			{
				rebinding = false;
			}
			if (!UnityEngine.Input.GetKeyDown(KeyCode.Return) && !UnityEngine.Input.GetKeyDown("escape") && UnityEngine.Input.anyKeyDown)
			{
				KeyCode pressedKey = FetchPressedKey();
				// If the scan found no key, the modifier keys are checked one by one; when several
				// are held, the last check that matches wins, ending with RightControl.
				if (pressedKey == KeyCode.None)
				{
					if (UnityEngine.Input.GetKeyDown(KeyCode.LeftAlt))
					{
						pressedKey = KeyCode.LeftAlt;
					}
					if (UnityEngine.Input.GetKeyDown(KeyCode.RightAlt))
					{
						pressedKey = KeyCode.RightAlt;
					}
					if (UnityEngine.Input.GetKeyDown(KeyCode.LeftShift))
					{
						pressedKey = KeyCode.LeftShift;
					}
					if (UnityEngine.Input.GetKeyDown(KeyCode.RightShift))
					{
						pressedKey = KeyCode.RightShift;
					}
					if (UnityEngine.Input.GetKeyDown(KeyCode.LeftControl))
					{
						pressedKey = KeyCode.LeftControl;
					}
					if (UnityEngine.Input.GetKeyDown(KeyCode.RightControl))
					{
						pressedKey = KeyCode.RightControl;
					}
				}
				// Binds pressedKey to the entry named objToRebind. Any entry that already holds
				// that key is given the target's old key, so no two actions share a key. Example:
				// Left=A, Right=D, and D is pressed for Left, so Right becomes A and Left becomes
				// D.
				for (int i = 0; i < rebindKeys.Count; i++)
				{
					if (rebindKeys[i].inputName == objToRebind)
					{
						// The inner loop stops at the first entry holding the key; it can be the
						// target itself, which then keeps its key.
						for (int m = 0; m < rebindKeys.Count; m++)
						{
							if (rebindKeys[m].input == pressedKey)
							{
								rebindKeys[m].input = rebindKeys[i].input;
								break;
							}
						}
						rebindKeys[i].input = pressedKey;
						unsavedChanges = true;
					}
				}
				// The capture ends after one key, whether or not an entry matched.
				objToRebind = string.Empty;
				rebinding = false;
				rebindingJoypad = false;
			}
		}
	}

	/// <summary>
	/// Draws the alert boxes, then the three-column table (player 1, action labels, player 2) and
	/// the bottom buttons. Last it handles arrow or stick navigation by moving GUI focus. Button
	/// click results are not used; actions happen in Update.
	/// </summary>
	public virtual void OnGUI()
	{
		UnityEngine.GUI.skin = customSkin;
		// The horizontal offset from AspectUtility is added to every area's x so the layout shifts
		// with the screen aspect.
		int guiXOffset = AspectUtility.xOffset;
		guiScale.GUIScale();
		// A lower GUI.depth draws on top, so this menu appears over GUI scripts with a higher
		// depth.
		UnityEngine.GUI.depth = -4600;
		if (showingMenu)
		{
			// The rebind, unsaved, brand and detect boxes share one rectangle; if several flags
			// are set at once they draw over each other.
			if (rebinding)
			{
				UnityEngine.GUILayout.BeginArea(new UnityEngine.Rect(guiXOffset + 500, 130, 320, 45), rebindMenuAlertBoxBG);
				UnityEngine.GUI.Label(new UnityEngine.Rect(0, 0, 320, 45), "Press the key you wish to bind.", infoTextFont);
				UnityEngine.GUILayout.EndArea();
			}
			if (showUnsavedChangesAlert)
			{
				UnityEngine.GUILayout.BeginArea(new UnityEngine.Rect(guiXOffset + 500, 130, 320, 45), rebindMenuAlertBoxBG);
				UnityEngine.GUI.Label(new UnityEngine.Rect(0, 0, 320, 45), ("You have unsaved changes !\n Press Accept to save or Cancel to disregard changes."), infoTextFont);
				UnityEngine.GUILayout.EndArea();
			}
			if (settingBrand)
			{
				UnityEngine.GUILayout.BeginArea(new UnityEngine.Rect(guiXOffset + 500, 130, 320, 45), rebindMenuAlertBoxBG);
				UnityEngine.GUILayout.FlexibleSpace();
				UnityEngine.GUI.Label(new UnityEngine.Rect(0, 5, 320, 10), (("Player " + gamepadDetectPlayerNumber) + ", select a brand"), infoTextFont);
				UnityEngine.GUILayout.FlexibleSpace();
				UnityEngine.GUILayout.BeginHorizontal();
				// The brand buttons are for display only. Update sets brandChoice, and the
				// FocusControl calls below highlight the matching name on later GUI passes.
				UnityEngine.GUI.SetNextControlName("Logitech");
				if (UnityEngine.GUI.GetNameOfFocusedControl() == "Logitech")
				{
					UnityEngine.GUILayout.Button("Logitech", "SmallButtonsHighlight");
				}
				else
				{
					UnityEngine.GUILayout.Button("Logitech", "SmallButtons");
				}
				UnityEngine.GUI.SetNextControlName("Xbox");
				if (UnityEngine.GUI.GetNameOfFocusedControl() == "Xbox")
				{
					UnityEngine.GUILayout.Button("Xbox", "SmallButtonsHighlight");
				}
				else
				{
					UnityEngine.GUILayout.Button("Xbox", "SmallButtons");
				}
				UnityEngine.GUILayout.EndHorizontal();
				UnityEngine.GUILayout.FlexibleSpace();
				UnityEngine.GUILayout.EndArea();
				if (brandChoice == BrandChoice.Logitech)
				{
					UnityEngine.GUI.FocusControl("Logitech");
				}
				else if (brandChoice == BrandChoice.Xbox)
				{
					UnityEngine.GUI.FocusControl("Xbox");
				}
			}
			if (settingGamepad)
			{
				UnityEngine.GUILayout.BeginArea(new UnityEngine.Rect(guiXOffset + 500, 130, 320, 45), rebindMenuAlertBoxBG);
				UnityEngine.GUI.Label(new UnityEngine.Rect(0, 0, 320, 45), (("Player " + gamepadDetectPlayerNumber) + ", press a button on your gamepad.\n Press ESCAPE to cancel"), infoTextFont);
				UnityEngine.GUILayout.EndArea();
			}
			// Main panel. Each button is named with SetNextControlName to its menuRows string, and
			// it uses the highlight style while GUI focus holds that name.
			UnityEngine.GUILayout.BeginArea(new UnityEngine.Rect(guiXOffset + 290, 220, 700, 340), rebindMenuBKG);
			UnityEngine.GUILayout.Space(20);
			UnityEngine.GUILayout.BeginVertical();
			UnityEngine.GUILayout.BeginHorizontal();
			UnityEngine.GUILayout.FlexibleSpace();
			UnityEngine.GUILayout.BeginVertical(UnityEngine.GUILayout.Width(233));
			UnityEngine.GUILayout.BeginHorizontal();
			UnityEngine.GUILayout.FlexibleSpace();
			UnityEngine.GUILayout.Label("Player 1", litLarge);
			UnityEngine.GUILayout.FlexibleSpace();
			UnityEngine.GUILayout.EndHorizontal();
			UnityEngine.GUILayout.Space(23);
			UnityEngine.GUI.SetNextControlName("controlDeviceP1");
			if ("controlDeviceP1" == UnityEngine.GUI.GetNameOfFocusedControl())
			{
				UnityEngine.MonoBehaviour.print("controlDeviceP1");
				UnityEngine.GUILayout.Button(controlDeviceP1, "SmallButtonsHighlight", UnityEngine.GUILayout.Width(231));
			}
			else
			{
				UnityEngine.GUILayout.Button(controlDeviceP1, "SmallButtons", UnityEngine.GUILayout.Width(231));
			}
			if (playingWithGamepad)
			{
				UnityEngine.GUILayout.Space(mellemrumMenuItems);
				UnityEngine.GUI.SetNextControlName("pc1GamepadBrand");
				// The brand cell shows "Default" while that player uses the keyboard, though the
				// cell can still be focused.
				if (controlDeviceP1 == "keyboard")
				{
					if ("pc1GamepadBrand" == UnityEngine.GUI.GetNameOfFocusedControl())
					{
						UnityEngine.GUILayout.Button("Default", "SmallButtonsHighlight", UnityEngine.GUILayout.Width(231));
					}
					else
					{
						UnityEngine.GUILayout.Button("Default", "SmallButtons", UnityEngine.GUILayout.Width(231));
					}
				}
				else if ("pc1GamepadBrand" == UnityEngine.GUI.GetNameOfFocusedControl())
				{
					UnityEngine.GUILayout.Button(pc1GamepadBrand, "SmallButtonsHighlight", UnityEngine.GUILayout.Width(231));
				}
				else
				{
					UnityEngine.GUILayout.Button(pc1GamepadBrand, "SmallButtons", UnityEngine.GUILayout.Width(231));
				}
			}
			UnityEngine.GUILayout.Space(mellemrumStor);
			// A keyboard player's rows get a small gap and a gamepad player's rows are pulled up
			// by 5 pixels; the image rows use 4-pixel gaps instead of mellemrumMenuItems.
			if (controlDeviceP1 == "keyboard")
			{
				UnityEngine.GUILayout.Space(2);
			}
			else
			{
				UnityEngine.GUILayout.Space(-5);
			}
			// Player 1 uses rebindKeys 0–5: keyboard players see key names, and gamepad players
			// see brand images.
			for (int i = 0; i < 6; i++)
			{
				if (controlDeviceP1 == "keyboard")
				{
					UnityEngine.GUI.SetNextControlName(rebindKeys[i].inputName);
					if (rebindKeys[i].inputName == UnityEngine.GUI.GetNameOfFocusedControl())
					{
						UnityEngine.GUILayout.Button(rebindKeys[i].input.ToString(), "SmallButtonsHighlight", UnityEngine.GUILayout.Width(231));
					}
					else
					{
						UnityEngine.GUILayout.Button(rebindKeys[i].input.ToString(), "SmallButtons", UnityEngine.GUILayout.Width(231));
					}
					UnityEngine.GUILayout.Space(mellemrumMenuItems);
				}
				else
				{
					if (pc1GamepadBrand == "xbox")
					{
						// A Texture[] is put into a UnityScript Array, so later indexing returns
						// object and the Button call below has to be made by reflection.
						gamepadInputs = gamepadInputsXbox;
					}
					else
					{
						gamepadInputs = gamepadInputsLogitech;
					}
					UnityEngine.GUI.SetNextControlName(rebindKeys[i].inputName);
					if (rebindKeys[i].inputName == UnityEngine.GUI.GetNameOfFocusedControl())
					{
						// The focused gamepad row uses a GUI style named after the key's
						// inputName, and the up row gets a brand-specific style name.
						if (rebindKeys[i].inputName == "pc1keyUp" && pc1GamepadBrand == "logitech")
						{
							UnityEngine.GUILayout.Button(string.Empty, "pc1keyUpLogitech", UnityEngine.GUILayout.Width(231));
						}
						else if (rebindKeys[i].inputName == "pc1keyUp" && pc1GamepadBrand == "xbox")
						{
							UnityEngine.GUILayout.Button(string.Empty, "pc1keyUpXbox", UnityEngine.GUILayout.Width(231));
						}
						else
						{
							UnityEngine.GUILayout.Button(string.Empty, rebindKeys[i].inputName, UnityEngine.GUILayout.Width(231));
						}
					}
					else
					{
						// Unfocused gamepad rows show image i of the brand's texture set with the
						// shared "gamepadInputImages" style.
						UnityScript.Lang.UnityRuntimeServices.Invoke(typeof(UnityEngine.GUILayout), "Button", new object[] { gamepadInputs[i], "gamepadInputImages", UnityEngine.GUILayout.Width(231) }, typeof(UnityEngine.MonoBehaviour));
					}
					UnityEngine.GUILayout.Space(4);
				}
			}
			UnityEngine.GUILayout.FlexibleSpace();
			UnityEngine.GUILayout.EndVertical();
			UnityEngine.GUILayout.BeginVertical(UnityEngine.GUILayout.Width(233));
			UnityEngine.GUILayout.Label("CONTROLS", litLarge);
			UnityEngine.GUILayout.Space(20);
			UnityEngine.GUILayout.Label("DEVICE", lit);
			UnityEngine.GUILayout.Space(10);
			if (playingWithGamepad)
			{
				UnityEngine.GUILayout.Label("BRAND", lit);
				UnityEngine.GUILayout.Space(mellemrumStor);
			}
			else
			{
				UnityEngine.GUILayout.Space(mellemrumStor);
			}
			for (int i = 0; i < 6; i++)
			{
				UnityEngine.GUILayout.BeginHorizontal();
				UnityEngine.GUILayout.FlexibleSpace();
				UnityScript.Lang.UnityRuntimeServices.Invoke(typeof(UnityEngine.GUILayout), "Label", new object[] { controlGuiNames[i], lit }, typeof(UnityEngine.MonoBehaviour));
				UnityEngine.GUILayout.FlexibleSpace();
				UnityEngine.GUILayout.EndHorizontal();
				UnityEngine.GUILayout.Space(mellemRum);
			}
			UnityEngine.GUILayout.EndVertical();
			UnityEngine.GUILayout.FlexibleSpace();
			UnityEngine.GUILayout.BeginVertical(UnityEngine.GUILayout.Width(233));
			UnityEngine.GUILayout.BeginHorizontal();
			UnityEngine.GUILayout.FlexibleSpace();
			UnityEngine.GUILayout.Label("PLAYER 2", litLarge);
			UnityEngine.GUILayout.FlexibleSpace();
			UnityEngine.GUILayout.EndHorizontal();
			UnityEngine.GUILayout.Space(23);
			UnityEngine.GUI.SetNextControlName("controlDeviceP2");
			if ("controlDeviceP2" == UnityEngine.GUI.GetNameOfFocusedControl())
			{
				UnityEngine.GUILayout.Button(controlDeviceP2, "SmallButtonsHighlight", UnityEngine.GUILayout.Width(231));
			}
			else
			{
				UnityEngine.GUILayout.Button(controlDeviceP2, "SmallButtons", UnityEngine.GUILayout.Width(231));
			}
			if (playingWithGamepad)
			{
				UnityEngine.GUILayout.Space(mellemrumMenuItems);
				UnityEngine.GUI.SetNextControlName("pc2GamepadBrand");
				if (controlDeviceP2 == "keyboard")
				{
					if ("pc2GamepadBrand" == UnityEngine.GUI.GetNameOfFocusedControl())
					{
						UnityEngine.GUILayout.Button("Default", "SmallButtonsHighlight", UnityEngine.GUILayout.Width(231));
					}
					else
					{
						UnityEngine.GUILayout.Button("Default", "SmallButtons", UnityEngine.GUILayout.Width(231));
					}
				}
				else if ("pc2GamepadBrand" == UnityEngine.GUI.GetNameOfFocusedControl())
				{
					UnityEngine.GUILayout.Button(pc2GamepadBrand, "SmallButtonsHighlight", UnityEngine.GUILayout.Width(231));
				}
				else
				{
					UnityEngine.GUILayout.Button(pc2GamepadBrand, "SmallButtons", UnityEngine.GUILayout.Width(231));
				}
			}
			UnityEngine.GUILayout.Space(mellemrumStor);
			if (controlDeviceP2 == "keyboard")
			{
				UnityEngine.GUILayout.Space(2);
			}
			else
			{
				UnityEngine.GUILayout.Space(-5);
			}
			// Player 2 mirrors player 1 with rebindKeys 6–11, so texture indexes are shifted by 6
			// (entry 8 uses image 2).
			for (int i = 6; i < 12; i++)
			{
				if (controlDeviceP2 == "keyboard")
				{
					UnityEngine.GUI.SetNextControlName(rebindKeys[i].inputName);
					if (rebindKeys[i].inputName == UnityEngine.GUI.GetNameOfFocusedControl())
					{
						UnityEngine.GUILayout.Button(rebindKeys[i].input.ToString(), "SmallButtonsHighlight", UnityEngine.GUILayout.Width(231));
					}
					else
					{
						UnityEngine.GUILayout.Button(rebindKeys[i].input.ToString(), "SmallButtons", UnityEngine.GUILayout.Width(231));
					}
					UnityEngine.GUILayout.Space(mellemrumMenuItems);
				}
				else
				{
					if (pc2GamepadBrand == "xbox")
					{
						gamepadInputs = gamepadInputsXbox;
					}
					else
					{
						gamepadInputs = gamepadInputsLogitech;
					}
					UnityEngine.GUI.SetNextControlName(rebindKeys[i].inputName);
					if (rebindKeys[i].inputName == UnityEngine.GUI.GetNameOfFocusedControl())
					{
						if (rebindKeys[i].inputName == "pc2keyUp" && pc2GamepadBrand == "logitech")
						{
							UnityEngine.GUILayout.Button(string.Empty, "pc2keyUpLogitech", UnityEngine.GUILayout.Width(231));
						}
						else if (rebindKeys[i].inputName == "pc2keyUp" && pc2GamepadBrand == "xbox")
						{
							UnityEngine.GUILayout.Button(string.Empty, "pc2keyUpXbox", UnityEngine.GUILayout.Width(231));
						}
						else
						{
							UnityEngine.GUILayout.Button(string.Empty, rebindKeys[i].inputName, UnityEngine.GUILayout.Width(231));
						}
					}
					else
					{
						UnityScript.Lang.UnityRuntimeServices.Invoke(typeof(UnityEngine.GUILayout), "Button", new object[] { gamepadInputs[i - 6], "gamepadInputImages", UnityEngine.GUILayout.Width(231) }, typeof(UnityEngine.MonoBehaviour));
					}
					UnityEngine.GUILayout.Space(4);
				}
			}
			UnityEngine.GUILayout.FlexibleSpace();
			UnityEngine.GUILayout.EndVertical();
			UnityEngine.GUILayout.EndHorizontal();
			UnityEngine.GUILayout.BeginHorizontal();
			// The bottom row's control names "Load defaults", "Cancel" and "Accept" match the last
			// menuRows row, which Update compares against.
			UnityEngine.GUI.SetNextControlName("Load defaults");
			if ("Load defaults" == UnityEngine.GUI.GetNameOfFocusedControl())
			{
				UnityEngine.GUILayout.Button("DEFAULTS", "SmallButtonsHighlight", UnityEngine.GUILayout.Width(180));
			}
			else
			{
				UnityEngine.GUILayout.Button("DEFAULTS", "SmallButtons", UnityEngine.GUILayout.Width(180));
			}
			UnityEngine.GUILayout.FlexibleSpace();
			UnityEngine.GUI.SetNextControlName("Cancel");
			if ("Cancel" == UnityEngine.GUI.GetNameOfFocusedControl())
			{
				UnityEngine.GUILayout.Button("CANCEL", "SmallButtonsHighlight", UnityEngine.GUILayout.Width(150));
			}
			else
			{
				UnityEngine.GUILayout.Button("CANCEL", "SmallButtons", UnityEngine.GUILayout.Width(150));
			}
			UnityEngine.GUI.SetNextControlName("Accept");
			if ("Accept" == UnityEngine.GUI.GetNameOfFocusedControl())
			{
				UnityEngine.GUILayout.Button("ACCEPT", "SmallButtonsHighlight", UnityEngine.GUILayout.Width(150));
			}
			else
			{
				UnityEngine.GUILayout.Button("ACCEPT", "SmallButtons", UnityEngine.GUILayout.Width(150));
			}
			UnityEngine.GUILayout.EndHorizontal();
			UnityEngine.GUILayout.Space(15);
			UnityEngine.GUILayout.EndVertical();
			// On the first GUI pass after opening, focus goes to menuRows[0][0], the player 1
			// device cell.
			if (!focusSet)
			{
				UnityEngine.GUI.FocusControl((string)Boo.Lang.Runtime.RuntimeServices.GetSlice(menuRows[0], string.Empty, new object[] { 0 }));
				focusSet = true;
			}
			// Navigation is allowed only while no rebind, pad detection or brand prompt is active.
			if (((selectorRowPosition < 9 && !rebinding && !settingGamepad && !settingBrand) || (playingWithGamepad && selectorRowPosition < 9 && !rebinding && !settingGamepad && !settingBrand)))
			{
				// Down arrow, or stick y below -0.3 while armed, moves the selector one row down,
				// wrapping from the last row to row 0.
				if (UnityEngine.Event.current.Equals(UnityEngine.Event.KeyboardEvent("down")) || (!(gamepadLeftStick.y >= -0.3f) && gamepadMenuMoveYAllowed))
				{
					gamepadMenuMoveYAllowed = false;
					currentColumncount = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(UnityScript.Lang.UnityRuntimeServices.GetProperty(menuRows[selectorRowPosition], "Count"));
					menuSelectorController(menuRows.Count, selectorRowPosition, "down");
					nextColumnCount = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(UnityScript.Lang.UnityRuntimeServices.GetProperty(menuRows[selectorRowPosition], "Count"));
					// Changing to a row of a different width resets the column. Example: moving
					// down from row 6 (2 cells) to row 7 of the 8-row layout (3 cells) lands on
					// "Load defaults".
					if (nextColumnCount > currentColumncount || nextColumnCount < currentColumncount)
					{
						selectorColumnPosition = 0;
					}
					UnityEngine.GUI.FocusControl((string)Boo.Lang.Runtime.RuntimeServices.GetSlice(menuRows[selectorRowPosition], string.Empty, new object[] { selectorColumnPosition }));
				}
				if (UnityEngine.Event.current.Equals(UnityEngine.Event.KeyboardEvent("up")) || (!(gamepadLeftStick.y <= 0.3f) && gamepadMenuMoveYAllowed))
				{
					gamepadMenuMoveYAllowed = false;
					currentColumncount = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(UnityScript.Lang.UnityRuntimeServices.GetProperty(menuRows[selectorRowPosition], "Count"));
					menuSelectorController(menuRows.Count, selectorRowPosition, "up");
					nextColumnCount = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(UnityScript.Lang.UnityRuntimeServices.GetProperty(menuRows[selectorRowPosition], "Count"));
					if (nextColumnCount > currentColumncount || nextColumnCount < currentColumncount)
					{
						selectorColumnPosition = 0;
					}
					UnityEngine.GUI.FocusControl((string)Boo.Lang.Runtime.RuntimeServices.GetSlice(menuRows[selectorRowPosition], string.Empty, new object[] { selectorColumnPosition }));
				}
				// Left and right wrap within the current row's width and do not reset the row.
				if (UnityEngine.Event.current.Equals(UnityEngine.Event.KeyboardEvent("right")) || (!(gamepadLeftStick.x <= 0.3f) && gamepadMenuMoveXAllowed))
				{
					gamepadMenuMoveXAllowed = false;
					menuSelectorController(Boo.Lang.Runtime.RuntimeServices.UnboxInt32(UnityScript.Lang.UnityRuntimeServices.GetProperty(menuRows[selectorRowPosition], "Count")), selectorColumnPosition, "right");
					UnityEngine.GUI.FocusControl((string)Boo.Lang.Runtime.RuntimeServices.GetSlice(menuRows[selectorRowPosition], string.Empty, new object[] { selectorColumnPosition }));
				}
				if (UnityEngine.Event.current.Equals(UnityEngine.Event.KeyboardEvent("left")) || (!(gamepadLeftStick.x >= -0.3f) && gamepadMenuMoveXAllowed))
				{
					gamepadMenuMoveXAllowed = false;
					menuSelectorController(Boo.Lang.Runtime.RuntimeServices.UnboxInt32(UnityScript.Lang.UnityRuntimeServices.GetProperty(menuRows[selectorRowPosition], "Count")), selectorColumnPosition, "left");
					UnityEngine.GUI.FocusControl((string)Boo.Lang.Runtime.RuntimeServices.GetSlice(menuRows[selectorRowPosition], string.Empty, new object[] { selectorColumnPosition }));
				}
			}
			UnityEngine.GUILayout.EndArea();
		}
	}

	/// <summary>
	/// Scans KeyCode values from 0 to 329, skipping 128–255, and returns the lowest-numbered one
	/// pressed down this frame.
	/// </summary>
	public virtual UnityEngine.KeyCode FetchPressedKey()
	{
		int numberOfKeysToSkanFor = 330;
		for (int i = 0; i < numberOfKeysToSkanFor; i++)
		{
			if ((i < 128) || (i > 255))
			{
				KeyCode k = (KeyCode)i;
				if (UnityEngine.Input.GetKeyDown(k))
				{
					return k;
				}
			}
		}
		// Returns KeyCode.None when nothing in the scanned range was pressed this frame.
		return KeyCode.None;
	}

	/// <summary>
	/// Moves the selector one step with wraparound, where amount is the row count or row width and
	/// position is the current row or column. Direction strings other than the four used here do
	/// nothing.
	/// </summary>
	public virtual void menuSelectorController(int amount, int position, string direction)
	{
		int amountMinus1 = amount - 1;
		// Inside the range it is a plain step; the row changes for up and down and the column for
		// left and right.
		if (((position > 0) && (position != amountMinus1)))
		{
			if (direction == "down")
			{
				selectorRowPosition++;
			}
			if (direction == "up")
			{
				selectorRowPosition--;
			}
			if (direction == "right")
			{
				selectorColumnPosition++;
			}
			if (direction == "left")
			{
				selectorColumnPosition--;
			}
		}
		// At index 0, up or left wraps to the last index. Example: with 8 rows, up from row 0 goes
		// to row 7.
		if (position < 1)
		{
			if (direction == "down")
			{
				selectorRowPosition++;
			}
			if (direction == "up")
			{
				selectorRowPosition = amountMinus1;
			}
			if (direction == "right")
			{
				selectorColumnPosition++;
			}
			if (direction == "left")
			{
				selectorColumnPosition = amountMinus1;
			}
		}
		// At the last index, down or right wraps to 0. Example: down from row 7 of 8 goes to row
		// 0; a row of width 1 meets both this and the index-0 case.
		if (position == amountMinus1)
		{
			if (direction == "down")
			{
				selectorRowPosition = 0;
			}
			if (direction == "up")
			{
				selectorRowPosition--;
			}
			if (direction == "right")
			{
				selectorColumnPosition = 0;
			}
			if (direction == "left")
			{
				selectorColumnPosition--;
			}
		}
	}

	public RebindingMenu()
	{
	}
}

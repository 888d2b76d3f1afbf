using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The main menu: START (the track, with LevelSelector, and the gravity), TUTORIAL, OPTIONS (sound,
/// video, controls, ranked matches), RANKING (the profiles) and QUIT. Up and down move, Return (or
/// A) opens, Escape (or B) goes back one level. It reads input and draws only in the main menu
/// scene; in a match it only supplies the volumes, the menu sounds and the flags that EscapeMenu
/// and RebindingMenu read. Player 1's pad is read as ScoreBoxManager reads it.
/// </summary>
public class MainMenu : MonoBehaviour {

	public static float ambienceVolume = 1;
	public static float sfxVolume = 1;

	// Which page is up. LevelSelector, GravityNeedle, ScreenResolution, EscapeMenu and
	// RebindingMenu read these.
	public bool startMenu;
	public bool selector;
	public bool optionsMenu;
	public bool soundMenu;
	public bool videoMenu;
	public bool rankingScoreMenu;
	public bool quit;
	public bool allowNavigationInRankingList = true;
	// Set by LevelSelector when the track strip has no second track to the left or right.
	public bool leftEnd;
	public bool rightEnd;

	internal int mainFocus;
	internal int optionsFocus;
	internal int soundFocus;
	internal int videoFocus;
	internal int rankingFocus;
	internal bool quitYes;
	internal bool controlsOpen;
	internal bool inMainMenu;

	// Player 1's pad, latched like ScoreBoxManager's: a press or a stick move counts once.
	internal GamepadInput.GamepadState state;
	public bool buttonA;
	public bool buttonB;
	public Vector2 gamepadLeftStick;
	public bool gamepadMenuMoveXAllowed = true;
	public bool gamepadMenuMoveYAllowed = true;
	public bool gamepadMenuPressAAllowed = true;
	public bool gamepadMenuPressBAllowed = true;

	public AudioClip menuAudioNav;
	public AudioClip menuAudioSelect;
	public AudioClip menuAudioNavSoundFX;
	public AudioClip menuNavHoriz;

	public GUISkin customSkin;
	public GUIStyle lit;
	public GUIStyle litLarge;
	public GUIStyle litFocusLarge;
	public AspectUtility guiScale;

	internal GameManagerScript gm;
	internal ProfilesManager pm;
	internal RebindingMenu rebindingMenu;
	internal ScreenResolution screenResolution;
	internal LevelSelector levelSelector;
	internal DeleteProfileManager deleteProfileManager;

	internal string[] mainItems = new string[] { "START", "TUTORIAL", "OPTIONS", "RANKING", "QUIT" };

	public virtual void Awake () {
		guiScale = (AspectUtility)GameObject.FindWithTag("ScreenResolution").GetComponent(typeof(AspectUtility));
		screenResolution = (ScreenResolution)GameObject.FindWithTag("ScreenResolution").GetComponent(typeof(ScreenResolution));
		gm = (GameManagerScript)GameObject.FindWithTag("GameManager").GetComponent(typeof(GameManagerScript));
		pm = (ProfilesManager)GameObject.FindWithTag("GameManager").GetComponent(typeof(ProfilesManager));
		rebindingMenu = (RebindingMenu)GameObject.FindWithTag("GameManager").GetComponent(typeof(RebindingMenu));
		levelSelector = (LevelSelector)GetComponent(typeof(LevelSelector));
		deleteProfileManager = (DeleteProfileManager)GetComponent(typeof(DeleteProfileManager));
		// EscapeMenu saves the volumes; until it has, both are full.
		ambienceVolume = PlayerPrefs.HasKey("ambienceVolume") ? PlayerPrefs.GetFloat("ambienceVolume") : 1;
		sfxVolume = PlayerPrefs.HasKey("sfxVolume") ? PlayerPrefs.GetFloat("sfxVolume") : 1;
	}

	public virtual void Start () {
		inMainMenu = Application.loadedLevelName == "Scene 0 - MainMenu";
	}

	public virtual void MenuAudioNav () {
		audio.clip = menuAudioNav;
		audio.Play();
	}

	public virtual void MenuAudioSelect () {
		audio.clip = menuAudioSelect;
		audio.Play();
	}

	public virtual void MenuAudioNavSoundFX () {
		audio.clip = menuAudioNavSoundFX;
		audio.Play();
	}

	public virtual void ReadGamepad () {
		string brand = gm.pc1GamepadBrand;
		GamepadInput.GamePad.Index pad = GamepadInput.GamePad.Index.One;
		if (System.Enum.IsDefined(typeof(GamepadInput.GamePad.Index), gm.gamepadNumberP1 ?? ""))
			pad = (GamepadInput.GamePad.Index)System.Enum.Parse(typeof(GamepadInput.GamePad.Index), gm.gamepadNumberP1);
		if (brand != "xbox" && brand != "logitech")
			return;
		gamepadLeftStick = GamepadInput.GamePad.GetAxis(GamepadInput.GamePad.Axis.LeftStick, pad, false);
		state = GamepadInput.GamePad.GetState(pad, brand, false);
		// On the logitech pad B confirms and X goes back.
		buttonA = (brand == "xbox") ? state.A : state.B;
		buttonB = (brand == "xbox") ? state.B : state.X;
		if (!buttonA)
			gamepadMenuPressAAllowed = true;
		if (!buttonB)
			gamepadMenuPressBAllowed = true;
		if (gamepadLeftStick.y > -.1f && gamepadLeftStick.y < .1f)
			gamepadMenuMoveYAllowed = true;
		if (gamepadLeftStick.x > -.1f && gamepadLeftStick.x < .1f)
			gamepadMenuMoveXAllowed = true;
	}

	// A pad press or stick move counts once: its latch stays closed until release.
	bool Latched (bool pressed, ref bool allowed) {
		if (!pressed || !allowed)
			return false;
		allowed = false;
		return true;
	}

	bool MoveUp () { return Input.GetKeyDown("up") || Latched(gamepadLeftStick.y > .3f, ref gamepadMenuMoveYAllowed); }
	bool MoveDown () { return Input.GetKeyDown("down") || Latched(gamepadLeftStick.y < -.3f, ref gamepadMenuMoveYAllowed); }
	bool MoveLeft () { return Input.GetKeyDown("left") || Latched(gamepadLeftStick.x < -.3f, ref gamepadMenuMoveXAllowed); }
	bool MoveRight () { return Input.GetKeyDown("right") || Latched(gamepadLeftStick.x > .3f, ref gamepadMenuMoveXAllowed); }
	bool Confirm () { return Input.GetKeyDown("return") || Latched(buttonA, ref gamepadMenuPressAAllowed); }
	bool Back () { return Input.GetKeyDown("escape") || Latched(buttonB, ref gamepadMenuPressBAllowed); }

	// Up and down through a list of rows, round at both ends.
	int Navigate (int focus, int rows) {
		if (MoveUp()) {
			MenuAudioNav();
			return (focus + rows - 1) % rows;
		}
		if (MoveDown()) {
			MenuAudioNav();
			return (focus + 1) % rows;
		}
		return focus;
	}

	public virtual bool RankedMatches () {
		return !PlayerPrefs.HasKey("TurboRanking") || PlayerPrefs.GetInt("TurboRanking") == 1;
	}

	public virtual void Update () {
		if (!inMainMenu)
			return;
		AudioListener.volume = sfxVolume;
		ReadGamepad();
		// While the controls menu is open it has the keys; the frame it closes, the key that
		// closed it is not ours either.
		if (controlsOpen) {
			if (!rebindingMenu.enabled)
				controlsOpen = false;
			return;
		}
		if (startMenu)
			StartPage();
		else if (optionsMenu)
			OptionsPage();
		else if (soundMenu)
			SoundPage();
		else if (videoMenu)
			VideoPage();
		else if (rankingScoreMenu)
			RankingPage();
		else if (quit)
			QuitPage();
		else
			MainPage();
	}

	void MainPage () {
		mainFocus = Navigate(mainFocus, mainItems.Length);
		if (!Confirm())
			return;
		MenuAudioSelect();
		switch (mainFocus) {
		case 0:
			startMenu = true;
			StartCoroutine(OpenSelector());
			break;
		case 1:
			StartCoroutine(levelSelector.LoadTutorialTrack());
			break;
		case 2:
			optionsMenu = true;
			optionsFocus = 0;
			break;
		case 3:
			rankingScoreMenu = true;
			rankingFocus = 0;
			break;
		case 4:
			quit = true;
			quitYes = false;
			break;
		}
	}

	// LevelSelector takes Return from the next frame on, so the press that opened START does not
	// also load a track.
	public virtual IEnumerator OpenSelector () {
		yield return null;
		selector = startMenu;
	}

	void StartPage () {
		if (Back()) {
			MenuAudioSelect();
			startMenu = false;
			selector = false;
			return;
		}
		int change = 0;
		if (MoveUp())
			change = 1;
		else if (MoveDown())
			change = -1;
		if (change != 0) {
			GameManagerScript.gravity = Mathf.Clamp(GameManagerScript.gravity + change, 1, 10);
			PlayerPrefs.SetFloat("Gravity", GameManagerScript.gravity);
			MenuAudioNav();
		}
	}

	void OptionsPage () {
		if (Back()) {
			MenuAudioSelect();
			optionsMenu = false;
			return;
		}
		optionsFocus = Navigate(optionsFocus, 5);
		if (!Confirm())
			return;
		MenuAudioSelect();
		switch (optionsFocus) {
		case 0:
			optionsMenu = false;
			soundMenu = true;
			soundFocus = 0;
			break;
		case 1:
			optionsMenu = false;
			videoMenu = true;
			videoFocus = 0;
			break;
		case 2:
			// RebindingMenu.MenuItemBack brings the options back.
			optionsMenu = false;
			controlsOpen = true;
			rebindingMenu.enabled = true;
			rebindingMenu.Start();
			break;
		case 3:
			PlayerPrefs.SetInt("TurboRanking", RankedMatches() ? 0 : 1);
			break;
		case 4:
			optionsMenu = false;
			break;
		}
	}

	void SoundPage () {
		if (Back() || (soundFocus == 2 && Confirm())) {
			MenuAudioSelect();
			soundMenu = false;
			optionsMenu = true;
			return;
		}
		soundFocus = Navigate(soundFocus, 3);
		float step = MoveRight() ? 0.1f : (MoveLeft() ? -0.1f : 0);
		if (step == 0 || soundFocus == 2)
			return;
		if (soundFocus == 0) {
			ambienceVolume = Mathf.Clamp01(ambienceVolume + step);
			MenuAudioNav();
		} else {
			sfxVolume = Mathf.Clamp01(sfxVolume + step);
			MenuAudioNavSoundFX();
		}
		PlayerPrefs.SetFloat("ambienceVolume", ambienceVolume);
		PlayerPrefs.SetFloat("sfxVolume", sfxVolume);
	}

	void VideoPage () {
		if (Back() || (videoFocus == 2 && Confirm())) {
			MenuAudioSelect();
			videoMenu = false;
			optionsMenu = true;
			return;
		}
		videoFocus = Navigate(videoFocus, 3);
		if (videoFocus == 0) {
			int step = MoveRight() ? 1 : (MoveLeft() ? -1 : 0);
			if (step != 0) {
				screenResolution.selectedResolution = Mathf.Clamp(screenResolution.selectedResolution + step, 0, screenResolution.resolutions.Count - 1);
				MenuAudioNav();
			}
			if (Confirm()) {
				MenuAudioSelect();
				screenResolution.SetResolution();
			}
		} else if (videoFocus == 1 && Confirm()) {
			MenuAudioSelect();
			screenResolution.SetQuality();
			PlayerPrefs.SetInt("VideoSetting", screenResolution.videoQuality);
		}
	}

	void RankingPage () {
		// While DeleteProfileManager waits for "DELETE", the keys are its own.
		if (!allowNavigationInRankingList)
			return;
		if (Back()) {
			MenuAudioSelect();
			rankingScoreMenu = false;
			return;
		}
		List<string> names = pm.NamesByRanking();
		rankingFocus = Navigate(Mathf.Clamp(rankingFocus, 0, names.Count), names.Count + 1);
		if (Input.GetKeyDown(KeyCode.Delete) && rankingFocus < names.Count)
			deleteProfileManager.ConfirmDeleteProfile(names[rankingFocus]);
		if (rankingFocus == names.Count && Confirm()) {
			MenuAudioSelect();
			deleteProfileManager.StartCoroutine(deleteProfileManager.ConfirmDeleteList());
		}
	}

	void QuitPage () {
		if (Back()) {
			MenuAudioSelect();
			quit = false;
			return;
		}
		if (MoveLeft() || MoveRight()) {
			MenuAudioNav();
			quitYes = !quitYes;
		}
		if (Confirm()) {
			MenuAudioSelect();
			if (quitYes)
				Application.Quit();
			else
				quit = false;
		}
	}

	// One button a row, named after its text; the focused one is drawn lit and given the focus.
	void DrawList (string[] rows, int focus) {
		for (int i = 0; i < rows.Length; i++) {
			GUI.SetNextControlName(rows[i]);
			if (i == focus)
				GUILayout.Button(rows[i], lit);
			else
				GUILayout.Button(rows[i]);
		}
		GUI.FocusControl(rows[focus]);
	}

	public virtual void OnGUI () {
		if (!inMainMenu || controlsOpen)
			return;
		guiScale.GUIScale();
		GUI.skin = customSkin;
		GUI.depth = -4000;
		int x = AspectUtility.xOffset;
		int y = AspectUtility.yOffset;
		GUILayout.BeginArea(new Rect(x + 340, y + 250, 600, 400));
		GUILayout.BeginVertical();
		if (startMenu)
			DrawStart();
		else if (optionsMenu) {
			GUILayout.Label("OPTIONS", litLarge);
			DrawList(new string[] { "SOUND", "VIDEO", "CONTROLS", RankedMatches() ? "RANKED MATCHES ON" : "RANKED MATCHES OFF", "BACK" }, optionsFocus);
		} else if (soundMenu) {
			GUILayout.Label("SOUND", litLarge);
			DrawList(new string[] { "AMBIENCE", "SOUND FX", "BACK" }, soundFocus);
			GUILayout.HorizontalSlider(ambienceVolume, 0f, 1f);
			GUILayout.HorizontalSlider(sfxVolume, 0f, 1f);
		} else if (videoMenu) {
			GUILayout.Label("VIDEO", litLarge);
			string resolution = screenResolution.resolutions.Count == 0 ? "" : screenResolution.resolutions[screenResolution.selectedResolution].ToString();
			string quality = screenResolution.qualityNames[Mathf.Clamp(screenResolution.videoQuality, 0, screenResolution.qualityNames.Length - 1)];
			DrawList(new string[] { "RESOLUTION " + resolution, "QUALITY " + quality, "BACK" }, videoFocus);
		} else if (rankingScoreMenu)
			DrawRanking();
		else if (quit) {
			GUILayout.Label("QUIT?", litLarge);
			GUILayout.BeginHorizontal();
			DrawList(new string[] { "YES", "NO" }, quitYes ? 0 : 1);
			GUILayout.EndHorizontal();
		} else
			DrawList(mainItems, mainFocus);
		GUILayout.EndVertical();
		GUILayout.EndArea();
	}

	// The track strip: the chosen track lit between its neighbours, the outer two only where the
	// list has them (leftEnd, rightEnd); then the gravity that up and down change.
	void DrawStart () {
		GUILayout.Label("SELECT TRACK", litLarge);
		string[] levels = levelSelector.listOfLevels;
		int selection = levelSelector.selection;
		GUILayout.BeginHorizontal();
		for (int i = selection - 2; i <= selection + 2; i++) {
			if ((i == selection - 2 && leftEnd) || (i == selection + 2 && rightEnd) || levels[i] == "")
				continue;
			if (i == selection)
				GUILayout.Button(levels[i], lit);
			else
				GUILayout.Label(levels[i]);
		}
		GUILayout.EndHorizontal();
		if (selection < levelSelector.levelPictures.Length)
			GUI.DrawTexture(new Rect(AspectUtility.xOffset + 540, 120, 200, 112), levelSelector.levelPictures[selection]);
		GUILayout.Label("GRAVITY " + GameManagerScript.gravity, lit);
	}

	void DrawRanking () {
		GUILayout.Label("RANKING", litLarge);
		GUILayout.Label("RANK  NAME  SCORE  PLAYED  WON  LOST  TIED");
		List<string> names = pm.NamesByRanking();
		string[] rows = new string[names.Count + 1];
		ConfigManager cfg = pm.cfg;
		for (int i = 0; i < names.Count; i++) {
			float[] p = ProfilesManager.profilesDic[names[i]];
			rows[i] = string.Format("{0}.  {1}  {2:0.0}  {3}  {4}  {5}  {6}", i + 1, names[i], p[(int)cfg.iRankingScore],
				p[(int)cfg.iGamesPlayed], p[(int)cfg.iGamesWon], p[(int)cfg.iGamesLost], p[(int)cfg.iGamesTied]);
		}
		rows[names.Count] = "CLEAR LIST";
		DrawList(rows, Mathf.Clamp(rankingFocus, 0, names.Count));
		if (deleteProfileManager.userMustTypeDelete)
			GUILayout.Label(deleteProfileManager.deleteText, lit);
	}
}

using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A player's choice of profile at the start of a ranked match, over that player's half of the
/// screen: the saved names, best ranking first, and a NEW PROFILE row. The player's own up and down
/// keys move, its fire 1 key chooses; on NEW PROFILE the typed characters make the name (Backspace
/// deletes, Return confirms). A choice tells the GameManagerScript that this player is ready.
/// ProfileSelectionMenu1 and ProfileSelectionMenu2 are the two players' menus.
/// </summary>
public abstract class ProfileSelectionMenu : MonoBehaviour {

	public string playerName;
	public GUISkin customSkin;
	public GUIStyle lit;
	public GUIStyle litLarge;
	internal GameManagerScript gm;
	internal ProfilesManager pm;
	internal AspectUtility guiScale;
	internal int focus;
	internal bool typing;
	internal string typedName = "";

	protected abstract int Player { get; }
	// True while the player chooses.
	protected abstract bool Open { get; set; }

	public virtual void Awake () {
		gm = (GameManagerScript)GetComponent(typeof(GameManagerScript));
		pm = (ProfilesManager)GetComponent(typeof(ProfilesManager));
		guiScale = (AspectUtility)GameObject.FindWithTag("ScreenResolution").GetComponent(typeof(AspectUtility));
	}

	public virtual void Start () {
		playerName = ((ConfigManager)GetComponent(typeof(ConfigManager))).defaultNamePlayer[Player];
	}

	// Read after every Update, so the key that makes the choice is not also taken by the ship.
	public virtual void LateUpdate () {
		if (!Open)
			return;
		List<string> names = pm.NamesByRanking();
		if (typing) {
			foreach (char c in Input.inputString) {
				if (c == '\b') {
					if (typedName.Length != 0)
						typedName = typedName.Substring(0, typedName.Length - 1);
				} else if (c == '\n' || c == '\r') {
					if (typedName.Length != 0)
						Choose(typedName);
				} else {
					typedName += c;
				}
			}
			return;
		}
		if (Input.GetKeyDown(Player == 1 ? gm.pc1keyUp : gm.pc2keyUp))
			focus = (focus + names.Count) % (names.Count + 1);
		if (Input.GetKeyDown(Player == 1 ? gm.pc1keyDown : gm.pc2keyDown))
			focus = (focus + 1) % (names.Count + 1);
		if (Input.GetKeyDown(Player == 1 ? gm.pc1keyFire1 : gm.pc2keyFire1)) {
			if (focus < names.Count) {
				Choose(names[focus]);
			} else {
				typing = true;
				typedName = "";
			}
		}
	}

	public virtual void Choose (string name) {
		playerName = name;
		Open = false;
		typing = false;
		StartCoroutine(gm.SetPlayerName(Player, name));
		StartCoroutine(gm.PlayerIsReady(Player, true));
	}

	public virtual void OnGUI () {
		if (!Open)
			return;
		guiScale.GUIScale();
		GUI.skin = customSkin;
		GUI.depth = -4000;
		List<string> names = pm.NamesByRanking();
		GUILayout.BeginArea(new Rect(AspectUtility.xOffset + (Player == 1 ? 220 : 860), 150, 200, 420));
		GUILayout.BeginVertical();
		GUILayout.Label("PLAYER " + Player + " PROFILE", litLarge);
		GUILayout.Space(20);
		for (int i = 0; i < names.Count; i++) {
			if (focus == i)
				GUILayout.Button(names[i], lit);
			else
				GUILayout.Button(names[i]);
		}
		if (typing)
			GUILayout.Label("NAME: " + typedName + "_", lit);
		else if (focus == names.Count)
			GUILayout.Button("NEW PROFILE", lit);
		else
			GUILayout.Button("NEW PROFILE");
		GUILayout.EndVertical();
		GUILayout.EndArea();
	}
}

using UnityEngine;
using System.Collections;

[System.Serializable]
public class DeleteProfileManager : MonoBehaviour {

	public GameManagerScript gm;
	public MainMenu mm;
	public ProfilesManager pm;
	/// <summary>
	/// While true, Update feeds each frame's typed characters into guiText.text and OnGUI draws
	/// that text; it is the switch between normal menu use and the confirmation prompt.
	/// </summary>
	internal bool userMustTypeDelete = false;
	internal string deleteTextField = null;
	internal string selectedName = null;
	internal string profileToDelete = null;
	internal string deleteMode = null;
	
	internal int x = 0;
	internal int y = 0;
	
	internal string deleteText = null;
	internal string deleteText_Profile = null;
	internal string deleteText_List = null;
	
	public virtual void  Awake (){
		// MainMenu must sit on this GameObject, and an object tagged GameManager must carry both
		// ProfilesManager and GameManagerScript.
		mm = (MainMenu) gameObject.GetComponent(typeof(MainMenu));
		pm = (ProfilesManager) GameObject.FindWithTag("GameManager").GetComponent(typeof(ProfilesManager));
		gm = (GameManagerScript) GameObject.FindWithTag("GameManager").GetComponent(typeof(GameManagerScript));
	}
	
	public virtual void  Start (){
	
	}
	
	public virtual void  ConfirmDeleteProfile ( string selectedName  ){
		// A request made while a prompt is already open is ignored, so the first target and mode
		// stay in place.
		if (userMustTypeDelete == false) {
			guiText.text = string.Empty;
			profileToDelete = selectedName;
			deleteMode = "profile";
			deleteText = "Type 'DELETE' to remove player " + selectedName + " .";
			userMustTypeDelete = true;
		}
	}
	
	public virtual IEnumerator  ConfirmDeleteList (){
		if (userMustTypeDelete == false) {
			guiText.text = string.Empty;
			deleteMode = "list"; 
			deleteText = "Type 'DELETE' to clear the ENTIRE LIST.";
			// Typing capture starts only after 0.2 seconds, so keys pressed in that interval are
			// not read into the prompt.
			yield return new WaitForSeconds (0.2f);
			userMustTypeDelete = true;
		}
	}
	
	public virtual void  Update (){
		if (userMustTypeDelete == true) {
			UserMustTypeDelete ();
			// Because && binds tighter than ||, Escape alone cancels, while the gamepad B button
			// cancels only when gamepadMenuPressBAllowed is set.
			if (Input.GetKeyDown ("escape") || mm.buttonB == true && mm.gamepadMenuPressBAllowed == true) {
				mm.gamepadMenuPressBAllowed = false;
				userMustTypeDelete = false;
				mm.allowNavigationInRankingList = true;
				mm.MenuAudioSelect ();
			}
		}
	
	}

	public virtual void  OnGUI (){
		x = AspectUtility.xOffset;
		y = AspectUtility.yOffset;


		mm.guiScale.GUIScale();

		GUI.skin = mm.customSkin;	
		
		if (userMustTypeDelete == true) {
		// The label is centred 150 units wide, 50 units above the bottom of the unscaled reference
		// size, and shows the typed text.
		GUI.BeginGroup(new Rect(0, 0, mm.guiScale.originalWidth, mm.guiScale.originalHeight));

			// DELETE TEXT:
			GUI.Label (new Rect(mm.guiScale.originalWidth/2-75, mm.guiScale.originalHeight -50,150,20), guiText.text, mm.litFocusLarge);
		
		GUI.EndGroup();
		}
	}
	
	/// <summary>
	/// Runs every frame while the prompt is open, keeping ranking-list navigation locked.
	/// </summary>
	public virtual void  UserMustTypeDelete (){
		mm.allowNavigationInRankingList = false;
		foreach (char c in Input.inputString) {
			// Backspace on empty text does nothing.
			if (c == "\b"[0]) {
				if (guiText.text.Length != 0) {
					guiText.text = guiText.text.Substring(0, guiText.text.Length - 1);
					}
				} else {
					if (c == "\n"[0] || c == "\r"[0]) {
						// Only exact "DELETE" or "delete" confirms; any other text, such as
						// "Delete", is wiped on Enter.
						if (guiText.text == "DELETE" || guiText.text == "delete") {
							StartCoroutine(ExecuteDelete (deleteMode));
						} else {
							guiText.text = string.Empty;	
						}	
					} else {								
						guiText.text += c;
					}
				}	
			}
	}
	
	
	public virtual IEnumerator  ExecuteDelete ( string deleteMode  ){
		if (deleteMode == "profile") {
			pm.DeleteProfile (profileToDelete);
		} else if (deleteMode == "list") {
			pm.DeleteProfilesList ();
			}
		
		// Clearing the flag first stops Update from reading input, while navigation stays locked
		// another 0.5 seconds.
		userMustTypeDelete = false;
		yield return new WaitForSeconds (0.5f);
		mm.allowNavigationInRankingList = true;
		
	}
	
	public virtual void  Main (){
	
	}
}

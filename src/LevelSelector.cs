/*
 * Runs a horizontal level-picker menu. Each frame, while the main menu's start-menu and selector
 * flags are set, arrow keys or the gamepad stick move `selection` and `scroll` together by one
 * step, and Return or the A button starts loading the selected level. Every move or press sets the
 * main menu's matching gamepad flag to false, so one stick push gives one step. Loading fades
 * music and screen for 1.5 seconds, enables the escape menu, stops music, then changes scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class LevelSelector : MonoBehaviour {
	
	public MainMenu mainMenu;
	public MusicPlayer musicPlayer;
	
	/// <summary>
	/// With these seven entries, moving right stops at selection 5 and scroll 4, and moving left
	/// stops at selection 1 and scroll 0.
	/// </summary>
	public string[] listOfLevels = new string[] { "", "ShowDown", "Caved In", "CogWheels", "Likvidous", "Underground", "" };
	
	public int selection;
	
	public int scroll;
	public int itemsLength;
	
	public Texture[] levelPictures;
	
	public void Awake() {
		mainMenu = (MainMenu)GameObject.FindWithTag("MainMenu").GetComponent(typeof(MainMenu));
		musicPlayer = (MusicPlayer)GameObject.Find("MusicPlayer").GetComponent(typeof(MusicPlayer));
	}
	
	public void Update() {
		// With seven entries this is clamped to 2; with three or fewer it keeps the array length.
		itemsLength = listOfLevels.Length;
		if (itemsLength > 3)
			itemsLength = Mathf.Clamp(itemsLength, 0, 2);
		
		
		if (mainMenu.startMenu == true && mainMenu.selector == true) {
			// `&&` binds tighter than `||`, so a key press counts even when the gamepad flag is
			// false.
			if (Input.GetKeyDown(KeyCode.RightArrow) || mainMenu.gamepadLeftStick.x > 0.3f && mainMenu.gamepadMenuMoveXAllowed == true) {
				
				mainMenu.gamepadMenuMoveXAllowed = false;
				
				// The return leaves Update for this frame, so leftEnd and rightEnd are not
				// refreshed until the next frame.
				if (selection == listOfLevels.Length-2 && scroll == listOfLevels.Length-3) {
					return;
				}
				
				++this.selection;
				++this.scroll;
				
				//for audio
				MenuNavHorizAudio();
				
			}
			
			if (Input.GetKeyDown(KeyCode.LeftArrow) || mainMenu.gamepadLeftStick.x < -0.3f && mainMenu.gamepadMenuMoveXAllowed == true) {
				mainMenu.gamepadMenuMoveXAllowed = false;
				
				if (selection == 1 && scroll == 0) {
					return;
				}
				--this.selection;
				--this.scroll;
				
				//for audio
				MenuNavHorizAudio();
				
			}
			if (Input.GetKeyDown("return") || mainMenu.buttonA == true && mainMenu.gamepadMenuPressAAllowed == true) {
				mainMenu.gamepadMenuPressAAllowed = false;
				
				StartCoroutine(LoadSelectedLevel(selection));
				
			}
		}
		
		// For example, selection 2 sets leftEnd, and with seven entries selection 4 or more sets
		// rightEnd.
		if (selection <= 2)
			mainMenu.leftEnd = true;
		else
			mainMenu.leftEnd = false;
		
		if (selection >= listOfLevels.Length-3)
			mainMenu.rightEnd = true;
		else
			mainMenu.rightEnd = false;
	}
	
	public IEnumerator LoadSelectedLevel(int loadSelection) {
		
		StartCoroutine(musicPlayer.FadeAudio(1.5f, Fade.Out));
		((FadeWholeScreen)GameObject.FindWithTag("GameManager").GetComponent(typeof(FadeWholeScreen))).fadeOut();
		yield return new WaitForSeconds(1.5f);
		
		((EscapeMenu)GameObject.FindWithTag("GameManager").GetComponent(typeof(EscapeMenu))).enabled = true;
		musicPlayer.audio.Stop();
		musicPlayer.isPlaying = false;
		// The scene index is one past the selection, so selection 1 loads scene index 2.
		Application.LoadLevel(loadSelection+1);
	}
	
	public void MenuNavHorizAudio() {
		mainMenu.audio.clip = mainMenu.menuNavHoriz;
		mainMenu.audio.Play();
	}
	
	public IEnumerator LoadTutorialTrack() {
		
		StartCoroutine(musicPlayer.FadeAudio(1.5f, Fade.Out));
		((FadeWholeScreen)GameObject.FindWithTag("GameManager").GetComponent(typeof(FadeWholeScreen))).fadeOut();
		yield return new WaitForSeconds(1.5f);
		
		((EscapeMenu)GameObject.FindWithTag("GameManager").GetComponent(typeof(EscapeMenu))).enabled = true;
		musicPlayer.audio.Stop();
		musicPlayer.isPlaying = false;
		
		// Runs the same fade sequence as LoadSelectedLevel but loads a scene by name.
		Application.LoadLevel("SceneX - TutorialTrack");
	}
}

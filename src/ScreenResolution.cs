using UnityEngine;
using System;
using System.Collections.Generic;
		
[System.Serializable]
public class ScreenResolution : MonoBehaviour {

	public MainMenu mainMenu;							// Script stuff \\
	public ConfigManager cfg;

	public Resolution[] allResolutions;					// var that is supposed to display all the possible screen resolutions \\
	public List<Resolution> resolutions = new List<Resolution>();			// var that mostly filters out the relevant resolutions for this game \\
	public Resolution recommended;    					// var to store the computers recommended resolution (fairly certain when i use this it asks the OS) \\
	public static bool cachedRes;						// var that determines whether or not i need to cache the set resolution from last the time i ran the program \\
	public bool fullScreen = true;						// var set to full screen as a default value \\
	public int selectedResolution;						// this is what determines the selected resolution \\
	public int totalResolutions;							// this is the total possible resolution options \\
	public string currentResolution;						// stores the index values of the current resolution \\
	public static int curResWidth;
	public static int curResHeight;								// these two are for use in the cache only \\
	public int videoQuality;
	public string[] qualityNames;
	internal int vQint;
	public bool tjek = true;
	
	public void Awake () {
	
	mainMenu = GameObject.FindWithTag("MainMenu").GetComponent<MainMenu>();
	cfg = GameObject.FindWithTag("GameManager").GetComponent<ConfigManager>();
	qualityNames = QualitySettings.names;
	// Index of the highest quality level; SetQuality wraps around to 0 after it.
	vQint = qualityNames.Length - 1;
	
	}
	
	public void Update () {
	// The saved settings are read once each time the video menu opens; tjek resets when the menu
	// closes.
	if (mainMenu.videoMenu)
	{
	if (tjek)
	{
	// As in Start, a saved index out of range for this display's list is not used.
	if (PlayerPrefs.GetInt ("Resolution") < resolutions.Count)
	selectedResolution = PlayerPrefs.GetInt ("Resolution");
	videoQuality = PlayerPrefs.GetInt("VideoSetting");
	tjek = false;
	}
	}
	else tjek = true;
	}
	
		public void Start () {
		
		if (PlayerPrefs.HasKey("VideoSetting"))
		{
		videoQuality = PlayerPrefs.GetInt("VideoSetting");
		QualitySettings.SetQualityLevel(videoQuality);
		}
		
		else PlayerPrefs.SetInt("VideoSetting",3);
		
		allResolutions = Screen.resolutions;

		foreach (Resolution value in allResolutions){					// for loop to go through all the possible resolutions \\
			// Resolutions smaller than 832 by 468 are left out of the choices.
			if (value.width <832 || value.height <468){     			// find any resolutions that result in a larger than 1.2 MB texture  \\
				continue;												// explanation necessary because the unity resolution list doesnt take the screen actual size into account \\
			}
			resolutions.Add(value);										// add them to the new "filtered" resolution list so that we can display a shorter list of choices \\
		}

		totalResolutions = resolutions.Count;							// Set the new list of resolutions to a count of their total number \\

		// The list is filled in every scene, so SetResolution works outside the main menu too.
		if (Application.loadedLevelName == cfg.levelName_MainMenu)
		{

		// curResWidth and curResHeight start at 0 and are only set further down, so this matches
		// nothing on a first run. They are static, so a later load finds the cached resolution.
		for (int x = 0; x < resolutions.Count; x++)						// Set the width and height for the current resolution \\
			if(resolutions[x].width == curResWidth)						// ugliest shit ever, had to do with the fact that it didnt want to let me set index values \\
 			if(resolutions[x].height == curResHeight)					// NOTE: this setting is done from the cached values, not as a default \\
				selectedResolution = x;									// Set the current resolution wehn the game starts \\

		// Check to see if there is a stored resolution set variable already in the items list
		
		// A saved index out of range for this display's list counts as none saved.
		if (PlayerPrefs.HasKey("Resolution") && PlayerPrefs.GetInt("Resolution") < resolutions.Count)	// if there is... (this if/else statement manages loading screen res vs. cheching a res) \\
		{
		selectedResolution = PlayerPrefs.GetInt("Resolution");			// retrieve that value \\
		currentResolution = resolutions[selectedResolution].width + "*" + resolutions[selectedResolution].height;
		}
		else															// if the game doesnt know what resolution we already set \\
		{
		recommended = Screen.currentResolution;							// fill this var with the native resolution (asks the OS computer i think) \\
		// With no saved index, selectedResolution is 0 unless the loop above matched the cached
		// resolution, so on a first run this applies the smallest allowed entry first.
		Screen.SetResolution(resolutions[selectedResolution].width,resolutions[selectedResolution].height, fullScreen);
																		// sets the loading screen to the set resolution var and fullscreen \\
																		// set here to allow for full screen and detecting aspect ratio changes \\
		if(cachedRes != true)											// for the first time this program is run \\
            {
            // Replaces the resolution just set with the native one reported before either call.
            Screen.SetResolution(recommended.width,recommended.height, fullScreen);
                                                                        // Sets the resolution to native resolution to avoid stupid shit \\
            
            currentResolution = Screen.currentResolution.width + "*" + Screen.currentResolution.height;
            																// Cache the native resolution \\
            curResWidth = Screen.currentResolution.width;
			curResHeight = Screen.currentResolution.height;
			cachedRes = true;
            }
		}
		}

		// This added bit is mear black slight hack to allow the fog to occur properly on start rather than having to resize at runtime
		if (Application.loadedLevelName != "Scene 0 - MainMenu")
		{
		// Outside the main menu all three camera setups run at start.
		AspectUtility.SetCamera();
		AspectUtilityRight.SetCamera();
		AspectUtilityLeft.SetCamera();
		}
		}
		
		public void SetResolution()
		{
		Screen.SetResolution(resolutions[selectedResolution].width, resolutions[selectedResolution].height, fullScreen); 	
		//while the arguments are incredibly straightforward, it is important to take the double under value listed above as there is
		//no 'simple' method to exclude window tool bar size, nor is it guaranteed to appear the same size every computer
		
		PlayerPrefs.SetInt ("Resolution", selectedResolution);
			//stores the selected resolution variable, allowing the game to call back upon it, the OnCurrentResolution OnClick function
			//and also retrieving the selected resolution from our items (resolutions list)
			
			//in retrospect, i could possibly just have the game recall the resolution when it needs it based on
			//this same index value, but there is some benefit to having it stored in memory as possibly avoiding
			//poor gpu performance
		
		if (resolutions[selectedResolution].width + "*" + resolutions[selectedResolution].height == currentResolution) return;
		currentResolution = resolutions[selectedResolution].width + "*" + resolutions[selectedResolution].height;
		
		if (Application.loadedLevelName != "Scene 0 - MainMenu")
		{
		AspectUtility.SetCamera();
		AspectUtilityRight.SetCamera();
		AspectUtilityLeft.SetCamera();	
		}
		else
		AspectUtility.SetCamera();
		}
		
		public void SetQuality()
		{
		
		// Steps up one quality level, wrapping to 0 after the top; this choice is not saved here.
		if (videoQuality < vQint)
		{
		QualitySettings.IncreaseLevel(true);
		videoQuality = videoQuality + 1;
		}
		
		else if (videoQuality == vQint)
		{
		videoQuality = 0;
		QualitySettings.SetQualityLevel(videoQuality);
		}
	}
}

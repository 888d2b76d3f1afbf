/*
 * Covers the screen with a texture that fades away, then after timer seconds fades it back in and
 * loads the main menu scene. OnGUI moves the shared alpha along fadeDir on every GUI pass, and the
 * coroutine calls fadeOut to reverse that direction.
 */
using UnityEngine;
using System.Collections;


[System.Serializable]
public class Credits : MonoBehaviour {

	public int timer;


	public Texture2D fadeOutTexture;
	//  texture to fade
	public float fadeSpeed = 1.0f;
	//  fade speed
	public float alpha = 1.0f; 
	//  texture's alpha value between 0 and 1
	private float fadeDir  = -1;

	public void  Start ()
	{
			StartCoroutine("LoadMainMenu");
	}

	public IEnumerator LoadMainMenu () {
		yield return new WaitForSeconds(timer);
			fadeOut();
			yield return new WaitForSeconds(1.5f);
			Application.LoadLevel("Scene 0 - MainMenu");
	}

	
	public void  OnGUI (){
		// Starting at alpha 1 with fadeDir -1 and speed 1, the overlay turns fully transparent in
		// about one second, and Clamp01 keeps alpha between 0 and 1.
		alpha += fadeDir * fadeSpeed * Time.deltaTime;
		alpha = Mathf.Clamp01(alpha);
		
		//Fade image and set depth
		Color newColor = GUI.color;
		newColor.a = alpha;
		GUI.color = newColor;

		GUI.depth = -5000;
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fadeOutTexture);
	}

	
	/// <summary>
	/// Alpha now rises at 0.5 per second, so during the coroutine's 1.5 second wait it climbs from
	/// 0 to 0.75 before the scene loads.
	/// </summary>
	public void  fadeOut (){
		fadeSpeed = 0.5f;
		fadeDir = 1;
	}

}

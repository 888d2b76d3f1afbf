/*
 * Shows a full-screen texture that fades from opaque to clear, starts fading back in after four
 * seconds, and loads the main menu scene once waitTime has passed.
 */
using UnityEngine;
using System.Collections;

public class IntroMovie : MonoBehaviour {

	public float waitTime;
	public Texture2D fadeOutTexture;
	public float fadeSpeed = 1f;
	public float alpha = 1f;
	private float fadeDir = -1;
	// Use this for initialization
	public virtual void  Start ()
	{
		this.StartCoroutine(this.fadeOut());
		// Invoke finds the method by name, so renaming LoadMainMenu breaks the scene load.
		this.Invoke("LoadMainMenu", this.waitTime);
	}
	
	public virtual void  LoadMainMenu ()
	{
		Application.LoadLevel("Scene 0 - MainMenu");
	}
	
	public virtual void  OnGUI ()
	{
		this.alpha += ((this.fadeDir * this.fadeSpeed) * Time.deltaTime);
		this.alpha = Mathf.Clamp01(this.alpha);
		Color tempColor = GUI.color;
		tempColor.a = this.alpha;
		GUI.color = tempColor;
		GUI.depth = -5000;
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), this.fadeOutTexture);
	}
	
	public virtual void  fadeIn ()
	{
		this.fadeDir = -1;
	}
	
	public virtual IEnumerator fadeOut ()
	{
		yield return new WaitForSeconds(4);
		this.fadeDir = 1;
	}
	
	public virtual void  SemiFadeOut ()
	{
		this.fadeDir = 1;
		// Alpha starts from at most 0.2, so the cover fades back in from nearly clear.
		this.alpha = Mathf.Clamp(this.alpha, 0, 0.2f);
	}
	
	public virtual void  Main () {}
}

using UnityEngine;

/// <summary>
/// A full-screen overlay, the pattern of IntroMovie and Credits: the scene fades in from it at the
/// start, and fadeOut turns it opaque again before a scene change.
/// </summary>
public class FadeWholeScreen : MonoBehaviour {

	public Texture2D fadeOutTexture;
	public float fadeSpeed = 1f;
	public float alpha = 1f;
	// -1 clears the overlay, 1 covers the screen.
	private float fadeDir = -1;

	public virtual void OnGUI () {
		this.alpha += ((this.fadeDir * this.fadeSpeed) * Time.deltaTime);
		this.alpha = Mathf.Clamp01(this.alpha);
		Color tempColor = GUI.color;
		tempColor.a = this.alpha;
		GUI.color = tempColor;
		GUI.depth = -5000;
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), this.fadeOutTexture);
	}

	public virtual void fadeOut () {
		this.fadeDir = 1;
	}
}

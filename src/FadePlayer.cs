using UnityEngine;
using System.Collections;

/// <summary>
/// An overlay over one player's half of the screen, clear during play: fadeOut darkens it while
/// the ship respawns and fadeIn clears it again. The pattern of IntroMovie and Credits;
/// FadePlayer1 and FadePlayer2 cover the left and the right half.
/// </summary>
public abstract class FadePlayer : MonoBehaviour {

	public Texture2D fadeOutTexture;
	public float fadeSpeed = 1f;
	public float alpha = 0f;
	// -1 clears the overlay, 1 covers the half.
	private float fadeDir = -1;

	// Where the half starts, in screen pixels.
	protected abstract float HalfX { get; }

	public virtual void OnGUI () {
		this.alpha += ((this.fadeDir * this.fadeSpeed) * Time.deltaTime);
		this.alpha = Mathf.Clamp01(this.alpha);
		Color tempColor = GUI.color;
		tempColor.a = this.alpha;
		GUI.color = tempColor;
		GUI.depth = -4500;
		GUI.DrawTexture(new Rect(HalfX, 0, Screen.width / 2, Screen.height), this.fadeOutTexture);
	}

	public virtual IEnumerator fadeOut () {
		this.fadeDir = 1;
		yield return null;
	}

	public virtual void fadeIn () {
		this.fadeDir = -1;
	}
}

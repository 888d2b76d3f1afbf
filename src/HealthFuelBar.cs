/*
 * Draws a screen-space health bar and a fuel meter with two needles, one per ship; Update turns
 * each ship's fuel into a needle angle and OnGUI applies it as a rotation about a fixed pivot.
 */
using UnityEngine;

public class HealthFuelBar : MonoBehaviour {

	public Texture2D _healthBar;
	public Texture2D _needle;
	public Texture2D _fuelMeter;
	public float needle1Rotate;
	public float needle2Rotate;
	public ShipController guiPlayer1;
	public ShipController guiPlayer2;
	public int guiplayer1Health;
	public int guiplayer2Health;
	

	
	public virtual void Start () {
		this.guiPlayer1 = ((ShipController)(GameObject.FindWithTag("Player1").GetComponent(typeof(ShipController))));
		this.guiPlayer2 = ((ShipController)(GameObject.FindWithTag("Player2").GetComponent(typeof(ShipController))));
	}
	
	public virtual void Update () {
		// 1.8 degrees per unit of fuel: 100 fuel turns the needle 180 degrees, 50 fuel turns it
		// 90.
		this.needle1Rotate = (this.guiPlayer1.fuel * 1.8f);
		this.needle2Rotate = (this.guiPlayer2.fuel * 1.8f);
	}
	
	public virtual void OnGUI () {
		// The cast truncates: health 37.6 gives a 75-pixel bar.
		this.guiplayer1Health = (int)(this.guiPlayer1.health * 2);
		this.guiplayer2Health = (int)(this.guiPlayer2.health * 2);
		GUI.depth = 1;
		GUI.DrawTexture(new Rect(450, (Screen.height - 35), guiplayer1Health, 25), this._healthBar);
		GUI.DrawTexture(new Rect(20, (Screen.height - 35), 50, 30), this._fuelMeter);
		GUI.depth = 0;
		// Saved before any rotation so the second needle can start from the unrotated matrix.
		Matrix4x4 matrix = GUI.matrix;
		GUIUtility.RotateAroundPivot(needle1Rotate, new Vector2(30, (Screen.height - 10)));
		GUI.Label(new Rect(10, (Screen.height - 35), 30, 30), this._needle);
		GUI.depth = 0;
		// The first rotation is undone, so this needle turns by its own angle around its own pivot.
		GUI.matrix = matrix;
		GUIUtility.RotateAroundPivot(needle2Rotate, new Vector2(((Screen.width / 2) + 50), (Screen.height - 10)));
		GUI.Label(new Rect(((Screen.width / 2) + 30), (Screen.height - 35), 30, 30), this._needle);
	}
	
	public virtual void Main () {
	}
}

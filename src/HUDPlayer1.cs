/*
 * Draws player 1's HUD in a 640-wide group on the left, shifted by the aspect utility's x offset:
 * a top bar with the profile name and ships-left icons, and a bottom bar with health, fuel, ammo
 * and missile gauges. Awake looks up the tagged screen-resolution, game-manager and Player1
 * objects, so they must exist when this object wakes. Update copies and scales the ship's values
 * into the guiplayer1 fields each frame, and OnGUI draws the gauges only from those fields.
 */
using UnityEngine;

public class HUDPlayer1 : MonoBehaviour {

	public Texture2D shipsLeft;
	public Texture2D shipsLeftEmpty;
	public Texture2D _black;
	public GameManagerScript pl1Ships;
	public Texture2D healthFuelborder;
	public Texture2D healthBar;
	public Texture2D fuelBar;
	public Texture2D ammoBar;
	public Texture2D missilesBar;
	public Texture2D healthIcon;
	public Texture2D fuelTankIcon;
	public Texture2D ammoIcon;
	public Texture2D missilesIcon;
	public Texture2D _topBar;
	public GUIStyle theFont;
	public ShipController guiPlayer1;
	/// <summary>
	/// Gauge widths in pixels, filled by Update and read by OnGUI; each is how many pixels of its
	/// 200-pixel bar stay coloured.
	/// </summary>
	public float guiplayer1Health;
	public float guiplayer1Fuel;
	public float guiplayer1Ammo;
	public float guiplayer1Missiles;
	//newProfileSelction//
	public string playerName = "PLAYER1";
	public AspectUtility guiScale;
	public ProfileSelectionMenu1 profileSelectionMenu1;
	
	
	#region gui profile//
	
	public virtual void Awake () {
		this.guiScale = ((AspectUtility)(GameObject.FindWithTag("ScreenResolution").GetComponent(typeof(AspectUtility))));
		this.pl1Ships = ((GameManagerScript)(GameObject.FindWithTag("GameManager").GetComponent(typeof(GameManagerScript))));
		this.guiPlayer1 = ((ShipController)(GameObject.FindWithTag("Player1").GetComponent(typeof(ShipController))));
		this.profileSelectionMenu1 = ((ProfileSelectionMenu1)(GameObject.FindWithTag("GameManager").GetComponent(typeof(ProfileSelectionMenu1))));
	}
	
	#endregion
	
	public virtual void Update () {
		this.playerName = this.profileSelectionMenu1.playerName;
		// Fuel and health are doubled so a value of 100 spans the full 200-pixel bar; ammo is used
		// as is, and missiles are scaled by 25 in OnGUI.
		this.guiplayer1Fuel = (this.guiPlayer1.fuel * 2);
		this.guiplayer1Health = (this.guiPlayer1.health * 2);
		this.guiplayer1Ammo = this.guiPlayer1.ammoCount;
		this.guiplayer1Missiles = this.guiPlayer1.missileCount;
		// The negated comparison sends NaN as well as negative health to 0, so the mask never
		// starts left of the bar.
		if(!(this.guiPlayer1.health >= 0)) {
			this.guiplayer1Health = 0;
		}
		if(!(this.guiplayer1Missiles >= 0)) {
			this.guiplayer1Missiles = 0;
		}
	}
	
	public virtual void OnGUI () {
		int xDif = AspectUtility.xOffset;
		int yDif = AspectUtility.yOffset;
		this.guiScale.GUIScale();
		// Lower depth values draw on top of other OnGUI scripts, keeping this HUD above them.
		GUI.depth = -2000;
		GUI.BeginGroup(new Rect(xDif + 0, 0, 640, 720));
	//top bar//
		//background//
		GUI.DrawTexture(new Rect(0, 0, 640, 50), this._topBar);
		GUI.Label(new Rect(10, 15, 150, 20), this.playerName, this.theFont);
	//bottom bar//
		//background//
		GUI.DrawTexture(new Rect(0, this.guiScale.originalHeight - 50, 640, 50), this._topBar);
		// Draws one icon per remaining ship, leftward from x 600 in 25-pixel steps at y 15, the
		// row of the name label; 3 ships put icons at 600, 575 and 550, and counts outside 0 to 5
		// draw none.
		switch(this.pl1Ships.player1ShipsLeft) {
			case 5:
				GUI.DrawTexture(new Rect(600, 15, 20, 20), this.shipsLeft);
				GUI.DrawTexture(new Rect(575, 15, 20, 20), this.shipsLeft);
				GUI.DrawTexture(new Rect(550, 15, 20, 20), this.shipsLeft);
				GUI.DrawTexture(new Rect(525, 15, 20, 20), this.shipsLeft);
				GUI.DrawTexture(new Rect(500, 15, 20, 20), this.shipsLeft);
				break;
			case 4:
				GUI.DrawTexture(new Rect(600, 15, 20, 20), this.shipsLeft);
				GUI.DrawTexture(new Rect(575, 15, 20, 20), this.shipsLeft);
				GUI.DrawTexture(new Rect(550, 15, 20, 20), this.shipsLeft);
				GUI.DrawTexture(new Rect(525, 15, 20, 20), this.shipsLeft);
				break;
			case 3:
				GUI.DrawTexture(new Rect(600, 15, 20, 20), this.shipsLeft);
				GUI.DrawTexture(new Rect(575, 15, 20, 20), this.shipsLeft);
				GUI.DrawTexture(new Rect(550, 15, 20, 20), this.shipsLeft);
				break;
			case 2:
				GUI.DrawTexture(new Rect(600, 15, 20, 20), this.shipsLeft);
				GUI.DrawTexture(new Rect(575, 15, 20, 20), this.shipsLeft);
				break;
			case 1:
				GUI.DrawTexture(new Rect(600, 15, 20, 20), this.shipsLeft);
				break;
			case 0:
				break;
		}
		GUI.DrawTexture(new Rect(71, this.guiScale.originalHeight - 44, 16, 16), this.healthIcon);
	//health//
		//background//
		GUI.DrawTexture(new Rect(98, this.guiScale.originalHeight - 43, 200, 14), this.healthBar, ScaleMode.StretchToFill);
		//mask//
		GUI.DrawTexture(new Rect((98 + this.guiplayer1Health), this.guiScale.originalHeight - 43, 200, 14), this._black, ScaleMode.ScaleAndCrop);
		//border//
		GUI.DrawTexture(new Rect(96, this.guiScale.originalHeight - 45, 204, 18), this.healthFuelborder);
		GUI.DrawTexture(new Rect(71, this.guiScale.originalHeight - 22, 16, 16), this.fuelTankIcon);
	//fuel//
		//background//
		GUI.DrawTexture(new Rect(98, this.guiScale.originalHeight - 21, 200, 14), this.fuelBar, ScaleMode.StretchToFill);
		//mask//
		GUI.DrawTexture(new Rect((98 + this.guiplayer1Fuel), this.guiScale.originalHeight - 21, 200, 14), this._black, ScaleMode.ScaleAndCrop);
		//border//
		GUI.DrawTexture(new Rect(96, this.guiScale.originalHeight - 23, 204, 18), this.healthFuelborder);
		GUI.DrawTexture(new Rect(330, this.guiScale.originalHeight - 44, 16, 16), this.ammoIcon);
	//ammo//
		//background//
		GUI.DrawTexture(new Rect(357, this.guiScale.originalHeight - 43, 200, 14), this.ammoBar, ScaleMode.StretchToFill);
		//mask//
		GUI.DrawTexture(new Rect((357 + this.guiplayer1Ammo), this.guiScale.originalHeight - 43, 200, 14), this._black, ScaleMode.ScaleAndCrop);
		//border//
		GUI.DrawTexture(new Rect(355, this.guiScale.originalHeight - 45, 204, 18), this.healthFuelborder);
		GUI.DrawTexture(new Rect(330, this.guiScale.originalHeight - 22, 16, 16), this.missilesIcon);
	//missiles//
		//background//
		GUI.DrawTexture(new Rect(357, this.guiScale.originalHeight - 21, 200, 14), this.missilesBar, ScaleMode.StretchToFill);
		//mask//
		GUI.DrawTexture(new Rect((357 + (this.guiplayer1Missiles * 25)), this.guiScale.originalHeight - 21, 200, 14), this._black, ScaleMode.ScaleAndCrop);
		//border//
		GUI.DrawTexture(new Rect(355, this.guiScale.originalHeight - 23, 204, 18), this.healthFuelborder);
		GUI.EndGroup();
	}
	
	public virtual void Main () {
	}
}

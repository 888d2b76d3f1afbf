/*
 * Draws player 2's HUD with the same bars, icons and gauge masks as player 1's, but reads the
 * Player2 ship, player2ShipsLeft and the name from ProfileSelectionMenu2. Awake needs the tagged
 * screen-resolution, game-manager and Player2 objects to exist, and takes the profile menu from
 * the game-manager object. Update turns ship values into gauge widths each frame, and OnGUI draws
 * only from those widths.
 */
using UnityEngine;

/// <summary>
/// Right-half HUD. It keeps player 1's layout with the group at x 640 plus the aspect offset, and a
/// divider line is drawn last.
/// </summary>
public class HUDPlayer2 : MonoBehaviour {

	public Texture2D shipsLeft;
	public Texture2D shipsLeftEmpty;
	public Texture2D _black;
	public GameManagerScript pl2Ships;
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
	public ShipController guiPlayer2;
	/// <summary>
	/// Gauge widths in pixels, written by Update and read by OnGUI; each is how many pixels of a
	/// 200-pixel bar stay coloured.
	/// </summary>
	public float guiplayer2Health;
	public float guiplayer2Fuel;
	public float guiplayer2Ammo;
	public float guiplayer2Missiles;
	//newProfileSelction//
	public string player2Name = "PLAYER2";
	public AspectUtility guiScale;
	public ProfileSelectionMenu2 profileSelectionMenu2;
	public Texture2D midLine;
	
	
	#region gui profile//
	
	public virtual void Awake () {
		this.guiScale = ((AspectUtility)(GameObject.FindWithTag("ScreenResolution").GetComponent(typeof(AspectUtility))));
		this.pl2Ships = ((GameManagerScript)(GameObject.FindWithTag("GameManager").GetComponent(typeof(GameManagerScript))));
		this.guiPlayer2 = ((ShipController)(GameObject.FindWithTag("Player2").GetComponent(typeof(ShipController))));
		this.profileSelectionMenu2 = ((ProfileSelectionMenu2)(GameObject.FindWithTag("GameManager").GetComponent(typeof(ProfileSelectionMenu2))));
	}
	
	#endregion
	
	public virtual void Update () {
		this.player2Name = this.profileSelectionMenu2.playerName;
		// Doubling makes 100 fuel or health span the full bar; 50 health gives 100 pixels.
		this.guiplayer2Fuel = (this.guiPlayer2.fuel * 2);
		this.guiplayer2Health = (this.guiPlayer2.health * 2);
		this.guiplayer2Ammo = this.guiPlayer2.ammoCount;
		this.guiplayer2Missiles = this.guiPlayer2.missileCount;
		// The negated test maps NaN as well as negative health to 0, so the health mask never
		// starts left of the bar; missiles get the same floor.
		if(!(this.guiPlayer2.health >= 0)) {
			this.guiplayer2Health = 0;
		}
		if(!(this.guiplayer2Missiles >= 0)) {
			this.guiplayer2Missiles = 0;
		}
	}
	
	public virtual void OnGUI () {
		int xDif = AspectUtility.xOffset;
		int yDif = AspectUtility.yOffset;
		this.guiScale.GUIScale();
		// Lower depth values draw above other OnGUI scripts.
		GUI.depth = -2000;
		// The group origin is x 640, shifted right by the aspect offset as the left half is.
		// Everything inside uses the same local coordinates as the left half.
		GUI.BeginGroup(new Rect(xDif + 640, 0, this.guiScale.originalWidth, this.guiScale.originalHeight));
		// GUI.depth is assigned three times in this method: -2000 above, 0 here, and -2001 just
		// before the midLine texture.
		GUI.depth = 0;
	//top bar//
		//background//
		GUI.DrawTexture(new Rect(0, 0, 640, 50), this._topBar);
		GUI.Label(new Rect(10, 15, 150, 20), this.player2Name, this.theFont);
	//bottom bar//
		//background//
		GUI.DrawTexture(new Rect(0, this.guiScale.originalHeight - 50, 640, 50), this._topBar);
		// Same icon row as player 1: icons leftward from local x 600 in 25-pixel steps; 2 ships
		// draw at 600 and 575, and counts outside 0 to 5 draw nothing.
		switch(this.pl2Ships.player2ShipsLeft) {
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
		GUI.DrawTexture(new Rect((98 + this.guiplayer2Health), this.guiScale.originalHeight - 43, 200, 14), this._black, ScaleMode.ScaleAndCrop);
		//border//
		GUI.DrawTexture(new Rect(96, this.guiScale.originalHeight - 45, 204, 18), this.healthFuelborder);
		GUI.DrawTexture(new Rect(71, this.guiScale.originalHeight - 22, 16, 16), this.fuelTankIcon);
	//fuel//
		//background//
		GUI.DrawTexture(new Rect(98, this.guiScale.originalHeight - 21, 200, 14), this.fuelBar, ScaleMode.StretchToFill);
		//mask//
		GUI.DrawTexture(new Rect((98 + this.guiplayer2Fuel), this.guiScale.originalHeight - 21, 200, 14), this._black, ScaleMode.ScaleAndCrop);
		//border//
		GUI.DrawTexture(new Rect(96, this.guiScale.originalHeight - 23, 204, 18), this.healthFuelborder);
		GUI.DrawTexture(new Rect(330, this.guiScale.originalHeight - 44, 16, 16), this.ammoIcon);
	//ammo//
		//background//
		GUI.DrawTexture(new Rect(357, this.guiScale.originalHeight - 43, 200, 14), this.ammoBar, ScaleMode.StretchToFill);
		//mask//
		GUI.DrawTexture(new Rect((357 + this.guiplayer2Ammo), this.guiScale.originalHeight - 43, 200, 14), this._black, ScaleMode.ScaleAndCrop);
		//border//
		GUI.DrawTexture(new Rect(355, this.guiScale.originalHeight - 45, 204, 18), this.healthFuelborder);
		GUI.DrawTexture(new Rect(330, this.guiScale.originalHeight - 22, 16, 16), this.missilesIcon);
	//missiles//
		//background//
		GUI.DrawTexture(new Rect(357, this.guiScale.originalHeight - 21, 200, 14), this.missilesBar, ScaleMode.StretchToFill);
		//mask//
		GUI.DrawTexture(new Rect((357 + (this.guiplayer2Missiles * 25)), this.guiScale.originalHeight - 21, 200, 14), this._black, ScaleMode.ScaleAndCrop);
		//border//
		GUI.DrawTexture(new Rect(355, this.guiScale.originalHeight - 23, 204, 18), this.healthFuelborder);
		GUI.depth = -2001;
		// A 2-pixel strip at local x 0, the group's left edge, spanning the full original height;
		// drawn last so it lies over both bars.
		GUI.DrawTexture(new Rect(0, 0, 2, this.guiScale.originalHeight), this.midLine);
		
		
		GUI.EndGroup();
	}
	
	public virtual void Main () {
	}
}

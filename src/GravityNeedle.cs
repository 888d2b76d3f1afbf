/*
 * Rotates this object about the z axis toward an angle set by the game manager's static gravity,
 * but only while the main menu's startMenu flag is set.
 */
using UnityEngine;

public class GravityNeedle : MonoBehaviour {

	public MainMenu mainMenu;
	public GameManagerScript gm;
	
	public virtual void Awake () {
		this.mainMenu = ((MainMenu)(GameObject.FindWithTag("MainMenu").GetComponent(typeof(MainMenu))));
		this.gm = ((GameManagerScript)(GameObject.FindWithTag("GameManager").GetComponent(typeof(GameManagerScript))));
	}
	
	// Update is called once per frame
	public virtual void Update () {
		if(this.mainMenu.startMenu) {
			// Gravity 5 gives a target of -90 degrees.
			Quaternion r = Quaternion.Euler(0, 0, -(GameManagerScript.gravity * 18));
			this.transform.rotation = Quaternion.Slerp(this.transform.rotation, r, (Time.deltaTime * 6));
		}
	}
	
	public virtual void Main () {
	}
}

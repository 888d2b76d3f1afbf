/*
 * Sets a fixed instruction message on a GUIText at start, then slides this object from startPos
 * toward endPos as game time passes.
 */
using UnityEngine;

[System.Serializable]
public class SplashScreen : MonoBehaviour {
	public float speed;
	public Vector2 startPos;
	public Vector2 endPos;
	public GUIText text;
	public SplashScreen (){
		startPos = new Vector2 (0, 0);
		endPos = new Vector2 (1, 0);
		}
	public virtual void Start (){
		text.text = "Use arrow keys and return for select \n Turn down music under Options ;-)";
		}
	public virtual void Update (){
		// With speed 0.5 the object reaches endPos at 2 seconds, and Lerp clamps after that.
		this.transform.localPosition = Vector2.Lerp (startPos, endPos, speed * Time.time);
		}
	public virtual void  Main (){
		}
		}

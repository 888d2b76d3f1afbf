/*
 * A MonoBehaviour whose Main method has an empty body, so it does nothing.
 */
using UnityEngine;

[System.Serializable]
public class ResolutionSelectTest : MonoBehaviour {
	public virtual void  Main (){
		}
		}

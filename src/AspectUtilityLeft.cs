using UnityEngine;

/// <summary>
/// Fits player 1's camera (tagged Cam1) to the left half of the 16:9 area.
/// </summary>
public class AspectUtilityLeft : MonoBehaviour {

	public static void SetCamera () {
		Rect area = AspectUtility.ViewportRect();
		GameObject cam = GameObject.FindWithTag("Cam1");
		if (cam != null)
			cam.camera.rect = new Rect(area.x, area.y, area.width / 2, area.height);
	}
}

using UnityEngine;

/// <summary>
/// Fits player 2's camera (tagged Cam2) to the right half of the 16:9 area.
/// </summary>
public class AspectUtilityRight : MonoBehaviour {

	public static void SetCamera () {
		Rect area = AspectUtility.ViewportRect();
		GameObject cam = GameObject.FindWithTag("Cam2");
		if (cam != null)
			cam.camera.rect = new Rect(area.x + area.width / 2, area.y, area.width / 2, area.height);
	}
}

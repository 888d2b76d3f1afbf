using UnityEngine;

/// <summary>
/// Keeps the game's 16:9 design area (originalWidth x originalHeight) whole on any screen.
/// GUIScale scales the GUI from design pixels to the screen; the static offsets, in design pixels,
/// centre the design area on a wider or taller screen, and SetCamera fits the main camera to it.
/// </summary>
public class AspectUtility : MonoBehaviour {

	public float originalWidth = 1280;
	public float originalHeight = 720;

	public static int xOffset;
	public static int yOffset;
	public static Rect screenRect;

	/// <summary>
	/// The 16:9 area as a fraction of the screen. Also updates the offsets and screenRect, the area
	/// in design pixels.
	/// </summary>
	public static Rect ViewportRect () {
		float aspect = 1280f / 720f;
		float width = Screen.width;
		float height = Screen.height;
		float areaWidth = Mathf.Clamp(height * aspect, 0, width);
		float areaHeight = areaWidth / aspect;
		float scale = areaWidth / 1280f;
		xOffset = Mathf.RoundToInt((width - areaWidth) / 2 / scale);
		yOffset = Mathf.RoundToInt((height - areaHeight) / 2 / scale);
		screenRect = new Rect(xOffset, yOffset, 1280, 720);
		return new Rect((width - areaWidth) / 2 / width, (height - areaHeight) / 2 / height, areaWidth / width, areaHeight / height);
	}

	public virtual void GUIScale () {
		float scale = ViewportRect().width * Screen.width / originalWidth;
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(scale, scale, 1));
	}

	public static void SetCamera () {
		Rect area = ViewportRect();
		if (Camera.main != null)
			Camera.main.rect = area;
	}
}

using UnityEngine;

/// <summary>
/// The respawn overlay over player 2's (right) half of the screen (see FadePlayer).
/// </summary>
public class FadePlayer2 : FadePlayer {

	protected override float HalfX { get { return Screen.width / 2; } }
}

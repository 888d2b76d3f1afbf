using UnityEngine;

/// <summary>
/// The respawn overlay over player 1's (left) half of the screen (see FadePlayer).
/// </summary>
public class FadePlayer1 : FadePlayer {

	protected override float HalfX { get { return 0; } }
}

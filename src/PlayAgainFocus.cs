/// <summary>
/// The score box's two choices after a match.
/// </summary>
public enum PlayAgainFocus
{
    PlayAgain, Quit
}

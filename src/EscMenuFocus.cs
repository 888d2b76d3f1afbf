/// <summary>
/// The pause list's rows, top to bottom.
/// </summary>
public enum EscMenuFocus
{
    ContinueGame, Restart, Sound, Controller, ExitGame
}

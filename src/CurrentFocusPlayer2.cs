/// <summary>
/// Player 2's weapon menu rows: gun, launcher, ammo, missiles, fuel.
/// </summary>
public enum CurrentFocusPlayer2
{
    player2button1, player2button2, player2button3, player2button4, player2button5
}

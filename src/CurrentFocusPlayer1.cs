/// <summary>
/// Player 1's weapon menu rows: gun, launcher, ammo, missiles, fuel.
/// </summary>
public enum CurrentFocusPlayer1
{
    player1button1, player1button2, player1button3, player1button4, player1button5
}

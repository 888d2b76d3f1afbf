/// <summary>
/// Player 1's choice of profile, over the left half of the screen (see ProfileSelectionMenu).
/// </summary>
public class ProfileSelectionMenu1 : ProfileSelectionMenu {

	internal bool player1ProfileOptions;

	protected override int Player { get { return 1; } }
	protected override bool Open { get { return player1ProfileOptions; } set { player1ProfileOptions = value; } }
}

/// <summary>
/// Player 2's choice of profile, over the right half of the screen (see ProfileSelectionMenu).
/// </summary>
public class ProfileSelectionMenu2 : ProfileSelectionMenu {

	internal bool player2ProfileOptions;

	protected override int Player { get { return 2; } }
	protected override bool Open { get { return player2ProfileOptions; } set { player2ProfileOptions = value; } }
}

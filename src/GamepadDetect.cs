using UnityEngine;

/// <summary>
/// While enabled, finds which pad a player holds: the first of pads One to Four whose confirm
/// button is down (A on "xbox", B on "logitech", as the menus read them) becomes gamepadNumber.
/// RebindingMenu takes the number from there and sets it back to 0.
/// </summary>
public class GamepadDetect : MonoBehaviour {

	public string brand = "xbox";
	public GamepadInput.GamePad.Index gamepadNumber;

	public virtual void Update () {
		for (int i = 1; i <= 4; i++) {
			GamepadInput.GamePad.Index pad = (GamepadInput.GamePad.Index)i;
			GamepadInput.GamepadState state = GamepadInput.GamePad.GetState(pad, brand, false);
			bool confirm = (brand == "logitech") ? state.B : state.A;
			if (confirm) {
				gamepadNumber = pad;
				return;
			}
		}
	}
}

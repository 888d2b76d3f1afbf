// Stand-in for the gamepad library the game reads its pads with. Buttons are read as the pad's
// joystick buttons through the engine's Input (pad One is Joystick1ButtonN, Any is JoystickButtonN
// or any pad's), each brand with its own button layout; the left stick is the axis pair
// "PadNX"/"PadNY" that the host sets, up and right positive.
using UnityEngine;

namespace GamepadInput
{
    public struct GamepadState
    {
        public bool A, B, X, Y, Start, Back, LeftShoulder, RightShoulder, LeftStick, RightStick;
    }

    public static class GamePad
    {
        public enum Index { Any = 0, One = 1, Two = 2, Three = 3, Four = 4 }
        public enum Axis { LeftStick, RightStick, Dpad }

        // Button numbers in the order A, B, X, Y, Start, Back, LeftShoulder, RightShoulder, LeftStick, RightStick.
        static readonly int[] xbox = { 0, 1, 2, 3, 7, 6, 4, 5, 8, 9 };
        static readonly int[] logitech = { 1, 2, 0, 3, 9, 8, 4, 5, 10, 11 };

        static bool Button(Index pad, int button)
        {
            if (pad != Index.Any) return Input.GetKey((KeyCode)(330 + 20 * (int)pad + button));
            for (int p = 0; p <= 4; p++) if (Input.GetKey((KeyCode)(330 + 20 * p + button))) return true;
            return false;
        }

        public static GamepadState GetState(Index pad, string brand, bool raw = false)
        {
            int[] b = brand == "logitech" ? logitech : xbox;
            return new GamepadState
            {
                A = Button(pad, b[0]), B = Button(pad, b[1]), X = Button(pad, b[2]), Y = Button(pad, b[3]),
                Start = Button(pad, b[4]), Back = Button(pad, b[5]), LeftShoulder = Button(pad, b[6]),
                RightShoulder = Button(pad, b[7]), LeftStick = Button(pad, b[8]), RightStick = Button(pad, b[9])
            };
        }

        /// <summary>The left stick of that pad; Any takes the first pad whose stick is off centre.</summary>
        public static Vector2 GetAxis(Axis axis, Index pad, bool raw = false)
        {
            if (pad == Index.Any)
            {
                for (int p = 1; p <= 4; p++)
                {
                    Vector2 v = GetAxis(axis, (Index)p, raw);
                    if (v.magnitude > 0) return v;
                }
                return new Vector2(0, 0);
            }
            return new Vector2(Input.GetAxis("Pad" + (int)pad + "X"), Input.GetAxis("Pad" + (int)pad + "Y"));
        }
    }
}

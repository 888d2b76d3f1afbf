/// <summary>
/// The sound submenu's rows, top to bottom.
/// </summary>
public enum SoundEscMenuFocus
{
    AmbienceVolume, SoundFxVolume, Back
}

/// <summary>
/// The gamepad brands the controls menu offers.
/// </summary>
public enum BrandChoice
{
    Xbox, Logitech
}

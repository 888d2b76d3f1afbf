/// <summary>
/// The answers of the EXIT GAME? question.
/// </summary>
public enum ExitGameMenuFocus
{
    Yes, No
}

/// <summary>
/// The answers of the RESTART? question.
/// </summary>
public enum RestartGameMenuFocus
{
    Yes, No
}

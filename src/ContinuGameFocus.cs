/// <summary>
/// The answers of the continue-game question.
/// </summary>
public enum ContinuGameFocus
{
    Yes, No
}

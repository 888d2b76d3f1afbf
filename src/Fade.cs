/// <summary>
/// Direction of an audio or screen fade.
/// </summary>
public enum Fade
{
    In, Out
}

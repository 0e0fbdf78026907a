/// <summary>
/// An option with two values, Always and TryNot, numbered from zero.
/// </summary>
public enum BatchOption
{
    Always,

    TryNot
}

/// <summary>
/// Language choices with explicit codes, from Default 0 through ChineseTraditional 3.
/// </summary>
public enum CurrentLanguage
{
    Default = 0,
    English = 1,
    ChineseSimplified = 2,
    ChineseTraditional = 3
}

/// <summary>
/// Table and field key strings for gd_chest records: room, owner, activation time, value, rounds,
/// remaining amounts, type and position.
/// </summary>
public class gd_chest
{
    public static string TableName = "gd_chest";
    public static string ID = "i";
    public static string DatabaseRoomID = "di";
    public static string Owner = "o";
    public static string ActivatedTime = "a";
    public static string Value = "v";
    public static string Round = "r";
    public static string RemainRound = "rr";
    public static string RemainValue = "rv";
    public static string Type = "t";
    public static string Position = "p";
}

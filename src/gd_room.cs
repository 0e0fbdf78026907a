/// <summary>
/// Table and field key strings for gd_room records: owner, name, start and end times, duration,
/// maximum players.
/// </summary>
public class gd_room
{
    public static string TableName = "gd_room";
    public static string ID = "i";
    public static string Owner = "o";
    public static string Name = "n";
    public static string StartTime = "s";
    public static string EndTime = "e";
    public static string Duration = "d";
    public static string MaxPlayer = "m";
}

/// <summary>
/// Static string keys for player objects; Garden uses Player with ResourceManager.Get, and RightPos
/// and LeftPos as keys into the player's ChildDic for its two end positions.
/// </summary>
public class PlayerLabel
{
    public static string MessageBox = "MessageBox";
    public static string NickName = "NickName";
    public static string Pivot = "Pivot";
    public static string Shadow = "Shadow";
    public static string ExpressionMeshFilter = "ExpressionMeshFilter";
    public static string ShadowParent = "ShadowParent";
    public static string Player = "Player";
    public static string RightPos = "RightPos";
    public static string LeftPos = "LeftPos";
    public static string EnterGameTra = "EnterGameTra";
}

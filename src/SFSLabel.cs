/// <summary>
/// Keys used in server parameter objects. DatabaseRoomID shares "di" with gd_chest, and some keys
/// also have matching values in the table classes, so the same key should not get two meanings in
/// one message.
/// </summary>
public class SFSLabel
{
    public static string Error = "e";
    public static string Data = "d";
    public static string Random = "r";

    public static string InfoID = "i";
    public static string Nickname = "n";
    /// <summary>
    /// DataArray
    /// </summary>
    public static string DataArray = "da";
    /// <summary>
    /// 序号标签
    /// </summary>
    public static string CommandID = "c";
    /// <summary>
    /// 时间
    /// </summary>
    public static string DateTime = "dt";

    /// <summary>
    /// 玩家标识
    /// </summary>
    public static string UserID = "ui";
    /// <summary>
    /// 房间识别ID
    /// </summary>
    public static string RoomID = "ri";
    public static string ChestID = "ci";
    public static string TargetUserID = "tu";

    /// <summary>
    /// 房间花费
    /// </summary>
    public static string RoomCost = "rc";
    public static string ChestValue = "cv";
    /// <summary>
    /// 房间名称
    /// </summary>
    public static string RoomName = "rn";
    public static string DatabaseRoomID = "di";


    /// <summary>
    /// These match the keys the SmartFoxServer client uses in event parameters, such as "success"
    /// in CONNECTION.
    /// </summary>
    public static string DefaultUser = "user";
    /// <summary>
    /// cmd
    /// </summary>
    public static string DefaultCommand = "cmd";
    /// <summary>
    /// success
    /// </summary>
    public static string DefaultResult = "success";
    public static string DefaultParams = "params";
}

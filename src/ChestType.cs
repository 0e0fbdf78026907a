/// <summary>
/// 宝箱类型
/// </summary>
public enum ChestType
{
    /// <summary>
    /// 系统宝箱
    /// </summary>
    System = 0,
    /// <summary>
    /// 幸运宝箱
    /// </summary>
    Lucky = 1,
    /// <summary>
    /// 猜数字宝箱
    /// </summary>
    GuessNumber = 2,
    /// <summary>
    /// 猜颜色宝箱
    /// </summary>
    GuessColor = 3,
}

/// <summary>
/// Where configuration data comes from.
/// </summary>
public enum ConfigSource
{
    // 空数据
    Fake,
    // 随机的字典方式
    Random,
    // 编号的列表方式
    SerialNumber
}

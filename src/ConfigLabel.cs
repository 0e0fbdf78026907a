/// <summary>
/// Static node names shared through public fields: root "data", child "item".
/// </summary>
public class ConfigLabel
{
    public static string RootNode = "data";// 根节点
    public static string ChildNode = "item";// 子节点
}

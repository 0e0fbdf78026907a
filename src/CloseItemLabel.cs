/// <summary>
/// Static string keys for a close-item panel's three icons, the panel and its buy button with
/// label.
/// </summary>
public class CloseItemLabel
{
    public static string Icon1 = "Icon1";
    public static string Icon2 = "Icon2";
    public static string Icon3 = "Icon3";
    public static string CloseItem = "CloseItem";
    public static string BuyBtn = "BuyBtn";
    public static string BuyBtnLab = "BuyBtnLab";
}

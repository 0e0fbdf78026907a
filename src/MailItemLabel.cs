/*
 * String keys for a mail item's title and three icon children.
 */
using UnityEngine;

public class MailItemLabel
{
    public static string Title = "Title";
    public static string Icon1 = "Icon1";
    public static string Icon2 = "Icon2";
    public static string Icon3 = "Icon3";
}

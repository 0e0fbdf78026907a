/*
 * Static dress labels: the Dress_ske name and four dress part names, in list order.
 */
using System.Collections.Generic;

public class DressLabel
{
    public static string Dress_ske = "Dress_ske";

    public static List<string> dressNames = new List<string>() { "上衣14", "下衣14", "头发14（粉色）", "装饰14" };
}

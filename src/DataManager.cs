/*
 * Holds one private message as plain fields set by a single constructor, plus string constants
 * naming the child objects of a message item, such as its nickname, content, time and frame.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

#region Datas
public class PrivateMessageData
{
    public string SerialNumber;
    public string Nickname;
    public string Content;
    public DateTime Date;

    public PrivateMessageData(string serialNumber, string nickname, string content, DateTime date)
    {
        SerialNumber = serialNumber;
        Nickname = nickname;
        Content = content;
        Date = date;
    }
}
#endregion

#region Labels
public class PrivateMessageItemLabel
{
    public static string MessageItem = "MessageItem";
    public static string Nickname = "Nickname";
    public static string Content = "Content";
    public static string Time = "Time";
    public static string Frame = "Frame";
}
#endregion

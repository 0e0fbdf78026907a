/*
 * Static string keys for the dress room and its position, each equal to its field name.
 */
using UnityEngine;

public class DressroomLabel
{
    public static string DressRoom = "DressRoom";
    public static string DressRoomPos = "DressRoomPos";
}

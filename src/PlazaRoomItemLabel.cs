/*
 * Holds lookup names for the parts of a plaza room list item, such as its name, status, duration,
 * player count and button.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlazaRoomItemLabel {
	public static string	ID = "ID";
	public static string Name = "Name";
	public static string Status = "Status";
	public static string	Duration = "Duration";
	public static string	People = "People";
	public static string	SystemIconBK = "SystemIconBK";
	public static string	Btn = "Btn";
	public static string BtnLab = "BtnLab";
}

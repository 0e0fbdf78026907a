/*
 * Holds a tag name string in a public, reassignable static field.
 */
using UnityEngine;

public class Tags {
	public static string PlazaChestTag = "PlazaChest";
}

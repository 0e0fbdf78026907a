/*
 * String labels for a flower item's child transforms, and a component that hides two children of
 * its first child whenever the item is disabled.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;

public class FlowerItemLabel
{
    public static string ArrowPos = "ArrowPos";
    public static string Status = "Status";
    public static string Icon = "Icon";
    public static string FlowerItem = "FlowerItem";
	public static string UIParticleSystem = "UIParticleSystem";
    public static string Amount = "Amount";
    public static string UIFlash = "UIFlash";
}

public class FlowerItem : MonoBehaviour
{
    public void OnDisable()
    {
        // GetChild fails if these children are missing.
        ExtensionComponent.SetActive(transform.GetChild(0).GetChild(0), false);
        ExtensionComponent.SetActive(transform.GetChild(0).GetChild(1), false);
    }
}

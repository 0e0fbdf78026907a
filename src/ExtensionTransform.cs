/*
 * Single-axis setters for a Transform's world position, local position, Euler rotation and local
 * scale, plus a ratio scale for a RectTransform's size. Each one reads the current vector,
 * rebuilds it with one component replaced and assigns it back, since these Unity properties return
 * copies.
 */
using UnityEngine;

/// <summary>
/// Sets one axis of a position, rotation, scale or size and keeps the others.
/// </summary>
public static class ExtensionTransform
{
    public static void SetX(this Transform tra, float x)
    {
        tra.position = new Vector3(x, tra.position.y, tra.position.z);
    }

    public static void SetY(this Transform tra, float y)
    {
        tra.position = new Vector3(tra.position.x, y, tra.position.z);
    }

    public static void SetZ(this Transform tra, float z)
    {
        tra.position = new Vector3(tra.position.x, tra.position.y, z);
    }

    /// <summary>
    /// The L forms work in parent space; the unprefixed forms work in world space.
    /// </summary>
    public static void SetLX(this Transform tra, float x)
    {
        tra.localPosition = new Vector3(x, tra.localPosition.y, tra.localPosition.z);
    }

    public static void SetLZ(this Transform tra, float z)
    {
        tra.localPosition = new Vector3(tra.localPosition.x, tra.localPosition.y, z);
    }

    public static void SetEY(this Transform tra, float y)
    {
        tra.eulerAngles = new Vector3(tra.eulerAngles.x, y, tra.eulerAngles.z);
    }

    public static void SetLocalScaleX(this Transform tra, float x)
    {
        tra.localScale = new Vector3(x, tra.localScale.y, tra.localScale.z);
    }

    public static void SetSizeDeltaByRatio(this RectTransform rectTransform, float ratioX, float ratioY)
    {
        // Multiplies rather than sets: ratios 2 and 0.5 turn a 100 by 40 size into 200 by 20.
        rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x * ratioX, rectTransform.sizeDelta.y * ratioY);
    }
}

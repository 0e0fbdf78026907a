/*
 * Extension methods that set or read only the alpha of a UI Graphic, TextMesh, SpriteRenderer or
 * named material color, leaving red, green and blue unchanged.
 */
using UnityEngine;

/// <summary>
/// Component扩展
/// </summary>
public static class ExtensionAlpha
{
    public static void SetAlpha(this UnityEngine.UI.Graphic graphic, float alpha)
    {
        // Color is a struct, so a new color is built from the old channels and assigned back.
        graphic.color = new Color(graphic.color.r, graphic.color.g, graphic.color.b, alpha);
    }
    public static void  SetAlpha(this Material material, string propertyName, float alpha)
    {
        // GetColor returns a copy, so the changed alpha only takes effect once SetColor writes it
        // back under the same property name.
        Color color = material.GetColor(propertyName);
        color.a = alpha;
        material.SetColor(propertyName, color);
    }
    public static void SetAlpha(this TextMesh textMesh, float alpha)
    {
        textMesh.color = new Color(textMesh.color.r, textMesh.color.g, textMesh.color.b, alpha);
    }
    public static void SetAlpha(this SpriteRenderer sR, float alpha)
    {
        sR.color = new Color(sR.color.r, sR.color.g, sR.color.b, alpha);
    }
    public static float GetAlpha(this Material material, string propertyName)
    {
        return material.GetColor(propertyName).a;
    }
}

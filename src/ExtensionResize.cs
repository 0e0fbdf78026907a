using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sizes UI elements. With native set the size starts from the content (the sprite's native size,
/// the text's preferred size, the current size of a bare RectTransform) and is scaled by the
/// ratios; otherwise the values are the size itself.
/// </summary>
public static class ExtensionResize
{
    public static void Resize(this RectTransform rectTransform, bool native, float x, float y)
    {
        rectTransform.sizeDelta = native ? new Vector2(rectTransform.sizeDelta.x * x, rectTransform.sizeDelta.y * y) : new Vector2(x, y);
    }

    public static void Resize(this Image image, bool native, float x, float y)
    {
        if (native)
        {
            image.SetNativeSize();
        }
        image.rectTransform.Resize(native, x, y);
    }

    public static void Resize(this Image image, bool native, Vector2 size)
    {
        image.Resize(native, size.x, size.y);
    }

    public static void Resize(this Text text, bool native)
    {
        if (native)
        {
            text.rectTransform.sizeDelta = new Vector2(text.preferredWidth, text.preferredHeight);
        }
    }
}

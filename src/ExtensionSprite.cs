using UnityEngine;

/// <summary>
/// Sprite扩展
/// </summary>
public static class ExtensionSprite
{
    /// <summary>
    /// Copies the sprite's area of its texture (an atlas may hold many sprites) into a new texture.
    /// </summary>
    public static Texture2D ToTexture(this Sprite sprite)
    {
        Rect rect = sprite.rect;
        Texture2D texture = new Texture2D((int)rect.width, (int)rect.height);
        texture.SetPixels(sprite.texture.GetPixels((int)rect.x, (int)rect.y, (int)rect.width, (int)rect.height));
        texture.Apply();
        return texture;
    }
}

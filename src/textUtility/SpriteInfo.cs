/*
 * Wraps a sprite with its setting and derives the texture UVs and the scaled size used to draw it
 * inline.
 */
using System.Collections.Generic;
using UnityEngine;

namespace textUtility
{
  public class SpriteInfo
  {
    public Sprite Sprite;
    public SpriteSetting SpriteSetting;
    public List<Vector2> uvs = new List<Vector2>();

    public SpriteInfo(Sprite sprite, SpriteSetting spriteSetting = null)
    {
      this.Sprite = sprite;
      // A null setting falls back to a default SpriteSetting with scale 1 and a white colour.
      if (spriteSetting == null)
      {
        this.SpriteSetting = new SpriteSetting();
      }
      else
      {
        this.SpriteSetting = spriteSetting;
      }
    }

    public List<Vector2> UVs { 
      get
      {
        // Built once from the sprite rect divided by the texture size, in the same corner order as
        // the sprite quad. A rect of x 32..64 and y 0..32 on a 128x128 texture gives (0.25,0.25),
        // (0.5,0.25), (0.5,0), (0.25,0). Setting an empty list makes the UVs rebuild.
        if (uvs.Count == 0)
        {
          var topLeft = new Vector2(Sprite.rect.xMin / Sprite.texture.width, Sprite.rect.yMax / Sprite.texture.height);  // Top Left
          var topRight = new Vector2(Sprite.rect.xMax / Sprite.texture.width, Sprite.rect.yMax / Sprite.texture.height);  // Top Right
          var bottomRight = new Vector2(Sprite.rect.xMax / Sprite.texture.width, Sprite.rect.yMin / Sprite.texture.height);  // Bottom Right
          var bottomLeft = new Vector2(Sprite.rect.xMin / Sprite.texture.width, Sprite.rect.yMin / Sprite.texture.height);  // Bottom Left
          uvs.Add(topLeft);
          uvs.Add(topRight);
          uvs.Add(bottomRight);
          uvs.Add(bottomLeft);
        }
        return uvs;
      }
      set
      {
        this.uvs = value;
      }
    }
    public float GetScaledWidth(float referenceHeight)
    {
      // Scales the sprite to the reference height times Scale while keeping its aspect; a 64x32
      // sprite with a reference height of 20 and Scale 1 gets a factor of 0.625 and a width of 40.
      float ball = referenceHeight / this.Sprite.rect.height * this.SpriteSetting.Scale;
      return this.Sprite.rect.width * ball;
    }
    public float GetScaledHeight(float referenceWidth)
    {
      float ball = referenceWidth / this.Sprite.rect.width * this.SpriteSetting.Scale;
      return this.Sprite.rect.height * ball;
    }
  }
}

/*
 * Builds a global, name-keyed table of sprite sizes and UV corners that inline-image text layout
 * reads. AddAllBundleSpriteInfo loads two sprite sets and passes each to AddBundleSpriteInfo. That
 * method records every sprite and computes its UV rectangle from its pixel rect and its texture
 * size.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SpriteInfo
{
    public float Width;
    public float Height;
    public string Name;
    public Sprite Sprite;
    public List<Vector2> UvList;

    public SpriteInfo()
    {
    }

    /// <summary>
    /// Copies the UVs in the order Sprite.uv reports them, not in the corner order that
    /// AddBundleSpriteInfo produces.
    /// </summary>
    public SpriteInfo(Sprite sprite)
    {
        Width = sprite.rect.width;
        Height = sprite.rect.height;
        Name = sprite.name;
        Sprite = sprite;
        UvList = sprite.uv.ToList();
    }
}
public class SpriteAsset : MonoBehaviour {
    /// <summary>
    /// Static, so it is shared by every caller, and entries persist until the dictionary is
    /// replaced.
    /// </summary>
    public static Dictionary<string, SpriteInfo> _SpriteInfoDic = new Dictionary<string, SpriteInfo>();
    public static Dictionary<string, SpriteInfo> SpriteInfoDic
    {
        get { return SpriteAsset._SpriteInfoDic; }
        set { SpriteAsset._SpriteInfoDic = value; }
    }
    public static void AddAllBundleSpriteInfo()
    {
        Sprite[] sprites = new Sprite[0];
        sprites= Bundle.Atlas.LoadAssetWithSubAssets<Sprite>("Atlas");
        SpriteAsset.AddBundleSpriteInfo(sprites);
        sprites = Bundle.Scene.LoadAssetWithSubAssets<Sprite>("Expression");
        SpriteAsset.AddBundleSpriteInfo(sprites);
    }
    public static void AddBundleSpriteInfo(Sprite[] sprites)
    {
        for (int i = 0; i < sprites.Length; i++)
        {
            ResourceManager.ObjectDictionary.UniqueAdd(sprites[i].name, sprites[i]);
            SpriteInfo spriteInfo = new SpriteInfo();
            spriteInfo.Name = sprites[i].name;
            spriteInfo.Width = sprites[i].rect.width;
            spriteInfo.Height = sprites[i].rect.height;

            float textureWidth = sprites[i].texture.width;
            float textureHeight = sprites[i].texture.height;

            // Each UV is a pixel bound divided by the texture size. A 32 by 32 rect at (32, 0) in
            // a 128 by 64 texture gives (0.25, 0) to (0.5, 0.5).
            Vector2 uv1 = new Vector2((sprites[i].rect.xMin / textureWidth), (sprites[i].rect.yMin / textureHeight));
            Vector2 uv2 = new Vector2(((sprites[i].rect.xMin / textureWidth)), ((sprites[i].rect.yMax / textureHeight)));
            Vector2 uv3 = new Vector2(((sprites[i].rect.xMax / textureWidth)), ((sprites[i].rect.yMax / textureHeight)));
            Vector2 uv4 = new Vector2(((sprites[i].rect.xMax / textureWidth)), (sprites[i].rect.yMin / textureHeight));

            spriteInfo.UvList = new List<Vector2>();
            // Stored as top-left, top-right, bottom-right, bottom-left, the corner order that
            // quads are built in.
            spriteInfo.UvList.Add(uv2);
            spriteInfo.UvList.Add(uv3);
            spriteInfo.UvList.Add(uv4);
            spriteInfo.UvList.Add(uv1);
            // Dictionary.Add throws on a name that is already present, so loading the same sprite
            // set twice fails.
            SpriteAsset.SpriteInfoDic.Add(spriteInfo.Name, spriteInfo);
        }
    }
}

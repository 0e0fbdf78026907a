/*
 * Pools the RichTextImage children of one RichText and hands matches to them. A render pass first
 * calls ClearRenderTask, which clears and hides every pooled image. It then calls the Render
 * methods, each of which reuses an inactive image or creates a new one. Sprite matches get one
 * image per texture, while underlines share one image and links share another. Vertices holds the
 * text's per-character vertices, which the images read positions from.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace textUtility
{
  [System.Serializable]
  public class RichTextImageManager {
    /// <summary>
    /// Because the flag is serialized, it survives saving, so a later Init call does not replace a
    /// restored Images list.
    /// </summary>
    [SerializeField]
    private bool Inited = false;
    [SerializeField]
    private RichText RichText;

    [SerializeField]
    public List<RichTextImage> Images;
    public List<UIVertex> Vertices;

    public void Init(RichText richText)
    {
      if (this.Inited)
      {
        return;
      }
      this.Inited = true;
      this.RichText = richText;
      this.Images = new List<RichTextImage>();
    }

    public void ClearRenderTask()
    {
      for (int i = 0; i < Images.Count; i++)
      {
        if (this.Images[i] == null)
        {
          // Destroyed images compare equal to null under Unity's rules and are dropped; the i--
          // keeps the next element from being skipped.
          this.Images.RemoveAt(i--);
          continue;
        }

        this.Images[i].ClearMatches();
        this.Images[i].gameObject.SetActive(false);
      }
    }
    public void RenderSprites(List<BaseMatch> baseMatches)
    {
      if (baseMatches.Count == 0)
      {
        return;
      }

      // Groups the matches by texture, because each image draws from a single texture.
      Dictionary<Texture2D, List<BaseMatch>> dictionary = new Dictionary<Texture2D, List<BaseMatch>>();
      foreach (var baseMatch in baseMatches)
      {
        var spriteMatch = (SpriteMatch)baseMatch;
        if (dictionary.ContainsKey(spriteMatch.SpriteInfo.Sprite.texture))
        {
          dictionary[spriteMatch.SpriteInfo.Sprite.texture].Add(spriteMatch);
        }
        else
        {
          dictionary.Add(spriteMatch.SpriteInfo.Sprite.texture, new List<BaseMatch>());
          dictionary[spriteMatch.SpriteInfo.Sprite.texture].Add(spriteMatch);
        }
      }

      var BaseMatchsList = dictionary.Values.ToList();
      for (int i = 0; i < BaseMatchsList.Count; i++)
      {
        var image = this.GetRichTextImage();
        foreach (var spriteMatch in BaseMatchsList[i])
        {
          image.AddMatch(spriteMatch);
        }
      }
    }
    public void RenderUnderlines(List<BaseMatch> baseMatches)
    {
      if (baseMatches.Count == 0)
      {
        return;
      }

      var image = this.GetRichTextImage();
      foreach (var underlineMatch in baseMatches)
      {
        image.AddMatch(underlineMatch);
      }
    }
    public void RenderSuperlinks(List<BaseMatch> baseMatches)
    {
      if (baseMatches.Count == 0)
      {
        return;
      }

      var image = this.GetRichTextImage();
      foreach (var underlineMatch in baseMatches)
      {
        image.AddMatch(underlineMatch);
      }
    }

    public void DestroyAllImage()
    {
      for (int i = 0; i < this.Images.Count; i++)
      {
        if (this.Images[i] != null)
        {
          // DestroyImmediate also works outside play mode; the list is replaced afterwards.
          UnityEngine.Object.DestroyImmediate(this.Images[i].gameObject);
        }
      }
      this.Images = new List<RichTextImage>();
    }
    private RichTextImage GetRichTextImage()
    {
      // Reuses the first inactive image, so images must be hidden by ClearRenderTask first;
      // otherwise every pass creates a new one.
      foreach (var image in this.Images)
      {
        if (image.gameObject.activeSelf)
        {
          continue;
        }

        image.gameObject.SetActive(true);
        return image;
      }
      var richTextImage = RichTextImage.CreateImage(this.RichText);
      this.Images.Add(richTextImage);
      return richTextImage;
    }
  }
}

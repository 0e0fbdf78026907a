/*
 * Serializable settings for inline sprites, links and underlines in rich text. Each kind sets its
 * own defaults in its constructor, and the link and underline kinds turn a list of excluded
 * character codes into a cached list of characters on first read.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ExtensionMethods;

namespace textUtility
{
  [System.Serializable]
  public class BaseSetting
  {
    public int ID;
    public float Scale;
    public Color Color;
  }

  [System.Serializable]
  public class SpriteSetting : BaseSetting
  {
    public Vector2 Offset;
    public SpriteSetting()
    {
      this.ID = 0;
      this.Scale = 1f;
      this.Color = Color.white;
      this.Offset = Vector2.zero;
    }
  }

  [System.Serializable]
  public class SuperlinkSetting : BaseSetting
  {
    public bool EnableOverflowClick;
    /// <summary>
    /// Codes of characters left out of link segments; the constructor adds newline (10).
    /// </summary>
    public List<int> ExcludeCharASCIIs = new List<int>();
    private List<char> superlinkExcludeChars;
    public SuperlinkSetting()
    {
      this.ID = 0;
      this.Scale = 0.75f;
      this.Color = Color.green;
      this.ExcludeCharASCIIs.Add(10);
    }
    public List<char> SuperlinkExcludeChars {
      get
      {
        // The char list is built on first read while IsAvailable rejects the cached list; after
        // that, changes to ExcludeCharASCIIs are not picked up unless the setter replaces the
        // list.
        if (!this.superlinkExcludeChars.IsAvailable())
        {
          this.superlinkExcludeChars = new List<char>();
          foreach (var item in ExcludeCharASCIIs)
          {
            this.superlinkExcludeChars.Add((char)item);
          }
        }
        return this.superlinkExcludeChars;
      }
      set {
        this.superlinkExcludeChars = value;
      }
    }
  }

  [System.Serializable]
  public class UnderlineSetting : BaseSetting
  {
    public Vector2 Offset;
    public UnderlineStyle Style;
    public List<int> ExcludeCharASCIIs = new List<int>();
    private List<char> underlineExcludeChars;

    public UnderlineSetting()
    {
      this.ID = 0;
      // Scale is the bar thickness as a fraction of line height.
      this.Scale = 0.1f;
      this.Color = Color.blue;
      this.Offset = Vector2.zero;
      this.ExcludeCharASCIIs.Add(10);
    }

    public List<char> UnderlineExcludeChars {
      get
      {
        if (!this.underlineExcludeChars.IsAvailable())
        {
          this.underlineExcludeChars = new List<char>();
          foreach (var item in ExcludeCharASCIIs)
          {
            this.underlineExcludeChars.Add((char)item);
          }
        }
        return this.underlineExcludeChars;
      }
    }
  }
}

/*
 * Keeps a global name-to-SpriteInfo registry, with a separate dictionary for edit mode.
 * Application.isPlaying decides which dictionary AddSpriteInfo fills and which one GetSpriteInfo
 * reads, and Clear empties both.
 */
namespace textUtility
{
  using System;
  using System.Collections.Generic;
  using UnityEngine;
  using UnityEngine.Events;

  public class SpriteInfoManager : MonoBehaviour
  {
    public static Dictionary<string, SpriteInfo> SpriteInfoDictionary = new Dictionary<string, SpriteInfo>();

    public static Dictionary<string, SpriteInfo> spriteInfoDictionaryForEditor = new Dictionary<string, SpriteInfo>();
    public static Dictionary<string, SpriteInfo> SpriteInfoDictionaryForEditor
    {
      get
      {
        // Reading the edit-mode registry while it is empty throws.
        if (spriteInfoDictionaryForEditor.Count == 0 && spriteInfoDictionaryForEditor.Count == 0)
        {
          throw new Exception("没有搭建起测试环境");
        }
        return spriteInfoDictionaryForEditor;
      }
      set
      {
        spriteInfoDictionaryForEditor = value;
      }
    }
    public UnityEvent BuildTestEnviroment;

    public static void AddSpriteInfo(Sprite sprite, string infoName = null, SpriteSetting spriteSetting = null)
    {
      // Without a name, the sprite's own name becomes the key; Dictionary.Add throws on a
      // duplicate key.
      if (infoName == null)
      {
        infoName = sprite.name;
      }

      if (Application.isPlaying)
      {
        SpriteInfoDictionary.Add(infoName, new SpriteInfo(sprite, spriteSetting));
      }
      else
      {
        spriteInfoDictionaryForEditor.Add(infoName, new SpriteInfo(sprite, spriteSetting));
      }
    }

    public static void Clear()
    {
      SpriteInfoDictionary = new Dictionary<string, SpriteInfo>();
      spriteInfoDictionaryForEditor = new Dictionary<string, SpriteInfo>();
    }
    public static SpriteInfo GetSpriteInfo(string infoName)
    {
      if (Application.isPlaying)
      {
        // A missing name throws KeyNotFoundException. In edit mode the read goes through the
        // property, so an empty registry throws before the lookup.
        return SpriteInfoDictionary[infoName];
      }

      return SpriteInfoDictionaryForEditor[infoName];
    }
  }
}

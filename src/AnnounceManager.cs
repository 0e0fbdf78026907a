/*
 * Builds the announcement panel from per-language lists of notice items. Callers register items
 * with AddItem under a language key. Init destroys the objects made by the previous Init and
 * instantiates the list for one language under the grid. ShowAnnouncePanel calls Init with the key
 * mapped from LanguageManager whenever Inited is false, then plays a sound and tweens the panel
 * in. Each NotifyItem subclass turns its stored text, sprite name or nothing into one UI object
 * parented to the grid.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using UnityEngine.Events;

public class AnnounceManager
{
    #region 语言
    
    /// <summary>
    /// Passing this key to AddItem copies the item into the English, Chinese and ChineseTraditional
    /// lists, and the item is also stored under this key itself.
    /// </summary>
    public static string DefaultLanguage = "null";
    public static string Hans = "Chinese";
    public static string Hant = "ChineseTraditional";
    public static string En = "English";

    #endregion
    
    #region 成员

    /// <summary>
    /// Checked by ShowAnnouncePanel; while it is false, every showing rebuilds the items through
    /// Init.
    /// </summary>
    public static bool Inited;
    /// <summary>
    /// Objects made by the last Init, kept so the next Init can destroy them before building again.
    /// </summary>
    private static List<GameObject> itemGos = new List<GameObject>();
    /// <summary>
    /// Items per language key, in the order they were added; that order is the order their objects
    /// are created under the grid.
    /// </summary>
    private static Dictionary<string, List<NotifyItem>> ItemDict = new Dictionary<string, List<NotifyItem>>();

    #endregion

    #region 函数
    
    /// <summary>
    /// Throws KeyNotFoundException if no item was ever added under language, and by then the old
    /// objects are already destroyed.
    /// </summary>
    public static void Init(string language)
    {
        foreach (var go in itemGos)
        {
            // DestroyImmediate removes the old objects at once rather than at frame end, so they
            // are gone before the new ones are created.
            GameObject.DestroyImmediate(go);
        }

        itemGos = new List<GameObject>();
        List<NotifyItem> itemList = ItemDict[language];
        foreach (var item in itemList)
        {
            GameObject go = item.Create();
            itemGos.Add(go);
        }

    }
    public static void ShowAnnouncePanel()
    {
        if (!Inited)
        {
            Init(GetLanguage());
        }
        AudioManager.PlayClip(AudioLabel.Bubble);
        ExtensionAnim.TweenForCG(ResourceManager.Get(CanvasLabel.R_Notify));
        // The grid layout is marked for rebuild after a delay, once the newly created items are in
        // place.
        Auxiliary.Instance.DelayCall(() =>
        {
            LayoutRebuilder.MarkLayoutForRebuild(ResourceManager.Get<RectTransform>(CanvasLabel.R_Grid));
        }, 1);
    }

    public static void AddItem(string language, NotifyItem item)
    {
		// Example: AddItem(DefaultLanguage, x) recurses three times, so x lands in the English,
		// Chinese and ChineseTraditional lists, then falls through and is also added under the
		// default key.
		if (language == DefaultLanguage)
        {
            AddItem(En, item);
            AddItem(Hans, item);
            AddItem(Hant, item);
        }
        
        // Creates the list the first time a key is seen.
        if (!ItemDict.ContainsKey(language))
        {
            ItemDict.Add(language, new List<NotifyItem>());
        }
        
        ItemDict[language].Add(item);
    }

    public static string GetLanguage()
    {
        if (LanguageManager.CurrentLanguage == CurrentLanguage.ChineseSimplified)
        {
            return Hans;
        }
        
        if (LanguageManager.CurrentLanguage == CurrentLanguage.ChineseTraditional)
        {
            return Hant;
        }

        if (LanguageManager.CurrentLanguage == CurrentLanguage.English)
        {
            return En;
        }

        // Any other current language has no announcement key and ends here with an exception.
        throw new Exception();
    }

    #endregion
}
/// <summary>
/// Base for panel entries; subclasses must override Create, because the base version throws.
/// </summary>
public class NotifyItem
{
    public virtual GameObject Create()
    {
        throw new Exception();
    }
}
public class NotifyTitle : NotifyItem
{
    public string text;

    public NotifyTitle(string text)
    {
        this.text = text;
    }
    public override GameObject Create()
    {
        Transform parent = ResourceManager.Get(CanvasLabel.R_Grid, true);
        Transform go = ResourceManager.Get(ResourceLabel.NotifyTitle, Folder.UI, false, parent);
        Text text = go.GetComponent<Text>();
        text.text = this.text;
        return go.gameObject;
    }
}
public class NotifyDate : NotifyItem
{
    public string text;

    public NotifyDate(string text)
    {
        this.text = text;
    }
    public override GameObject Create()
    {
        Transform parent = ResourceManager.Get(CanvasLabel.R_Grid, true);
        Transform go = ResourceManager.Get(ResourceLabel.NotifyDate, Folder.UI, false, parent);
        Text text = go.GetComponent<Text>();
        text.text = this.text;
        return go.gameObject;
    }
}
public class NotifyContent : NotifyItem
{
    public string text;

    public NotifyContent(string text)
    {
        this.text = text;
    }
    public override GameObject Create()
    {
        Transform parent = ResourceManager.Get(CanvasLabel.R_Grid, true);
        Transform go = ResourceManager.Get(ResourceLabel.NotifyContent, Folder.UI, false, parent);
        Text text = go.GetComponent<Text>();
        text.text = this.text;
        return go.gameObject;
    }
}
public class NotifyImage : NotifyItem
{
    public string spriteName;

    public NotifyImage(string spriteName)
    {
        this.spriteName = spriteName;
    }
    public override GameObject Create()
    {
        Transform parent = ResourceManager.Get(CanvasLabel.R_Grid, true);
        Transform go = ResourceManager.Get(ResourceLabel.NotifyImage, Folder.UI, false, parent);
        Image image = go.GetComponent<Image>();
        // The sprite must already be in HttpManager.AnnounceSpiteDict under spriteName.
        image.sprite = HttpManager.AnnounceSpiteDict[spriteName];
        image.SetNativeSize();
        // Sprites wider than 580 are scaled down with the aspect ratio kept: a 1160 x 400 sprite
        // becomes 580 x 200. Narrower sprites keep their native size.
        if (image.rectTransform.rect.width > 580)
        {
            Vector2 size;
            size = new Vector2();
            size.x = 580;
            size.y = image.rectTransform.rect.height * 580 / image.rectTransform.rect.width;
            image.rectTransform.sizeDelta = size;
        }

        return go.gameObject;
    }
}
/// <summary>
/// A separator entry with no data; Create only instantiates its prefab under the grid.
/// </summary>
public class NotifySplit : NotifyItem
{
    public NotifySplit()
    {

    }
    public override GameObject Create()
    {
        Transform parent = ResourceManager.Get(CanvasLabel.R_Grid, true);
        Transform go = ResourceManager.Get(ResourceLabel.NotifySplit, Folder.UI, false, parent);
        return go.gameObject;
    }
}

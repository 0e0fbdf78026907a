/*
 * Shows a modal alert with a title and a row of sprite images, using static fields that Init fills
 * once. Init looks up the panel's widgets, sets localized captions on the two buttons, and
 * attaches two handlers to a scale tween on BK. The forward-start handler activates Root, and the
 * backward-finish handler deactivates Root and destroys the images. Show sets the title, plays the
 * tween forward and adds one Image under Grid per sprite name, while Close plays it backward. Init
 * must run before Show or Close, because both use the fields it sets.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;


public class AlertPanel
{
    public static Text Title;
    public static Text ComfirmButtonText;
    public static Text CancelButtonText;
    public static Button ComfirmButton;
    public static Button CancelButton;
    public static Transform BK;
    public static Transform Grid;
    public static Transform Root;

    /// <summary>
    /// Images added by Show accumulate here across calls until DestroyImages replaces the list.
    /// </summary>
    private static List<Image> Images = new List<Image>();

    public static void Init()
    {
        Title = ResourceManager.Get<Text>(CanvasLabel.AI_Tit, true);
        ComfirmButtonText = ResourceManager.Get<Text>(CanvasLabel.AI_ConfirmLab, true);
        CancelButtonText = ResourceManager.Get<Text>(CanvasLabel.AI_CancelLab, true);
        ComfirmButton = ResourceManager.Get<Button>(CanvasLabel.AI_Confirm, true);
        CancelButton = ResourceManager.Get<Button>(CanvasLabel.AI_Cancel, true);
        BK = ResourceManager.Get(CanvasLabel.AI_BK, true);
        Grid = ResourceManager.Get(CanvasLabel.AI_Grid, true);
        Root = ResourceManager.Get(CanvasLabel.AI_AlertPanel, true);

        LanguageManager.Add(CancelButtonText, new object[] { new MulLanStr(LanguageLabel.Common__Cancel) });
        LanguageManager.Add(ComfirmButtonText, new object[] { new MulLanStr(LanguageLabel.Common__Confirm) });

        TweenRoot tween = BK.CreateTweenScale(Vector3.one, 0.25f, false);
        tween.OnForwardStart += () => { Root.SetActive(true); };
        tween.OnBackwardFinish += () => { Root.SetActive(false);DestroyImages(); };

        ComfirmButton.onClick.AddListener(Close);
        // Cancel is hidden, so the confirm button, which runs Close, is the panel's only button.
        CancelButton.SetActive(false);
    }

    public static void Show(string title, List<string> spritesName)
    {
        Title.text = title;

        BK.TweenForScale();

        // This empty object is the clone source for each image, and it is destroyed after the
        // loop. Each clone is parented to Grid and gains an Image.
        GameObject template = new GameObject();

        foreach(string name in spritesName)
        {
            Image image = GameObject.Instantiate(template, Vector3.one, Quaternion.identity,Grid).AddComponent<Image>();
            image.sprite = ResourceManager.LoadSprite(name, Folder.Atlas2);
            Images.Add(image);
        }

        GameObject.DestroyImmediate(template);
    }

    public static void Close()
    {
        BK.TweenBacScale();
    }

    private static void DestroyImages()
    {
        for(int i = 0; i < Images.Count; i++)
        {
            GameObject.DestroyImmediate(Images[i].transform.gameObject);
        }

        // A fresh list replaces the old one, so the next Show starts with no images.
        Images = new List<Image>();
    }
}

/*
 * A static modal dialog with a title, body text, note, icon, and confirm and cancel buttons.
 * InitAtOnce looks up the widgets and creates a scale tween on the box and a graphic tween on the
 * background; it returns early when the base call returns true. FirstInit sets the localized
 * button captions. Show fills or hides each part depending on whether its argument is null or
 * empty, plays both tweens forward and binds the buttons again on every call. Close plays the
 * tweens backward with a sound.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class Bubble : Regist
{
    public static Text Tit;
    public static Text Lab;
    public static Text Lab1;
    public static Text Lab2;
    public static Text Lab3;
    public static Text NotifyLab;
    public static Image Icon;
    public static Button Cancel;
    public static Button Confirm;
    public static Button LinkButton;
    public static Transform Box;
    public static Transform Background;

    /// <summary>
    /// Returns true and skips every lookup when the base InitAtOnce returns true; otherwise it
    /// binds everything and returns false.
    /// </summary>
    public override bool InitAtOnce()
    {
        if (base.InitAtOnce())
        {
            return true;
        }

        Box = ResourceManager.Get(CanvasLabel.K_Bubble0, true);
        Background = ResourceManager.Get(CanvasLabel.K_Bubble, true);
        Tit = ResourceManager.Get<Text>(CanvasLabel.K_Tit, true);
        Lab = ResourceManager.Get<Text>(CanvasLabel.K_Lab, true);
        Lab1 = ResourceManager.Get<Text>(CanvasLabel.K_Lab1, true);
        Lab2 = ResourceManager.Get<Text>(CanvasLabel.K_Lab2, true);
        Lab3 = ResourceManager.Get<Text>(CanvasLabel.K_Lab3, true);
        NotifyLab = ResourceManager.Get<Text>(CanvasLabel.K_NotifyLab, true);
        Icon = ResourceManager.Get<Image>(CanvasLabel.K_Icon, true);
        Cancel = ResourceManager.Get<Button>(CanvasLabel.K_Cancel, true);
        Confirm = ResourceManager.Get<Button>(CanvasLabel.K_Confirm, true);
        LinkButton = ResourceManager.Get<Button>(CanvasLabel.K_LinkButton, true);

        Box.CreateTweenScale(Vector3.zero, Vector3.one, 0.25f, false);
        // The background tween runs from 0 to 180/255, which is about 0.71.
        Background.CreateTweenGra(0, 180 / 255f, 0.25f, false);

        return false;
    }

    public override void FirstInit()
    {
        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.K_CancelLab, true), new MulLanStr(LanguageLabel.Common__Cancel));
        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.K_ConfirmLab, true), new MulLanStr(LanguageLabel.Common__Confirm));
    }

    public static void Show(string tit = null, string lab = null, string notifyLab = null, Sprite sprite = null, UnityAction confirmAction = null, UnityAction cancelAction = null, bool enableCancle = true)
    {
        // Show has no arguments for Lab1 to Lab3 or the link button, so each call hides them.
        Lab1.SetActive(false);
        Lab2.SetActive(false);
        Lab3.SetActive(false);
        LinkButton.SetActive(false);

        AudioManager.PlayClip(AudioLabel.Bubble);
        Box.TweenForScale();
        Background.TweenForGra();

        // A null or empty argument hides its widget, so text left from an earlier call is never
        // shown.
        if (string.IsNullOrEmpty(tit))
        {
            Tit.SetActive(false);
        }
        else
        {
            Tit.SetActive(true);
            Tit.text = tit;
        }

        if (string.IsNullOrEmpty(lab))
        {
            Lab.SetActive(false);
        }
        else
        {
            Lab.SetActive(true);
            Lab.text = lab;
        }

        if (string.IsNullOrEmpty(notifyLab))
        {
            NotifyLab.SetActive(false);
        }
        else
        {
            NotifyLab.SetActive(true);
            NotifyLab.text = notifyLab;
        }

        if (sprite == null)
        {
            Icon.SetActive(false);
        }
        else
        {
            Icon.SetActive(true);
            Icon.sprite = sprite;
        }

        // With neither callback, the dialog is a plain notice: Cancel is hidden and Confirm only
        // closes it.
        if(cancelAction == null && confirmAction == null)
        {
            Cancel.SetActive(false);
            Confirm.SetButtonEvent(Close);

        }
        else
        {
            // Cancel is first bound to Close, then gains the click sound and, if one is given, the
            // cancel callback.
            Cancel.SetActive(true);
            Cancel.SetButtonEvent(Close);
            Cancel.AddButtonEvent(() => { AudioManager.PlayClip(AudioLabel.ClickButton); });

            if (cancelAction != null)
            {
                Cancel.AddButtonEvent(cancelAction);
            }
            else if (!enableCancle)
            {
                Cancel.SetActive(false);
            }

            Confirm.SetButtonEvent(Close);
            Confirm.AddButtonEvent(confirmAction);
            Confirm.AddButtonEvent(() => { AudioManager.PlayClip(AudioLabel.ClickButton); });
        }
    }

    /// <summary>
    /// Every button binding in Show includes this method, so any button press plays the backward
    /// tweens and the close sound.
    /// </summary>
    public static void Close()
    {
        Box.TweenBacScale();
        Background.TweenBacGra();
        AudioManager.PlayClip(AudioLabel.Close);
    }
}

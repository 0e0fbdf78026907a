/*
 * Singleton panel that shows progress while content is updated. Init must run first: it registers
 * the instance, resolves its Text and Transform references through ResourceManager, and builds a
 * fade tween and a scale tween. The static Show and Hide methods run these tweens forward or
 * backward. The setters fill localized templates by replacing placeholders, and they return
 * silently when Init has not run, whereas Show and Hide assume it has.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UpdatePanel : MonoBehaviour
{
    public static UpdatePanel instance;

    [SerializeField]
    private Text title;
    [SerializeField]
    private Text content;
    [SerializeField]
    private Transform bg;

    private Text progressTxt;

    private TweenCG alphaAnim;
    private TweenScale scaleAnim;

    public void Init()
    {
        instance = this;

        // These lookups overwrite whatever was assigned to the serialized fields in the inspector.
        title = ResourceManager.Get<Text>(CanvasLabel.AJ_Title, true);
        content = ResourceManager.Get<Text>(CanvasLabel.AJ_Content, true);
        bg = ResourceManager.Get(CanvasLabel.AJ_bg, true);
        progressTxt = ResourceManager.Get<Text>(CanvasLabel.AJ_Progress, true);

        // Both tweens last 0.25 s: the alpha fades 0 to 1 on this object and bg scales from zero
        // to one.
        alphaAnim = transform.CreateTweenCG(0, 1, 0.25f, false, true, Curve.EaseOutQuad);
        scaleAnim = bg.CreateTweenScale(Vector3.zero, Vector3.one, 0.25f, false, true, Curve.EaseOutQuad, false);
    }

    public static void Show()
    {
        // Only the title is refreshed here; the content and progress text keep whatever the
        // setters last wrote.
        instance.title.text = Language.GetStr(LanguageLabel.UI__AJ_Title, Application.systemLanguage);
        instance.alphaAnim.StartForward();
        instance.scaleAnim.StartForward();
    }

    public static void Hide()
    {
        instance.alphaAnim.StartBackward();
        instance.scaleAnim.StartBackward();
    }

    public static void SetProgress(int updateAmt, int finishAmt)
    {
        if (instance == null)
        {
            return;
        }

        string str = Language.GetStr(LanguageLabel.UI__AJ_Content, Application.systemLanguage);
        // For example, the template "%NUM0%/%NUM1%" with 3 and 10 becomes "3/10".
        str = str.Replace("%NUM0%", updateAmt.ToString()).Replace("%NUM1%", finishAmt.ToString());
        instance.content.text = str;
    }

    public static void SetProgress(float progress)
    {
        if (instance == null)
        {
            return;
        }

        string str = Language.GetStr(LanguageLabel.UI__AJ_Progress, Application.systemLanguage);
        // The "0" format rounds to a whole number, so 0.456 shows as "46".
        instance.progressTxt.text = str.Replace("%NUM%", (progress * 100).ToString("0"));
    }

    public static void SetContent(string str)
    {
        if (instance == null)
        {
            return;
        }

        instance.content.text = str;
    }
}

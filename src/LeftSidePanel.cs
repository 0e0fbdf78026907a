/*
 * Slides the left side panel horizontally between its open and hidden positions, swapping which of
 * the open and close buttons is shown. Init must run first; InitGame calls it. Hide records the
 * open button's position as the return point for Show. Both moves zero the y offset, so only x
 * changes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class LeftSidePanel
{
    public static RectTransform panel;
    public static Button openButton;
    public static Button closeButton;

    static Vector3 originPos;
    static Vector3 targetPos;
    /// <summary>
    /// Starts true: the panel is taken to be open.
    /// </summary>
    public static bool isOpen = true;

    public static void Init()
    {
        openButton = ResourceManager.Get(CanvasLabel.C_OpenLeftSidePanelButton).GetComponent<Button>();
        closeButton = ResourceManager.Get(CanvasLabel.C_CloseLeftSidePanelButton).GetComponent<Button>();
        panel = ResourceManager.Get(CanvasLabel.C_LeftSidePanel).GetComponent<RectTransform>();

        openButton.onClick.AddListener(Show);
        closeButton.onClick.AddListener(Hide);

        targetPos = ResourceManager.Get(CanvasLabel.C_LeftSidePanelHidePos).position;
    }

    public static void Show()
    {
        isOpen = true;
        openButton.SetActive(false);
        closeButton.SetActive(true);

        // originPos is set only in Hide, so before any Hide it is the zero vector.
        Vector3 offset = originPos - closeButton.transform.position;
        offset.y = 0;

        panel.CreateTweenVecOffset2D(offset, 0.25f, false, true, true, Curve.EaseOutQuad);
        panel.TweenForVec();

        AudioManager.PlayClip(ResourceLabel.BtnClip);
    }

    public static void Hide()
    {
        isOpen = false;
        openButton.SetActive(true);
        closeButton.SetActive(false);
        originPos = openButton.transform.position;

        Vector3 offset = targetPos - openButton.transform.position;
        offset.y = 0;
        panel.CreateTweenVecOffset2D(offset, 0.25f, false, true, true, Curve.EaseOutQuad);
        panel.TweenForVec();

        AudioManager.PlayClip(ResourceLabel.BtnClip);
    }

    public static void Refresh()
    {
        // Forces an immediate layout rebuild of the social group.
        LayoutRebuilder.ForceRebuildLayoutImmediate(ResourceManager.Get(CanvasLabel.C_SocialGroup).GetComponent<RectTransform>());
    }
}

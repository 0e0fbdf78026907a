/*
 * Tutorial highlighting and character selection. The static helpers mark a target with an arrow, a
 * mask hole and, for UI, a raised canvas with a pulsing scale, recording it in HighLightList so
 * HightDisable can undo it. MaskFlag, set by HightScreen and cleared by HightDisable, picks
 * whether the hole is drawn through Material or through SceneMask. The instance click handler
 * swaps the selected default player or ends one tutorial step.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TutorialLabel
{
    public static string PinkPlayerPos = "PlayerPos3";
    public static string BlondPlayerPos = "PlayerPos2";
    public static string BrownPlayerPos = "PlayerPos1";

    public static string Tutorial = "Tutorial";

    /// <summary>
    /// Background object names; OnPointerClick selects brown for PlayerBk1, blond for PlayerBk2 and
    /// pink for PlayerBk3.
    /// </summary>
    public static string PlayerBk1 = "PlayerBk1";
    public static string PlayerBk2 = "PlayerBk2";
    public static string PlayerBk3 = "PlayerBk3";

    public static string TutorialMask = "TutorialMask";
    public static string TutorialCollider = "TutorialCollider";
}

public class Tutorial : Regist, IPointerClickHandler
{
    /// <summary>
    /// Targets now highlighted; each HightScreen call appends one.
    /// </summary>
    public static List<Transform> HighLightList = new List<Transform>();
    /// <summary>
    /// Pulse tweens, appended only when HightScreen runs with scale on.
    /// </summary>
    private static List<TweenScale> hightAnims = new List<TweenScale>();

    /// <summary>
    /// Scene highlight: the hole is centred on target and the arrow runs from arrowPos to target,
    /// both through screen coordinates.
    /// </summary>
    public static void HightScene(float radiusX, float radiusY, Transform arrowPos, Transform target)
    {
        SetArea(target, radiusX, radiusY);
        PointScene(arrowPos.position, target);
    }

    /// <summary>
    /// Same as above, but the arrow points at targetPos while the hole stays on target.
    /// </summary>
    public static void HightScene(float radiusX, float radiusY, Transform arrowPos, Transform targetPos, Transform target)
    {
        SetArea(target, radiusX, radiusY);
        PointScene(arrowPos.position, targetPos);
    }

    public static void HightScreen(Transform arrowPos, Transform target, int order = 1, bool scale = true, Vector3? scaleVec = null)
    {
        // A nested canvas with overrideSorting needs its own GraphicRaycaster to receive clicks;
        // sortingOrder then orders target by its own value instead of its parent's.
        target.AddComponent<GraphicRaycaster>();
        Canvas canvas = target.GetComponent<Canvas>();
        canvas.overrideSorting = true;
        canvas.sortingOrder = order;

        // Switches SetArea and ClearArea to the Material path until HightDisable resets it.
        MaskFlag = true;
        PointScreen(arrowPos.position, target);
        ResourceManager.Get(CanvasLabel.N_Mask).TweenForGra();

        if (!scaleVec.HasValue)
        {
            // The default pulse adds 0.2 per axis, so a scale of (1, 1, 1) swings to (1.2, 1.2,
            // 1.2) and back, 0.5 seconds each way.
            scaleVec = new Vector3(0.2f, 0.2f, 0.2f);
        }
        if (scale)
        {
            TweenScale tweenScale = new TweenScale(target, target.localScale, target.localScale + scaleVec.Value, 0.5f, true, true, Curve.EaseOutQuad);
            // Each finish starts the opposite direction, so the pulse loops until paused.
            tweenScale.OnForwardFinish += () =>
            {
                tweenScale.StartBackward();
            };
            tweenScale.OnBackwardFinish += () =>
            {
                tweenScale.StartForward();
            };
            tweenScale.StartForward();
            hightAnims.Add(tweenScale);
        }

        HighLightList.Add(target);
    }

    /// <summary>
    /// Like the first overload with sortingOrder fixed at 1, except the arrow points at targetPos.
    /// </summary>
    public static void HightScreen(Transform arrowPos, Transform targetPos, Transform target, bool scale = true, Vector3? scaleVec = null)
    {
        target.AddComponent<GraphicRaycaster>();
        Canvas canvas = target.GetComponent<Canvas>();
        canvas.overrideSorting = true;
        canvas.sortingOrder = 1;

        MaskFlag = true;
        PointScreen(arrowPos.position, targetPos);
        ResourceManager.Get(CanvasLabel.N_Mask).TweenForGra();

        if (!scaleVec.HasValue)
        {
            scaleVec = new Vector3(0.2f, 0.2f, 0.2f);
        }
        if (scale)
        {
            TweenScale tweenScale = new TweenScale(target, target.localScale, target.localScale + scaleVec.Value, 0.5f, true, true, Curve.EaseOutQuad);
            tweenScale.OnForwardFinish += () => 
            {
                tweenScale.StartBackward();
            };
            tweenScale.OnBackwardFinish += () => 
            {
                tweenScale.StartForward();
            };
            tweenScale.StartForward();
            hightAnims.Add(tweenScale);
        }

        HighLightList.Add(target);
    }

    public static void HightDisable()
    {
        for (int i = 0; i < HighLightList.Count; ++i)
        {
            // Turning overrideSorting off first puts the target back in its parent's order for the
            // rest of the frame, since Destroy only removes components at the frame's end.
            HighLightList[i].GetComponent<Canvas>().overrideSorting = false;
            GameObject.Destroy(HighLightList[i].GetComponent<GraphicRaycaster>());
            GameObject.Destroy(HighLightList[i].GetComponent<Canvas>());
        }
        HighLightList = new List<Transform>();

        foreach (TweenScale hightAnim in hightAnims)
        {
            // Snaps each target back to the tween's Origin before pausing, so no highlight stays
            // mid-pulse.
            hightAnim.Target.localScale = hightAnim.Origin;
            hightAnim.Pause();
        }
        hightAnims = new List<TweenScale>();

        ResourceManager.Get(CanvasLabel.N_Mask).TweenBacGra();
        ResourceManager.Get(CanvasLabel.N_Arrow).TweenBacCG();
        // ClearArea runs while MaskFlag is still true, so it clears Material; resetting the flag
        // first would clear SceneMask instead.
        ClearArea();
        MaskFlag = false;
    }

    /// <summary>
    /// Removes one highlight by index and leaves the mask and MaskFlag in place; index must be
    /// valid in both lists, which match up only when every highlight was made with scale on.
    /// </summary>
    public static void HightDisable(int index, bool hideArrow)
    {
        HighLightList[index].GetComponent<Canvas>().overrideSorting = false;
        GameObject.Destroy(HighLightList[index].GetComponent<GraphicRaycaster>());
        GameObject.Destroy(HighLightList[index].GetComponent<Canvas>());
        HighLightList.RemoveAt(index);

        hightAnims[index].Target.localScale = hightAnims[index].Origin;
        hightAnims[index].Pause();
        hightAnims.RemoveAt(index);

        if (hideArrow)
        {
            ResourceManager.Get(CanvasLabel.N_Arrow).TweenBacCG();
        }
    }

    public static void SetArea(Transform tra, float radiusX, float radiusY)
    {
        Vector3 screenPos = Camera.main.WorldToScreenPoint(tra.position);
        // Turns pixels into screen fractions, e.g. (960, 540) on a 1920 by 1080 screen gives (0.5,
        // 0.5).
        screenPos = new Vector3(screenPos.x / Screen.width, screenPos.y / Screen.height, 0);
        // With MaskFlag the hole goes into the Material's _RadiusX, _RadiusY and _Center
        // properties; otherwise SceneMask also gets the transform.
        if (MaskFlag)
        {
            Material.SetFloat("_RadiusX", radiusX);
            Material.SetFloat("_RadiusY", radiusY);
            Material.SetVector("_Center", screenPos);
        }
        else
        {
            SceneMask.SetArea(tra, screenPos, radiusX, radiusY);
        }
    }

    public static void ClearArea()
    {
        if (MaskFlag)
        {
            Material.SetFloat("_RadiusX", 0);
            Material.SetFloat("_RadiusY", 0);
            Material.SetVector("_Center", new Vector2(0, 0));
        }
        else
        {
            SceneMask.ClearArea();
        }
    }

    public static void PointScene(Vector3 pos, Transform tra)
    {
        // Both points become screen coordinates before Arrow is placed, whereas PointScreen takes
        // positions already in Arrow's space.
        Vector3 targetPos = Camera.main.WorldToScreenPoint(tra.position);
        pos = Camera.main.WorldToScreenPoint(pos);
        Arrow.position = pos;
        // Setting right turns Arrow's local x axis toward the target.
        Arrow.right = targetPos - Arrow.position;
        Arrow.TweenForCG();
    }

    public static void PointScreen(Vector3 pos, Transform tra)
    {
        Arrow.position = pos;
        Arrow.right = tra.position - Arrow.position;
        Arrow.TweenForCG();
    }

    public static void ShowDescriptScene(Vector3 pos)
    {
        pos = Camera.main.WorldToScreenPoint(pos);
        ShowDescriptScreen(pos);
    }

    public static void ShowDescriptScreen(Vector3 pos)
    {
        ResourceManager.Get(CanvasLabel.N_LabBK).TweenForCG();
        ResourceManager.Get(CanvasLabel.N_LabBK).transform.position = pos;
    }

    public static void SetUIButton(Vector3 pos, float radiusX, float radiusY)
    {
        pos = Camera.main.WorldToScreenPoint(pos);
        Image button = ResourceManager.Get<Image>(CanvasLabel.N_Button);
        button.transform.position = pos;
        // Scale is the diameter, e.g. radii 0.5 and 1 give (1, 2, 1).
        button.transform.localScale = new Vector3(radiusX * 2, radiusY * 2, 1);
        button.SetActive(true);
    }

    /// <summary>
    /// Assigned outside this class; the point helpers and HightDisable use it without a null check.
    /// </summary>
    public static Transform Arrow;
    public static Transform SceneArrow;

    public static bool MaskFlag;
    /// <summary>
    /// Receives the _RadiusX, _RadiusY and _Center values while MaskFlag is true.
    /// </summary>
    public static Material Material;

    public void OnPointerClick(PointerEventData eventData)
    {
        AudioManager.PlayClip(AudioLabel.ClickButton);
        // Branches on the name of the object that took the press.
        if (eventData.rawPointerPress.name == TutorialLabel.PlayerBk1)
        {
            // The clicked background's x is negated and y zeroed, so shifting all three by it
            // brings that one to x 0, e.g. from x 4 everything moves by -4.
            Vector3 offset = ResourceManager.Get(TutorialLabel.PlayerBk1).position;
            offset.x = -offset.x;
            offset.y = 0;
            ResourceManager.Get(TutorialLabel.PlayerBk1).MoveOffset2D(offset);
            ResourceManager.Get(TutorialLabel.PlayerBk2).MoveOffset2D(offset);
            ResourceManager.Get(TutorialLabel.PlayerBk3).MoveOffset2D(offset);
            
            // The clicked background and its matching player scale forward while the others scale
            // back.
            ResourceManager.Get(TutorialLabel.PlayerBk1).TweenForScale();
            ResourceManager.Get(TutorialLabel.PlayerBk2).TweenBacScale();
            ResourceManager.Get(TutorialLabel.PlayerBk3).TweenBacScale();

            PlayerManager.DefaultPinkPlayer.TweenBacScale();
            PlayerManager.DefaultBlondPlayer.TweenBacScale();
            PlayerManager.DefaultBrownPlayer.TweenForScale();
            PlayerManager.SelectedPlayer = PlayerManager.DefaultBrownPlayer;
        }
        else if (eventData.rawPointerPress.name == TutorialLabel.PlayerBk2)
        {
            Vector3 offset = ResourceManager.Get(TutorialLabel.PlayerBk2).position;
            offset.x = -offset.x;
            offset.y = 0;
            ResourceManager.Get(TutorialLabel.PlayerBk1).MoveOffset2D(offset);
            ResourceManager.Get(TutorialLabel.PlayerBk2).MoveOffset2D(offset);
            ResourceManager.Get(TutorialLabel.PlayerBk3).MoveOffset2D(offset);

            ResourceManager.Get(TutorialLabel.PlayerBk1).TweenBacScale();
            ResourceManager.Get(TutorialLabel.PlayerBk2).TweenForScale();
            ResourceManager.Get(TutorialLabel.PlayerBk3).TweenBacScale();

            PlayerManager.DefaultPinkPlayer.TweenBacScale();
            PlayerManager.DefaultBlondPlayer.TweenForScale();
            PlayerManager.DefaultBrownPlayer.TweenBacScale();
            PlayerManager.SelectedPlayer = PlayerManager.DefaultBlondPlayer;
        }
        else if (eventData.rawPointerPress.name == TutorialLabel.PlayerBk3)
        {
            Vector3 offset = ResourceManager.Get(TutorialLabel.PlayerBk3).position;
            offset.x = -offset.x;
            offset.y = 0;
            ResourceManager.Get(TutorialLabel.PlayerBk1).MoveOffset2D(offset);
            ResourceManager.Get(TutorialLabel.PlayerBk2).MoveOffset2D(offset);
            ResourceManager.Get(TutorialLabel.PlayerBk3).MoveOffset2D(offset);

            ResourceManager.Get(TutorialLabel.PlayerBk1).TweenBacScale();
            ResourceManager.Get(TutorialLabel.PlayerBk2).TweenBacScale();
            ResourceManager.Get(TutorialLabel.PlayerBk3).TweenForScale();

            PlayerManager.DefaultPinkPlayer.TweenForScale();
            PlayerManager.DefaultBlondPlayer.TweenBacScale();
            PlayerManager.DefaultBrownPlayer.TweenBacScale();
            PlayerManager.SelectedPlayer = PlayerManager.DefaultPinkPlayer;
        }
        else if (eventData.rawPointerPress.name == TutorialLabel.TutorialCollider && TutorialManager.NewplayerTutorialIndex == 4)
        {
            TutorialManager.EndClickSlot();
        }
    }
}

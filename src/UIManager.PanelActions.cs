/*
 * Drives individual UI actions on the shared canvas, each looking up its elements through
 * ResourceManager by CanvasLabel. UpdateManagePanelHint and OpenManagePanel both read
 * Manager.SkillList and act on its first unlocked entry: one pulses the Manage button outline, the
 * other opens the manage panel and scrolls to that entry. Other methods fade panels in or out,
 * jump to the last entry of the coin or diamond lists, capture and share part of the screen, and
 * swap icons on a language change. Several steps wait for a tween to finish or for a delay before
 * touching the UI again.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using LitJson;

public partial class UIManager : Regist
{
    public override void TutorialToRegular()
    {
        SetEnterMinigameGameLabel();
    }
    /// <summary>
    /// Gets or adds a HudTarget on both C_MiniGame and C_Tip and anchors each to the player's
    /// EnterGameTra child. Reusing an existing component keeps one HudTarget per object when this
    /// runs more than once.
    /// </summary>
    public static void SetEnterMinigameGameLabel()
    {
        HudTarget hudTarget = ResourceManager.Get(CanvasLabel.C_MiniGame).GetComponent<HudTarget>();
        if (hudTarget == null)
        {
            hudTarget = ResourceManager.Get(CanvasLabel.C_MiniGame).AddComponent<HudTarget>();
        }
        hudTarget.PosTra = PlayerManager.Player.ChildDic[PlayerLabel.EnterGameTra];
        hudTarget = ResourceManager.Get(CanvasLabel.C_Tip).GetComponent<HudTarget>();
        if (hudTarget == null)
        {
            hudTarget = ResourceManager.Get(CanvasLabel.C_Tip).AddComponent<HudTarget>();
        }
        hudTarget.PosTra = PlayerManager.Player.ChildDic[PlayerLabel.EnterGameTra];
    }
    /// <summary>
    /// The Fg button is re-enabled in both branches. Only the IsConnect branch also fades out the
    /// reconnect element, and the two branches set different label strings.
    /// </summary>
    public void LoginCallback(JsonData jsonData)
    {
        if (HttpManager.IsConnect)
        {
            ResourceManager.Get(CanvasLabel.Fg_Reconnect).TweenBacCG();
            ResourceManager.Get<Button>(CanvasLabel.Fg_Btn).interactable = true;
            ResourceManager.SetText(CanvasLabel.Fg_Lab, Language.GetStr(LanguageLabel.UI__Fg_Lab2));
        }
        else
        {
            ResourceManager.Get<Button>(CanvasLabel.Fg_Btn).interactable = true;
            ResourceManager.SetText(CanvasLabel.Fg_Lab, Language.GetStr(LanguageLabel.UI__Fg_Lab3));
        }
    }
    /// <summary>
    /// Fades both credits elements in and schedules their fade-out with a delay of 10f. The
    /// returned handle is stored in StopPlayCreditsRoutine, and a second call replaces it with the
    /// newer one.
    /// </summary>
    public static void ShowCredits()
    {
        ResourceManager.Get(CanvasLabel.Lc_CreditsMask).TweenForCG();
        ResourceManager.Get(CanvasLabel.Lc_CreditsContent).TweenForCG();
        StopPlayCreditsRoutine = Auxiliary.Instance.DelayCall(() =>
        {
            ResourceManager.Get(CanvasLabel.Lc_CreditsMask).TweenBacCG();
            ResourceManager.Get(CanvasLabel.Lc_CreditsContent).TweenBacCG();
        }, 10f);
    }
    /// <summary>
    /// Does nothing during the new-player tutorial. If any skill is unlocked, the outline animation
    /// runs. If none are unlocked, including when the list is empty, the outline is hidden and
    /// paused.
    /// </summary>
    public static void UpdateManagePanelHint()
    {
        if (TutorialManager.NewplayerTutorial)
        {
            return;
        }
        TweenOutline tweenOutline = ResourceManager.Get(CanvasLabel.C_Manage).GetTweenOutline();
        for (int i = 0; i < Manager.SkillList.Count; ++i)
        {
            if (Manager.SkillList[i].ItemStatus == SkillStatus.UnLock)
            {
                // The no-unlock branch below both pauses the tween and disables its Target, so
                // resuming must enable the Target again.
                if (tweenOutline.InPause)
                {
                    tweenOutline.Resume();
                    tweenOutline.Target.enabled = true;
                }
                else
                {
                    tweenOutline.StartForward();
                }
                return;
            }
        }
        tweenOutline.Target.enabled = false;
        tweenOutline.Pause();
    }
    /// <summary>
    /// The panel opens and the click sounds even during the tutorial. After that the method only
    /// acts on the first unlocked skill, and does nothing more when there is none.
    /// </summary>
    public static void OpenManagePanel()
    {
        ResourceManager.Get(CanvasLabel.F_Manage0).TweenForVec();
        AudioManager.PlayClip(AudioLabel.ClickButton);
        if (TutorialManager.NewplayerTutorial)
        {
            return;
        }
        SkillRoot skillRoot = null;
        foreach (SkillRoot skill in Manager.SkillList)
        {
            if (skill.ItemStatus == SkillStatus.UnLock)
            {
                skillRoot = skill;
                break;
            }
        }
        if (skillRoot != null)
        {
            // Input on F_Manage0 stays locked until the scroll animation ends. Each branch below
            // re-enables it, either in a ForwardFinish callback or just before throwing.
            ResourceManager.Get<CanvasGroup>(CanvasLabel.F_Manage0).interactable = false;
            TweenRoot tweenRoot_Manage = ResourceManager.Get(CanvasLabel.F_Manage).GetTweenGra();
            // The one-time callback runs only after the F_Manage opening tween has finished, so
            // the tab switch happens on the fully opened panel.
            tweenRoot_Manage.AddEventOnetime(EventType.ForwardFinish, () =>
            {
                if (skillRoot.SkillType == SkillType.Skill || skillRoot.SkillType == SkillType.BigSkill)
                {
                    // Clicks the Garden tab through its button, then waits before reading sibling
                    // indices and the scroll content of the list that tab shows.
                    ResourceManager.Get<Button>(CanvasLabel.F_Garden).onClick.Invoke();
                    DelayCall.Call(1, () =>
                    {
                        int skillIndex = skillRoot.SkillItem.GetSiblingIndex();
                        ScrollRect scrollRect = ResourceManager.Get<ScrollRect>(CanvasLabel.Fa_Scrr);
                        // Items near the end cannot be scrolled to the top, so they lock to the
                        // last child at the bottom. With 6 children and MaxSkillDisplayAmt 2,
                        // indices 0 to 3 go to the top, while 4 and 5 use index 5 at the bottom.
                        if (skillIndex < scrollRect.content.childCount - MaxSkillDisplayAmt)
                        {
                            MoveRoot moveRoot = scrollRect.Locate(skillIndex, 0.25f, Curve.EaseOutQuad, LocatePos.Up);
                            moveRoot.AddEventOnetime(EventType.ForwardFinish, () =>
                            {
                                ResourceManager.Get<CanvasGroup>(CanvasLabel.F_Manage0).interactable = true;
                            });
                        }
                        else
                        {
                            MoveRoot moveRoot = scrollRect.Locate(scrollRect.content.childCount - 1, 0.25f, Curve.EaseOutQuad, LocatePos.Down);
                            moveRoot.AddEventOnetime(EventType.ForwardFinish, () =>
                            {
                                ResourceManager.Get<CanvasGroup>(CanvasLabel.F_Manage0).interactable = true;
                            });
                        }
                    });
                }
                else if (skillRoot.SkillType == SkillType.Ability)
                {
                    ResourceManager.Get<Button>(CanvasLabel.F_Elf).onClick.Invoke();
                    DelayCall.Call(1, () =>
                    {
                        int skillIndex = skillRoot.SkillItem.GetSiblingIndex();
                        ScrollRect scrollRect = ResourceManager.Get<ScrollRect>(CanvasLabel.Fd_Scrr);
                        // The same rule applies with MaxAbilityDisplayAmt 3. With 5 children,
                        // indices 0 and 1 go to the top, while 2 to 4 use index 4 at the bottom.
                        if (skillIndex < scrollRect.content.childCount - MaxAbilityDisplayAmt)
                        {
                            MoveRoot moveRoot = scrollRect.Locate(skillIndex, 0.25f, Curve.EaseOutQuad, LocatePos.Up);
                            moveRoot.AddEventOnetime(EventType.ForwardFinish, () =>
                            {
                                ResourceManager.Get<CanvasGroup>(CanvasLabel.F_Manage0).interactable = true;
                            });
                        }
                        else
                        {
                            MoveRoot moveRoot = scrollRect.Locate(scrollRect.content.childCount - 1, 0.25f, Curve.EaseOutQuad, LocatePos.Down);
                            moveRoot.AddEventOnetime(EventType.ForwardFinish, () =>
                            {
                                ResourceManager.Get<CanvasGroup>(CanvasLabel.F_Manage0).interactable = true;
                            });
                        }
                    });
                }
                else
                {
                    // Input is unlocked before the throw so the panel is not left non-interactive.
                    ResourceManager.Get<CanvasGroup>(CanvasLabel.F_Manage0).interactable = true;
                    throw new Exception();
                }
            });
        }
    }
    /// <summary>
    /// Switches to the Magic tab, then after a delay scrolls its list to the last child at the
    /// bottom. Auxiliary.Instance.DelayCall takes the action first and the delay second, the
    /// reverse of DelayCall.Call.
    /// </summary>
    public static void NavigateToBuyCoin()
    {
        ResourceManager.Get<Button>(CanvasLabel.F_Magic).onClick.Invoke();
        Auxiliary.Instance.DelayCall(() =>
        {
            int index = ResourceManager.Get(CanvasLabel.Fb_Grid).childCount - 1;
            ResourceManager.Get<ScrollRect>(CanvasLabel.Fb_Scrr).Locate(index, 0.25f, Curve.EaseOutQuad, LocatePos.Down);
        }, 1);
    }
    /// <summary>
    /// The Store tab counterpart of NavigateToBuyCoin, scrolling the Fc list to its last child.
    /// </summary>
    public static void NavigateToBuyDiamond()
    {
        ResourceManager.Get<Button>(CanvasLabel.F_Store).onClick.Invoke();
        Auxiliary.Instance.DelayCall(() =>
        {
            int index = ResourceManager.Get(CanvasLabel.Fc_Grid).childCount - 1;
            ResourceManager.Get<ScrollRect>(CanvasLabel.Fc_Scrr).Locate(index, 0.25f, Curve.EaseOutQuad, LocatePos.Down);
        }, 1);
    }
    /// <summary>
    /// OpenExpressionGrid and CloseExpressionGrid set the same three elements to opposite states:
    /// the grid and mask are shown while the info parent is hidden.
    /// </summary>
    private static void OpenExpressionGrid()
    {
        ResourceManager.SetActive(CanvasLabel.X_GridBK, true);
        ResourceManager.SetActive(CanvasLabel.X_Mask, true);
        ResourceManager.SetActive(CanvasLabel.X_InfoParent, false);
    }
    private static void CloseExpressionGrid()
    {
        ResourceManager.SetActive(CanvasLabel.X_GridBK, false);
        ResourceManager.SetActive(CanvasLabel.X_Mask, false);
        ResourceManager.SetActive(CanvasLabel.X_InfoParent, true);
    }
    /// <summary>
    /// Fades out the sign-in, nickname and notify elements. UnblockOfflinePanel fades the same
    /// three back in.
    /// </summary>
    public static void BlockOfflinePanel()
    {
        ResourceManager.Get(CanvasLabel.B_SignIn0).TweenBacCG();
        ResourceManager.Get(CanvasLabel.T_NickName).TweenBacCG();
        ResourceManager.Get(CanvasLabel.R_Notify0).TweenBacCG();
    }
    public static void UnblockOfflinePanel()
    {
        ResourceManager.Get(CanvasLabel.B_SignIn0).TweenForCG();
        ResourceManager.Get(CanvasLabel.T_NickName).TweenForCG();
        ResourceManager.Get(CanvasLabel.R_Notify0).TweenForCG();
    }
    private static int MaxSkillIconForIncomeDetailPanel = 4;
    /// <summary>
    /// Used by OpenManagePanel as the number of trailing skill items that lock to the bottom
    /// instead of the top. MaxAbilityDisplayAmt plays the same role for abilities.
    /// </summary>
    private static int MaxSkillDisplayAmt = 2;
    private static int MaxAbilityDisplayAmt = 3;
    private static int MinigameDisplayCoinAwardRatio = 10;
    private static int MinigameDisplayDiamondAward = 10;
    private static void ShareScreenShot()
    {
        // The rect size is in canvas units, so it is scaled by the canvas scaleFactor to get
        // pixels. For example, a 400×300 rect at factor 2 gives an 800×600 texture.
        float factor = ResourceManager.Get<Canvas>(CanvasLabel.Canvas).scaleFactor;
        RectTransform rectTransform = ResourceManager.Get<RectTransform>(CanvasLabel.P_ScreenShotRect);
        int width = (int)(rectTransform.rect.width * factor);
        int height = (int)(rectTransform.rect.height * factor);
        // A null camera converts the world position directly to screen space, as for an overlay
        // canvas. Reading starts at the rect's pivot point, so the capture lines up with the rect
        // when its pivot is at the bottom-left corner.
        Vector2 screenPos = RectTransformUtility.WorldToScreenPoint(null, rectTransform.position);
        Texture2D texture2D = new Texture2D(width, height, TextureFormat.RGBA32, false);
        texture2D.ReadPixels(new Rect(screenPos.x, screenPos.y, width, height), 0, 0);
        texture2D.Apply();
        // The path is the same on every call, so WriteAllBytes overwrites the previous capture.
        string render = string.Format("{0}/MyLovelyGarden.png", Application.persistentDataPath);
        File.WriteAllBytes(render, texture2D.EncodeToPNG());
        IAPManager.Share(render, Language.GetStr(LanguageLabel.Common__ScreenShotShareContent));
        DelayCall.Call(1, () =>
        {
            ResourceManager.SetActive(CanvasLabel.P_Open, true);
            ResourceManager.SetActive(CanvasLabel.P_Share, true);
        });
    }
    /// <summary>
    /// Only toLanguage is read. Simplified Chinese shows the heart icon in place of the welcome
    /// icon, and every other language shows the welcome icon.
    /// </summary>
    private static void OnLanguageChange(CurrentLanguage fromLanguage, CurrentLanguage toLanguage)
    {
        if (toLanguage == CurrentLanguage.ChineseSimplified)
        {
            ResourceManager.SetActive(CanvasLabel.C_WelcomeIcon, false);
            ResourceManager.SetActive(CanvasLabel.C_HeartIcon, true);
        }
        else
        {
            ResourceManager.SetActive(CanvasLabel.C_WelcomeIcon, true);
            ResourceManager.SetActive(CanvasLabel.C_HeartIcon, false);
        }
    }
}

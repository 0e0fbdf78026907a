/*
 * Owns every AchieveItem and the per-type progress callbacks, held in two static dictionaries that
 * AchieveItem also writes. FirstInit builds all items from config, unlocks the saved IDs and shows
 * the current item of each chain, and SecondInit then sets the hint outline. Game code pushes stat
 * changes through UpdateStatus, and OpenAchievePanel scrolls the list to a claimable item.
 */
using System.Xml;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using UnityEngine.Events;

public class AchieveManager : Regist
{
    public static AchieveManager Instance;

    public static Dictionary<int, AchieveItem> AchieveItemDictionary = new Dictionary<int, AchieveItem>();
    /// <summary>
    /// Holds at most one callback per AchieveType, added by a locked item's Init and removed by its
    /// GetAward.
    /// </summary>
    public static Dictionary<AchieveType, UnityAction<double>> CallbackDictionary = new Dictionary<AchieveType, UnityAction<double>>();

    /// <summary>
    /// Row-count threshold that OpenAchievePanel uses to choose between top and bottom alignment.
    /// </summary>
    private static int MaxDisplayAmt = 4;

    public AchieveManager() : base() { }

    public override void FirstInit()
    {
        Instance = this;
        List<XmlAttributeCollection> achieveConfigLsit = ConfigManager.GetAchieveConfig();
        for(int i = 0; i < achieveConfigLsit.Count; i++)
        {
            new AchieveItem(achieveConfigLsit[i]);
        }

        List<int> lockAchieveIDs = ConfigManager.GetLockAchieveIDs();
        for(int i = 0; i < lockAchieveIDs.Count; i++)
        {
            AchieveItemDictionary[lockAchieveIDs[i]].Lock = false;
        }

        foreach(KeyValuePair<int, AchieveItem> pair in AchieveItemDictionary)
        {
            if (!pair.Value.Lock)
            {
                if (!pair.Value.Delete)      // 未锁定未删除
                {
                    pair.Value.Init();
                }                                              
            }
            else     // 锁定
            {
                // Shows the first unclaimed item of each chain. For example, in a chain 1 -> 2 ->
                // 3 where only item 1 is unlocked, item 2 is initialized because its parent is
                // unlocked, and item 3 is skipped because its parent 2 is locked. Item 1 shows
                // only if its Delete is false.
                if (pair.Value.ParentID == -1 || !AchieveItemDictionary[pair.Value.ParentID].Lock) // 装载父成就, 仅初始化最后一个
                {
                    pair.Value.Init();
                }
            }
        }
    }

    public override void SecondInit()
    {
        UpdateHint();
    }

    public static void UpdateHint()
    {
        if (TutorialManager.NewplayerTutorial)
        {
            return;
        }

        // Returns early when there is no outline animator. Otherwise, the first complete item
        // found starts or resumes the animation, and finding none disables and pauses it.
        TweenOutline animator = ResourceManager.Get<Outline>(CanvasLabel.C_Achieve).GetTweenOutline();
        if (animator == null)
        {
            return;
        }
        foreach (KeyValuePair<int, AchieveItem> pair in AchieveManager.AchieveItemDictionary)
        {
            if (pair.Value.complete)
            {
                if (animator.InPause)
                {
                    animator.Resume();
                    animator.Target.enabled = true;
                }
                else
                {
                    animator.StartForward();
                }
                return;
            }
        }
        animator.Target.enabled = false;
        animator.Pause();
    }

    public static void UpdateStatus(AchieveType type, double value)
    {
        UnityAction<double> action;
        // Does nothing when no locked item of this type is currently shown.
        if (CallbackDictionary.TryGetValue(type, out action))
        {
            CallbackDictionary[type].SafeInvoke(value);
        }
    }

    public static void OpenAchievePanel()
    {
        TweenRoot tween = ResourceManager.Get(CanvasLabel.M_Achieve0).TweenForVec();
        AudioManager.PlayClip(AudioLabel.ClickButton);
        AchieveItem completedAchieveItem = null;
        foreach (AchieveItem item in AchieveItemDictionary.Values)
        {
            if (item.complete)
            {
                completedAchieveItem = item;
                break;
            }
        }
        if (completedAchieveItem != null)
        {
            tween.AddEventOnetime(EventType.ForwardFinish, () =>
            {
                ScrollRect scrr = ResourceManager.Get<ScrollRect>(CanvasLabel.M_Scrr);
                int index = completedAchieveItem.Item.GetSiblingIndex();
                // With 10 rows, a target at index 3 is scrolled to the top, while one at index 7
                // scrolls row 9 to the bottom instead.
                if (index < scrr.content.childCount - MaxDisplayAmt)
                {
                    scrr.Locate(index, 0.25f, Curve.EaseOutQuad, LocatePos.Up);
                }
                else
                {
                    scrr.Locate(scrr.content.childCount - 1, 0.25f, Curve.EaseOutQuad, LocatePos.Down);
                }
            });
        }
    }
}

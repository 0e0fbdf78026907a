/*
 * Holds sign-in progress and decides which startup panel to show. SecondInit restores the day,
 * round and last sign time from config and builds one SignItem per config row, keyed from 1. It
 * then ticks the days already taken and initializes Lottery. ShowPanels tries each panel in a
 * fixed priority and stops at the first one shown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SignManager : Regist
{
    public static int SignIndex;
    public static int SignRound;

    public static Dictionary<int, SignItem> SignItemDictionary = new Dictionary<int, SignItem>();
    public static DateTime LastSignTime;

    /// <summary>
    /// The nickname prompt is tried last; its result does not change the false return.
    /// </summary>
    public static bool ShowPanels()
    {
        if (TutorialManager.NewplayerTutorial) return false;
        if (ShowOfflineIncomPanel()) return true;
        if (ShowMailRewardPanel()) return true;
        if (ShowBroadcastMailRewardPanel()) return true;
        if (ShowSignPanel()) return true;
        if (ShowAnnouncePanel()) return true;
        if (NickNameManager.ShowNickNameSettingPanelFirstTime()) return false;
        return false;
    }

    public static bool ShowOfflineIncomPanel()
    {
        if (Manager.OfflineFlag)
        {
            ResourceManager.Get(CanvasLabel.C_Group, true).TweenBacCG();
            ResourceManager.Get(CanvasLabel.B_SignIn, true).TweenForCG();
            ResourceManager.Get(CanvasLabel.Ba_Notice, true).TweenForCG();
            return true;
        }

        return false;
    }

    public static bool ShowMailRewardPanel()
    {
        HttpManager.DecodeMailXmlStr(HttpManager.MailXmlStr);
        if (HttpManager.MailRewardList.Count > 0)
        {
            // All pending mail rewards are claimed together, then the list is replaced so they are
            // not claimed again.
            HttpManager.GetAllMailReward();
            ResourceManager.Get(CanvasLabel.C_Group, true).TweenBacCG();
            ResourceManager.Get(CanvasLabel.B_SignIn, true).TweenForCG();
            ResourceManager.Get(CanvasLabel.Bd_Mail0, true).TweenForCG();
            HttpManager.MailRewardList = new List<HttpManager.MailReward>();
            return true;
        }

        return false;
    }

    public static bool ShowBroadcastMailRewardPanel()
    {
        HttpManager.DecodeMailXmlStr(HttpManager.MailXmlStr);
        if (HttpManager.BroadcastMailRewardList.Count > 0)
        {
            // Only the first broadcast reward is claimed and removed per call, so repeated
            // ShowPanels calls take them one at a time.
            HttpManager.GetMailReward(HttpManager.BroadcastMailRewardList[0]);
            ResourceManager.Get(CanvasLabel.C_Group, true).TweenBacCG();
            ResourceManager.Get(CanvasLabel.B_SignIn, true).TweenForCG();
            ResourceManager.Get(CanvasLabel.Bd_Mail0, true).TweenForCG();
            HttpManager.BroadcastMailRewardList.RemoveAt(0);
            return true;
        }

        return false;
    }

    public static bool ShowSignPanel()
    {
        if (ConfigManager.GetBoolFormConfig(PlayerConfigLabel.QuitFlag) && HttpManager.IsConnect)
        {
            // Calendar fields are compared separately, so any field that rose counts. The same day
            // of the next month gives month 1, and 31 Jan to 1 Feb gives day -30 but month 1. On
            // the same date all three are 0 and no panel shows.
            var day = HttpManager.CurrentDateTime.Day - LastSignTime.Day;
            var year = HttpManager.CurrentDateTime.Year - LastSignTime.Year;
            var month = HttpManager.CurrentDateTime.Month - LastSignTime.Month;

            if (day >= 1 || year >= 1 || month >= 1)
            {
                ResourceManager.Get(CanvasLabel.B_SignIn, true).TweenForCG();
                ResourceManager.Get(CanvasLabel.Bb_SignIn, true).TweenForCG();
                return true;
            }
        }

        return false;
    }

    public static bool ShowAnnouncePanel()
    {
        // Saving the index means each new announcement opens the panel only once.
        if (HttpManager.AnnounceIndex > ConfigManager.GetIntFormConfig(PlayerConfigLabel.NotificationIndex)
            && HttpManager.IsAnnounceReady)
        {
            ResourceManager.Get(CanvasLabel.B_SignIn, true).TweenBacCG();
            ConfigManager.SaveIntToConfig(PlayerConfigLabel.NotificationIndex, HttpManager.AnnounceIndex);
            AnnounceManager.ShowAnnouncePanel();
            return true;
        }

        return false;
    }

    public static void GetSignAward()
    {
        // The item is looked up before Get runs, because Get may advance SignIndex.
        SignItemDictionary[SignIndex].Get();
        Manager.SignAmt++;
    }

    public override void SecondInit()
    {
        LastSignTime = DateTime.Parse(ConfigManager.GetStringFormConfig(PlayerConfigLabel.SignTime));
        SignIndex = ConfigManager.GetIntFormConfig(PlayerConfigLabel.SignIndex);
        SignRound = ConfigManager.GetIntFormConfig(PlayerConfigLabel.SignRound);
        var bb_Grid = ResourceManager.Get(CanvasLabel.Bb_Grid, true);
        var attributeList = ConfigManager.GetSignConfig();
        for (var i = 0; i < attributeList.Count; i++)
        {
            var item = ResourceManager.Get(ResourceLabel.SignItem, Folder.UI, false, bb_Grid, false, ObjType.SignItem);
            SignItemDictionary.Add(i + 1, new SignItem(i + 1, item, attributeList[i]));
        }

        // Days below the saved index were already signed this round, so they start ticked.
        for (var i = 1; i < SignIndex; i++)
        {
            SignItemDictionary[i].Tick.SetActive(true);
        }

        Lottery.Init(ConfigManager.GetLotteryConfig());
    }
}

/*
 * Manages the plaza room member list: a panel that fades in while the member button fades out, and
 * the reverse on closing, plus a friend filter that hides non-friend rows. AddMemberItem creates
 * rows and SaveMemberItem returns them, and MemberItemDictionary keeps one row per serial number
 * so the filter can walk them all. While the filter is on, new rows and friend list refreshes both
 * reapply it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlazaroomMemberPanel : Regist
{
    static Text PanelTitle;
    static Text ContentTitle;
    static Text FriendFilterTitle;
    static Text NicknameTitle;
    static Text CloseButtonTitle;
    static Image FilterImage;
    static Button CloseButton;
    static Button FriendFilterButton;
    static Button MemberButton;
    static Button FriendListButton;
    static Transform Grid;
    static Transform PanelMask;
    /// <summary>
    /// Add throws ArgumentException on a duplicate serial number, so a member must be saved before
    /// being added again.
    /// </summary>
    public static Dictionary<string, PlazaroomMemberItem> MemberItemDictionary = new Dictionary<string, PlazaroomMemberItem>();

    /// <summary>
    /// Read by AddMemberItem and OnFriendListRefresh to decide whether filtering applies.
    /// </summary>
    public static bool IsFriendFilterOn = false;

    public override void RegistReference()
    {
        PanelTitle = ResourceManager.Get<Text>(CanvasLabel.AE_PanelTitle);
        ContentTitle = ResourceManager.Get<Text>(CanvasLabel.AE_ContentTitle);
        FriendFilterTitle = ResourceManager.Get<Text>(CanvasLabel.AE_FriendFilterTitle);
        NicknameTitle = ResourceManager.Get<Text>(CanvasLabel.AE_NicknameTitle);
        CloseButtonTitle = ResourceManager.Get<Text>(CanvasLabel.AE_CloseButtonTitle);

        CloseButton = ResourceManager.Get<Button>(CanvasLabel.AE_CloseButton);
        MemberButton = ResourceManager.Get<Button>(CanvasLabel.X_MemberButton);
        FriendFilterButton = ResourceManager.Get<Button>(CanvasLabel.AE_FriendFilterButton);
        FriendListButton = ResourceManager.Get<Button>(CanvasLabel.AE_FriendListButton);

        FilterImage = ResourceManager.Get<Image>(CanvasLabel.AE_FriendFilterIcon);

        Grid = ResourceManager.Get(CanvasLabel.AE_Grid);
        PanelMask = ResourceManager.Get(CanvasLabel.AE_PlazaroomMemberPanelMask);

        LanguageManager.Add(PanelTitle, new MulLanStr(LanguageLabel.UI__AE_Title));
        LanguageManager.Add(ContentTitle, new MulLanStr(LanguageLabel.UI__AE_JoinedTimeTitle));
        LanguageManager.Add(FriendFilterTitle, new MulLanStr(LanguageLabel.UI__AE_FilterTitle));
        LanguageManager.Add(NicknameTitle, new MulLanStr(LanguageLabel.UI__AE_Nickname));
        LanguageManager.Add(CloseButtonTitle, new MulLanStr(LanguageLabel.UI__AE_CloseTitle));

        PanelMask.CreateTweenCG(0, 1, 0.25f, false, true);
        MemberButton.CreateTweenCG(0, 1, 0.25f, false, true);

        MemberButton.onClick.AddListener(OpenPanel);
        CloseButton.onClick.AddListener(ClosePanel);
        FriendFilterButton.onClick.AddListener(OnFilterButtonClick);
        FriendListButton.onClick.AddListener(OnFriendListButtonClick);

        FriendPanel.OnFriendListRefresh += OnFriendListRefresh;
    }


    public static void OpenPanel()
    {
        AudioManager.PlayClip(ResourceLabel.BtnClip);
        PanelMask.TweenForCG();
        MemberButton.TweenBacCG();
    }
    public static void ClosePanel()
    {
        AudioManager.PlayClip(ResourceLabel.CloseClip);
        PanelMask.TweenBacCG();
        MemberButton.TweenForCG();
    }

    static void OnFilterButtonClick()
    {
        AudioManager.PlayClip(ResourceLabel.BtnClip);
        if (IsFriendFilterOn)
        {
            DisableFriendFilter();
        }
        else
        {
            EnableFriendFilter();
        }
    }
    public static void EnableFriendFilter()
    {
        FilterImage.gameObject.SetActive(true);
        IsFriendFilterOn = true;

        // This shows friends and hides non-friends. It can be called repeatedly after the friend
        // list changes, so a player who stops being a friend is hidden, and a player who becomes
        // a friend is shown again while the filter is on.
        foreach (var member in MemberItemDictionary.Values)
        {
            member.gameObject.SetActive(member.IsFriend(FriendPanel.FriendAccountDatas));
        }
    }
    public static void DisableFriendFilter()
    {
        FilterImage.gameObject.SetActive(false);
        IsFriendFilterOn = false;

        foreach (var member in MemberItemDictionary.Values)
        {
            member.gameObject.SetActive(true);
        }
    }
    void OnFriendListButtonClick()
    {
        FriendPanel.OpenRootFriendPanel();
    }

    /// <summary>
    /// The row becomes the first child of Grid, ahead of existing rows. Reset runs before the
    /// filter check because IsFriend reads the AccountData that Reset sets.
    /// </summary>
    public static void AddMemberItem(string nickname, string serialNumber, DateTime joinedTime)
    {
        var prefab = ResourceManager.Get(
            goName: ResourceLabel.PlazaroomMemberItem,
            folder: Folder.UI,
            compile: false,
            par: Grid,
            worldSpace: false,
            objType: ObjType.PlazaroomMemberItem,
            type: typeof(PlazaroomMemberItem));
        var item = prefab.GetComponent<PlazaroomMemberItem>();
        item.transform.SetAsFirstSibling();

        var accountData = new AccountData(nickname, serialNumber, null);
        item.Reset(accountData, joinedTime);
        MemberItemDictionary.Add(serialNumber, item);

        if (IsFriendFilterOn && item.IsFriend(FriendPanel.FriendAccountDatas) == false)
        {
            item.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// The indexer throws KeyNotFoundException for an unknown serial number; the row goes back to
    /// ResourceManager before its entry is removed.
    /// </summary>
    public static void SaveMemberItem(string serialNumber)
    {
        var item = MemberItemDictionary[serialNumber];
        ResourceManager.Save(item);
        MemberItemDictionary.Remove(serialNumber);
    }

    /// <summary>
    /// With the filter off every row is already shown, so nothing needs to change.
    /// </summary>
    static void OnFriendListRefresh(List<AccountData> accountDatas)
    {
        if (IsFriendFilterOn)
        {
            EnableFriendFilter();
        }
    }
}

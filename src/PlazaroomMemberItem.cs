/*
 * Drives one row of the plaza room member list: the member's nickname, how long ago they joined,
 * and buttons to visit, add as friend or open a private conversation. Init looks up the children
 * named by the label class once. Reset binds a member and may run again on the same object. The
 * row listens to FriendPanel and MessagePanel events, and the message-flag handlers act only for
 * its own member. Update rewrites the joined-time text every RefreshTime seconds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlazaroomMemberItemLabel
{
    public static string PlazaroomMemberItem = "PlazaroomMemberItem";
    public static string Nickname = "Nickname";
    public static string Content = "Content";
    public static string Frame = "Frame";
    public static string VisitButton = "VisitButton";
    public static string VisitButtonTitle = "VisitButtonTitle";
    public static string VisitImagePlus = "VisitImagePlus";
    public static string AddFriendButton = "AddFriendButton";
    public static string AddFriendTitle = "AddFriendTitle";
    public static string SendMessageButton = "SendMessageButton";
    public static string SendMessageText = "SendMessageText";
    public static string NewMessageFlagImage = "NewMessageFlagImage";
}

public class PlazaroomMemberItem : MonoBehaviour
{
    bool Inited;
    /// <summary>
    /// Reset to 0 rather than reduced, so any overshoot past RefreshTime is dropped: at 10.03 it
    /// becomes 0, not 0.03.
    /// </summary>
    float RefreshTimer;
    float RefreshTime = 10;
    /// <summary>
    /// Compared against DateTime.Now in GetContent.
    /// </summary>
    DateTime JoinedRoomTime;
    public AccountData AccountData;

    public Text NicknameTitle;
    public Text ContentTitle;
    public Text VisitButtonTitle;
    public Text AddFriendTitle;
    public Text SendMessageText;
    public Image NewMessageFlagImage;
    public Button VisitButton;
    public Button AddFriendButton;
    public Button SendMessageButton;

    private void Update()
    {
        RefreshTimer += Time.deltaTime;
        if (RefreshTimer >= RefreshTime)
        {
            RefreshTimer = 0;
            ContentTitle.text = GetContent();
        }
    }

    /// <summary>
    /// Reset calls this every time, and the flag keeps child lookups, button listeners and event
    /// subscriptions from being added again when the object is reset for another member.
    /// </summary>
    void Init()
    {
        if (Inited)
        {
            return;
        }
        Inited = true;

        var dic = new Dictionary<string, Transform>();
        Auxiliary.CompileDic(transform, dic, true);

        // Each lookup throws KeyNotFoundException if CompileDic did not add that name to dic.
        NicknameTitle = dic[PlazaroomMemberItemLabel.Nickname].GetComponent<Text>();
        ContentTitle = dic[PlazaroomMemberItemLabel.Content].GetComponent<Text>();
        VisitButtonTitle = dic[PlazaroomMemberItemLabel.VisitButtonTitle].GetComponent<Text>();
        AddFriendTitle = dic[PlazaroomMemberItemLabel.AddFriendTitle].GetComponent<Text>();
        SendMessageText = dic[PlazaroomMemberItemLabel.SendMessageText].GetComponent<Text>();
        NewMessageFlagImage = dic[PlazaroomMemberItemLabel.NewMessageFlagImage].GetComponent<Image>();
        VisitButton = dic[PlazaroomMemberItemLabel.VisitButton].GetComponent<Button>();
        AddFriendButton = dic[PlazaroomMemberItemLabel.AddFriendButton].GetComponent<Button>();
        SendMessageButton = dic[PlazaroomMemberItemLabel.SendMessageButton].GetComponent<Button>();

        LanguageManager.Add(AddFriendTitle, new MulLanStr(LanguageLabel.PlazaroomMemberItem__AddFriend));
        // Copied once at Init, so later changes to that text are not followed.
        VisitButtonTitle.text = ResourceManager.Get<Text>(CanvasLabel.C_CostLab).text;
        VisitButton.onClick.AddListener(OnVisitButtonClick);
        AddFriendButton.onClick.AddListener(OnAddFriendButtonClick);
        SendMessageButton.onClick.AddListener(OnSendMessageButtonClick);

        FriendPanel.OnFriendListRefresh += RefreshRelationship;
        MessagePanel.OnHaveNewMessage += OnHaveNewMessage;
        MessagePanel.OnDontHaveNewMessage += OnDontHaveNewMessage;
    }
    /// <summary>
    /// Buttons start in the non-friend state, RefreshRelationship switches them if the member is
    /// already a friend, and the message flag stays hidden unless FriendPanel reports a new
    /// message.
    /// </summary>
    public void Reset(AccountData accountData, DateTime joinedTime)
    {
        Init();

        this.AccountData = accountData;
        JoinedRoomTime = joinedTime;

        NicknameTitle.text = accountData.Nickname;
        ContentTitle.text = GetContent();

        AddFriendButton.gameObject.SetActive(true);
        AddFriendButton.interactable = true;
        SendMessageButton.gameObject.SetActive(false);
        RefreshRelationship(FriendPanel.FriendAccountDatas);
        NewMessageFlagImage.gameObject.SetActive(false);

        if (FriendPanel.HaveNewMessage(accountData.SerialNumber))
        {
            OnHaveNewMessage(accountData.SerialNumber);
        }
    }

    string GetContent()
    {
        // Truncated to whole minutes. For example, 90 seconds gives 1. A join time later than the
        // clock gives a negative value and throws.
        var totalMinutes = (int)DateTime.Now.Subtract(JoinedRoomTime).TotalMinutes;
        if (totalMinutes == 0)
        {
            return Language.GetStr(LanguageLabel.UI__AE_JoinedTime1);
        }
        else if (totalMinutes > 0)
        {
            string str = Language.GetStr(LanguageLabel.UI__AE_JoinedTime0);
            // For example, 5 minutes puts "5" in place of TransferLabel.Value in the label text.
            return str.Replace(TransferLabel.Value, totalMinutes.ToString());
        }
        else
        {
            throw new Exception(totalMinutes.ToString());
        }
    }

    /// <summary>
    /// Only moves the row toward the friend state; a list without the member leaves the buttons as
    /// they are.
    /// </summary>
    public void RefreshRelationship(List<AccountData> accountDatas)
    {
        if (IsFriend(accountDatas))
        {
            AddFriendButton.gameObject.SetActive(false);
            SendMessageButton.gameObject.SetActive(true);
        }
    }
    public bool IsFriend(List<AccountData> accountDatas)
    {
        // Matches by serial number alone.
        return accountDatas.MyContains((AccountData item) => AccountData.SerialNumber == item.SerialNumber);
    }

    void OnVisitButtonClick()
    {
        SFSManager.PlazaRoomController.TryExitToVisit(AccountData.SerialNumber, OnExitToVisit);
    }
    void OnExitToVisit()
    {
        PlazaroomMemberPanel.ClosePanel();
    }
    void OnAddFriendButtonClick()
    {
        // When IsFriendFull returns true, no sound plays and no request is sent.
        if(FriendPanel.IsFriendFull(true) == false)
        {
            AudioManager.PlayClip(ResourceLabel.BtnClip);
            // Disabled while the request is pending; both callbacks re-enable it, and success also
            // hides it.
            AddFriendButton.interactable = false;
            HttpManager.ApplyBuddy(AccountData.SerialNumber, SendApplySucceed, SendApplyFailed);
        }
    }
    void SendApplyFailed()
    {
        AddFriendButton.interactable = true;
        Bubble.Show(null, Language.GetStr(LanguageLabel.PlazaroomMemberItem__ConnectError), null, null, null, null, true);
    }
    void SendApplySucceed()
    {
        AddFriendButton.interactable = true;
        Bubble.Show(null, Language.GetStr(LanguageLabel.PlazaroomMemberItem__SendApplySucceed), null, null, null, null, true);
        AddFriendButton.gameObject.SetActive(false);
    }
    void OnSendMessageButtonClick()
    {
        AudioManager.PlayClip(ResourceLabel.BtnClip);
        MessagePanel.OpenPanel(AccountData);
    }

    /// <summary>
    /// Every row receives every broadcast, so each one compares the serial number with its own
    /// member.
    /// </summary>
    public void OnHaveNewMessage(string serialNumber)
    {
        if (serialNumber == AccountData.SerialNumber)
        {
            NewMessageFlagImage.gameObject.SetActive(true);
        }
    }
    public void OnDontHaveNewMessage(string serialNumber)
    {
        if (serialNumber == AccountData.SerialNumber)
        {
            NewMessageFlagImage.gameObject.SetActive(false);
        }
    }
}

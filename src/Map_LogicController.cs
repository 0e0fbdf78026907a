/*
 * Drives one row of a virtual scrolling friend list. Init finds the row's child objects by name,
 * using FriendItemLabel strings as keys. It wires the three buttons and subscribes the row to
 * static level-change and new-message events. Reset binds an AccountData to the row, and every
 * click and message handler reads that field, so Reset must run before any of them fire. Visit and
 * message actions close the friend panels and hand their reopening to CounterAction objects bound
 * to the visit-exit or message-panel-closed events.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FriendItemLabel
{
    public static string FriendItem = "FriendItem";
    public static string Nickname = "Nickname";
    public static string Content = "Content";
    public static string Frame = "Frame";
    public static string VisitButton = "VisitButton";
    public static string VisitButtonTitle = "VisitButtonTitle";
    public static string VisitImagePlus = "VisitImagePlus";
    public static string VerticalGroup = "VerticalGroup";
    public static string SendMessageButtonParent = "SendMessageButtonParent";
    public static string SendMessageButton = "SendMessageButton";
    public static string NewMessageFlagImage = "NewMessageFlagImage";
    public static string SendMessageButtonText = "SendMessageButtonText";
    public static string DeleteButtonParent = "DeleteButtonParent";
    public static string DeleteButton = "DeleteButton";
    public static string DeleteButtonText = "DeleteButtonText";
    public static string NewMessageText = "NewMessageFlagText";
    public static string NewMessageImage = "NewMessageFlag";
}

public class FriendItem : VirtualScrollRectItem
{
    public Text NicknameTitle;

    public Text ContentTitle;

    public Text VisitButtonTitle;

    public Text SendMessageButtonText;

    public Text DeleteButtonText;

    public Text NewMessageText;

    public Image NewMessageImage;

    public Image NewMessageFlagImage;

    public Button VisitButton;

    public Button SendMessageButton;

    public Button DeleteButton;

    public AccountData AccountData;

    public override bool Init()
    {
        // When base.Init reports true, the lookups, listeners and event subscriptions below are
        // skipped and true is passed on. Running them twice would register every handler twice.
        if (base.Init())
        {
            return true;
        }

        Dictionary<string, Transform> dictionary2 = new Dictionary<string, Transform>
        {

        };

        // After CompileDic fills the dictionary, each indexer below throws KeyNotFoundException if
        // the hierarchy lacks that name.
        Auxiliary.CompileDic(base.transform, dictionary2, true);
        NicknameTitle = dictionary2[FriendItemLabel.Nickname].GetComponent<Text>();
        ContentTitle = dictionary2[FriendItemLabel.Content].GetComponent<Text>();
        VisitButtonTitle = dictionary2[FriendItemLabel.VisitButtonTitle].GetComponent<Text>();
        SendMessageButtonText = dictionary2[FriendItemLabel.SendMessageButtonText].GetComponent<Text>();
        DeleteButtonText = dictionary2[FriendItemLabel.DeleteButtonText].GetComponent<Text>();
        NewMessageText = dictionary2[FriendItemLabel.NewMessageText].GetComponent<Text>();
        NewMessageImage = dictionary2[FriendItemLabel.NewMessageImage].GetComponent<Image>();
        NewMessageFlagImage = dictionary2[FriendItemLabel.NewMessageFlagImage].GetComponent<Image>();
        VisitButton = dictionary2[FriendItemLabel.VisitButton].GetComponent<Button>();
        SendMessageButton = dictionary2[FriendItemLabel.SendMessageButton].GetComponent<Button>();
        DeleteButton = dictionary2[FriendItemLabel.DeleteButton].GetComponent<Button>();
        LanguageManager.Add(SendMessageButtonText, new MulLanStr(LanguageLabel.FriendItem__SendMessageButtonText));
        LanguageManager.Add(DeleteButtonText, new MulLanStr(LanguageLabel.FriendItem__DeleteButtonText));
        VisitButton.onClick.AddListener(OnVisitButtonClick);
        SendMessageButton.onClick.AddListener(OnSendMessageButtonClick);
        DeleteButton.onClick.AddListener(OnDeleteButtonClick);
        VisitButtonTitle.text = ResourceManager.Get<Text>(CanvasLabel.C_CostLab, true).text;
        // This keeps the visit button's title in step with the C_CostLab text whenever the level
        // changes.
        Manager.OnLevelChange += delegate
        {
            VisitButtonTitle.text = ResourceManager.Get<Text>(CanvasLabel.C_CostLab, true).text;
        };
        // Every row subscribes to these static events, so each row hears about every serial number
        // and filters on its own AccountData below.
        MessagePanel.OnHaveNewMessage += new Action<string>(OnHaveNewMessage);
        MessagePanel.OnDontHaveNewMessage += new Action<string>(OnDontHaveNewMessage);
        return false;
    }

    public void Reset(AccountData accountData)
    {
        AccountData = accountData;
        NicknameTitle.text = accountData.Nickname;
        // The subtitle shows the last login date as text produced by HttpManager, not as the raw
        // date.
        ContentTitle.text = HttpManager.GetTimespanAndTransfer(accountData.LastLoginDate);
    }

    public void OnVisitButtonClick()
    {
        // Inside a plaza room, the visit must go through the room controller, and both panels
        // close only in its callback. Otherwise the friend panel closes at once and the visit
        // starts directly.
        if (SFSManager.PlazaRoomController.JoinedPlazaRoom)
        {
            SFSManager.PlazaRoomController.TryExitToVisit(AccountData.SerialNumber, delegate
            {
                FriendPanel.CloseRootFriendPanel();
                PlazaroomMemberPanel.ClosePanel();
            });
            return;
        }

        FriendPanel.CloseRootFriendPanel();
        // Reopening is tied to VisitManager.OnExitVisteeGarden rather than done here, so the panel
        // returns only after the visit ends.
        CounterAction callBack = new CounterAction(FriendPanel.OpenRootFriendPanel, 1);
        callBack.Bind(ref VisitManager.OnExitVisteeGarden);
        VisitManager.Visit(ConfigSource.SerialNumber, AccountData.SerialNumber);
    }

    public void OnDeleteButtonClick()
    {
        Bubble.Show(null, Language.GetStr(LanguageLabel.FriendItem__DeleteWarning), null, null, delegate
        {
            // The button stays disabled while the request is pending, which blocks repeat deletes.
            // Both the success and failure callbacks turn it back on.
            DeleteButton.interactable = false;
            HttpManager.DeleteBuddy(AccountData.SerialNumber, DeleteFriendSucceed, DeleteFriendFailed, null);
        }, null, true);
        // This check runs when the button is clicked, before the user confirms the bubble, not
        // after the delete succeeds.
        if (FriendPanel.ApplicantItems.Count == 0)
        {
            ConfigManager.SaveStringToConfig(PlayerConfigLabel.LastApplicantSerialNumber, string.Empty);
        }
    }

    public void DeleteFriendFailed()
    {
        DeleteButton.interactable = true;
        Bubble.Show(null, Language.GetStr(LanguageLabel.ApplicantItem__ConnectError), null, null, null, null, true);
    }

    public void DeleteFriendSucceed()
    {
        DeleteButton.interactable = true;
        // SaveFriendItem receives this row after the server delete, and the stored private-message
        // date for the friend is then cleared.
        FriendPanel.SaveFriendItem(this);
        FriendPanel.DeleteLastPrivateMessageDate(AccountData.SerialNumber);
    }

    public void OnSendMessageButtonClick()
    {
        FriendPanel.CloseFriendPanel();
        MessagePanel.OpenPanel(AccountData);
        CounterAction callBack2 = new CounterAction(FriendPanel.OpenFriendPanel, 1);
        // The friend panel reopens through MessagePanel.OnPanelClosed once the message panel
        // closes.
        callBack2.Bind(ref MessagePanel.OnPanelClosed);
    }

    public void OnHaveNewMessage(string serialNumber)
    {
        // Only the row whose friend matches the serial number shows the flags. Every row still
        // refreshes the friend button outline, so that refresh runs once per row for each event.
        if (serialNumber == AccountData.SerialNumber)
        {
            ExtensionComponent.SetActive(NewMessageFlagImage, true);
            ExtensionComponent.SetActive(NewMessageImage, true);
        }

        FriendPanel.UpdateFriendButtonOutlineStatus();
    }

    public void OnDontHaveNewMessage(string serialNumber)
    {
        if (serialNumber == AccountData.SerialNumber)
        {
            ExtensionComponent.SetActive(NewMessageFlagImage, false);
            ExtensionComponent.SetActive(NewMessageImage, false);
        }

        FriendPanel.UpdateFriendButtonOutlineStatus();
    }
}

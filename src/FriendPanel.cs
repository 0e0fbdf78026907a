using System;
using System.Collections.Generic;
using System.Xml;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class FriendPanel : Regist
{
    #region Refresh

    private static float RefreshApplicantTime = 15;
    private static float RefreshApplicantTimer = RefreshApplicantTime;

    public static List<ApplicantItem> ApplicantItems = new List<ApplicantItem>();
    public static List<AccountData> ApplicantAccountDatas = new List<AccountData>();

    #endregion

    #region FriendItem

    public static int maxFriend = 25;
    private static float RefreshFriendTime = 15;
    private static float RefreshFriendTimer;

    public static List<FriendItem> FriendItems = new List<FriendItem>();
    public static List<AccountData> FriendAccountDatas = new List<AccountData>();

    #endregion

    #region private message

    private static float RefreshPrivateMessageTime = 15;
    private static float RefreshPrivateMessageTimer;

    #endregion

    public static Text NicknameTitle;
    public static Text ContentTitle;
    public static Text CloseButtonTitle;
    public static Text ApplicantTitle;
    public static Text PanelTitle;
    public static Text AcceptAllButtonTitle;
    public static Text AddFriendTitle;
    public static Text FriendAmountText;
    public static Text GardenNewMessageText;
    public static Image GardenNewMessageImage;
    public static Text PanelNewApplicantText;
    public static Image PanelNewApplicantImage;
    public static Image NewApplicantFlagImage;
    public static Button OpenPanelButton;
    public static Button AcceptAllButton;
    public static Button AddFriendButton;
    public static Button CloseButton;
    public static Toggle ApplicantButton;
    public static Transform OpenPanelButtonParent;
    public static Transform FriendGrid;
    public static Transform ApplicantGrid;
    public static Transform FriendPanelParentMask;
    public static Transform FriendPanelMask;
    public static CanvasGroup PanelParentCanvasGroup;

    public static VirtualScrollRectPlus FriendScrollRect;
    public static VirtualScrollRectPlus ApplicantScrollRect;

    public static bool HaveNewApplicant;
    public static int MaxFriend
    {
        get { return maxFriend; }
        set
        {
            maxFriend = value;
            UpdateFriendAmountText();
        }
    }
    public static bool HaveNewPrivateMessage
    {
        get
        {
            foreach (FriendItem item in FriendItems)
            {
                if (HaveNewMessage(item.AccountData.SerialNumber))
                {
                    return true;
                }
            }
            return false;
        }
    }

    public static TweenOutline OpenPanelButtonOutlineTween;

    public static Action<List<AccountData>> OnFriendListRefresh;

    public static int ActivateLevel = TutorialManager.VisitTutorialLevel;

    public override void ThirdInit()
    {
        RefreshFriendList();
    }
    public override void RegistReference()
    {
        NicknameTitle = ResourceManager.Get<Text>(CanvasLabel.AF_NicknameTitle, true);
        ContentTitle = ResourceManager.Get<Text>(CanvasLabel.AF_ContentTitle, true);
        CloseButtonTitle = ResourceManager.Get<Text>(CanvasLabel.AF_CloseButtonTitle, true);
        ApplicantTitle = ResourceManager.Get<Text>(CanvasLabel.AF_ApplicantTitle, true);
        PanelTitle = ResourceManager.Get<Text>(CanvasLabel.AF_PanelTitle, true);
        AcceptAllButtonTitle = ResourceManager.Get<Text>(CanvasLabel.AF_AcceptAllButtonTitle, true);
        AddFriendTitle = ResourceManager.Get<Text>(CanvasLabel.AF_AddFriendTitle, true);

        FriendAmountText = ResourceManager.Get<Text>(CanvasLabel.AF_FriendAmountText, true);

        GardenNewMessageText = ResourceManager.Get<Text>(CanvasLabel.C_NewMessageFlagText, true);
        GardenNewMessageImage = ResourceManager.Get<Image>(CanvasLabel.C_NewMessageFlag, true);
        PanelNewApplicantText = ResourceManager.Get<Text>(CanvasLabel.AF_NewMessageFlagText, true);
        PanelNewApplicantImage = ResourceManager.Get<Image>(CanvasLabel.AF_NewMessageFlag, true);
        NewApplicantFlagImage = ResourceManager.Get<Image>(CanvasLabel.AF_NewApplicantFlagImage, true);

        AcceptAllButton = 
                ResourceManager.Get<Button>(CanvasLabel.AF_AcceptAllButton, true);
        AddFriendButton = 
                ResourceManager.Get<Button>(CanvasLabel.AF_AddFriendButton, true);
        CloseButton = 
                ResourceManager.Get<Button>(CanvasLabel.AF_CloseButton, true);
        ApplicantButton = 
                ResourceManager.Get<Toggle>(CanvasLabel.AF_ApplicantButton, true);

        OpenPanelButton =       ResourceManager.Get<Button>(CanvasLabel.C_FriendButton, true);
        OpenPanelButtonParent = ResourceManager.Get(CanvasLabel.C_FriendButtonParent, true);
        FriendGrid =            ResourceManager.Get(CanvasLabel.AF_FriendGrid, true);
        ApplicantGrid =         ResourceManager.Get(CanvasLabel.AF_ApplicantGrid, true);
        FriendPanelParentMask = ResourceManager.Get(CanvasLabel.AF_FriendPanelParent, true);
        FriendPanelMask =       ResourceManager.Get(CanvasLabel.AF_FriendPanelMask, true);
        PanelParentCanvasGroup =
            ResourceManager.Get<CanvasGroup>(CanvasLabel.AF_FriendPanelParent, true);

        FriendScrollRect =
            ResourceManager.Get<VirtualScrollRectPlus>(CanvasLabel.AF_FriendScrollRect, true);
        ApplicantScrollRect =
            ResourceManager.Get<VirtualScrollRectPlus>(CanvasLabel.AF_ApplicantScrollRect, true);

        LanguageManager.Add(NicknameTitle, new MulLanStr(LanguageLabel.UI__AF_NicknameTitle));
        LanguageManager.Add(ContentTitle, new MulLanStr(LanguageLabel.UI__AF_ContentTitle));
        LanguageManager.Add(CloseButtonTitle, new MulLanStr(LanguageLabel.UI__AF_CloseButtonTitle));
        LanguageManager.Add(ApplicantTitle, new MulLanStr(LanguageLabel.UI__AF_ApplicantTitle));
        LanguageManager.Add(PanelTitle, new MulLanStr(LanguageLabel.UI__AF_PanelTitle));
        LanguageManager.Add(AcceptAllButtonTitle, new MulLanStr(LanguageLabel.UI__AF_AcceptAllButtonTitle));
        LanguageManager.Add(AddFriendTitle, new MulLanStr(LanguageLabel.UI__AF_AddFriendTitle));

        LanguageManager.Add(PanelNewApplicantText, new MulLanStr(LanguageLabel.UI__AH_NewApplicant));
        LanguageManager.Add(GardenNewMessageText, new MulLanStr(LanguageLabel.UI__AH_NewMessage));

        OpenPanelButton.CreateTweenCG(0, 1, 0.25f, false, true, Curve.EaseOutQuad);
        FriendPanelParentMask.CreateTweenCG(0, 1, 0.25f, false, true, Curve.EaseOutQuad);
        FriendPanelMask.CreateTweenCG(0, 1, 0.25f, false, true, Curve.EaseOutQuad);

        OpenPanelButtonOutlineTween = OpenPanelButton.CreateTweenOutline(0, 201f / 255, 1, true, true, Curve.EaseOutQuad, false);
        OpenPanelButtonOutlineTween.PingPong = true;
        OpenPanelButtonOutlineTween.IgnoreActiveControll = true;

        OpenPanelButton.onClick.AddListener(OpenRootFriendPanel);
        CloseButton.onClick.AddListener(CloseRootFriendPanel);

        ApplicantButton.onValueChanged.AddListener(OnApplicantToggleClick);
        AddFriendButton.onClick.AddListener(OnAddFriendButtonClick);
        AcceptAllButton.onClick.AddListener(OnAcceptAllButtonClick);

        // The open button appears once the level reaches ActivateLevel. Nothing here hides it
        // again when the level drops.
        Manager.OnLevelChange +=
            (level) =>
            {
                if (level >= ActivateLevel)
                {
                    OpenPanelButton.TweenForCG();
                    OpenPanelButtonParent.SetActive(true);
                }
            };
        MessagePanel.OnHaveNewMessage += SortFriendItems;
        VisitManager.OnEnterVisteeGarden += OnEnterVisiteeGarden;
        VisitManager.OnExitVisteeGarden += OnExitVisiteeGarden;
        HttpManager.OnConnect += OnConnect;
    }

    /// <summary>
    /// The three timers run on their own. The friend timer starts at 0, while the applicant timer
    /// starts full, so applicants are fetched on the first frame and the friend list only after 15
    /// seconds (ThirdInit also fetches friends once at startup).
    /// </summary>
    void Update()
    {
        RefreshApplicantTimer += Time.deltaTime;
        if (RefreshApplicantTimer >= RefreshApplicantTime)
        {
            RefreshApplicantTimer = 0;

            RefreshApplicant();
        }

        RefreshFriendTimer += Time.deltaTime;
        if (RefreshFriendTimer >= RefreshFriendTime)
        {
            RefreshFriendTimer = 0;

            RefreshFriendList();
        }

        // This timer is reset every 15 seconds and nothing else happens here. Private messages are
        // refreshed from RefreshFriendListCallback instead.
        RefreshPrivateMessageTimer += Time.deltaTime;
        if (RefreshPrivateMessageTimer >= RefreshPrivateMessageTime)
        {
            RefreshPrivateMessageTimer = 0;
        }
    }

    #region OutlineTween

    public static void PlayFriendButtonOutline()
    {
        if (!OpenPanelButtonOutlineTween.IsPlaying)
        {
            OpenPanelButtonOutlineTween.PingPong = true;
            OpenPanelButtonOutlineTween.StartForward();
        }
    }
    public static void StopFriendButtonOutline()
    {
        if (OpenPanelButtonOutlineTween.IsPlaying)
        {
            OpenPanelButtonOutlineTween.PingPong = false;
            OpenPanelButtonOutlineTween.StartBackward();
        }
    }
    public static void UpdateFriendButtonOutlineStatus()
    {
        if (HaveNewPrivateMessage)
        {
            GardenNewMessageImage.SetActive(true);
        }
        else
        {
            GardenNewMessageImage.SetActive(false);
        }

        if (HaveNewApplicant)
        {
            PanelNewApplicantImage.SetActive(true);
        }
        else
        {
            PanelNewApplicantImage.SetActive(false);
        }

        // The outline plays while either flag is set and fades out backward once both are clear.
        // The Play and Stop calls check IsPlaying, so calling this again does not restart the
        // tween.
        if (HaveNewApplicant || HaveNewPrivateMessage)
        {
            PlayFriendButtonOutline();
        }
        else if (!HaveNewApplicant && !HaveNewPrivateMessage)
        {
            StopFriendButtonOutline();
        }
    }

    #endregion

    #region FriendItem

    /// <summary>
    /// Rows are taken from the pool with the applicant content as parent, then moved to the friend
    /// content. Every row also adds its data to FriendAccountDatas and updates the count label.
    /// </summary>
    public static void AddFriendItem(AccountData accountData)
    {
        FriendItem friendItem =
            ResourceManager.Get(FriendItemLabel.FriendItem, Folder.UI, false, ApplicantScrollRect.content, false, ObjType.FriendItem, typeof(FriendItem)).GetComponent<FriendItem>();

        friendItem.Init();

        friendItem.Reset(accountData);

        friendItem.SetParent(FriendScrollRect.content);
        FriendItems.Add(friendItem);
        FriendAccountDatas.Add(accountData);
        UpdateFriendAmountText();
    }
    public static void SaveFriendItem(FriendItem item)
    {
        ResourceManager.Save(item);

        FriendItems.Remove(item);
        FriendAccountDatas.Remove(item.AccountData);
        UpdateFriendAmountText();
    }
    public static void UpdateFriendAmountText()
    {
        FriendAmountText.text = string.Format("{0}/{1}", FriendItems.Count, maxFriend);
    }

    #endregion

    #region Refresh FriendItem

    public static void RefreshFriendList()
    {
        HttpManager.GetBuddyList(RefreshFriendListCallback, () => { return; });
    }
    /// <summary>
    /// Replaces every friend row with one per server entry, so rows never carry over between
    /// refreshes and the list always mirrors the latest response.
    /// </summary>
    private static void RefreshFriendListCallback(List<AccountData> accountDatas)
    {
        for (int i = 0; i < FriendItems.Count; i++)
        {
            // The i-- keeps the index at 0 after SaveFriendItem removes the item, so this loop
            // always takes the head of the list until the list is empty.
            SaveFriendItem(FriendItems[i--]);
        }

        foreach (AccountData account in accountDatas)
        {
            AddFriendItem(account);
        }

        // Replaces the list AddFriendItem just filled with the server's own list; the two hold the
        // same entries in the same order.
        FriendAccountDatas = accountDatas;

        if (OnFriendListRefresh != null)
        {
            OnFriendListRefresh(accountDatas);
        }

        //Refresh Should call at last
        SortFriendItems(null);
        // Private message requests go out after the rows exist, so the message callbacks can find
        // and reorder the current rows.
        RefreshPrivateMessage();
    }
    /// <summary>
    /// Order of rows: the target friend first, then friends with an unseen private message, then
    /// the rest, each group ordered by last login. A null target means no row is pinned to the top.
    /// </summary>
    public static void SortFriendItems(string targetSerialNumber)
    {
        FriendItem favourite = null;

        List<FriendItem> havePrivateMessage = new List<FriendItem>();
        List<FriendItem> noPrivateMessage = new List<FriendItem>();

        foreach (FriendItem item in FriendItems)
        {
            // A pinned friend is set aside here and placed after the others, so it stays first
            // even when it also has a new message.
            if (item.AccountData.SerialNumber == targetSerialNumber)
            {
                favourite = item;
                continue;
            }

            if (HaveNewMessage(item.AccountData.SerialNumber))
            {
                havePrivateMessage.Add(item);
                continue;
            }

            noPrivateMessage.Add(item);
        }

        ExtList.MySort(havePrivateMessage,
            (item0, item1) =>
            {

                return item0.AccountData.LastLoginDate.Ticks < item1.AccountData.LastLoginDate.Ticks;
            });
        ExtList.MySort(noPrivateMessage,
            (item0, item1) =>
            {

                return item0.AccountData.LastLoginDate.Ticks < item1.AccountData.LastLoginDate.Ticks;
            });

        List<FriendItem> totalList = new List<FriendItem>();
        totalList.AddRange(havePrivateMessage);
        totalList.AddRange(noPrivateMessage);

        // Sibling order is the display order in the grid, so row i of the combined list becomes
        // child i.
        for (int i = 0; i < totalList.Count; i++)
        {
            totalList[i].transform.SetSiblingIndex(i);
        }

        if (favourite != null)
        {
            favourite.transform.SetAsFirstSibling();
        }
    }

    #endregion

    #region ApplicantItem

    public static void AddApplicantItem(AccountData accountData)
    {
        ApplicantItem applicantItem
            = ResourceManager.Get(ApplicantItemLabel.ApplicantItem, Folder.UI, false, ApplicantScrollRect.content, false, ObjType.ApplicantItem, typeof(ApplicantItem)).GetComponent<ApplicantItem>();

        applicantItem.Init();

        applicantItem.Reset(accountData);

        ApplicantItems.Add(applicantItem);
        ApplicantAccountDatas.Add(accountData);
    }
    public static void SaveApplicantItem(ApplicantItem item)
    {
        ResourceManager.Save(item);

        ApplicantItems.Remove(item);
        ApplicantAccountDatas.Remove(item.AccountData);

        if (ApplicantItems.Count == 0)
        {
            OnDontHaveApplicant();
        }

        SaveLastApplicantSerialNumber();
        SetNewApplicantStatus();
    }

    #endregion

    #region Refresh ApplicantItem

    private static void RefreshApplicant()
    {
        HttpManager.GetApplicantList(RefreshApplicantCallback, () => { return; });
    }
    /// <summary>
    /// Rebuilds the applicant rows the same way as the friend list. The old rows are only pooled,
    /// so a refresh does not mark the applicants as seen.
    /// </summary>
    private static void RefreshApplicantCallback(List<AccountData> accountDatas)
    {
        for (int i = 0; i < ApplicantItems.Count; i++)
        {
            // The i-- keeps the index at 0 after the item is removed, so the loop drains the list
            // from the head.
            ResourceManager.Save(ApplicantItems[i]);
            ApplicantItems.RemoveAt(i--);
        }

        for (int i = 0; i < accountDatas.Count; i++)
        {
            AddApplicantItem(accountDatas[i]);
        }

        ApplicantAccountDatas = accountDatas;

        if (ApplicantItems.Count > 0)
        {
            OnHaveApplicant();
        }
        else
        {
            OnDontHaveApplicant();
        }
        SetNewApplicantStatus();
    }
    private static void OnHaveApplicant()
    {
        AcceptAllButton.image.material = null;
        AcceptAllButton.interactable = true;
    }
    private static void OnDontHaveApplicant()
    {
        AcceptAllButton.image.material = Lib.GrayMat;
        AcceptAllButton.interactable = false;
    }
    /// <summary>
    /// An applicant counts as new when the last row differs from the serial number stored in the
    /// config. Opening the applicant tab stores that serial number, which clears the flag until a
    /// different applicant becomes the last row.
    /// </summary>
    private static void SetNewApplicantStatus()
    {
        string lastApplicantSerialNumber =
            ConfigManager.GetStringFormConfig(PlayerConfigLabel.LastApplicantSerialNumber);
        // With no applicants the flag is always off, whatever serial number is stored.
        if (ApplicantItems.Count == 0 ||
            ApplicantItems.Back().AccountData.SerialNumber == lastApplicantSerialNumber)
        {
            NewApplicantFlagImage.SetActive(false);
            HaveNewApplicant = false;
        }
        else
        {
            NewApplicantFlagImage.SetActive(true);
            HaveNewApplicant = true;
        }
        UpdateFriendButtonOutlineStatus();
    }
    /// <summary>
    /// With no applicants nothing is written, so the previous serial number stays in the config.
    /// </summary>
    public static void SaveLastApplicantSerialNumber()
    {
        if (ApplicantItems.Count > 0)
        {
            ConfigManager.SaveStringToConfig(PlayerConfigLabel.LastApplicantSerialNumber, 
                ApplicantItems.Back().AccountData.SerialNumber);
        }
    }

    #endregion

    #region Refresh PrivateMessage

    private static void RefreshPrivateMessage()
    {
        foreach (AccountData accountData in FriendAccountDatas)
        {
            HttpManager.GetPrivateMessage(accountData.SerialNumber,
                "0",
                MessagePanel.RefreshPrivateMessageSucceedCallback,
                MessagePanel.RefreshPrivateMessageFailedCallback);
        }
    }

    #endregion

    #region FriendPanel

    /// <summary>
    /// Opening the panel always shows the friend tab first. Setting isOn to false may not fire
    /// onValueChanged when the toggle is already off, so the tab state is applied directly here as
    /// well.
    /// </summary>
    public static void OpenRootFriendPanel()
    {
        FriendPanelParentMask.TweenForCG();
        ApplicantButton.isOn = false;
        AfterApplicantToggleClick(false);
    }
    public static void CloseRootFriendPanel()
    {
        AudioManager.PlayClip(ResourceLabel.CloseClip);
        FriendPanelParentMask.TweenBacCG();
    }
    public static void OpenFriendPanel()
    {
        AudioManager.PlayClip(ResourceLabel.BtnClip);
        FriendPanelMask.TweenForCG();
    }
    public static void CloseFriendPanel()
    {
        AudioManager.PlayClip(ResourceLabel.CloseClip);
        FriendPanelMask.TweenBacCG();
    }

    #endregion

    #region Button

    static void OnApplicantToggleClick(bool value)
    {
        AudioManager.PlayClip(ResourceLabel.BtnClip);
        AfterApplicantToggleClick(value);
    }
    /// <summary>
    /// Showing the applicant tab stores the current last applicant as seen, which clears the
    /// new-applicant flag and the outline if nothing else needs them.
    /// </summary>
    static void AfterApplicantToggleClick(bool value)
    {
        if (value)
        {
            
            ResourceManager.Get(CanvasLabel.AF_ApplicantIcon, true).SetActive(true);

            SaveLastApplicantSerialNumber();
            SetNewApplicantStatus();

            SaveLastApplicantSerialNumber();

            AcceptAllButton.SetActive(true);
            AddFriendButton.SetActive(false);

            ApplicantScrollRect.SetActive(true);
            FriendScrollRect.SetActive(false);
        }
        else
        {
            ResourceManager.Get(CanvasLabel.AF_ApplicantIcon, true).SetActive(false);

            AcceptAllButton.SetActive(false);
            AddFriendButton.SetActive(true);

            ApplicantScrollRect.SetActive(false);
            FriendScrollRect.SetActive(true);
        }
    }
    static void OnAddFriendButtonClick()
    {
        AudioManager.PlayClip(ResourceLabel.BtnClip);
        AddFriendPanel.OpenPanel();
    }
    /// <summary>
    /// Each accepted applicant may leave ApplicantItems while this loop runs; whether it does
    /// depends on OnAcceptButtonClick.
    /// </summary>
    static void OnAcceptAllButtonClick()
    {
        AudioManager.PlayClip(ResourceLabel.BtnClip);
        foreach (ApplicantItem item in ApplicantItems)
        {
            item.OnAcceptButtonClick();
        }
    }

    #endregion

    /// <summary>
    /// The panel counts as full when the row count reaches MaxFriend, which the server value sets
    /// on connect. The optional bubble only shows the message to the player.
    /// </summary>
    public static bool IsFriendFull(bool showBubble)
    {
        if (FriendItems.Count >= MaxFriend)
        {
            if (showBubble)
            {
                Bubble.Show
                    (
                        null,
                        Language.GetStr(LanguageLabel.ApplicantItem__FriendFullSelf),
                        null, null, null,
                        null,
                        true
                    );
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns false only when the config holds a node for this friend with exactly this date, so a
    /// missing node or a different date counts as new. Each node value is "serial|date", split on
    /// the first '|'.
    /// </summary>
    public static bool IsPrivateMessageNew(string targetSerialNumber, DateTime dateTime)
    {
        XmlNode FriendNode = ConfigManager.ConfigRootNode.SelectSingleNode(PlayerConfigLabel.LastPrivateMessageDate);
        XmlNodeList PrivateMessageDateNodeList = FriendNode.SelectNodes(PlayerConfigLabel.LastPrivateMessageDate);

        for (int i = 0; i < PrivateMessageDateNodeList.Count; i++)
        {
            string[] splitedInfo = PrivateMessageDateNodeList[i].Attributes[0].Value.Split('|');

            string serialNumber = splitedInfo[0];
            // DateTime.Parse reads the text that string.Format wrote with the current culture in
            // SaveLastPrivateMessageDate; that text carries no fractional seconds, so the equality
            // test only matches when the message date has none either.
            DateTime privateMessageDate = DateTime.Parse(splitedInfo[1]);

            if (targetSerialNumber == serialNumber && dateTime == privateMessageDate)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Only the first stored message is compared with the saved date. A friend with no stash or an
    /// empty stash has no new message.
    /// </summary>
    public static bool HaveNewMessage(string targetSerialNumber)
    {
        if (MessagePanel.PrivateMessageDataDictionary.ContainsKey(targetSerialNumber))
        {
            PrivateMessageDataStash dataStash = MessagePanel.PrivateMessageDataDictionary[targetSerialNumber];
            if (dataStash.PrivateMessageDatas.Count > 0)
            {
                return IsPrivateMessageNew(targetSerialNumber, dataStash.PrivateMessageDatas[0].Date);
            }
            return false;
        }
        return false;
    }

    /// <summary>
    /// Updates the node for this friend in place, or appends a new node when none exists, so each
    /// friend keeps at most one saved date.
    /// </summary>
    public static void SaveLastPrivateMessageDate(string targetSerialNumber, DateTime dateTime)
    {
        XmlNode FriendNode = ConfigManager.ConfigRootNode.SelectSingleNode(PlayerConfigLabel.LastPrivateMessageDate);
        XmlNodeList PrivateMessageDateNodeList = FriendNode.SelectNodes(PlayerConfigLabel.LastPrivateMessageDate);

        for (int i = 0; i < PrivateMessageDateNodeList.Count; i++)
        {
            string[] splitedInfo = PrivateMessageDateNodeList[i].Attributes[0].Value.Split('|');

            string serialNumber = splitedInfo[0];

            if (targetSerialNumber == serialNumber)
            {
                PrivateMessageDateNodeList[i].Attributes[0].Value 
                    = string.Format("{0}|{1}", targetSerialNumber, dateTime);
                return;
            }
        }

        XmlNode createPrivateMessageDateNode = ConfigManager.ConfigDocument.CreateNode(XmlNodeType.Element, PlayerConfigLabel.LastPrivateMessageDate, null);
        XmlAttribute attribute = createPrivateMessageDateNode.Attributes.Append(ConfigManager.ConfigDocument.CreateAttribute(PlayerConfigLabel.AttributeName));
        attribute.Value = string.Format("{0}|{1}", targetSerialNumber, dateTime);

        FriendNode.AppendChild(createPrivateMessageDateNode);
    }
    /// <summary>
    /// Removes only the first node for this friend and does nothing when there is none.
    /// </summary>
    public static void DeleteLastPrivateMessageDate(string targetSerialNumber)
    {
        XmlNode FriendNode = ConfigManager.ConfigRootNode.SelectSingleNode(PlayerConfigLabel.LastPrivateMessageDate);
        XmlNodeList PrivateMessageDateNodeList = FriendNode.SelectNodes(PlayerConfigLabel.LastPrivateMessageDate);

        for (int i = 0; i < PrivateMessageDateNodeList.Count; i++)
        {
            string[] splitedInfo = PrivateMessageDateNodeList[i].Attributes[0].Value.Split('|');

            string serialNumber = splitedInfo[0];

            if (targetSerialNumber == serialNumber)
            {
                FriendNode.RemoveChild(PrivateMessageDateNodeList[i]);
                return;
            }
        }
    }

    public static void OnConnect()
    {
        MaxFriend = HttpManager.MaxFriend;
    }

    public static void OnEnterVisiteeGarden()
    {
        OpenPanelButtonParent.SetActive(false);
    }
    public static void OnExitVisiteeGarden()
    {
        OpenPanelButtonParent.SetActive(true);
    }

    public static bool IsFriend(string serialNumber)
    {
        if (FriendAccountDatas.MyContains((data) => data.SerialNumber == serialNumber))
        {
            return true;
        }
        return false;
    }
}
/// <summary>
/// Holds a friend's private messages page by page. Each page is MaxPageAmount (20) entries long, so
/// page p starts at index p * 20.
/// </summary>
public class PrivateMessageDataStash
{
    public int CurrentPage;
    public List<PrivateMessageData> PrivateMessageDatas = new List<PrivateMessageData>();

    static int MaxPageAmount = 20;

    public PrivateMessageDataStash()
    {

    }

    /// <summary>
    /// Pages older than the current one are ignored, except page 0: it holds the newest messages and
    /// replaces the stash from its start. When the same or a later page arrives, everything from
    /// that page's first index on is removed before the new data is appended.
    /// </summary>
    public void Add(int page, List<PrivateMessageData> datas)
    {
        if (page < CurrentPage && page != 0)
        {
            return;
        }
        CurrentPage = page;

        // Example: with 45 stored messages and page 1 arriving, 1 * 20 = 20 < 45, so entries 20 to
        // 44 are removed and the new page is appended at index 20.
        if (PrivateMessageDatas.Count <= page * MaxPageAmount)
        {
            PrivateMessageDatas.AddRange(datas);
        }
        else
        {
            for (int i = page * MaxPageAmount; i < PrivateMessageDatas.Count; i++)
            {
                // The i-- keeps i fixed at page * MaxPageAmount, so the loop keeps removing at
                // that index until the list is cut down to it.
                PrivateMessageDatas.RemoveAt(i--);
            }
            PrivateMessageDatas.AddRange(datas);
        }
    }

    public int GetNextPageIndex()
    {
        // Integer division counts only full pages. For example, 45 messages give 2, so the partly
        // filled page 2 is the next one to request.
        return PrivateMessageDatas.Count / MaxPageAmount;
    }
}

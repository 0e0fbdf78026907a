/*
 * Shows a private conversation with one friend in a virtual scroll rect and caches each friend's
 * messages page by page. The scroll rect pulls rows through GetNextItem and GetPreviousItem and
 * hands them back through OnSaveItem. When GetNextItem runs past the cache, it starts a page
 * download, and that download's callback adds the page to the friend's stash. A successful send
 * inserts a local row at data index 0 and re-fetches page 0, whose callback either rebuilds the
 * view or raises the new-message events. RegistReference must run first, since the other members
 * use the references it stores.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class MessagePanel : Regist
{
    /// <summary>
    /// Raised when the mask's fade tween finishes running backward, so listeners run after the
    /// close animation ends, not when ClosePanel is called.
    /// </summary>
    public static Action OnPanelClosed;
    public static Text NicknameTitle;
    public static Text ContentTitle;
    public static Text TimeTitle;
    public static Text PanelTitle;
    public static Text PlaceholderTitle;
    public static Text InputText;
    public static Text SendMessageButtonTitle;
    public static Text CloseButtonTitle;
    public static Text LoadingTitle;
    public static Button CloseButton;
    public static Button SendMessageButton;
    public static Transform Grid;
    public static Transform MessagePanelMask;
    public static InputField InputField;
    public static VirtualScrollRectPlus ScrollRect;
    static int MaxRollAmount = 4;
    static int MaxChildAmount = 10;
    //Animation
    static Coroutine LoadingTitleFadeOut = null;

    /// <summary>
    /// Set while a page request from GetNextItem is outstanding, so repeated scroll callbacks send
    /// only one request; both download callbacks and OpenPanel clear it.
    /// </summary>
    static bool DownloadingPrivateMessageFlag = false;

    /// <summary>
    /// Kept in display order: GetNextItem appends, GetPreviousItem inserts at the front and
    /// OnSaveItem removes.
    /// </summary>
    public static List<PrivateMessageItem> PrivateMessageItems = new List<PrivateMessageItem>();
    /// <summary>
    /// One stash per friend serial number, created on demand and filled page by page by both
    /// success callbacks.
    /// </summary>
    public static Dictionary<string, PrivateMessageDataStash> PrivateMessageDataDictionary = new Dictionary<string, PrivateMessageDataStash>();
    public static bool IsPanelOpen = false;
    public static AccountData AccountData;

    /// <summary>
    /// Both are invoked directly, so a subscriber must be attached before OpenPanel or
    /// RefreshPrivateMessageSucceedCallback reaches them.
    /// </summary>
    public static Action<string> OnHaveNewMessage;
    public static Action<string> OnDontHaveNewMessage;

    public override void RegistReference()
    {
        NicknameTitle = ResourceManager.Get<Text>(CanvasLabel.AH_NicknameTitle);
        ContentTitle = ResourceManager.Get<Text>(CanvasLabel.AH_ContentTitle);
        TimeTitle = ResourceManager.Get<Text>(CanvasLabel.AH_TimeTitle);
        PanelTitle = ResourceManager.Get<Text>(CanvasLabel.AH_PanelTitle);
        PlaceholderTitle = ResourceManager.Get<Text>(CanvasLabel.AH_PlaceholderTitle);
        InputText = ResourceManager.Get<Text>(CanvasLabel.AH_InputText);
        SendMessageButtonTitle = ResourceManager.Get<Text>(CanvasLabel.AH_SendMessageButtonTitle);
        CloseButtonTitle = ResourceManager.Get<Text>(CanvasLabel.AH_CloseButtonTitle);
        LoadingTitle = ResourceManager.Get<Text>(CanvasLabel.AH_LoadingTitle);

        CloseButton = ResourceManager.Get<Button>(CanvasLabel.AH_CloseButton);
        SendMessageButton = ResourceManager.Get<Button>(CanvasLabel.AH_SendMessageButton);

        Grid = ResourceManager.Get(CanvasLabel.AH_Grid);
        MessagePanelMask = ResourceManager.Get(CanvasLabel.AH_MessagePanelMask); ;
        InputField = ResourceManager.Get<InputField>(CanvasLabel.AH_InputField);
        ScrollRect = ResourceManager.Get<VirtualScrollRectPlus>(CanvasLabel.AH_ScrollRect);
        //virtual scroll rect
        ScrollRect.Init(MaxRollAmount, MaxChildAmount, GetNextItem, GetPreviousItem, OnSaveItem);

        //Animation
        LoadingTitle.CreateTweenCG(0, 1, 0.25f, false, true);
        var a = MessagePanelMask.CreateTweenCG(0, 1, 0.25f, false, true);
        a.OnBackwardFinish += () => OnPanelClosed.SafeInvoke();

        LanguageManager.Add(NicknameTitle, new MulLanStr(LanguageLabel.UI__AH_NicknameTitle));
        LanguageManager.Add(ContentTitle, new MulLanStr(LanguageLabel.UI__AH_ContentTitle));
        LanguageManager.Add(TimeTitle, new MulLanStr(LanguageLabel.UI__AH_TimeTitle));
        LanguageManager.Add(PanelTitle, new MulLanStr(LanguageLabel.UI__AH_PanelTitle));
        LanguageManager.Add(PlaceholderTitle, new MulLanStr(LanguageLabel.UI__AH_PlaceholderTitle));
        LanguageManager.Add(SendMessageButtonTitle, new MulLanStr(LanguageLabel.UI__AH_SendMessageButtonTitle));
        LanguageManager.Add(CloseButtonTitle, new MulLanStr(LanguageLabel.UI__AH_CloseButtonTitle));

        CloseButton.onClick.AddListener(ClosePanel);
        SendMessageButton.onClick.AddListener(SendMessage);
    }

    /// <summary>
    /// Clears a download flag left from the previous conversation, fades the panel in and rebuilds
    /// the scroll rect. If the stash holds messages, the date at index 0 is recorded as seen, the
    /// friend's new-message flag is cleared and the friend list is re-sorted.
    /// </summary>
    public static void OpenPanel(AccountData accountData)
    {
        IsPanelOpen = true;
        DownloadingPrivateMessageFlag = false;
        AccountData = accountData;

        MessagePanelMask.TweenForCG();

        RefreshScrollRect();

        // The indexer throws KeyNotFoundException if no stash exists for this serial number by
        // now.
        var privateMessageStash = PrivateMessageDataDictionary[AccountData.SerialNumber];
        if(privateMessageStash.PrivateMessageDatas.Count > 0)
        {
            FriendPanel.SaveLastPrivateMessageDate(AccountData.SerialNumber, privateMessageStash.PrivateMessageDatas[0].Date);
            OnDontHaveNewMessage(AccountData.SerialNumber);
            FriendPanel.SortFriendItems(null);
        }
    }
    public static void ClosePanel()
    {
        AudioManager.PlayClip(ResourceLabel.CloseClip);
        IsPanelOpen = false;
        MessagePanelMask.TweenBacCG();
    }

    void OnSaveItem(int dataIndex, VirtualScrollRectItem item)
    {
        ResourceManager.Save(item);
        PrivateMessageItems.Remove(item as PrivateMessageItem);
    }
    /// <summary>
    /// Within the cached count this builds a row from the stash. Past it, it starts at most one
    /// download and returns null, so the scroll rect gets no item for now. Example: with 20 cached
    /// messages, index 19 returns a row and index 20 requests the page given by GetNextPageIndex.
    /// </summary>
    VirtualScrollRectItem GetNextItem(int dataIndex)
    {
        TryCreateNewPrivateMessageDataStash(AccountData.SerialNumber);
        var privateMessageStash = PrivateMessageDataDictionary[AccountData.SerialNumber];

        if (privateMessageStash.PrivateMessageDatas.Count > dataIndex)
        {
            var data = privateMessageStash.PrivateMessageDatas[dataIndex];
            // Every message from the friend gets the friend's nickname. This changes the shared
            // data object in place.
            if (data.SerialNumber != HttpManager.SerialNumber)
            {
                data.Nickname = AccountData.Nickname;
            }

            var item = GetItem(data);
            PrivateMessageItems.Add(item);
            return item;
        }
        else
        {
            if (!DownloadingPrivateMessageFlag)
            {
                DownloadingPrivateMessageFlag = true;

                // A fade-out still pending from the last load would otherwise hide the label
                // during this one.
                if (LoadingTitleFadeOut != null)
                {
                    DelayCall.stopCoroutine(LoadingTitleFadeOut);
                }
                LoadingTitle.text = Language.GetStr(LanguageLabel.UI__AH_Loading);
                LoadingTitle.TweenForCG();

                // The page number is sent as a string and comes back as the callback's page
                // argument, where int.Parse reads it.
                HttpManager.GetPrivateMessage(AccountData.SerialNumber, privateMessageStash.GetNextPageIndex().ToString(), DownloadPrivateMessageSucceedCallback, DownloadPrivateMessageFailedCallback);
            }
            return null;
        }
    }
    /// <summary>
    /// A negative index means the start of the stash is reached. The stash is read without being
    /// created, and an index past its count throws ArgumentOutOfRangeException.
    /// </summary>
    VirtualScrollRectItem GetPreviousItem(int dataIndex)
    {
        if(dataIndex < 0)
        {
            return null;
        }
        var privateMessageStash = PrivateMessageDataDictionary[AccountData.SerialNumber];

        var data = privateMessageStash.PrivateMessageDatas[dataIndex];
        if (data.SerialNumber != HttpManager.SerialNumber)
        {
            data.Nickname = AccountData.Nickname;
        }

        var item = GetItem(data);
        PrivateMessageItems.Insert(0, item);
        return item;
    }

    public static PrivateMessageItem GetItem(PrivateMessageData data)
    {
        var item = ResourceManager.Get(
            goName: PrivateMessageItemLabel.MessageItem,
            folder: Folder.UI,
            compile: false,
            par: ScrollRect.content,
            worldSpace: false,
            objType: ObjType.PrivateMessageItem,
            type: typeof(PrivateMessageItem))
            .GetComponent<PrivateMessageItem>();
        item.Init();
        item.Reset(data);
        return item;
    }

    public static void RefreshPrivateMessageFailedCallback()
    {
    }
    /// <summary>
    /// An empty page returns early, which also guards the datas[0] reads. If this friend's panel is
    /// open and the date is new, the view is rebuilt and the date is recorded as seen. If the date
    /// is new but another or no panel is open, the flag is raised. An open panel with no new date
    /// changes nothing on screen.
    /// </summary>
    public static void RefreshPrivateMessageSucceedCallback(string targetSerialNumber, string page, List<PrivateMessageData> datas)
    {
        if (datas.Count == 0)
        {
            return;
        }

        TryCreateNewPrivateMessageDataStash(targetSerialNumber);

        var privateMessageStash = PrivateMessageDataDictionary[targetSerialNumber];
        privateMessageStash.Add(int.Parse(page), datas);

        if (IsPanelOpen &&
            targetSerialNumber == AccountData.SerialNumber &&
            FriendPanel.IsPrivateMessageNew(targetSerialNumber, datas[0].Date))
        {
            RefreshScrollRect();
            FriendPanel.SaveLastPrivateMessageDate(targetSerialNumber, datas[0].Date);
            OnDontHaveNewMessage(targetSerialNumber);
        }
        else if(FriendPanel.IsPrivateMessageNew(targetSerialNumber, datas[0].Date))
        {
            OnHaveNewMessage(targetSerialNumber);
        }
    }
    /// <summary>
    /// Hands every shown row back through SaveAllChild, then calls NextVerticalPage twice; any
    /// refill goes through the callbacks given to Init.
    /// </summary>
    public static void RefreshScrollRect()
    {
        ScrollRect.SaveAllChild();
        ScrollRect.NextVerticalPage();
        ScrollRect.NextVerticalPage();
    }

    public static void DownloadPrivateMessageFailedCallback()
    {
        DownloadingPrivateMessageFlag = false;

        LoadingTitle.text = Language.GetStr(LanguageLabel.UI__AH_LoadFailed);
        // Stored so that GetNextItem can cancel this fade-out if another load starts within the
        // delay.
        LoadingTitleFadeOut = DelayCall.Call(1, () => LoadingTitle.TweenBacCG());
    }
    /// <summary>
    /// Only merges the page into the stash; unlike the refresh callback it neither rebuilds the
    /// view nor touches the new-message flags.
    /// </summary>
    public static void DownloadPrivateMessageSucceedCallback(string targetSerialNumber, string page, List<PrivateMessageData> datas)
    {
        DownloadingPrivateMessageFlag = false;

        LoadingTitle.text = Language.GetStr(LanguageLabel.UI__AH_LoadSucceed);
        LoadingTitleFadeOut = DelayCall.Call(1, () => LoadingTitle.TweenBacCG());

        TryCreateNewPrivateMessageDataStash(targetSerialNumber);

        var privateMessageStash = PrivateMessageDataDictionary[targetSerialNumber];
        privateMessageStash.Add(int.Parse(page), datas);
    }

    public static void TryCreateNewPrivateMessageDataStash(string targetSerialNumber)
    {
        if (PrivateMessageDataDictionary.ContainsKey(targetSerialNumber) == false)
        {
            PrivateMessageDataDictionary.Add(targetSerialNumber, new PrivateMessageDataStash());
        }
    }

    static void SendMessage()
    {
        if (string.IsNullOrEmpty(InputField.text))
        {
            Bubble.Show(null, Language.GetStr(LanguageLabel.UI__AH_PrivateMessageEmpty), null, null, null, null, true);
            return;
        }

        AudioManager.PlayClip(ResourceLabel.BtnClip);

        //Server 
        HttpManager.SendPrivateMessage(
            targetSerialNumber: AccountData.SerialNumber,
            content: StringFilter.GetFilteredString(InputField.text),
            succeedCallback: SendMessageSucceedCallback,
            failedCallback: SendMessageFailedCallback);
        //Client
        InputField.text = string.Empty;
        // Stays disabled until either send callback runs, so only one send is outstanding; the
        // field is already cleared, so a failed send does not restore its text.
        SendMessageButton.interactable = false;
    }

    static void SendMessageFailedCallback()
    {
        SendMessageButton.interactable = true;
        Bubble.Show(null, Language.GetStr(LanguageLabel.UI__AH_SendPrivateMessageFailed), null, null, null, null, true);
    }
    static void SendMessageSucceedCallback(string targetSerialNumber, string content)
    {
        SendMessageButton.interactable = true;
        //Client
        if (IsPanelOpen &&
            targetSerialNumber == AccountData.SerialNumber)
        {
            // Each shown row moves down one data index to make room for the new message at 0; for
            // example 0, 1, 2 become 1, 2, 3. Keys are copied to a list because values are
            // rewritten inside the loop.
            var keyList = ScrollRect.ChildrenDataIndexDictionary.Keys.ToList();
            for (int i = 0; i < keyList.Count; i++)
            {
                ScrollRect.ChildrenDataIndexDictionary[keyList[i]] = ScrollRect.ChildrenDataIndexDictionary[keyList[i]] + 1;
            }
            // Built from the sender's own serial number, nickname and current time, so it shows
            // before the server's copy arrives.
            var newItemData = new PrivateMessageData(HttpManager.SerialNumber, NickNameManager.NickName, content, HttpManager.CurrentDateTime);
            var item = GetItem(newItemData);
            ScrollRect.InsertChildToFirst(0, item);

            // Page 0 is fetched again so the stash and view catch up with the server through
            // RefreshPrivateMessageSucceedCallback.
            HttpManager.GetPrivateMessage(targetSerialNumber, "0", RefreshPrivateMessageSucceedCallback, RefreshPrivateMessageFailedCallback);
        }        
    }
}

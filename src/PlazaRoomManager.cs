/*
 * Runs the plaza room list and the create-room panel. Room pages come from the SmartFox server
 * into two dictionaries keyed in arrival order: all rooms, and the player's own rooms. One grid
 * shows a window of at most ScrollRectMaxDisplayAmt items from either dictionary and recycles its
 * children when the virtual scroll rect reaches an edge. FilterFlag picks which dictionary and
 * which first/last index pair the paging uses, and DownloadDataFlag holds back new downloads
 * started by paging. The create panel prices rooms from config formulas driven by two sliders, and
 * Update polls room full status every ten seconds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class PlazaRoomManager : Regist
{
    /// <summary>
    /// Cached row pitch; zero means not yet measured, so the first read of ItemHeight needs Grid to
    /// hold at least one child. Example: child height 120 plus spacing 10 gives 130.
    /// </summary>
    static float itemHeight;
    public static float ItemHeight
    {
        get
        {
            if (itemHeight == 0)
            {
                itemHeight = Grid.GetChild(0).GetComponent<RectTransform>().rect.height + Grid.GetComponent<VerticalLayoutGroup>().spacing;
            }
            return itemHeight;
        }
    }

    //房间列表下载失败或为空后  在这段时间内不会再下载
    public static float DownLoadDataTime = 30;
    /// <summary>
    /// Most items the grid keeps at once; once it is full, new rows reuse existing children instead
    /// of creating more.
    /// </summary>
    public static int ScrollRectMaxDisplayAmt = 10;
    /// <summary>
    /// Rows added per scroll-edge hit. With 10 and 5, the first load fills 10 rows and each later
    /// edge hit moves the window 5 rows.
    /// </summary>
    public static int ScrollRectPageVolume = 5;
    /// <summary>
    /// Seconds since the last status request, counted by Update and reset at RefreshRoomStatusTime.
    /// </summary>
    float RefreshRoomStatusTimer = 0;
    float RefreshRoomStatusTime = 10;

    //房间列表数据
    public static List<PlazaRoomItem> NormalPlazaRoomItems = new List<PlazaRoomItem>();
    /// <summary>
    /// Keys run 0..Count-1 in arrival order, so the display indices below are dictionary keys.
    /// </summary>
    public static Dictionary<int, RoomData> NormalRoomDatas = new Dictionary<int, RoomData>();
    public static bool DownloadDataFlag;

    /// <summary>
    /// Each First/Last pair is a half-open key range [first, last) of what the grid shows; last is
    /// the next key NextRoomPage will try.
    /// </summary>
    public static int NormalLastDisplayIndex;
    public static int NormalFirstDisplayIndex;
    public static int CustomLastDisplayIndex;
    public static int CustomFirstDisplayIndex;

    //筛选过滤数据
    public static bool FilterFlag;
    public static List<PlazaRoomItem> CustomPlazaRoomItems = new List<PlazaRoomItem>();
    public static Dictionary<int, RoomData> CustomRoomDatas = new Dictionary<int, RoomData>();

    //滚动框
    public static Transform Grid;
    public static VirtualScrollRect ScrollRect;

    //创建房间面板
    public static int CreateRoom_Cost;
    public static int MaxRoomNameChar = 24;
    public static int CreateRoom_Duration;
    public static int CreateRoom_MaxPlayer;
    static Text CreateRoom_DurationText;
    static Text CreateRoom_MaxPlayerText;
    static Slider CreateRoom_DurationSlider;
    static Slider CreateRoom_MaxPlayerSlider;
    public static string CreateRoom_CostFml;
    public static string DefaultRoomValueFml;

    /// <summary>
    /// Counts frame time and asks for the full status of the shown rooms once every
    /// RefreshRoomStatusTime seconds.
    /// </summary>
    void Update()
    {
        RefreshRoomStatusTimer += Time.deltaTime;
        if (RefreshRoomStatusTimer >= RefreshRoomStatusTime)
        {
            RefreshRoomStatusTimer = 0;
            // Both lists are shown through NormalPlazaRoomItems, the one grid.
            RefreshRoomStatus(NormalPlazaRoomItems);
        }
    }

    /// <summary>
    /// Scrolling to the bottom (vertical position at or below 0) loads the next rows, and scrolling
    /// to the top (at or above 1) loads the previous ones. Config entries 1 and 2 hold the cost and
    /// default-value formulas used by the create panel.
    /// </summary>
    public override void ThirdInit()
    {
        VirtualScrollRect scrollRect = ResourceManager.Get<VirtualScrollRect>(CanvasLabel.Z_ScrollRect);
        scrollRect.OnVerticalLessEqual0 = NextRoomPage;
        scrollRect.OnVerticalGreaterEqual1 = PreviousRoomPage;
        CreateRoom_CostFml = ConfigManager.GetPlazaRoomConfig()[1].Value;
        DefaultRoomValueFml = ConfigManager.GetPlazaRoomConfig()[2].Value;
    }

    public override void RegistReference()
    {
        Grid = ResourceManager.Get(CanvasLabel.Z_Grid);
        ScrollRect = ResourceManager.Get<VirtualScrollRect>(CanvasLabel.Z_ScrollRect);
        CreateRoom_DurationText = ResourceManager.Get<Text>(CanvasLabel.AAa_ValueLab);
        CreateRoom_DurationSlider = ResourceManager.Get<Slider>(CanvasLabel.AAa_Slider);
        CreateRoom_MaxPlayerText = ResourceManager.Get<Text>(CanvasLabel.AAb_ValueLab);
        CreateRoom_MaxPlayerSlider = ResourceManager.Get<Slider>(CanvasLabel.AAb_Slider);
        // Both sliders share OnSliderValueChange, which reads both slider values, so moving either
        // one reprices the room.
        CreateRoom_DurationSlider.onValueChanged.AddListener(OnSliderValueChange);
        CreateRoom_DurationSlider.onValueChanged.AddListener((float f) => { AudioManager.PlayClip(AudioLabel.ClickButton); });
        CreateRoom_MaxPlayerSlider.onValueChanged.AddListener(OnSliderValueChange);
        CreateRoom_MaxPlayerSlider.onValueChanged.AddListener((float f) => { AudioManager.PlayClip(AudioLabel.ClickButton); });

        // The handler ignores the passed amount and copies the current text of F_CoinLab into
        // X_CoinText; the diamond handler below does the same.
        Manager.OnCoinChange += (double coin) =>
        {
            ResourceManager.SetText(CanvasLabel.X_CoinText, ResourceManager.Get<Text>(CanvasLabel.F_CoinLab).text);
        };

        Manager.OnDiamondChange += (double diamond) =>
        {
            ResourceManager.SetText(CanvasLabel.X_DiamondText, ResourceManager.Get<Text>(CanvasLabel.F_DiamondLab).text);
        };
    }

    #region 请求刷新房间状态
    /// <summary>
    /// Sends the IDs of every item now in the grid in one request; the reply is handled by
    /// OnReceiveRoomFullStatus.
    /// </summary>
    public static void RefreshRoomStatus(List<PlazaRoomItem> plazaRoomItems)
    {
        List<int> ids = new List<int>();
        foreach (var plazaRoomItem in plazaRoomItems)
        {
            ids.Add(plazaRoomItem.RoomData.ID);
        }
        SFSManager.GardenSmartFox.EventManager.PlazaRoomEvent.GetRoomFullStatus(ids);
    }
    #endregion

    #region 下载房间数据

    #region 下载派对广场房间
    /// <summary>
    /// Shows the loading tip, sets DownloadDataFlag and requests rooms starting from
    /// NormalLastDisplayIndex. On either failure callback the tip shows the failure, and the flag
    /// stays set for DownLoadDataTime seconds before it clears and the tip hides. On success the
    /// flag is cleared by OnReceiveNormalRoomData, not here.
    /// </summary>
    public static void DownloadNormalRoomData()
    {
        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.Z_Tip), new MulLanStr(LanguageLabel.UI__Loading));
        ExtensionAnim.TweenForCG(ResourceManager.Get(CanvasLabel.Z_Tip));
        DownloadDataFlag = true;
        SFSManager.GardenSmartFox.ExecuteAfterCheckConection(() =>
        {
            SFSManager.GardenSmartFox.EventManager.PlazaRoomEvent.GetRoomData(NormalLastDisplayIndex);
        },
        (bool succeed, Sfs2X.Core.BaseEvent baseEvent) =>
        {
            if (!succeed)
            {
                LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.Z_Tip), new MulLanStr(LanguageLabel.UI__LoadFailed));
                DelayCall.Call(DownLoadDataTime, () =>
                {
                    DownloadDataFlag = false;
                    ExtensionAnim.TweenBacCG(ResourceManager.Get(CanvasLabel.Z_Tip));
                });
            }
        },
        (bool succeed, Sfs2X.Core.BaseEvent baseEvent) =>
        {
            if (!succeed)
            {
                LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.Z_Tip), new MulLanStr(LanguageLabel.UI__LoadFailed));
                DelayCall.Call(DownLoadDataTime, () =>
                {
                    DownloadDataFlag = false;
                    ExtensionAnim.TweenBacCG(ResourceManager.Get(CanvasLabel.Z_Tip));
                });
            }
        });
    }
    #endregion

    #region 下载自己派对房间
    /// <summary>
    /// Same flow as DownloadNormalRoomData, but for rooms tied to the player's serial number, which
    /// long.Parse requires to be numeric.
    /// </summary>
    public static void DownloadCustomRoomData()
    {
        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.Z_Tip), new MulLanStr(LanguageLabel.UI__Loading));
        ExtensionAnim.TweenForCG(ResourceManager.Get(CanvasLabel.Z_Tip));
        DownloadDataFlag = true;
        SFSManager.GardenSmartFox.ExecuteAfterCheckConection(() =>
        {
            SFSManager.GardenSmartFox.EventManager.PlazaRoomEvent.GetCustomRoomData(CustomLastDisplayIndex, long.Parse(HttpManager.SerialNumber));
        },
        (bool succeed, Sfs2X.Core.BaseEvent baseEvent) =>
        {
            if (!succeed)
            {
                LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.Z_Tip), new MulLanStr(LanguageLabel.UI__LoadFailed));
                DelayCall.Call(DownLoadDataTime, () =>
                {
                    DownloadDataFlag = false;
                    ExtensionAnim.TweenBacCG(ResourceManager.Get(CanvasLabel.Z_Tip));
                });
            }
        },
        (bool succeed, Sfs2X.Core.BaseEvent baseEvent) =>
        {
            if (!succeed)
            {
                LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.Z_Tip), new MulLanStr(LanguageLabel.UI__LoadFailed));
                DelayCall.Call(DownLoadDataTime, () =>
                {
                    DownloadDataFlag = false;
                    ExtensionAnim.TweenBacCG(ResourceManager.Get(CanvasLabel.Z_Tip));
                });
            }
        });
    }
    #endregion

    #endregion

    #region 收到房间后  设置滚动框
    /// <summary>
    /// Stores the page even while the own-rooms filter is on, so switching back later shows it
    /// without downloading again.
    /// </summary>
    public static void OnReceiveNormalRoomData(Sfs2X.Entities.Data.ISFSArray sfsArray)
    {
        // New rooms get the next dense key; duplicates are skipped.
        for (int i = 0; i < sfsArray.Count; i++)
        {
            var roomData = new RoomData(sfsArray.GetSFSObject(i));
            if (!NormalRoomDatas.Values.Contains(roomData))
            {
                NormalRoomDatas.Add(NormalRoomDatas.Count, roomData);
            }
        }
        // While filtering, the grid and tip belong to the other list, so this stops here and
        // leaves DownloadDataFlag as it is.
        if (FilterFlag == true )
        {
            return;
        }
        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.Z_Tip), new MulLanStr(LanguageLabel.UI__LoadSucceed));
        DelayCall.Call(0.5f, () =>
        {
            ExtensionAnim.TweenBacCG(ResourceManager.Get(CanvasLabel.Z_Tip));
        });
        // An empty page means no more rooms yet. The flag stays set for DownLoadDataTime seconds
        // so scrolling to the bottom does not ask again at once.
        if (sfsArray.Count == 0)
        {
            DelayCall.Call(DownLoadDataTime, () =>
            {
                DownloadDataFlag = false;
            });
        }
        else
        {
            // Tops the grid up to the maximum. Example: 4 rows shown with a maximum of 10 gives
            // nextAmt 6.
            int nextAmt = ScrollRectMaxDisplayAmt - NormalPlazaRoomItems.Count;
            NextRoomPage(nextAmt, ref NormalFirstDisplayIndex, ref NormalLastDisplayIndex, NormalRoomDatas);
            DownloadDataFlag = false;
        }
        RefreshRoomStatus(NormalPlazaRoomItems);
    }

    /// <summary>
    /// Mirror of OnReceiveNormalRoomData for own rooms; it updates the grid only while FilterFlag
    /// is on.
    /// </summary>
    public static void OnReceiveCustomRoomData(Sfs2X.Entities.Data.ISFSArray sfsArray)
    {
        for (int i = 0; i < sfsArray.Count; i++)
        {
            var roomData = new RoomData(sfsArray.GetSFSObject(i));
            if (!CustomRoomDatas.Values.Contains(roomData))
            {
                CustomRoomDatas.Add(CustomRoomDatas.Count, roomData);
            }
        }
        if (FilterFlag == false)
        {
            return;
        }
        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.Z_Tip), new MulLanStr(LanguageLabel.UI__LoadSucceed));
        DelayCall.Call(0.5f, () =>
        {
            ExtensionAnim.TweenBacCG(ResourceManager.Get(CanvasLabel.Z_Tip));
        });
        if (sfsArray.Count == 0)
        {
            DelayCall.Call(DownLoadDataTime, () =>
            {
                DownloadDataFlag = false;
            });
        }
        else
        {
            int nextAmt = ScrollRectMaxDisplayAmt - NormalPlazaRoomItems.Count;
            NextRoomPage(nextAmt, ref CustomFirstDisplayIndex, ref CustomLastDisplayIndex, CustomRoomDatas);
            DownloadDataFlag = false;
        }
        RefreshRoomStatus(NormalPlazaRoomItems);
    }
    #endregion

    #region 户主房间  收到房间状态
    /// <summary>
    /// Expects statuses to be parallel to ids. Shown items whose ID is absent from the reply keep
    /// their current status.
    /// </summary>
    public static void OnReceiveRoomFullStatus(List<int> ids, List<bool> statuses)
    {
        foreach (var roomItem in NormalPlazaRoomItems)
        {
            int index = ids.IndexOf(roomItem.RoomData.ID);
            if (index != -1)
            {
                roomItem.RefreshStatus(statuses[index]);
            }
        }
    }
    #endregion

    #region 劵滚动框 翻页

    #region 翻页触发渠道
    /// <summary>
    /// Parameterless overloads are the scroll-edge callbacks; FilterFlag chooses the dictionary and
    /// index pair.
    /// </summary>
    public static void NextRoomPage()
    {
        if (FilterFlag)
        {
            NextRoomPage(ScrollRectPageVolume, ref CustomFirstDisplayIndex, ref CustomLastDisplayIndex, CustomRoomDatas);
        }
        else
        {
            NextRoomPage(ScrollRectPageVolume, ref NormalFirstDisplayIndex, ref NormalLastDisplayIndex, NormalRoomDatas);
        }
    }

    public static void PreviousRoomPage()
    {
        if (FilterFlag)
        {
            PreviousRoomPage(ScrollRectPageVolume, ref CustomFirstDisplayIndex, ref CustomLastDisplayIndex, CustomRoomDatas);
        }
        else
        {
            PreviousRoomPage(ScrollRectPageVolume, ref NormalFirstDisplayIndex, ref NormalLastDisplayIndex, NormalRoomDatas);
        }
    }
    #endregion

    #region 创建新 childe
    /// <summary>
    /// When lastIndex has reached the end of the stored data, this starts a download (unless
    /// DownloadDataFlag is set) and shows nothing. Otherwise it adds up to nextAmt rows and stops
    /// at the first missing key. Example: 12 entries, first 0, last 10, nextAmt 5 in a full grid:
    /// keys 10 and 11 recycle rows, giving first 2 and last 12, then key 12 is missing and the loop
    /// stops.
    /// </summary>
    public static void NextRoomPage(int nextAmt, ref int firstIndex, ref int lastIndex, Dictionary<int, RoomData> dictionary)
    {
        if (lastIndex >= dictionary.Count)
        {
            if (!DownloadDataFlag)
            {
                if (FilterFlag)
                {
                    DownloadCustomRoomData();
                }
                else
                {
                    DownloadNormalRoomData();
                }
            }
            return;
        }
        for (int i = 0; i < nextAmt; ++i)
        {
            RoomData roomData;
            if (dictionary.TryGetValue(lastIndex, out roomData))
            {
                CreateNextRoomItem(ref firstIndex, ref lastIndex, roomData);
                continue;
            }
            break;
        }
    }

    /// <summary>
    /// At firstIndex 0 the window is already at the top. Otherwise each step shows key
    /// firstIndex-1, and no download is started here.
    /// </summary>
    public static void PreviousRoomPage(int nextAmt, ref int firstIndex, ref int lastIndex, Dictionary<int, RoomData> dictionary)
    {
        if (firstIndex == 0)
        {
            return;
        }
        for (int i = 0; i < nextAmt; ++i)
        {
            RoomData roomData;
            if (dictionary.TryGetValue(firstIndex - 1, out roomData))
            {
                CreatePreviousRoomItem(ref firstIndex, ref lastIndex, roomData);
                continue;
            }
            break;
        }
    }


    /// <summary>
    /// In a full grid the top child is reused as the new bottom row. It is re-initialised with the
    /// room, the scroll rect and grid are offset by one ItemHeight, and it moves to the last
    /// sibling. Both indices step by one, so the window keeps its size. Below the maximum a new
    /// item is created and only lastIndex grows.
    /// </summary>
    static void CreateNextRoomItem(ref int firstIndex, ref int lastIndex, RoomData roomData)
    {
        if (NormalPlazaRoomItems.Count >= ScrollRectMaxDisplayAmt)
        {
            firstIndex++;
            lastIndex++;
            Transform firstChild = Grid.GetChild(0);
            firstChild.GetComponent<PlazaRoomItem>().Init(roomData);
            ScrollRect.Recycle(new Vector2(0, -ItemHeight));
            Grid.position += new Vector3(0, -ItemHeight);
            firstChild.SetAsLastSibling();
        }
        else
        {
            lastIndex++;
            NormalPlazaRoomItems.Add(roomData.CreateItem().Init(roomData));
        }
    }

    /// <summary>
    /// Works only in a full grid: the bottom child becomes the new top row and both indices step
    /// back. When the grid holds fewer than the maximum, no item is created and the indices stay
    /// the same.
    /// </summary>
    static void CreatePreviousRoomItem(ref int firstIndex, ref int lastIndex, RoomData roomData)
    {
        if (NormalPlazaRoomItems.Count >= ScrollRectMaxDisplayAmt)
        {
            firstIndex--;
            lastIndex--;
            Transform lastChild = Grid.GetChild(Grid.childCount - 1);
            lastChild.GetComponent<PlazaRoomItem>().Init(roomData);
            ScrollRect.Recycle(new Vector2(0, ItemHeight));
            Grid.position += new Vector3(0, ItemHeight);
            lastChild.SetAsFirstSibling();
        }
    }
    #endregion

    #endregion

    #region 加入房间面板
    /// <summary>
    /// Starts both downloads when none is flagged. OnSliderValueChange(0) refreshes the
    /// create-panel labels and cost, and its argument is ignored.
    /// </summary>
    public static void OpenJoinRoomPanel()
    {
        if (!DownloadDataFlag)
        {
            DownloadNormalRoomData();
            DownloadCustomRoomData();
        }
        OnSliderValueChange(0);
        ExtensionAnim.TweenForCG(ResourceManager.Get(CanvasLabel.Z_BK));
    }

    public static void CloseJoinRoomPanel()
    {
        ExtensionAnim.TweenBacCG(ResourceManager.Get(CanvasLabel.Z_BK));
    }

    /// <summary>
    /// Clearing resets all indices to 0, so the own-rooms list is shown again from key 0 using data
    /// already stored.
    /// </summary>
    public static void EnableCreateByMeFilter()
    {
        FilterFlag = true;
        ResourceManager.SetActive(CanvasLabel.Z_InfoImg51, true);
        ClearScrollRect();
        NextRoomPage(ScrollRectPageVolume, ref CustomFirstDisplayIndex, ref CustomLastDisplayIndex, CustomRoomDatas);
    }

    public static void DisableCreateByMeFilter()
    {
        FilterFlag = false;
        ResourceManager.SetActive(CanvasLabel.Z_InfoImg51, false);
        ClearScrollRect();
        NextRoomPage(ScrollRectPageVolume, ref NormalFirstDisplayIndex, ref NormalLastDisplayIndex, NormalRoomDatas);
    }

    /// <summary>
    /// Empties the grid and resets both index pairs but keeps both dictionaries. The while loop
    /// needs ResourceManager.Save to take each child out of Grid. Clearing DownloadDataFlag lets
    /// the next NextRoomPage download when the stored data runs out.
    /// </summary>
    static void ClearScrollRect()
    {
        NormalLastDisplayIndex = 0;
        NormalFirstDisplayIndex = 0;
        CustomLastDisplayIndex = 0;
        CustomFirstDisplayIndex = 0;
        while (Grid.childCount > 0)
        {
            ResourceManager.Save(Grid.GetChild(0));
        }
        NormalPlazaRoomItems = new List<PlazaRoomItem>();
        ExtensionAnim.GetTweenCG(ResourceManager.Get(CanvasLabel.Z_Tip)).InOrigin = true;
        DownloadDataFlag = false;
    }
    #endregion

    #region 创建派对面板

    /// <summary>
    /// 向服务器发送创建房间的请求
    /// </summary>
    public static void CreateRoom()
    {
        string input = ResourceManager.Get<InputField>(CanvasLabel.AA_InputField).text;
        // Checks run in order: empty name, then the GetBytes value against MaxRoomNameChar, then
        // sensitive words; the first failure shows a bubble and nothing is sent.
        if (string.IsNullOrEmpty(input))
        {
            Bubble.Show(null, Language.GetStr(LanguageLabel.UI__AA_AllWhiteSpace));
            return;
        }
        else if (input.GetBytes() > MaxRoomNameChar)
        {
            Bubble.Show(null, Language.GetStr(LanguageLabel.UI__AA_TooLong));
            return;
        }
        else if (StringFilter.ContainSensitiveWord(input))
        {
            Bubble.Show(null, Language.GetStr(LanguageLabel.Common__ContainSensitiveWord));
            return;
        }
        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.AA_Tip), new MulLanStr(LanguageLabel.UI__AA_SendRequest));
        ExtensionAnim.TweenForCG(ResourceManager.Get(CanvasLabel.AA_Tip));
        // The panel stays locked until OnCreateRoomError or OnCreateRoomSucceed makes it
        // interactable again.
        ResourceManager.Get<CanvasGroup>(CanvasLabel.AA_CreatePlazaRoom).interactable = false;
        // The default-value formula is evaluated with c, p and h bound to the cost, player limit
        // and duration, and the result is truncated to int.
        int initCount = (int)Auxiliary.FmlParse(DefaultRoomValueFml, "c", CreateRoom_Cost.ToString(), "p", CreateRoom_MaxPlayer.ToString(), "h", CreateRoom_Duration.ToString());
        SFSManager.GardenSmartFox.EventManager.PlazaRoomEvent.CreateRoom(input, long.Parse(HttpManager.SerialNumber), CreateRoom_Duration, CreateRoom_MaxPlayer, initCount);
    }

    /// <summary>
    /// Reports the failure and unlocks the panel; no diamonds are taken and no lists change.
    /// </summary>
    public static void OnCreateRoomError()
    {
        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.AA_Tip), new MulLanStr(LanguageLabel.UI__AA_CreateError));
        ExtensionAnim.TweenBacCG(ResourceManager.Get(CanvasLabel.AA_Tip));
        ResourceManager.Get<CanvasGroup>(CanvasLabel.AA_CreatePlazaRoom).interactable = true;
        Debug.Log("create error");
    }

    /// <summary>
    /// Adds the new room to both dictionaries when it is missing, then fills the grid up to the
    /// maximum from the active one. It then counts the creation, deducts CreateRoom_Cost diamonds,
    /// joins the room and closes the panel.
    /// </summary>
    public static void OnCreateRoomSucceed(RoomData roomData)
    {
        if (!NormalRoomDatas.Values.Contains(roomData))
        {
            NormalRoomDatas.Add(NormalRoomDatas.Count, roomData);
        }
        if (!CustomRoomDatas.Values.Contains(roomData))
        {
            CustomRoomDatas.Add(CustomRoomDatas.Count, roomData);
        }
        int count = ScrollRectMaxDisplayAmt - NormalPlazaRoomItems.Count;
        if (FilterFlag)
        {
            NextRoomPage(count, ref CustomFirstDisplayIndex, ref CustomLastDisplayIndex, CustomRoomDatas);
        }
        else
        {
            NextRoomPage(count, ref NormalFirstDisplayIndex, ref NormalLastDisplayIndex, NormalRoomDatas);
        }
        Manager.CreateRoomAmt++;
        LanguageManager.Add(ResourceManager.Get<Text>(CanvasLabel.AA_Tip), new MulLanStr(LanguageLabel.UI__AA_CreateSucceed));
        ExtensionAnim.TweenBacCG(ResourceManager.Get(CanvasLabel.AA_Tip));
        ResourceManager.Get<CanvasGroup>(CanvasLabel.AA_CreatePlazaRoom).interactable = true;
        // Downloads the normal list again regardless of DownloadDataFlag, and this call sets the
        // flag.
        DownloadNormalRoomData();
        Manager.AddDiamond(-CreateRoom_Cost, StaticsManager.ItemID.创建派对, StaticsManager.ConsumeModule.Charge);
        PlazaRoomItem.OnJoinBtnClick(roomData);
        CloseCreateRoomPanel();
    }

    /// <summary>
    /// The argument is unused; both values are read from the sliders and truncated to int. The cost
    /// formula binds h to the duration and p to the player limit. When the cost exceeds
    /// Manager.Diamond, the create button turns gray and is disabled.
    /// </summary>
    public static void OnSliderValueChange(float value)
    {
        CreateRoom_Duration = (int)CreateRoom_DurationSlider.value;
        CreateRoom_MaxPlayer = (int)CreateRoom_MaxPlayerSlider.value;
        CreateRoom_DurationText.text = CreateRoom_Duration + Language.GetStr(LanguageLabel.UI__AAa_Value);
        CreateRoom_MaxPlayerText.text = CreateRoom_MaxPlayer + Language.GetStr(LanguageLabel.UI__AAb_Value);
        CreateRoom_Cost = (int)Auxiliary.FmlParse(CreateRoom_CostFml, "h", CreateRoom_Duration.ToString(), "p", CreateRoom_MaxPlayer.ToString());
        ResourceManager.SetText(CanvasLabel.AA_Desc, Language.GetStr(LanguageLabel.UI__AA_Cost) + TransferLabel.DiamondSprite + CreateRoom_Cost);
        if (CreateRoom_Cost > Manager.Diamond)
        {
            ResourceManager.SetText(CanvasLabel.AA_BtnLab, Language.GetStr(LanguageLabel.UI__AA_NoEnoughDiamond));
            ResourceManager.Get<Button>(CanvasLabel.AA_Btn).image.material = Lib.GrayMat;
            ResourceManager.Get<Button>(CanvasLabel.AA_Btn).interactable = false;
        }
        else
        {
            ResourceManager.SetText(CanvasLabel.AA_BtnLab, Language.GetStr(LanguageLabel.UI__AA_Create));
            ResourceManager.Get<Button>(CanvasLabel.AA_Btn).image.material = null;
            ResourceManager.Get<Button>(CanvasLabel.AA_Btn).interactable = true;
        }
    }

    public static void OpenCreateRoomPanel()
    {
        ExtensionAnim.TweenForCG(ResourceManager.Get(CanvasLabel.AA_CreatePlazaRoom));
        // TransferLabel.Value in the localized default name is replaced by the player's nickname.
        string defaultName = Language.GetStr(LanguageLabel.UI__AA_DefaultName).Replace(TransferLabel.Value, NickNameManager.NickName);
        ResourceManager.Get<InputField>(CanvasLabel.AA_InputField).text = defaultName;
    }

    public static void CloseCreateRoomPanel()
    {
        ExtensionAnim.TweenBacCG(ResourceManager.Get(CanvasLabel.AA_CreatePlazaRoom));
    }
    #endregion
}

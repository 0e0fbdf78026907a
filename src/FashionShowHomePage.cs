/*
 * Drives the fashion-show browsing screen: seven tabs (Home, Cute, Grace, Vivid, Simple, Glory,
 * Mine), each with its own button, highlight bubble, virtual scroll rect and data list, held in
 * parallel lists that share one index. Selecting a tab points the shared current-state fields at
 * that tab's scroll rect and list, clears them, and asks the scroll rect for pages. The scroll
 * rect's next/previous callbacks pack show entries into close-box items, and when the loaded
 * entries run out they request the next server page. Replies are merged into the current list by
 * showId and the page is refreshed. Opening and closing the panel run position tweens that hide or
 * show the garden and fade the main canvas.
 */
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// All state is static, so every instance and every caller works on the same panel, tab selection
/// and paging counters.
/// </summary>
public class FashionShowHomePage : Regist
{
    /// <summary>
    /// Not a list of its own: OnTabButtonClick points it at one entry of TabDatasList, so adding to
    /// or clearing it changes that tab's list.
    /// </summary>
    private static List<GetFashionShowData> CurrentDatas = new List<GetFashionShowData>();
    private static Text HomeTabButtonText;
    private static Text CuteTabButtonText;
    private static Text GraceTabButtonText;
    private static Text VividTabButtonText;
    private static Text SimpleTabButtonText;
    private static Text GloryTabButtonText;
    private static Text MineTabButtonText;
    private static Text RecommendTitle;
    private static Text ShareTxt;
    private static Button ShareButton;
    private static Button Return;
    private static Button HomeTabButton;
    private static Button CuteTabButton;
    private static Button GraceTabButton;
    private static Button VividTabButton;
    private static Button SimpleTabButton;
    private static Button GloryTabButton;
    private static Button MineTabButton;
    private static Image HomeBubble;
    private static Image CuteBubble;
    private static Image GraceBubble;
    private static Image VividBubble;
    private static Image SimpleBubble;
    private static Image GloryBubble;
    private static Image MineBubble;
    /// <summary>
    /// These four lists must keep the same order, because one index picks a tab's button, bubble,
    /// scroll rect and data list, and is also cast to FashionShowType.
    /// </summary>
    private static List<Button> TabButtons = new List<Button>();
    private static List<Image> TabBubbles = new List<Image>();
    private static VirtualScrollRectPlus HomeScrollRect;
    private static VirtualScrollRectPlus CuteScrollRect;
    private static VirtualScrollRectPlus GraceScrollRect;
    private static VirtualScrollRectPlus VividScrollRect;
    private static VirtualScrollRectPlus SimpleScrollRect;
    private static VirtualScrollRectPlus GloryScrollRect;
    private static VirtualScrollRectPlus MineScrollRect;
    private static List<VirtualScrollRectPlus> ScrollRects = new List<VirtualScrollRectPlus>();
    private static List<GetFashionShowData> HomeDatas = new List<GetFashionShowData>();
    private static List<GetFashionShowData> CuteDatas = new List<GetFashionShowData>();
    private static List<GetFashionShowData> GraceDatas = new List<GetFashionShowData>();
    private static List<GetFashionShowData> VividDatas = new List<GetFashionShowData>();
    private static List<GetFashionShowData> SimpleDatas = new List<GetFashionShowData>();
    private static List<GetFashionShowData> GloryDatas = new List<GetFashionShowData>();
    private static List<GetFashionShowData> MineDatas = new List<GetFashionShowData>();
    private static List<List<GetFashionShowData>> TabDatasList = new List<List<GetFashionShowData>>();
    /// <summary>
    /// Position in CurrentDatas of the next entry not yet placed in a box; it equals
    /// CurrentDatas.Count once every loaded entry is shown.
    /// </summary>
    private static int currentDataIndex = 0;
    /// <summary>
    /// Server page to fetch next. It starts at 0, is reset on each tab switch, and goes up by one
    /// only after a successful reply.
    /// </summary>
    private static int currentPage = 0;
    /// <summary>
    /// Stops GetShowList from sending a second request while one is pending. It is cleared on
    /// success, on failure and on tab switch.
    /// </summary>
    private static bool requesting = false;
    private static ShowListHttp http;
    private static FashionShowType currentType = FashionShowType.All;
    private static VirtualScrollRectPlus CurrentScrollRect;
    /// <summary>
    /// Every close box created since the last tab switch. GetAvailableBox scans it in creation
    /// order, and a tab switch destroys all of them.
    /// </summary>
    private static List<FashionShowCloseBox> Boxes = new List<FashionShowCloseBox>();
    private static Button OpenHomePageButton;
    private static Transform Panel;
    private static Transform SidePanel;

    /// <summary>
    /// Must run before any other member, since they all read the static fields set here. Running it
    /// a second time appends the seven entries to each list again and adds every click and scroll
    /// listener again.
    /// </summary>
    public override void RegistReference()
    {
        HomeTabButtonText = ResourceManager.Get<Text>(CanvasLabel.Pi_HomeTabButtonText);
        CuteTabButtonText = ResourceManager.Get<Text>(CanvasLabel.Pi_CuteTabButtonText);
        GraceTabButtonText = ResourceManager.Get<Text>(CanvasLabel.Pi_GraceTabButtonText);
        VividTabButtonText = ResourceManager.Get<Text>(CanvasLabel.Pi_VividTabButtonText);
        SimpleTabButtonText = ResourceManager.Get<Text>(CanvasLabel.Pi_SimpleTabButtonText);
        GloryTabButtonText = ResourceManager.Get<Text>(CanvasLabel.Pi_GloryTabButtonText);
        MineTabButtonText = ResourceManager.Get<Text>(CanvasLabel.Pi_MineTabButtonText);

        RecommendTitle = ResourceManager.Get<Text>(CanvasLabel.Pi_RecommendTitle);
        ShareTxt = ResourceManager.Get<Text>(CanvasLabel.Pi_Share);

        ShareButton = ResourceManager.Get<Button>(CanvasLabel.Pi_Share);
        Return = ResourceManager.Get<Button>(CanvasLabel.Pi_Return);

        HomeTabButton = ResourceManager.Get<Button>(CanvasLabel.Pi_HomeTabButton);
        CuteTabButton = ResourceManager.Get<Button>(CanvasLabel.Pi_CuteTabButton);
        GraceTabButton = ResourceManager.Get<Button>(CanvasLabel.Pi_GraceTabButton);
        VividTabButton = ResourceManager.Get<Button>(CanvasLabel.Pi_VividTabButton);
        SimpleTabButton = ResourceManager.Get<Button>(CanvasLabel.Pi_SimpleTabButton);
        GloryTabButton = ResourceManager.Get<Button>(CanvasLabel.Pi_GloryTabButton);
        MineTabButton = ResourceManager.Get<Button>(CanvasLabel.Pi_MineTabButton);

        HomeBubble = ResourceManager.Get<Image>(CanvasLabel.Pi_HomeTabBubble);
        CuteBubble = ResourceManager.Get<Image>(CanvasLabel.Pi_CuteTabBubble);
        GraceBubble = ResourceManager.Get<Image>(CanvasLabel.Pi_GraceTabBubble);
        VividBubble = ResourceManager.Get<Image>(CanvasLabel.Pi_VividTabBubble);
        SimpleBubble = ResourceManager.Get<Image>(CanvasLabel.Pi_SimpleTabBubble);
        GloryBubble = ResourceManager.Get<Image>(CanvasLabel.Pi_GloryTabBubble);
        MineBubble = ResourceManager.Get<Image>(CanvasLabel.Pi_MineTabBubble);

        HomeScrollRect = ResourceManager.Get<VirtualScrollRectPlus>(CanvasLabel.Pi_HomeScrollRect);
        CuteScrollRect = ResourceManager.Get<VirtualScrollRectPlus>(CanvasLabel.Pi_CuteScrollRect);
        GraceScrollRect = ResourceManager.Get<VirtualScrollRectPlus>(CanvasLabel.Pi_GraceScrollRect);
        VividScrollRect = ResourceManager.Get<VirtualScrollRectPlus>(CanvasLabel.Pi_VividScrollRect);
        SimpleScrollRect = ResourceManager.Get<VirtualScrollRectPlus>(CanvasLabel.Pi_SimpleScrollRect);
        GloryScrollRect = ResourceManager.Get<VirtualScrollRectPlus>(CanvasLabel.Pi_GloryScrollRect);
        MineScrollRect = ResourceManager.Get<VirtualScrollRectPlus>(CanvasLabel.Pi_MineScrollRect);

        Panel = ResourceManager.Get(CanvasLabel.Pi_FashionShowHomePanel);
        SidePanel = ResourceManager.Get(CanvasLabel.Pi_FashionShowHomeSidePanel);
        OpenHomePageButton = ResourceManager.Get<Button>(CanvasLabel.C_FashionShowButton);

        // Tab order here sets the tab index: Home 0, Cute 1, Grace 2, Vivid 3, Simple 4, Glory 5,
        // Mine 6.
        TabButtons.Add(HomeTabButton);
        TabButtons.Add(CuteTabButton);
        TabButtons.Add(GraceTabButton);
        TabButtons.Add(VividTabButton);
        TabButtons.Add(SimpleTabButton);
        TabButtons.Add(GloryTabButton);
        TabButtons.Add(MineTabButton);

        TabBubbles.Add(HomeBubble);
        TabBubbles.Add(CuteBubble);
        TabBubbles.Add(GraceBubble);
        TabBubbles.Add(VividBubble);
        TabBubbles.Add(SimpleBubble);
        TabBubbles.Add(GloryBubble);
        TabBubbles.Add(MineBubble);

        ScrollRects.Add(HomeScrollRect);
        ScrollRects.Add(CuteScrollRect);
        ScrollRects.Add(GraceScrollRect);
        ScrollRects.Add(VividScrollRect);
        ScrollRects.Add(SimpleScrollRect);
        ScrollRects.Add(GloryScrollRect);
        ScrollRects.Add(MineScrollRect);

        TabDatasList.Add(HomeDatas);
        TabDatasList.Add(CuteDatas);
        TabDatasList.Add(GraceDatas);
        TabDatasList.Add(VividDatas);
        TabDatasList.Add(SimpleDatas);
        TabDatasList.Add(GloryDatas);
        TabDatasList.Add(MineDatas);

        //入场动画关联位置
        Panel.CreateTweenVec2D(ResourceManager.Get(CanvasLabel.Pi_FashionShowHomePanelPosition).position);
        SidePanel.CreateTweenVec2D(ResourceManager.Get(CanvasLabel.Pi_FashionShowHomePanelPosition).position);
        //页签按钮动画
        HomeTabButton.CreateTweenScale(new Vector3(1, 1, 1), new Vector3(1.1f, 1.1f, 1.1f), 0.25f, true, true, Curve.EaseOutQuad);
        CuteTabButton.CreateTweenScale(new Vector3(1, 1, 1), new Vector3(1.1f, 1.1f, 1.1f), 0.25f, true, true, Curve.EaseOutQuad);
        GraceTabButton.CreateTweenScale(new Vector3(1, 1, 1), new Vector3(1.1f, 1.1f, 1.1f), 0.25f, true, true, Curve.EaseOutQuad);
        VividTabButton.CreateTweenScale(new Vector3(1, 1, 1), new Vector3(1.1f, 1.1f, 1.1f), 0.25f, true, true, Curve.EaseOutQuad);
        SimpleTabButton.CreateTweenScale(new Vector3(1, 1, 1), new Vector3(1.1f, 1.1f, 1.1f), 0.25f, true, true, Curve.EaseOutQuad);
        GloryTabButton.CreateTweenScale(new Vector3(1, 1, 1), new Vector3(1.1f, 1.1f, 1.1f), 0.25f, true, true, Curve.EaseOutQuad);
        MineTabButton.CreateTweenScale(new Vector3(1, 1, 1), new Vector3(1.1f, 1.1f, 1.1f), 0.25f, true, true, Curve.EaseOutQuad);

        //多语言
        LanguageManager.Add(HomeTabButtonText, new MulLanStr(LanguageLabel.UI__Pi_HomePage));
        LanguageManager.Add(CuteTabButtonText, new MulLanStr(LanguageLabel.UI__Pg_Cute));
        LanguageManager.Add(GraceTabButtonText, new MulLanStr(LanguageLabel.UI__Pg_Grace));
        LanguageManager.Add(VividTabButtonText, new MulLanStr(LanguageLabel.UI__Pg_Vivid));
        LanguageManager.Add(GloryTabButtonText, new MulLanStr(LanguageLabel.UI__Pg_Glory));
        LanguageManager.Add(SimpleTabButtonText, new MulLanStr(LanguageLabel.UI__Pg_Simple));
        LanguageManager.Add(MineTabButtonText, new MulLanStr(LanguageLabel.UI__Pg_Mine));
        LanguageManager.Add(RecommendTitle, new MulLanStr(LanguageLabel.UI__Pi_Title));
        LanguageManager.Add(ShareTxt, new MulLanStr(LanguageLabel.UI__Pi_Share));

        //button绑定
        Return.onClick.AddListener(OnCloseButtonClick);
        ShareButton.onClick.AddListener(LeaveToDressRoom);
        OpenHomePageButton.onClick.AddListener(OnOpenButtonClick);

        HomeTabButton.onClick.AddListener(delegate { OnTabButtonClick(HomeTabButton); });
        CuteTabButton.onClick.AddListener(delegate { OnTabButtonClick(CuteTabButton); });
        GraceTabButton.onClick.AddListener(delegate { OnTabButtonClick(GraceTabButton); });
        VividTabButton.onClick.AddListener(delegate { OnTabButtonClick(VividTabButton); });
        SimpleTabButton.onClick.AddListener(delegate { OnTabButtonClick(SimpleTabButton); });
        GloryTabButton.onClick.AddListener(delegate { OnTabButtonClick(GloryTabButton); });
        MineTabButton.onClick.AddListener(delegate { OnTabButtonClick(MineTabButton); });

        HomeScrollRect.Init(1, 1000000);
        CuteScrollRect.Init(1, 1000000);
        GraceScrollRect.Init(1, 1000000);
        SimpleScrollRect.Init(1, 1000000);
        VividScrollRect.Init(1, 1000000);
        GloryScrollRect.Init(1, 1000000);
        MineScrollRect.Init(1, 1000000);

        // All seven scroll rects share the same handlers, and the handlers act on
        // CurrentScrollRect and CurrentDatas rather than on the scroll rect that raised the event.
        HomeScrollRect.OnSaveItem += OnSaveItem;
        HomeScrollRect.OnGetNextItem += OnGetNextItem;
        HomeScrollRect.OnGetPreviousItem += OnGetPreviousItem;
        CuteScrollRect.OnSaveItem += OnSaveItem;
        CuteScrollRect.OnGetNextItem += OnGetNextItem;
        CuteScrollRect.OnGetPreviousItem += OnGetPreviousItem;
        GraceScrollRect.OnSaveItem += OnSaveItem;
        GraceScrollRect.OnGetNextItem += OnGetNextItem;
        GraceScrollRect.OnGetPreviousItem += OnGetPreviousItem;
        SimpleScrollRect.OnSaveItem += OnSaveItem;
        SimpleScrollRect.OnGetNextItem += OnGetNextItem;
        SimpleScrollRect.OnGetPreviousItem += OnGetPreviousItem;
        VividScrollRect.OnSaveItem += OnSaveItem;
        VividScrollRect.OnGetNextItem += OnGetNextItem;
        VividScrollRect.OnGetPreviousItem += OnGetPreviousItem;
        GloryScrollRect.OnSaveItem += OnSaveItem;
        GloryScrollRect.OnGetNextItem += OnGetNextItem;
        GloryScrollRect.OnGetPreviousItem += OnGetPreviousItem;
        MineScrollRect.OnSaveItem += OnSaveItem;
        MineScrollRect.OnGetNextItem += OnGetNextItem;
        MineScrollRect.OnGetPreviousItem += OnGetPreviousItem;
    }

    #region BigPanel
    /// <summary>
    /// Slides the panel in, fades the main canvas back, resets every tab scale tween to its origin,
    /// then selects Home, which clears and reloads the Home list.
    /// </summary>
    public static void ShowPanel()
    {
        //在之后重置Main节点，别的面板才能正常使用
        var tween = Panel.TweenForVec();
        // The garden is hidden and the dress-room flag is set only when the slide-in has finished,
        // so the garden stays visible while the panel is still moving.
        tween.AddEventOnetime(EventType.ForwardFinish, delegate
        {
            //隐藏家园
            ResourceManager.SetActive(ResourceLabel.Garden, false);
            Player.InDressRoom = true;
        });

        ResourceManager.Get(CanvasLabel.C_Main).TweenBacCG();

        // Tab buttons may still be scaled up from the last visit; returning their tweens to the
        // origin makes them all start at scale 1.
        foreach (Button button in TabButtons)
        {
            button.GetTweenScale().InOrigin = true;
        }
        OnTabButtonClick(HomeTabButton);
    }

    /// <summary>
    /// Elves are retrieved first. The garden comes back as soon as the backward slide starts, while
    /// the main canvas fades in only after the slide has finished.
    /// </summary>
    public static void HidePanel()
    {
        GardenManager.RetrieveAllElf();
        var tween = Panel.GetTweenVec();
        tween.AddEventOnetime(EventType.BackwardStart, delegate
        {
            //显示家园
            ResourceManager.SetActive(ResourceLabel.Garden, true);
            Player.InDressRoom = false;
        });
        tween.AddEventOnetime(EventType.BackwardFinish, delegate
        {
            ResourceManager.Get(CanvasLabel.C_Main).TweenForCG();
        });
        tween.StartBackward();
    }

    /// <summary>
    /// Unlike HidePanel, this shows the garden at once rather than waiting for a tween event, and
    /// it does not fade the main canvas back in here.
    /// </summary>
    public static void LeaveToDressRoom()
    {
        GardenManager.RetrieveAllElf();
        ResourceManager.SetActive(ResourceLabel.Garden, true);
        var tween = Panel.GetTweenVec();
        tween.StartBackward();
        // Invoking the dress-room button's onClick opens the dress room through that button's own
        // listeners, as if the player had clicked it.
        ResourceManager.Get<Button>(CanvasLabel.C_DressRoom).onClick.Invoke();
    }

    #endregion

    #region SidePanel

    /// <summary>
    /// Both side-panel methods return the TweenRoot so callers can attach events or chain tweens.
    /// </summary>
    public static TweenRoot ShowSidePanel()
    {
        return SidePanel.TweenForVec();
    }

    public static TweenRoot HideSidePanel()
    {
        return SidePanel.TweenBacVec();
    }

    #endregion

    #region button
    private static void OnOpenButtonClick()
    {
        ShowPanel();
    }

    private static void OnCloseButtonClick()
    {
        AudioManager.PlayClip(ResourceLabel.BtnClip);
        HidePanel();
    }

    /// <summary>
    /// The button must be one of the seven registered in TabButtons, because its IndexOf result
    /// selects the tab. For example, GloryTabButton gives index 5, so currentType becomes
    /// (FashionShowType)5 and the Glory scroll rect and list become current.
    /// </summary>
    private static void OnTabButtonClick(Button button)
    {
        int index = TabButtons.IndexOf(button);
        requesting = false;
        currentDataIndex = 0;
        currentPage = 0;
        currentType = (FashionShowType)index;
        CurrentScrollRect = ScrollRects[index];
        CurrentDatas = TabDatasList[index];
        // Marks the pending request from the previous tab as disabled, so a late reply is not
        // meant to fill the newly selected tab.
        if (http != null)
        {
            http.disable = true;
        }
        foreach (Image im in TabBubbles)
        {
            im.SetActive(false);
        }
        TabBubbles[index].SetActive(true);

        AudioManager.PlayClip(ResourceLabel.BtnClip);
        // Restores each button's sibling order to its list order, shrinks it and re-enables it,
        // and hides the parent of every scroll rect, before the selected tab is changed below.
        for (int i = 0; i < TabButtons.Count; i++)
        {
            TabButtons[i].transform.SetSiblingIndex(i);
            TabButtons[i].TweenBacScale();
            TabButtons[i].interactable = true;
            ScrollRects[i].transform.parent.SetActive(false);
        }
        // The selected button is moved last so it draws above its neighbours, then grown, and made
        // non-interactable so clicking it again cannot trigger a reload.
        button.GetTweenScale().Pause();
        button.transform.SetAsLastSibling();
        button.TweenForScale();
        button.interactable = false;
        CurrentScrollRect.transform.parent.SetActive(true);
        CurrentScrollRect.SaveAllChild();
        // Boxes may have been created under another tab's scroll rect; all of them are destroyed
        // immediately, so none survive into this tab.
        for (int i = 0,len = Boxes.Count; i < len; i++)
        {
            UnityEngine.Object.DestroyImmediate(Boxes[i].gameObject);
        }
        Boxes = new List<FashionShowCloseBox>();

        // The decrement after each RemoveAt keeps i at 0, so this loop removes the first entry
        // until the list is empty. With three entries it removes at 0 three times.
        for (int i = 0; i < CurrentDatas.Count; i++)
        {
            CurrentDatas.RemoveAt(i--);
        }
        RefreshCurrentTabPage();
    }
    #endregion

    #region virtualscrollrect
    /// <summary>
    /// Does nothing while the current content still has children. With no loaded data it asks for
    /// one page, which ends in a server request. With data it asks for two pages.
    /// </summary>
    private static void RefreshCurrentTabPage()
    {
        if (CurrentScrollRect.content.transform.childCount > 0)
        {
            return;
        }
        if (CurrentDatas.Count == 0)
        {
            CurrentScrollRect.NextHorizontalPage();
        }
        else
        {
            for (int i = 0; i < 2; i++)
            {
                CurrentScrollRect.NextHorizontalPage();
            }
        }
    }

    /// <summary>
    /// Returns the first box, in creation order, that still has a free cell, or null when there are
    /// no boxes or every box is full.
    /// </summary>
    private static FashionShowCloseBox GetAvailableBox()
    {
        foreach (FashionShowCloseBox box in Boxes)
        {
            if (box.HaveUnusedCell())
            {
                return box;
            }
        }
        return null;
    }

    /// <summary>
    /// Left empty: the scroll rects require a save handler, but nothing needs to be kept when an
    /// item is saved.
    /// </summary>
    private static void OnSaveItem(int index, VirtualScrollRectItem item)
    {

    }

    /// <summary>
    /// Places the entry at currentDataIndex into a box and advances the index. A new box is
    /// returned as a new scroll item, while filling a free cell in an existing box returns null
    /// because no new item was made. Example: with 5 loaded entries and index 0, the first call
    /// creates a box holding entry 0 and the index becomes 1.
    /// </summary>
    private static VirtualScrollRectItem OnGetNextItem(int index)
    {
        if (CurrentDatas.Count > currentDataIndex)
        {
            var box = GetAvailableBox();
            if (box == null)
            {
                box = ResourceManager.Get(FashionShowCloseBoxLabel.FashionShowCloseBox,
                        Folder.UI,
                        false,
                        CurrentScrollRect.content,
                        false,
                        ObjType.FashionShowCloseBox,
                        typeof(FashionShowCloseBox)).GetComponent<FashionShowCloseBox>();
                Boxes.Add(box);

                box.Init();
                box.SetNextCell(CurrentDatas[currentDataIndex++]);
                
                // When the box still has a free cell, another page is requested right away so the
                // next entry can go into that cell.
                if (box.HaveUnusedCell())
                {
                    CurrentScrollRect.NextHorizontalPage();
                }
                return box;
            }
            else
            {
                box.SetNextCell(CurrentDatas[currentDataIndex++]);
                if (box.HaveUnusedCell())
                {
                    CurrentScrollRect.NextHorizontalPage();
                }
                return null;
            }
        }
        // All loaded entries have been placed, so the next server page is requested and nothing is
        // returned this time.
        GetShowList();
        return null;
    }

    /// <summary>
    /// Sends one page request for the current tab unless a request is already pending.
    /// </summary>
    private static void GetShowList()
    {
        if (requesting)
        {
            return;
        }
        requesting = true;
        // The Mine tab passes the player's own id twice to list that player's shows; the other
        // tabs send the tab's FashionShowType as a filter.
        if (currentType == FashionShowType.Mine)
        {
            http = ShowListHttp.Get(HttpManager.GetPlayerId(), HttpManager.GetPlayerId(), currentPage, OnGetShowListSucceed, OnGetShowListFailed);
        }
        else
        {
            http = ShowListHttp.Get(HttpManager.GetPlayerId(), currentPage, currentType, OnGetShowListSucceed, OnGetShowListFailed);
        }
    }

    /// <summary>
    /// The reply object is cast to List&lt;GetFashionShowData&gt;. The page counter goes up before
    /// the merge, so the next request asks for the following page.
    /// </summary>
    private static void OnGetShowListSucceed(object obj)
    {
        requesting = false;
        currentPage++;
        List<GetFashionShowData> showData = (List<GetFashionShowData>)obj;

        for (int i = 0; i < showData.Count; i++)
        {
            var data = showData[i];
            // Entries whose showId is already in the list are skipped, so overlapping pages add no
            // duplicate cells.
            CurrentDatas.AddUnique(data, (showData0, showData1) => showData0.showId == showData1.showId);
        }
        // Once content exists this has no effect.
        RefreshCurrentTabPage();
    }

    /// <summary>
    /// Only the pending flag is cleared; currentPage stays the same, so the next GetShowList asks
    /// for the same page again.
    /// </summary>
    private static void OnGetShowListFailed()
    {
        requesting = false;
    }

    /// <summary>
    /// Mirrors OnGetNextItem for scrolling backwards, but reads the entry at the index given by the
    /// scroll rect rather than at currentDataIndex. That index must be below CurrentDatas.Count,
    /// and a negative index returns null.
    /// </summary>
    private static VirtualScrollRectItem OnGetPreviousItem(int index)
    {
        if (index >= 0)
        {
            var box = GetAvailableBox();
            if (box == null)
            {
                box = ResourceManager.Get(FashionShowCloseBoxLabel.FashionShowCloseBox,
                        Folder.UI,
                        false,
                        CurrentScrollRect.content,
                        false,
                        ObjType.FashionShowCloseBox,
                        typeof(FashionShowCloseBox)).GetComponent<FashionShowCloseBox>();
                Boxes.Add(box);

                box.Init();
                // currentDataIndex is not changed here, because going backwards shows entries that
                // were already loaded.
                box.SetNextCell(CurrentDatas[index]);
                if (box.HaveUnusedCell())
                {
                    CurrentScrollRect.PreviousHorizontalPage();
                }
                return box;
            }
            else
            {
                box.SetNextCell(CurrentDatas[index]);
                if (box.HaveUnusedCell())
                {
                    CurrentScrollRect.PreviousHorizontalPage();
                }
                return null;
            }
        }
        return null;
    }
    #endregion
}

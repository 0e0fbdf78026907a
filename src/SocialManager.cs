/*
 * Runs the social UI: a ranking panel whose data is polled until ready, a praise counter refreshed
 * on a timer, and a scrolling comment list for either the player's own garden or a visited one.
 * Comments arrive page by page from HttpManager.GetComment. ReceiveCommentDatas appends them to
 * PlayerCommentDatas or VisiteeCommentDatas. NextCommentPage and PreviousCommentPage then show a
 * sliding window of at most 20 CommentItem children, tracked by first and last display indices.
 * OnScroll drives the window: at the top it restores earlier items, and at the bottom it shows
 * cached items or pulls the next page. All state is static, and FirstInit resolves the UI
 * references the other methods dereference, so it has to run before them.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using SmartFoxClientAPI.Data;
using SmartFoxClientAPI;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// Update and FirstInit are the only instance members; everything else is static, so all callers
/// share one panel state.
/// </summary>
public class SocialManager : Regist
{
    //排行榜
    public static bool OpenRankPanelFlag = false;
    /// <summary>
    /// Retry interval in seconds for requesting rank data while HttpManager.IsRankDataReady is
    /// still false.
    /// </summary>
    public static float UpdateRankDataTime = 5f;
    public static float UpdateRankDataTimer = 0f;
    public static float UpdatePraiseDataTime = 10f;
    /// <summary>
    /// Starting at 5 of the 10-second period makes the first praise refresh happen 5 seconds after
    /// start rather than 10.
    /// </summary>
    public static float UpdatePraiseDataTimer = 5f;

    //留言
    public static int RecordCommentLastIndex = 0;
    /// <summary>
    /// Together with RecordCommentLastIndex and RecordCommentPosition, this is the snapshot written
    /// by RecordCommentPanel and replayed by RecoverCommentPanel.
    /// </summary>
    public static int RecordCommentFirstIndex = 0;
    public static bool OpenCommentFlag = false;
    public static Vector3 RecordCommentPosition = Vector3.zero;

    public static bool IsPlayer = false;//Player or Site
    public static bool IsPanelOpen = false;
    /// <summary>
    /// Set while a page request from PullCommentPage is pending, and cleared one second after
    /// ReceiveCommentDatas runs; OnScroll ignores scroll events while it is set.
    /// </summary>
    public static bool PullCommentDataFlag = false;
    /// <summary>
    /// UpdateCommentPage sets this and PullCommentPage clears it, so a pull response that arrives
    /// after a full refresh has started is dropped.
    /// </summary>
    public static bool UpdateCommentDataFlag = false;//判断留言刷新过程中不允许拉取

    /// <summary>
    /// Inclusive range of PlayerCommentDatas indices currently shown as scroll children; first 0
    /// with last -1 means nothing is shown.
    /// </summary>
    public static int PlayerFirstDisplayIndex = 0;
    public static int PlayerLastDisplayIndex = -1;

    public static int VisiteeFirstDisplayIndex = 0;
    public static int VisiteeLastDisplayIndex = -1;

    public static int CurrentPlayerCommentPage = 0;
    public static int CurrentVisiteeCommentPage = 0;
    public static List<CommentData> PlayerCommentDatas = new List<CommentData>();
    public static List<CommentData> VisiteeCommentDatas = new List<CommentData>();
    public static List<CommentItem> CommentItems = new List<CommentItem>();

    /// <summary>
    /// PreviousCommentPage swaps at most this many items per call when scrolling back to the top.
    /// </summary>
    private static int CommentPanelMaxRevertAmt = 15;//每次上拉下拉最多回退节点数降低动画卡顿
    /// <summary>
    /// Cap on scroll children; NextCommentPage adds at most 20 - 5 = 15 items per call and recycles
    /// the front child once the cap is reached.
    /// </summary>
    private static int CommentPanelMaxChildAmt = 20;
    /// <summary>
    /// Row height used to shift the content so visible rows stay in place after items are added or
    /// removed at the opposite end.
    /// </summary>
    private static float CommentItemHeight = 120;//滚动节点高度
    public static bool IsFriendFilterOn = false;//开启朋友指数过滤

    public void Update()
    {
        if (!HttpManager.IsRankDataReady)
        {
            // Rank data is re-requested every 5 seconds until it is ready; once ready, this branch
            // stops running.
            UpdateRankDataTimer += Time.deltaTime;
            if (UpdateRankDataTimer >= UpdateRankDataTime)
            {
                UpdateRankDataTimer = 0;
                HttpManager.GetRankData();
            }
        }
        //拜访时不刷新点赞数值
        if (VisitManager.InVisit)
        {
            return;
        }
        // The text is copied from the cached HttpManager.PraiseAmt; this timer does not send a
        // request itself.
        UpdatePraiseDataTimer += Time.deltaTime;
        if (UpdatePraiseDataTimer >= UpdatePraiseDataTime)
        {
            UpdatePraiseDataTimer = 0;
            PraiseText.text = HttpManager.PraiseAmt.ToString();
        }
    }

    /// <summary>
    /// Resolves the UI controls used by every static method and wires the toggle, scroll and visit
    /// events to this class's handlers.
    /// </summary>
    public override void FirstInit()
    {
        PraiseText = ResourceManager.Get<Text>(CanvasLabel.C_PraiseText);
        PraiseButton = ResourceManager.Get<Button>(CanvasLabel.C_Praise);
        CommentInputField = ResourceManager.Get<InputField>(CanvasLabel.Q_InputField);
        CommentScrollRect = ResourceManager.Get<ScrollRectPlus>(CanvasLabel.Q_ScrollRect);
        CommentFriendFilterToggle = ResourceManager.Get<Toggle>(CanvasLabel.Q_FriendFilterButton);

        CommentFriendFilterToggle.onValueChanged.AddListener(OnCommentFriendFilterToggleClick);
        CommentScrollRect.onValueChanged.AddListener(OnScroll);

        FriendPanel.OnFriendListRefresh += OnFriendListRefresh;
        VisitManager.OnEnterVisteeGarden += OnEnterVisiteeGarden;
        VisitManager.OnExitVisteeGarden += OnExitVisiteeGarden;
    }

    #region  点赞
    public static Text PraiseText = null;
    public static Button PraiseButton = null;

    public static void Praise()
    {
        // Praise is only allowed while visiting; called from the player's own garden, it throws.
        if (VisitManager.InVisit)
        {
            // Increments the displayed number locally, e.g. "12" becomes "13", before the request
            // completes; Int32.Parse throws if the text is not an integer.
            PraiseText.text = (Int32.Parse(PraiseText.text)+1).ToString();
            HttpManager.Praise(HttpManager.SerialNumber, VisitManager.VisiteeSerialNumber);
            // Disabling the button right after sending stops a second praise for the same visit
            // until EnablePraise is called.
            DisablePraise();
        }
        else
        {
            throw new Exception();
        }
    }
    public static void EnablePraise()
    {
        PraiseText.color = Lib.PraiseTextBlue;
        PraiseButton.image.color = Color.white;
        PraiseButton.interactable = true;
    }
    public static void DisablePraise()
    {
        PraiseText.color = Lib.PraiseTextWhite;
        PraiseButton.image.color = Lib.Pink;
        PraiseButton.interactable = false;
    }
    #endregion

    #region  评论
    public static Toggle CommentFriendFilterToggle = null;
    public static DateTime CommentTime;
    public static InputField CommentInputField = null;
    public static ScrollRectPlus CommentScrollRect = null;
    /// <summary>
    /// Minimum number of seconds between two sent comments.
    /// </summary>
    public static float CommentTimeSpan = 30;

    public static void Comment()
    {
        if (string.IsNullOrEmpty(CommentInputField.text))
        {
            Bubble.Show(null,Language.GetStr(LanguageLabel.UI__Lb_Send2));
            return;
        }
        // CommentTime starts at DateTime.MinValue, so the first comment always passes. If one is
        // sent at 10:00:00 and another tried at 10:00:20, 20 is not above 30, so only the tip is
        // shown and the typed text is kept.
        if ((DateTime.Now - CommentTime).TotalSeconds > CommentTimeSpan)
        {
            CommentTime = DateTime.Now;
            string sendString = StringFilter.GetFilteredString(CommentInputField.text);
            // The filtered text is posted to the visited garden's serial number; the input is
            // cleared only on this path.
            HttpManager.AddComment(HttpManager.SerialNumber, VisitManager.VisiteeSerialNumber, sendString, CommentType.Garden);
            CommentInputField.text = string.Empty;
        }
        else
        {
            Bubble.Show(null,Language.GetStr(LanguageLabel.UI__Q_CommentTip));
        }
    }

    public static void OpenCommentPanel()
    {
        // Own garden when not visiting; visitee garden otherwise.
        IsPlayer = VisitManager.InVisit ? false : true;
        if (IsPlayer)
        {
            UpdateCommentPage(IsPlayer);
        }
        else
        {
            // Without a visitee serial number there is no garden to load comments for, so the
            // panel stays closed.
            if (string.IsNullOrEmpty(VisitManager.VisiteeSerialNumber))
            {
                Bubble.Show(null,Language.GetStr(LanguageLabel.UI__C_CannotComment));
                return;
            }
            UpdateCommentPage(IsPlayer);
        }
        IsPanelOpen = true;
        ExtensionAnim.TweenForCG(ResourceManager.Get(CanvasLabel.Q_CommentBK));
        if (VisitManager.InVisit)
        {
            ResourceManager.SetActive(CanvasLabel.Q_InputBK, true);
            // While visiting, the input box is shown and the list shrinks to height 206.1 to make
            // room; in the player's own garden the list uses 278.3 and no input box is shown.
            ResourceManager.Get<RectTransform>(CanvasLabel.Q_ScrollRect).sizeDelta = new Vector2(ResourceManager.Get<RectTransform>(CanvasLabel.Q_ScrollRect).rect.size.x, 206.1f);
        }
        else
        {
            ResourceManager.SetActive(CanvasLabel.Q_InputBK, false);
            ResourceManager.Get<RectTransform>(CanvasLabel.Q_ScrollRect).sizeDelta = new Vector2(ResourceManager.Get<RectTransform>(CanvasLabel.Q_ScrollRect).rect.size.x, 278.3f);
        }
    }
    public static void CloseCommentPanel()
    {
        ExtensionAnim.TweenBacCG(ResourceManager.Get(CanvasLabel.Q_CommentBK));
        IsPanelOpen = false;
    }
    //只对访问自己才有效（粗略逻辑）
    public static void RecordCommentPanel()
    {
        // Only the player's own list is snapshotted; for a visitee list the flag stays false and
        // RecoverCommentPanel does nothing.
        if (IsPlayer)
        {
            OpenCommentFlag = true;
            RecordCommentLastIndex = PlayerLastDisplayIndex;
            RecordCommentFirstIndex = PlayerFirstDisplayIndex;
            RecordCommentPosition = CommentScrollRect.content.transform.position;
        }
    }
    public static void RecoverCommentPanel()
    {
        if (OpenCommentFlag)
        {
            OpenCommentFlag = false;
            // The list is rebuilt from an empty panel by replaying additions from index 0 until
            // the shown range equals the recorded one.
            ClearCommentPanel();
            PlayerLastDisplayIndex = -1;
            PlayerFirstDisplayIndex = 0;
            int reapeat = 0;
            // Example: with a recorded range of 25..44, items 0..19 fill the 20 slots. Each later
            // addition recycles the front child and advances the first index, so the loop ends
            // with first 25 and last 44.
            while (PlayerFirstDisplayIndex != RecordCommentFirstIndex || PlayerLastDisplayIndex != RecordCommentLastIndex)
            {
                // Guard that throws after more than 10000 iterations instead of looping forever
                // when the recorded range cannot be reached.
                if (reapeat > 10000)
                {
                    throw new Exception("Crush");
                }
                if (CommentScrollRect.content.childCount >= CommentPanelMaxChildAmt)
                {
                    var commentItem1 = CommentScrollRect.content.GetChild(0).GetComponent<CommentItem>();
                    ResourceManager.Save(commentItem1);
                    CommentItems.Remove(commentItem1);
                    PlayerFirstDisplayIndex++;
                }
                PlayerLastDisplayIndex++;
                var commentData1 = PlayerCommentDatas[PlayerLastDisplayIndex];
                var commentItem2 = ResourceManager.GetCommentItem(commentData1.NickName, commentData1.SerialNumber, commentData1.Content);
                CommentItems.Add(commentItem2);
            }
            // Restoring the saved content position after rebuilding returns the view to the same
            // scroll offset it had when recorded.
            CommentScrollRect.content.transform.position = RecordCommentPosition;
            IsPlayer = true;
            IsPanelOpen = true;
            ExtensionAnim.TweenForCG(ResourceManager.Get(CanvasLabel.Q_CommentBK));
            ResourceManager.SetActive(CanvasLabel.Q_InputBK, false);
            ResourceManager.Get<RectTransform>(CanvasLabel.Q_ScrollRect).sizeDelta = new Vector2(ResourceManager.Get<RectTransform>(CanvasLabel.Q_ScrollRect).rect.size.x, 278.3f);
        }
    }
    public static void PullCommentPage(bool isPlayer)
    {
        // Blocks OnScroll from starting another pull until ReceiveCommentDatas clears this flag
        // one second later.
        PullCommentDataFlag = true;
        UpdateCommentDataFlag = false;
        if (isPlayer)
        {
            // Requests the page after the last one received; pages are 1-based, so with
            // CurrentPlayerCommentPage 2 it asks for "3".
            HttpManager.GetComment(HttpManager.SerialNumber, (CurrentPlayerCommentPage + 1).ToString(), CommentType.Garden, data =>
            {
                if (!UpdateCommentDataFlag)
                {
                    // The callback passes the static IsPlayer as it is when the response arrives,
                    // then renders the new items as a download so the content shift accounts for
                    // canvas scale.
                    ReceiveCommentDatas(IsPlayer, data);
                    NextCommentPage(IsPlayer, true);
                }
                else
                {
                    // Dropped responses never reach ReceiveCommentDatas, so the pending flag has
                    // to be cleared here or scrolling would stay blocked.
                    PullCommentDataFlag = false;
                }
            });
        }
        else
        {
            HttpManager.GetComment(VisitManager.VisiteeSerialNumber, (CurrentVisiteeCommentPage + 1).ToString(), CommentType.Garden, data =>
            {
                if (!UpdateCommentDataFlag)
                {
                    ReceiveCommentDatas(IsPlayer, data);
                    NextCommentPage(IsPlayer, true);
                }
                else
                {
                    PullCommentDataFlag = false;
                }
            });
        }
    }
    public static void UpdateCommentPage(bool isPlayer)
    {
        // Stays true until the next PullCommentPage, so pull responses already in flight are
        // discarded in favor of this fresh first page.
        UpdateCommentDataFlag = true;
        ClearCommentPanel();
        ExtensionAnim.TweenForCG(ResourceManager.Get(CanvasLabel.Q_Tip));
        ResourceManager.Get<Text>(CanvasLabel.Q_Tip).text = Language.GetStr(LanguageLabel.UI__Loading);
        if (isPlayer)
        {
            // Resets the window, page counter and cached list, so the first page is fetched and
            // shown from index 0.
            PlayerFirstDisplayIndex = 0;
            PlayerLastDisplayIndex = -1;
            CurrentPlayerCommentPage = 0;
            PlayerCommentDatas = new List<CommentData>();
            HttpManager.GetComment(HttpManager.SerialNumber, "1", CommentType.Garden, data =>
            {
                // The response is ignored if the player has started a visit meanwhile, since the
                // panel would then belong to another garden.
                if (!VisitManager.InVisit)
                {
                    // The success tip is faded out 0.5 seconds later, and the panel ignores input
                    // for 1 second while the first items settle.
                    DelayCall.Call(0.5f, () =>
                    {
                        ExtensionAnim.TweenBacCG(ResourceManager.Get(CanvasLabel.Q_Tip));
                    });
                    ResourceManager.Get<Text>(CanvasLabel.Q_Tip).text = Language.GetStr(LanguageLabel.UI__LoadSucceed);
                    ReceiveCommentDatas(true, data);
                    NextCommentPage(true, true);
                    ResourceManager.Get<CanvasGroup>(CanvasLabel.Q_CommentBK).interactable = false;
                    DelayCall.Call(1, () =>
                    {
                        ResourceManager.Get<CanvasGroup>(CanvasLabel.Q_CommentBK).interactable = true;
                    });
                }
            });
        }
        else
        {
            VisiteeFirstDisplayIndex = 0;
            VisiteeLastDisplayIndex = -1;
            CurrentVisiteeCommentPage = 0;
            VisiteeCommentDatas = new List<CommentData>();
            HttpManager.GetComment(VisitManager.VisiteeSerialNumber, "1", CommentType.Garden, data =>
            {
                // Mirror of the player branch; the response is ignored if the visit ended before
                // it arrived.
                if (VisitManager.InVisit)
                {
                    DelayCall.Call(0.5f, () =>
                    {
                        ExtensionAnim.TweenBacCG(ResourceManager.Get(CanvasLabel.Q_Tip));
                    });
                    ResourceManager.Get<Text>(CanvasLabel.Q_Tip).text = Language.GetStr(LanguageLabel.UI__LoadSucceed);
                    ReceiveCommentDatas(false, data);
                    NextCommentPage(false, true);
                    ResourceManager.Get<CanvasGroup>(CanvasLabel.Q_CommentBK).interactable = false;
                    DelayCall.Call(1, () =>
                    {
                        ResourceManager.Get<CanvasGroup>(CanvasLabel.Q_CommentBK).interactable = true;
                    });
                }
            });
        }
    }

    public static void ReceiveCommentDatas(bool isPlayer,JsonData jsonData)
    {
        //包括超时
        Auxiliary.Instance.DelayCall(() =>
        {
            PullCommentDataFlag = false;
        }, 1);
        // A response without an "l" array, or with an empty one, leaves the page counter
        // unchanged, so the next pull asks for the same page again.
        if (!jsonData.Inst_Object.ContainsKey("l"))
        {
            return;
        }
        if (jsonData["l"].Count == 0)
        {
            return;
        }
        if (isPlayer)
        {
            // The page counter only advances when at least one comment arrived.
            CurrentPlayerCommentPage++;
            foreach (JsonData data in jsonData["l"])
            {
                PlayerCommentDatas.UniqueAdd(new CommentData(data));
            }
        }
        else
        {
            CurrentVisiteeCommentPage++;
            foreach (JsonData data in jsonData["l"])
            {
                VisiteeCommentDatas.UniqueAdd(new CommentData(data));
            }
        }
    }
    public static void NextCommentPage(bool isPlayer,bool isDownload)
    {
        if (isPlayer)
        {
            int removeCount = 0;
            // Count to add is the smaller of 15 and the number of cached items not yet shown; e.g.
            // 33 cached with last index 19 gives min(15, 13) = 13.
            int maxCount = Mathf.Min(CommentPanelMaxChildAmt - 5, PlayerCommentDatas.Count - PlayerLastDisplayIndex - 1);
            for (int i = 0; i < maxCount; i++)
            {
                // Once 20 children exist, the top child is recycled before each addition, so the
                // child count never rises above 20.
                if (CommentScrollRect.content.childCount >= CommentPanelMaxChildAmt)
                {
                    removeCount += 1;
                    var commentItem1 = CommentScrollRect.content.GetChild(0).GetComponent<CommentItem>();
                    ResourceManager.Save(commentItem1);
                    CommentItems.Remove(commentItem1);
                    PlayerFirstDisplayIndex++;
                }
                PlayerLastDisplayIndex++;
                var commentData1 = PlayerCommentDatas[PlayerLastDisplayIndex];
                var commentItem2 = ResourceManager.GetCommentItem(commentData1.NickName, commentData1.SerialNumber, commentData1.Content);
                CommentItems.Add(commentItem2);
            }
            // After a network download the shift is scaled by the canvas scale factor and
            // compensates one row fewer; for a local scroll the factor is 1 and every removed row
            // is compensated.
            float scaleFactor = isDownload ? CommentScrollRect.GetComponent<Image>().canvas.scaleFactor : 1;
            int markRemove = isDownload ? 1 : 0;
            if (removeCount > 0)
            {
                // Moves the content down by the removed rows so the rows still visible do not
                // jump. E.g. 13 removed after a download at scale 2 gives -(13 - 1) * 120 * 2 =
                // -2880.
                CommentScrollRect.content.transform.position += new Vector3(0, -(removeCount - markRemove) * CommentItemHeight * scaleFactor, 0);
                CommentScrollRect.AddContentOffset(new Vector3(0, -(removeCount - markRemove) * CommentItemHeight * scaleFactor, 0));
            }
        }
        else
        {
            int removeCount = 0;
            int maxCount = Mathf.Min(CommentPanelMaxChildAmt - 5, VisiteeCommentDatas.Count - VisiteeLastDisplayIndex - 1);
            for (int i = 0; i < maxCount; i++)
            {
                if (CommentScrollRect.content.childCount >= CommentPanelMaxChildAmt)
                {
                    removeCount += 1;
                    var commentItem1 = CommentScrollRect.content.GetChild(0).GetComponent<CommentItem>();
                    ResourceManager.Save(commentItem1);
                    CommentItems.Remove(commentItem1);
                    VisiteeFirstDisplayIndex++;
                }
                VisiteeLastDisplayIndex++;
                var commentData1 = VisiteeCommentDatas[VisiteeLastDisplayIndex];
                var commentItem2 = ResourceManager.GetCommentItem(commentData1.NickName, commentData1.SerialNumber, commentData1.Content);
                CommentItems.Add(commentItem2);
            }
            float scaleFactor = isDownload ? CommentScrollRect.GetComponent<Image>().canvas.scaleFactor : 1;
            int markRemove = isDownload ? 1 : 0;
            if (removeCount > 0)
            {
                CommentScrollRect.content.transform.position += new Vector3(0, -(removeCount - markRemove) * CommentItemHeight * scaleFactor, 0);
                //限制上移距离否则回退会差远
                CommentScrollRect.AddContentOffset(new Vector3(0, -(removeCount - markRemove) * CommentItemHeight * scaleFactor, 0));
            }
        }
    }
    public static void PreviousCommentPage(bool isPlayer)
    {
        // With no children there is nothing to swap or to anchor the shift against.
        if (CommentScrollRect.content.childCount == 0)
        {
            return;
        }
        if (isPlayer)
        {
            // Swapping back only makes sense when the cache exceeds one window and earlier items
            // have been recycled.
            if (PlayerCommentDatas.Count > CommentPanelMaxChildAmt &&
                PlayerFirstDisplayIndex > 0)
            {
                // E.g. first index 25 gives min(15, 25) = 15 swaps; first index 6 gives 6.
                var maxRevert = Mathf.Min(CommentPanelMaxRevertAmt, PlayerFirstDisplayIndex);
                for (int i = 0; i < maxRevert; i++)
                {
                    // The bottom child is recycled and the item just before the window is created
                    // and moved to the top, so the window slides up by one and the child count
                    // stays the same.
                    var commentItem = CommentScrollRect.content.GetChild(CommentScrollRect.content.childCount - 1).GetComponent<CommentItem>();
                    ResourceManager.Save(commentItem);
                    CommentItems.Remove(commentItem);
                    var commentData = PlayerCommentDatas[PlayerFirstDisplayIndex - 1];
                    commentItem = ResourceManager.GetCommentItem(commentData.NickName, commentData.SerialNumber, commentData.Content);
                    CommentItems.Add(commentItem);
                    commentItem.transform.SetAsFirstSibling();
                    PlayerLastDisplayIndex -= 1;
                    PlayerFirstDisplayIndex -= 1;
                }
                if (maxRevert > 0)
                {
                    // Shifts the content up by the inserted rows, e.g. 15 * 120 = 1800, without a
                    // canvas scale factor, so the formerly visible rows stay in view.
                    CommentScrollRect.content.transform.position += new Vector3(0, maxRevert * CommentItemHeight, 0);
                    CommentScrollRect.AddContentOffset(new Vector3(0, maxRevert * CommentItemHeight, 0));
                }
            }
        }
        else
        {
            if (VisiteeCommentDatas.Count > CommentPanelMaxChildAmt &&
                VisiteeFirstDisplayIndex > 0)
            {
                var maxRevert = Mathf.Min(CommentPanelMaxRevertAmt, VisiteeFirstDisplayIndex);
                for (int i = 0; i < maxRevert; i++)
                {
                    var commentItem = CommentScrollRect.content.GetChild(CommentScrollRect.content.childCount - 1).GetComponent<CommentItem>();
                    ResourceManager.Save(commentItem);
                    CommentItems.Remove(commentItem);
                    var commentData = VisiteeCommentDatas[VisiteeFirstDisplayIndex - 1];
                    commentItem = ResourceManager.GetCommentItem(commentData.NickName, commentData.SerialNumber, commentData.Content);
                    CommentItems.Add(commentItem);
                    commentItem.transform.SetAsFirstSibling();
                    VisiteeLastDisplayIndex -= 1;
                    VisiteeFirstDisplayIndex -= 1;
                }
                if (maxRevert > 0)
                {
                    CommentScrollRect.content.transform.position += new Vector3(0, maxRevert * CommentItemHeight, 0);
                    CommentScrollRect.AddContentOffset(new Vector3(0, maxRevert * CommentItemHeight, 0));
                }
            }
        }
    }
    public static void ClearCommentPanel()
    {
        // The count is captured first and child 0 is taken each time, because recycling changes
        // the children being iterated.
        int amt = CommentScrollRect.content.childCount;
        for (int i = 0; i < amt; i++)
        {
            var commentItem = CommentScrollRect.content.GetChild(0).GetComponent<CommentItem>();
            ResourceManager.Save(commentItem);
            CommentItems.Remove(commentItem);
        }
        // A normalized vertical position of 1 is the top of the ScrollRect.
        CommentScrollRect.verticalNormalizedPosition = 1;
    }

    public static void OnScroll(Vector2 position)
    {
        // While a page request is pending, scroll events are ignored so the same page is not
        // requested twice.
        if (PullCommentDataFlag)
        {
            return;
        }
        if (CommentScrollRect.content.childCount == 0)
        {
            return;
        }
        // Reaching the top (y >= 1) restores earlier items; reaching the bottom (y <= 0) first
        // shows cached items and only pulls from the server once every cached item is shown.
        if (position.y >= 1)
        {
            PreviousCommentPage(IsPlayer);
        }
        if (position.y <= 0)
        {
            if (IsPlayer)
            {
                if (PlayerLastDisplayIndex == (PlayerCommentDatas.Count - 1))
                {
                    PullCommentPage(true);
                }
                else if (PlayerLastDisplayIndex < (PlayerCommentDatas.Count - 1))
                {
                    NextCommentPage(true, false);
                }
            }
            else
            {
                if ((VisiteeLastDisplayIndex == VisiteeCommentDatas.Count - 1))
                {
                    PullCommentPage(false);
                }
                else if (VisiteeLastDisplayIndex < (VisiteeCommentDatas.Count - 1))
                {
                    NextCommentPage(false, false);
                }
            }
        }
    }
    #endregion
    /*
     综合排行榜面板
     */
    public static void OpenRankPanel()
    {
        AudioManager.PlayClip(AudioLabel.Bubble);
        ExtensionAnim.TweenForCG(ResourceManager.Get(CanvasLabel.S_RankBK));
    }
    public static void CloseRankPanel()
    {
        AudioManager.PlayClip(AudioLabel.ClickButton);
        ExtensionAnim.TweenBacCG(ResourceManager.Get(CanvasLabel.S_RankBK));
    }
    //只对访问自己才有效（粗略逻辑）
    public static void RecordRankPanel()
    {
        OpenRankPanelFlag = true;
    }
    public static void RecoverRankPanel()
    {
        if (OpenRankPanelFlag)
        {
            OpenRankPanelFlag = false;
            OpenRankPanel();
        }
    }
    public static void InitRankPanel()
    {
        // Builds one entry per rank row, numbered from 1, only after initialization and once the
        // rank data has arrived.
        if (Initializer.Inited && HttpManager.IsRankDataReady)
        {
            for (int i = 0; i < HttpManager.RankDatas.Count; i++)
            {
                // Each row passes its element 1 before element 0, after the 1-based position.
                ResourceManager.GetRanktem((i + 1).ToString(), HttpManager.RankDatas[i][1].ToString(), HttpManager.RankDatas[i][0].ToString());
            }
        }
    }
    #region 排行榜事件
    public static void OnCommentFriendFilterToggleClick(bool value)
    {
        AudioManager.PlayClip(ResourceLabel.BtnClip);
        // The toggle state decides whether the filter is applied to or removed from the current
        // items.
        if (value)
        {
            EnableCommentFriendFilter();
        }
        else
        {
            DisableCommentFriendFilter();
        }
    }
    ///耗效率,勿删
    public static void EnableCommentFriendFilter()
    {
        // Only items currently in CommentItems are shown or hidden here, each according to whether
        // it matches FriendPanel.FriendAccountDatas.
        IsFriendFilterOn = true;
        foreach (CommentItem item in CommentItems)
        {
            item.SetActive(item.IsFriend(FriendPanel.FriendAccountDatas));
        }
    }
    public static void DisableCommentFriendFilter()
    {
        // Clears the filter flag and makes every listed item visible again.
        IsFriendFilterOn = false;
        foreach (CommentItem item in CommentItems)
        {
            item.SetActive(true);
        }
    }
    private static void OnFriendListRefresh(List<AccountData> accountDatas)
    {
        // When the friend list changes while filtering is on, visibility is recomputed against
        // FriendPanel.FriendAccountDatas.
        if (IsFriendFilterOn)
        {
            EnableCommentFriendFilter();
        }
    }
    #endregion

    #region 访问事件
    public static void OnEnterVisiteeGarden()
    {
        // Notifications are hidden while visiting another garden.
        ResourceManager.SetActive(CanvasLabel.C_NotifyParent, false);
    }
    public static void OnExitVisiteeGarden()
    {
        // On returning home, the notification parent is shown again only if the notification
        // itself is still active.
        if (ResourceManager.Get(CanvasLabel.C_Notify).gameObject.activeSelf)
        {
            ResourceManager.SetActive(CanvasLabel.C_NotifyParent, true);
        }
    }
    #endregion
}

/*
 * Keeps a bounded window of item views inside a ScrollRect whose content uses a horizontal or
 * vertical layout group, plus an item type for private-message rows. When a drag reaches an end of
 * the scroll range, the rect asks OnGetNextItem or OnGetPreviousItem for up to MaxRollAmount items
 * and inserts each at the matching end. Once MaxChildAmount children are present, each insert
 * hands the view at the opposite end to OnSaveItem and drops it. Children holds the display order,
 * ChildrenDataIndexDictionary maps each view to its data index, and FirstIndex and LastIndex
 * mirror the two ends. Roll then shifts the drag start position by the size of the removed views.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// A list row that fills three Text labels from a PrivateMessageData.
/// </summary>
public class PrivateMessageItem : VirtualScrollRectItem
{
    public Text NicknameTitle;
    public Text ContentTitle;
    public Text TimeTitle;

    public PrivateMessageData PrivateMessageData;

    /// <summary>
    /// base.Init returns true when already initialized, so this returns true early and the label
    /// lookup runs only on the first call; returning false means setup just happened.
    /// </summary>
    public override bool Init()
    {
        if(base.Init())
        {
            return true;
        }

        var t_Dic = new Dictionary<string, Transform>();
        // The lookups below throw KeyNotFoundException if t_Dic has no entry under one of the
        // PrivateMessageItemLabel keys.
        Auxiliary.CompileDic(transform, t_Dic, true);

        NicknameTitle = t_Dic[PrivateMessageItemLabel.Nickname].GetComponent<Text>();
        ContentTitle = t_Dic[PrivateMessageItemLabel.Content].GetComponent<Text>();
        TimeTitle = t_Dic[PrivateMessageItemLabel.Time].GetComponent<Text>();

        return false;
    }

    /// <summary>
    /// Requires Init, since it writes to the labels Init looks up. A message whose SerialNumber
    /// equals HttpManager.SerialNumber shows the localized self label in the self color; any other
    /// message shows its Nickname in the other color.
    /// </summary>
    public void Reset(PrivateMessageData p_PrivateMessageData)
    {
        PrivateMessageData = p_PrivateMessageData;

        ContentTitle.text = p_PrivateMessageData.Content;
        TimeTitle.text = HttpManager.GetTimespanAndTransfer(p_PrivateMessageData.Date);
        if(p_PrivateMessageData.SerialNumber == HttpManager.SerialNumber)
        {
            NicknameTitle.text = Language.GetStr(LanguageLabel.CommentItem__Me);
            NicknameTitle.color = Lib.PrivateMessageSelfGreen;
        }
        else
        {
            NicknameTitle.text = p_PrivateMessageData.Nickname;
            NicknameTitle.color = Lib.PrivateMessageOtherBlack;
        }
    }
}

/// <summary>
/// 提供了两个类似虚拟化滚动列表的类，较高效率，较少内存消耗
/// </summary>
public class VirtualScrollRectItem : MonoBehaviour
{
    public bool Inited;

    public RectTransform RectTransform;

    /// <summary>
    /// Returns true when already initialized and false on the first call, so overrides can skip
    /// their own setup on true.
    /// </summary>
    public virtual bool Init()
    {
        if (Inited)
        {
            return true;
        }
        Inited = true;

        RectTransform = GetComponent<RectTransform>();

        return false;
    }
}
/// <summary>
/// 提供了两个类似虚拟化滚动列表的类，较高效率，较少内存消耗
/// </summary>
public class VirtualScrollRectPlus : ScrollRect
{
    /// <summary>
    /// Fired by OnDrag after the page load at each end. For vertical scrolling, GreaterEqual1 is
    /// the top and LessEqual0 is the bottom.
    /// </summary>
    public Action OnVerticalLessEqual0;
    public Action OnVerticalGreaterEqual1;
    public Action OnHorizontalLessEqual0;
    public Action OnHorizontalGreaterEqual1;
    /// <summary>
    /// Each returns the view for a data index, or null to stop loading in that direction.
    /// </summary>
    public Func<int, VirtualScrollRectItem> OnGetNextItem;
    public Func<int, VirtualScrollRectItem> OnGetPreviousItem;
    /// <summary>
    /// Receives each removed view with its data index. This class neither destroys nor deactivates
    /// that view.
    /// </summary>
    public Action<int, VirtualScrollRectItem> OnSaveItem;

    /// <summary>
    /// Data indices of the first and last views in Children; both are reset to 0 when Children is
    /// empty.
    /// </summary>
    public int FirstIndex;
    public int LastIndex;

    public List<VirtualScrollRectItem> Children = new List<VirtualScrollRectItem>();
    public Dictionary<VirtualScrollRectItem, int> ChildrenDataIndexDictionary = new Dictionary<VirtualScrollRectItem, int>();

    public bool Inited;
    public HorizontalOrVerticalLayoutGroup LayoutGroup;

    /// <summary>
    /// MaxRollAmount caps how many items one page call inserts. MaxChildAmount is the count at
    /// which each insert first removes one view, so with 10 as the limit and 10 children the count
    /// stays at 10.
    /// </summary>
    public int MaxRollAmount;
    public int MaxChildAmount;

    /// <summary>
    /// Runs the base drag first, then loads a page only for single-axis scrolling when the
    /// normalized position is at or past 0 or 1. Both end checks can fire in the same call.
    /// </summary>
    public override void OnDrag(PointerEventData eventData)
    {
        base.OnDrag(eventData);

        if(!Inited)
        {
            return;
        }

        if (horizontal && !vertical)
        {
            if (horizontalNormalizedPosition <= 0)
            {
                PreviousHorizontalPage();
                ExAction.SafeInvoke(OnHorizontalLessEqual0);
            }
            if (horizontalNormalizedPosition >= 1)
            {
                NextHorizontalPage();
                ExAction.SafeInvoke(OnHorizontalGreaterEqual1);
            }
        }
        else if(!horizontal && vertical)
        {
            if (verticalNormalizedPosition >= 1)
            {
                PreviousVerticalPage();
                ExAction.SafeInvoke(OnVerticalGreaterEqual1);
            }
            if (verticalNormalizedPosition <= 0)
            {
                NextVerticalPage();
                ExAction.SafeInvoke(OnVerticalLessEqual0);
            }
        }
    }

    /// <summary>
    /// Must run before drags page in items. The content object needs a
    /// HorizontalOrVerticalLayoutGroup, otherwise NextPage and PreviousPage throw when they read
    /// its spacing.
    /// </summary>
    public void Init(int maxRollAmount, int maxChildAmount, Func<int, VirtualScrollRectItem> getNextItem = null, Func<int, VirtualScrollRectItem> getPreviousItem = null, Action<int, VirtualScrollRectItem> onSaveItem = null)
    {
        Inited = true;

        MaxRollAmount = maxRollAmount;
        MaxChildAmount = maxChildAmount;
        LayoutGroup = content.GetComponent<HorizontalOrVerticalLayoutGroup>();

        OnGetNextItem = getNextItem;
        OnGetPreviousItem = getPreviousItem;
        OnSaveItem = onSaveItem;
    }

    /// <summary>
    /// Removes from the front until the list is empty, so OnSaveItem sees views in display order
    /// and both indices end at 0.
    /// </summary>
    public void SaveAllChild()
    {
        while (Children.Count > 0)
        {
            SaveFirstChild();
        }
    }
    /// <summary>
    /// An item that is not in Children throws KeyNotFoundException here before anything changes.
    /// OnSaveItem runs before removal, while the mapping still holds.
    /// </summary>
    public void SaveChild(VirtualScrollRectItem item)
    {
        int t_DataIndex = ChildrenDataIndexDictionary[item];

        OnSaveItem?.Invoke(t_DataIndex, item);
        
        Children.Remove(item);
        ChildrenDataIndexDictionary.Remove(item);

        if (Children.Count > 0)
        {
            FirstIndex = ChildrenDataIndexDictionary[Children[0]];
            LastIndex = ChildrenDataIndexDictionary[Children.Back()];
        }
        else
        {
            FirstIndex = 0;
            LastIndex = 0;
        }
    }
    public void SaveFirstChild()
    {
        SaveChild(Children[0]);
    }
    public void SaveLastChild()
    {
        SaveChild(Children.Back());
    }

    /// <summary>
    /// 插入子节点
    /// </summary>
    /// <param name="item">插入的节点</param>
    /// <param name="saveItem">是否需要保存节点</param>
    /// <param name="siblingIndex">插入的节点位置</param>
    /// <param name="savaSiblingIndex">-1代表保存最后一个兄弟节点，其他值代表要保存的兄弟节点的具体位置</param>
    /// <returns>需要保存的节点，如果没有需要保存的节点则象征性返回一个null</returns>
    public VirtualScrollRectItem InsertChild(int siblingIndex, int dataIndex, VirtualScrollRectItem item, bool saveItem = false, int savaSiblingIndex = 0)
    {
        VirtualScrollRectItem t_SaveItem = null;
        //需要保存节点，并且当前的节点数量在最大节点数之上，那么就保存
        if (saveItem && Children.Count >= MaxChildAmount)
        {
            if(savaSiblingIndex == -1)
            {
                t_SaveItem = Children.Back();
            }
            else
            {
                t_SaveItem = Children[savaSiblingIndex];
            }

            //如果需要保存子节点，并且要插入的子节点在当前子节点最后一个位置
            //那么就要大减一，因为插入子节点到这个位置的话会导致后续节点无法准确识别并回收
            if (siblingIndex == Children.Count)
            {
                // For example, with 10 children and MaxChildAmount 10, appending at 10 after one
                // removal would call Insert(10) on 9 items, which throws; 9 is the new end.
                siblingIndex--;
            }

            SaveChild(t_SaveItem);
        }

        Children.Insert(siblingIndex, item);
        // Add throws ArgumentException if the same view is inserted again without being saved
        // first.
        ChildrenDataIndexDictionary.Add(item, dataIndex);
        item.transform.SetSiblingIndex(siblingIndex);

        // Both ends are recomputed from the list after every insert.
        FirstIndex = ChildrenDataIndexDictionary[Children[0]];
        LastIndex = ChildrenDataIndexDictionary[Children.Back()];

        return t_SaveItem;
    }

    public VirtualScrollRectItem InsertChildToFirst(int dataIndex, VirtualScrollRectItem item, bool saveItem = false, int savaSiblingIndex = 0)
    {
        return InsertChild(0, dataIndex, item, saveItem, savaSiblingIndex);
    }
    public VirtualScrollRectItem InsertChildToLast(int dataIndex, VirtualScrollRectItem item, bool saveItem = false, int savaSiblingIndex = 0)
    {
        return InsertChild(Children.Count, dataIndex, item, saveItem, savaSiblingIndex);
    }

    /// <summary>
    /// The removed views sat at the start, so the drag start y is adjusted by their total height
    /// with the sign shown.
    /// </summary>
    public void NextVerticalPage()
    {
        var t_Offset = NextPage();
        Roll(new Vector2(0, -t_Offset.y));
    }

    public void NextHorizontalPage()
    {
        var t_Offset = NextPage();
        Roll(new Vector2(t_Offset.x, 0));
    }

    public void PreviousVerticalPage()
    {
        var t_Offset = PreviousPage();
        Roll(new Vector2(0, t_Offset.y));
    }

    public void PreviousHorizontalPage()
    {
        var t_Offset = PreviousPage();
        Roll(new Vector2(-t_Offset.x, 0));
    }

    //向下为上啊
    private Vector2 NextPage()
    {
        var t_SaveItem = new List<VirtualScrollRectItem>();

        for (int i = 0; i < MaxRollAmount; ++i)
        {
            // LastIndex is updated by each insert, so consecutive passes request consecutive
            // indices, for example 20, 21, 22.
            int t_NextIndex = Children.Count == 0 ? 0 : (LastIndex + 1);

            VirtualScrollRectItem t_Item = null;
            if (OnGetNextItem != null)
            {
                t_Item = OnGetNextItem(t_NextIndex);
            }

            if (t_Item == null)
            {
                break;
            }

            VirtualScrollRectItem t_CacheItem = InsertChildToLast(t_NextIndex, t_Item, true);
            if(t_CacheItem != null)
            {
                t_SaveItem.Add(t_CacheItem);
            }
        }

        var t_Offset = new Vector2(t_SaveItem.MySum(item => item.RectTransform.rect.width, -1), t_SaveItem.MySum(item => item.RectTransform.rect.height, -1));
        // n removed views add n-1 spacing gaps, and Max keeps that count at 0 when nothing was
        // removed; three removed views with spacing 10 add 20.
        t_Offset += new Vector2(LayoutGroup.spacing, LayoutGroup.spacing) * Mathf.Max(t_SaveItem.Count - 1, 0);

        return t_Offset;
    }

    /// <summary>
    /// Mirrors NextPage: each pass requests FirstIndex - 1, inserts at the front and removes the
    /// last view when full. At FirstIndex 0 it requests -1, so OnGetPreviousItem has to return null
    /// for negative indices for paging to stop there.
    /// </summary>
    private Vector2 PreviousPage()
    {
        var t_SaveItem = new List<VirtualScrollRectItem>();

        for (int i = 0; i < MaxRollAmount; ++i)
        {
            VirtualScrollRectItem t_Item = null;
            if (OnGetPreviousItem != null)
            {
                t_Item = OnGetPreviousItem(FirstIndex - 1);
            }

            if (t_Item == null)
            {
                break;
            }

            VirtualScrollRectItem t_CacheItem =  InsertChildToFirst(FirstIndex - 1, t_Item, true, -1);
            if(t_CacheItem != null)
            {
                t_SaveItem.Add(t_CacheItem);
            }
        }

        var t_Offset = new Vector2(t_SaveItem.MySum(item => item.RectTransform.rect.width, -1), t_SaveItem.MySum(item => item.RectTransform.rect.height, -1));
        t_Offset += new Vector2(LayoutGroup.spacing, LayoutGroup.spacing) * Mathf.Max(t_SaveItem.Count - 1, 0);

        return t_Offset;
    }

    /// <summary>
    /// m_ContentStartPosition is the base ScrollRect's record of the content position when the drag
    /// began. Shifting it makes the ongoing drag account for the removed views.
    /// </summary>
    public void Roll(Vector2 contentOffset)
    {
        m_ContentStartPosition += contentOffset;
    }
}

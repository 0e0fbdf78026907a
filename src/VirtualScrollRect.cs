/*
 * A ScrollRect that raises callbacks when a drag reaches or passes an edge of the scroll range,
 * and lets callers shift the recorded drag start when the content is moved.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class VirtualScrollRect : ScrollRect
{
    public Action OnVerticalLessEqual0;
    public Action OnVerticalGreaterEqual1;
    public Action OnHorizontalLessEqual0;
    public Action OnHorizontalGreaterEqual1;
    public void Recycle(Vector2 contentOffset)
    {
        // m_ContentStartPosition is where the base class recorded the content at the start of the
        // drag; adding the offset keeps the current drag following the pointer after the content
        // is moved.
        m_ContentStartPosition += contentOffset;
    }

    public override void OnDrag(PointerEventData eventData)
    {
        base.OnDrag(eventData);

        // The four checks are independent, and they run on every drag event while at or past an
        // edge, so a callback can fire many times during one drag.
        if (verticalNormalizedPosition >= 1)
        {
            ExAction.SafeInvoke(OnVerticalGreaterEqual1);
        }
        if (verticalNormalizedPosition <= 0)
        {
            ExAction.SafeInvoke(OnVerticalLessEqual0);
        }

        if (horizontalNormalizedPosition >= 1)
        {
            ExAction.SafeInvoke(OnHorizontalGreaterEqual1);
        }
        if (horizontalNormalizedPosition <= 0)
        {
            ExAction.SafeInvoke(OnHorizontalLessEqual0);
        }
    }
}

/*
 * Shifts ScrollRect's recorded drag-start content position, the anchor that dragging measures
 * content movement from.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollRectPlus :ScrollRect
{
    public void AddContentOffset(Vector2 offset)
    {
        m_ContentStartPosition += offset;
    }
}

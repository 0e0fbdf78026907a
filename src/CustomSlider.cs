/*
 * A Slider that raises onPointerDown and onPointerUp through SafeInvoke after its normal pointer
 * handling, so callers can react when a drag starts and ends.
 */
using System;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CustomSlider : Slider
{
    public override void OnPointerDown(PointerEventData eventData)
    {
      base.OnPointerDown(eventData);
      ExAction.SafeInvoke(this.onPointerDown);
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
      base.OnPointerUp(eventData);
      ExAction.SafeInvoke(this.onPointerUp);
    }

    public Action onPointerUp;
    public Action onPointerDown;
}

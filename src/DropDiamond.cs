/*
 * Tapping a diamond adds a random 1 to 6 to the mini game diamond award (the int Range excludes 7)
 * and shows the amount as hud text.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class DropDiamond : Drop
{
	int MinValue=1;
	int MaxValue=7;
	public override void OnPointerClick(PointerEventData eventData)
	{
		base.OnPointerClick(eventData);
		int Award=Random.Range(MinValue,MaxValue);
		MinigameAward.DropDiamond+=Award;
		ResourceManager.GetHudText(TransferLabel.DiamondSprite+"+"+Award,Color.white,90,transform,ResourceManager.Get(CanvasLabel.D_HudParent),true,7.5f);
	}
}

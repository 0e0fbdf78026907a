/*
 * Tapping gold evaluates CoinFml with l as the garden level, at least 1, and r as a random value
 * from 0 to 1. The result is rounded up, e.g. 12.3 becomes 13, and added to the coin award.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class DropGold : Drop
{
	public static string CoinFml;
	public override void OnPointerClick(PointerEventData eventData)
	{
		base.OnPointerClick(eventData);
        int Award=Mathf.CeilToInt((float)Auxiliary.FmlParse(CoinFml,"l",Mathf.Clamp(Manager.GardenLevel,1,float.MaxValue).ToString(),"r",Random.Range(0f,1f).ToString()));
		MinigameAward.DropCoin+=Award;
		ResourceManager.GetHudText(TransferLabel.CoinSprite+"+"+Award,Color.white,90,transform,ResourceManager.Get(CanvasLabel.D_HudParent),true,7.5f);
	}
}

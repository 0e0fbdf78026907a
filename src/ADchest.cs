/*
 * Clicking an ad chest first stops it through the base Chest click, then opens a bubble with the
 * chest sprite and label. Confirming plays an ad, and when the ad completes the chest loses its
 * collider, fades out and leaves IAPManager.ADChests, and the C_Group and B_SignIn canvas groups
 * are swapped.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;
public class ADChest : Chest,IPointerClickHandler
{
	public override void OnPointerClick(PointerEventData eventData)
	{
		base.OnPointerClick(eventData);
		Bubble.Show(  null,null,null,ResourceManager.LoadSprite(ResourceLabel.Chest,Folder.Scene),()=>{IAPManager.PlayAD(()=>{SetCollider(false);ExtensionAnim.TweenBacSr(SpriteRenderer);IAPManager.ADChests.Remove(this);ExtensionAnim.TweenBacCG(ResourceManager.Get(CanvasLabel.C_Group));ExtensionAnim.TweenForCG(ResourceManager.Get(CanvasLabel.B_SignIn));Lottery.PlayAnimation(false);});},null,true);
		Bubble.Lab3.text = Language.GetStr(LanguageLabel.Object__Chest);
		ExtensionComponent.SetActive(Bubble.Lab3,true);
	}
}

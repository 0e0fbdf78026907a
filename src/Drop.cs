/*
 * A falling tap-to-collect pickup for the mini game. ResetStatus arms it with a random speed of 3
 * to 5, and Update moves it down while MoveLock is true and the game is not paused. A tap or a
 * LiveTime expiry fades and grows it, and the end of the scale tween hands it to
 * ResourceManager.Save.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;
public class Drop : Regist, IPointerClickHandler
{
	public float LiveTimer;
	public float LiveTime=5;
	public float Speed;
	float MinSpeed=3;
	float MaxSpeed=5;
	public bool MoveLock=false;
	public override bool InitAtOnce()
	{
		if(base.InitAtOnce())
		{
			return true;
		}
		enabled=true;
		ExtensionAnim.CreateTweenSr(transform,1,0,0.25f,true,false);
        // The forward scale from 0.8 to 1.2 runs alongside the fade, and its end is where the drop
        // is saved.
        ExtensionAnim.CreateTweenScale(transform,0.8f,1.2f,0.25f,true,false).OnForwardFinish+=()=>{ResourceManager.Save<Drop>(this,false);};
		return false;
	}
	public void Retrieve()
	{
		MoveLock=false;
		ExtensionAnim.TweenForSr(transform);
		ExtensionAnim.TweenForScale(transform);
		ExtensionCollider.SetCollider(transform,false);
	}
	public void ResetStatus()
	{
		MoveLock=true;
		LiveTimer=0;
		Speed=Random.Range(MinSpeed,MaxSpeed);
		transform.localScale=new Vector3(0.8f,0.8f,0.8f);
		ExtensionCollider.SetCollider(transform,true);
		ExtensionAnim.GetTweenSr(transform).InOrigin=true;
	}
	public void Update()
	{
		if(!MiniGameManager.Pause)
		{
			LiveTimer+=Time.deltaTime;
			if(LiveTimer>LiveTime)
			{
				Retrieve();
            	MiniGameManager.DropAwardList.Remove(this);
			}
		}
		if(MoveLock&&!MiniGameManager.Pause)
		{
			transform.Translate(Vector3.down*Time.deltaTime*Speed);
		}
	}
	public virtual void OnPointerClick(PointerEventData eventData)
	{
		AudioManager.PlayClip(AudioLabel.GetCurrent);
		MoveLock=false;
		ExtensionAnim.TweenForSr(transform);
		ExtensionAnim.TweenForScale(transform);
		ExtensionCollider.SetCollider(transform,false);
		MiniGameManager.DropAwardList.Remove(this);
	}
}

/*
 * Drives a pooled chest that is launched upward with a random sideways speed and falls under 2D
 * physics until it passes a freeze height, while an Animator "Count" integer steps through its
 * states. Init starts each flight. Update counts LiveTimer and resets Count to 0 every LiveTime
 * seconds, and OnFinish raises Count by one. The backward sprite fade, built on first
 * SpriteRenderer access, sets Count to 2 and hands the parent object to ResourceManager.Save.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class Chest : MonoBehaviour
{
    public static float LiveTime = 5;
    public Animator Animator_;
    public Animator Animator
    {
        get
        {
            if(Animator_==null)
            {
                Animator_=GetComponent<Animator>();
            }
            return Animator_;
        }
        set
        {
            Animator_=value;
        }
    }
    public Rigidbody2D Rigidbody_;
    public Rigidbody2D Rigidbody
    {
        get
        {
            if(Rigidbody_==null)
            {
                Rigidbody_=GetComponentInParent<Rigidbody2D>();
            }
            return Rigidbody_;
        }
        set
        {
            Rigidbody_=value;
        }
    }
	public BoxCollider BoxCollider_;
	public BoxCollider2D BoxCollider2D_;
	public BoxCollider2D BoxCollider2D
	{
		get
		{
			if(BoxCollider2D_==null)
			{
				BoxCollider2D_=GetComponentInParent<BoxCollider2D>();
			}
			return BoxCollider2D_;
		}
		set
		{
			BoxCollider2D_=value;
		}
	}
	public SpriteRenderer SpriteRenderer_;
	public SpriteRenderer SpriteRenderer
	{
		get
		{
			// The tweens are created only when the field is still null at first access, and Init
			// reaches GetTweenSr through this getter, so they exist before they are used there.
			if(SpriteRenderer_==null)
			{
				SpriteRenderer_=GetComponent<SpriteRenderer>();
				ExtensionAnim.CreateTweenScale(SpriteRenderer_,0,0.75f,0.25f,false,true);
				ExtensionAnim.CreateTweenSr(SpriteRenderer_,0,1,0.25f,true,false).OnBackwardFinish=()=>{Animator.SetInteger("Count",2);ResourceManager.Save(transform.parent.gameObject,true);};
			}
			return SpriteRenderer_;
		}
		set
		{
			SpriteRenderer_=value;
		}
	}
	public float YSpeed=6;
	float MinSpeed=1.5f;
	float MaxSpeed=3;
	public float LiveTimer;
	public float YFreezePosition;
	public void Update()
	{
		LiveTimer+=Time.deltaTime;
		if(LiveTimer>=LiveTime)
		{
			LiveTimer=0;
			Animator.SetInteger("Count",0);
		}
		// The body freezes once it is 0.1 below the freeze height given to Init.
		if(transform.position.y<=YFreezePosition-0.1f)
		{
			Rigidbody.velocity=new Vector2(0,0);
			Rigidbody.isKinematic=true;
		}
	}
	public void Init(float freezY,bool forceLeft,bool forceRight)
	{
		AudioManager.PlayClip(AudioLabel.Bubble);
		// A lerp by a uniform random factor gives a speed from 1.5 to 3, e.g. a factor of 0.5
		// gives 2.25. forceLeft wins over forceRight, and with neither flag set the sign is a coin
		// flip.
		float Speed=Mathf.Lerp(MinSpeed,MaxSpeed,Random.Range(0f,1f));
		if(forceLeft)
		{
            Speed=-Speed;
		}
		else if(!forceRight)
		{
			if(Random.Range(0f,1f)<0.5f)
			{
				Speed=-Speed;
			}
		}
		Rigidbody.velocity=new Vector2(Speed,YSpeed);
		Rigidbody.isKinematic=false;
        SetCollider(true);
		LiveTimer=0;
        YFreezePosition=freezY;
		ExtensionAnim.GetTweenSr(SpriteRenderer).InDestination=true;
        ExtensionAnim.GetTweenScale(SpriteRenderer).InOrigin=true;
		ExtensionAnim.TweenForScale(SpriteRenderer);
	}
	protected void SetCollider(bool status)
	{
		BoxCollider2D.enabled=status;
	}
	public virtual void OnPointerClick(PointerEventData eventData)
	{
		AudioManager.PlayClip(AudioLabel.GetCurrent);
		Rigidbody.velocity=new Vector2(0,0);
		Rigidbody.isKinematic=true;
	}
	public void OnFinish()
	{
		Animator.SetInteger("Count",Animator.GetInteger("Count")+1);
	}
}

/*
 * Clickable falling pickup. Init launches it sideways and upward under physics and scales it in;
 * Update freezes it once it drops below its freeze height and, each time the shared Time elapses,
 * tweens it out, and the alpha tween's backward finish returns it to ResourceManager and removes
 * it from GardenManager.StarList. A click stops it, shows an info message with MinigameCD, flies
 * it toward the player and lowers Manager.MinigameCDTimer.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class Star : MonoBehaviour, IPointerClickHandler
{
    public float MinSpeed = 1.5f;
    public float MaxSpeed = 3;
    public float YSpeed = 6;

    [HideInInspector]
    public Rigidbody2D Rigidbody_;
    public Rigidbody2D Rigidbody
    {
        get
        {
            if (Rigidbody_ == null)
            {
                Rigidbody_ = GetComponent<Rigidbody2D>();
            }
            return Rigidbody_;
        }
        set
        {
            Rigidbody_ = value;
        }
    }
    [HideInInspector]
    public BoxCollider2D BoxCollider_;
    public BoxCollider2D BoxCollider
    {
        get
        {
            if (BoxCollider_ == null)
            {
                BoxCollider_ = GetComponent<BoxCollider2D>();
            }
            return BoxCollider_;
        }
        set
        {
            BoxCollider_ = value;
        }
    }
    [HideInInspector]
    public SpriteRenderer SpriteRenderer_;
    public SpriteRenderer SpriteRenderer
    {
        get
        {
            if (SpriteRenderer_ == null)
            {
                // Tweens are built once, on first access: scale from 0 to 0.75 and alpha from 0 to
                // 1, each over 0.25 seconds.
                SpriteRenderer_ = GetComponentInChildren<SpriteRenderer>();

                SpriteRenderer_.CreateTweenScale(0.0f, 0.75f, 0.25f, false, true, Curve.EaseOutQuad);
                TweenRoot tr_Alpha = SpriteRenderer_.CreateTweenSr(0, 1, 0.25f, true, false, Curve.EaseOutQuad);
                // Only the alpha tween's backward finish recycles the star, so finishing the
                // fade-out ends its life.
                tr_Alpha.OnBackwardFinish = () =>
                {
                    ResourceManager.Save(gameObject, true);
                    GardenManager.StarList.Remove(this);
                };
            }
            return SpriteRenderer_;
        }
        set
        {
            SpriteRenderer_ = value;
        }
    }

    /// <summary>
    /// Static, so every star waits the same time before tweening out; Timer restarts at 0 once it
    /// gets there.
    /// </summary>
    public static float Time;
    public float Timer;

    public float YFreezePosition;

    public static float MinigameCD;

    public void Update()
    {
        Timer += UnityEngine.Time.deltaTime;
        if (Timer >= Time)
        {
            Timer = 0;
            SpriteRenderer.TweenBacSr();
        }

        // Motion stops 0.1 below the freeze height, e.g. freezY 2 freezes it at or under 1.9.
        if (transform.position.y <= YFreezePosition - 0.1f)
        {
            Rigidbody.velocity = new Vector2();
            Rigidbody.isKinematic = true;
        }
    }

    public void Init(float freezY, bool forceLeft, bool forceRight)
    {
        AudioManager.PlayClip(AudioLabel.Bubble);

        // With the defaults 1.5 and 3, a random 0.5 gives 2.25; forceLeft makes it negative and
        // wins over forceRight, forceRight keeps it positive, otherwise the sign is a coin flip.
        float speed = Mathf.Lerp(MinSpeed, MaxSpeed, UnityEngine.Random.Range(0f, 1f));
        if (forceLeft)
        {
            speed = -speed;
        }
        else if (!forceRight)
        {
            if (0.5f > UnityEngine.Random.Range(0f, 1f))
            {
                speed = -speed;
            }
        }

        Rigidbody.velocity = new Vector2(speed, YSpeed);
        // Non-kinematic so physics moves it again after a freeze from Update or a click.
        Rigidbody.isKinematic = false;
        BoxCollider.enabled = true;

        Timer = 0;

        YFreezePosition = freezY;

        SpriteRenderer.GetTweenSr().InDestination = true;
        SpriteRenderer.GetTweenScale().InOrigin = true;
        SpriteRenderer.TweenForScale();
    }
    
    public void OnPointerClick(PointerEventData eventData)
    {
        AudioManager.PlayClip(AudioLabel.GetCurrent);

        Rigidbody.velocity = new Vector2();
        Rigidbody.isKinematic = true;
        // Turning the collider off stops further clicks on this star.
        BoxCollider.enabled = false;

        InfoBoxManager.GardenInfoBox.Display(Language.GetStr(LanguageLabel.Object__Star) +
            Star.MinigameCD.ToString("0") +
            "" + Auxiliary.GetUnit((int)Star.MinigameCD, Unit.Second), 10f, Color.white,
            ResourceManager.LoadSprite("Atlas", Folder.Atlas));

        // Two moves to the same point, each restrained on a different axis, let one axis ease out
        // while the other stays linear.
        Move2D moveX = new Move2D(transform);
        moveX.Restrain2D = Restrain2D.Y;
        moveX.StartMove(PlayerManager.Player.ChildDic[PlayerLabel.EnterGameTra].position, 0.5f, false, Curve.EaseOutQuad);
        Move2D moveY = new Move2D(transform);
        moveY.Restrain2D = Restrain2D.X;
        moveY.StartMove(PlayerManager.Player.ChildDic[PlayerLabel.EnterGameTra].position, 0.5f, false, Curve.Linear);
        // Fires at 0.4 seconds, before the 0.5-second moves finish.
        DelayCall.Call(0.4f, () =>
        {
            SpriteRenderer.TweenBacSr();
            Manager.MinigameCDTimer -= Star.MinigameCD;
        });
    }
}

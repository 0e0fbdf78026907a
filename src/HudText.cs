/*
 * A floating label that waits, then rises and fades, and finally hands its object to
 * ResourceManager.Save. Show sets the text, color and size, clears Lock, resets the stay timer and
 * creates the fade tween with a one-time forward-finish handler. Update counts the stay time down.
 * Once the timer is negative, Update starts the fade once, guarded by Lock, and moves the object
 * up by Speed units per second.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 文本上升并渐渐消失
/// </summary>
public class HudText : Regist
{
    public Text Text_;
    public float Speed;
    public float StayTimer;
    public bool Lock;

    public Text Text
    {
        get
        {
            if (Text_ == null)
            {
                Text_ = GetComponent<Text>();
            }
            return Text_;
        }

        set
        {
            Text_ = value;
        }
    }

    public override bool InitAtOnce()
    {
        if (base.InitAtOnce())
        {
            return true;
        }

        enabled = true;

        return false;
    }

    void Update()
    {
        StayTimer -= Time.deltaTime;

        if (StayTimer < 0)
        {
            if (!Lock)
            {
                Lock = true;
                Text.TweenForCG();
            }

            transform.position += new Vector3(0, Speed * Time.deltaTime, 0);
        }
    }

    public void Show(string str, Color color, int size, float speed, float time, float stay)
    {
        Text.text = str;
        Text.color = color;
        Text.fontSize = size;
        Lock = false;
        Speed = speed;
        StayTimer = stay;
        TweenCG tw = Text.CreateTweenCG(1, 0, time, true);
        // The group is set back to full alpha so a reused label starts visible.
        tw.CanvasGroup.alpha = 1;
        tw.AddEventOnetime(EventType.ForwardFinish, () =>
        {
            ResourceManager.Save(gameObject, false);
        });
    }
}

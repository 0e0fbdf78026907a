/*
 * Shows a timed message through static state. InitAtOnce caches the Text and the transform and
 * creates two tweens. Show sets the message and the timer and calls TweenForCG and TweenForVec.
 * Update counts the timer down and then calls TweenBacCG and TweenBacVec. Show needs InitAtOnce to
 * have run first.
 */
using UnityEngine;
using UnityEngine.UI;

public class Toast : Regist {
    public static bool On;
    public static float Timer = 0;
    public static Text Text;
    public static Transform Transform;
    public void Update()
    {
        if (On)
        {
            Timer -= Time.deltaTime;
            if (Timer <= 0)
            {
                On = false;
                transform.TweenBacCG();
                transform.TweenBacVec();
            }
        }
    }

    public override bool InitAtOnce() {
        // When the base returns true, setup is skipped and true is passed on.
        if (base.InitAtOnce())
        {
            return true;
        }
        Text = GetComponentInChildren<Text>();
        Transform = transform;
        transform.CreateTweenCG(0, 1, 0.25f, false);
        transform.CreateTweenVec2D(ResourceManager.Get(CanvasLabel.O_Pos).position, 0.25f, false, false);
        return false;
    }
    public static void Show(float time, string str)
    {
        AudioManager.PlayClip(AudioLabel.Error);
        On = true;
        Text.text = str;
        Timer = time;
        Transform.TweenForCG();
        Transform.TweenForVec();
    }
}

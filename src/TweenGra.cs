/*
 * Tweens a UI Graphic's color between Origin and Destination over Duration with a color curve. The
 * forward direction samples from Origin with Delta, and the backward direction from Destination
 * with a channel-by-channel negation of Delta. Reversing mid-run recomputes Timer from the current
 * color. When Timer passes Duration, the InDestination or InOrigin setter writes the exact end
 * color and runs the finish step, and then the event and SetLoop fire.
 */
using UnityEngine;
using UnityEngine.UI;

public class TweenGra : TweenRoot
{
    public Color Delta;
    public Color Origin;
    public Color Destination;
    public Graphic Target;

    public CurveFunctionC Func;

    public TweenGra(Graphic target, Color origin, Color destination, float duration,
        bool originActive, bool destActive, Curve curve, bool cg = false) : base(cg, curve,
        target)
    {
        Func = AnimManager.CurveFuncDicC[curve];

        Target     = target;
        InForward  = false;
        InBackward = false;

        // Color subtraction covers all four channels, alpha included: opaque white to transparent
        // white gives Delta (0, 0, 0, -1), so only alpha changes.
        Delta        = destination - origin;
        Origin       = origin;
        Duration     = duration;
        DestActive   = destActive;
        Destination  = destination;
        OriginActive = originActive;
    }

    public override bool InOrigin
    {
        get
        {
            if (Target.color.Equal(Origin))
                InOrigin_ = true;
            else
                InOrigin_ = false;

            return InOrigin_;
        }
        set
        {
            InOrigin_  = value;
            InPause    = false;
            InForward  = false;
            InBackward = false;
            // Only true writes Origin and runs BackwardFinish; false only stops the tween.
            if (InOrigin_)
            {
                Target.color = Origin;

                BackwardFinish();
            }
        }
    }

    public override bool InDestination
    {
        get
        {
            if (Target.color.Equal(Destination))
                InDestination_ = true;
            else
                InDestination_ = false;

            return InDestination_;
        }
        set
        {
            InDestination_ = value;
            InPause        = false;
            InForward      = false;
            InBackward     = false;
            if (InDestination_)
            {
                Target.color = Destination;

                ForwardFinish();
            }
        }
    }

    public override bool StartForward()
    {
        if (base.StartForward() == true) return true;

        if (InBackward)
        {
            InBackward = false;

            // Timer comes from the live color, so a reversal continues from the color already
            // shown.
            Timer = AnimManager.GetTimerColor(Target.color, Duration, Origin, Delta, Curve);
        }

        return false;
    }

    public override bool StartBackward()
    {
        if (base.StartBackward() == true) return true;

        if (InForward)
        {
            InForward = false;

            // The negated delta is built channel by channel, so the backward run covers the same
            // colors in reverse order.
            Timer = AnimManager.GetTimerColor(Target.color, Duration, Destination, new Color(-Delta.r, -Delta.g, -Delta.b, -Delta.a), Curve);
        }

        return false;
    }

    public override bool DoForward()
    {
        Timer += Time.deltaTime;

        // Completion needs Timer strictly greater than Duration, and the setter writes Destination
        // exactly.
        if (Timer > Duration)
        {
            InDestination = true;
            OnForwardFinish?.Invoke();
            SetLoop(EventType.ForwardFinish);
            return true;
        }

        Target.color = Func(Timer, Duration, Origin, Delta);
        return false;
    }

    public override bool DoBackward()
    {
        Timer += Time.deltaTime;

        if (Timer > Duration)
        {
            InOrigin = true;
            OnBackwardFinish?.Invoke();
            SetLoop(EventType.BackwardFinish);
            return true;
        }

        Target.color = Func(Timer, Duration, Destination, new Color(-Delta.r, -Delta.g, -Delta.b, -Delta.a));
        return false;
    }
}

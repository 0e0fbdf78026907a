/*
 * Start calls set a direction. Each Do call adds Time.deltaTime to Timer and writes Func's colour
 * through Target.SetColor. Past Duration, the end flag's setter snaps to the exact end colour
 * before the finish event and SetLoop. The end checks compare all four channels within
 * ExtensionEqua.FloatPrecision.
 */
using UnityEngine;

/// <summary>
/// Tweens the colour properties of a MaterialUnit; the unit's Transform is the tweened component.
/// </summary>
public class TweenMatColor : TweenRoot
{
    public Color Delta;
    public Color Origin;
    public Color Destination;
    public MaterialUnit Target;

    public CurveFunctionC Func;

    /// <summary>
    /// target.Transform is read in the base call, so a null target throws before this body runs.
    /// </summary>
    public TweenMatColor(MaterialUnit target, Color origin, Color destination, float duration,
        bool originActive, bool destActive, Curve curve, bool cg = false) : base(cg, curve,
        target.Transform)
    {
        Func = AnimManager.CurveFuncDicC[curve];

        Target     = target;
        InForward  = false;
        InBackward = false;

        // Colour subtraction works per channel and is unclamped: white to transparent white gives
        // (0, 0, 0, -1).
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
            if (Target.GetColor().Equal(Origin))
                InOrigin_ = true;
            else
                InOrigin_ = false;

            return InOrigin_;
        }
        set
        {
            // The value is stored first; only true writes the colour, while false just marks the
            // tween as not at the origin and stopped.
            InOrigin_  = value;
            InPause    = false;
            InForward  = false;
            InBackward = false;
            if (InOrigin_)
            {
                Target.SetColor(Origin);

                BackwardFinish();
            }
        }
    }

    public override bool InDestination
    {
        get
        {
            if (Target.GetColor().Equal(Destination))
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
                Target.SetColor(Destination);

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

            // Reversing mid-run derives Timer from the colour now set, measured on the forward
            // curve from Origin with span Delta.
            Timer = AnimManager.GetTimerColor(Target.GetColor(), Duration, Origin, Delta, Curve);
        }

        return false;
    }

    public override bool StartBackward()
    {
        if (base.StartBackward() == true) return true;

        if (InForward)
        {
            InForward = false;

            // The backward curve starts at Destination with the span negated per channel: (0, 0,
            // 0, -1) becomes (0, 0, 0, 1).
            Timer = AnimManager.GetTimerColor(Target.GetColor(), Duration, Destination, new Color(-Delta.r, -Delta.g, -Delta.b, -Delta.a), Curve);
        }

        return false;
    }

    public override bool DoForward()
    {
        Timer += Time.deltaTime;

        if (Timer > Duration)
        {
            // The setter snaps the colour and runs ForwardFinish before OnForwardFinish and
            // SetLoop see the tween.
            InDestination = true;
            OnForwardFinish?.Invoke();
            SetLoop(EventType.ForwardFinish);
            return true;
        }

        Target.SetColor(Func(Timer, Duration, Origin, Delta));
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

        Target.SetColor(Func(Timer, Duration, Destination, new Color(-Delta.r, -Delta.g, -Delta.b, -Delta.a)));
        return false;
    }
}

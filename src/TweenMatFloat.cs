/*
 * Moves a MaterialUnit's float between Origin and Destination over Duration. Start calls pick a
 * direction and, on reversal, rebuild Timer from the current value. Each Do call adds
 * Time.deltaTime and writes Func(Timer, Duration, start, span) through SetFloat. Past Duration,
 * the end flag's setter writes the exact end value before the finish event and SetLoop.
 */
using UnityEngine;

/// <summary>
/// Tweens the float properties of a MaterialUnit; the unit's Transform is the tweened component.
/// </summary>
public class TweenMatFloat : TweenRoot
{
    public float Delta;
    public float Origin;
    public float Destination;
    public MaterialUnit Target;

    public CurveFunctionF Func;

    /// <summary>
    /// target.Transform is evaluated in the base call, so target must not be null.
    /// </summary>
    public TweenMatFloat(MaterialUnit target, float origin, float destination, float duration,
        bool originActive, bool destActive, Curve curve, bool cg = false) : base(cg, curve,
        target.Transform)
    {
        Func = AnimManager.CurveFuncDicF[curve];

        Target     = target;
        InForward  = false;
        InBackward = false;

        // Origin 0.2 and destination 1 give Delta 0.8, so the backward curve starts at 1 with span
        // -0.8.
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
            // Reading the flag recomputes it from the material with the 0.0005 tolerance, so the
            // cached field is refreshed on every read.
            if (Target.GetFloat().Equal(Origin))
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
            if (InOrigin_)
            {
                Target.SetFloat(Origin);

                BackwardFinish();
            }
        }
    }

    public override bool InDestination
    {
        get
        {
            if (Target.GetFloat().Equal(Destination))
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
                Target.SetFloat(Destination);

                ForwardFinish();
            }
        }
    }

    public override bool StartForward()
    {
        // A true result from the base ends the call here and skips the reversal check.
        if (base.StartForward() == true) return true;

        if (InBackward)
        {
            InBackward = false;

            Timer = AnimManager.GetTimerFloat(Target.GetFloat(), Duration, Origin, Delta, Curve);
        }

        return false;
    }

    public override bool StartBackward()
    {
        if (base.StartBackward() == true) return true;

        if (InForward)
        {
            InForward = false;

            // Reversing from forward to backward rebuilds Timer from the value now set, using the
            // backward curve's start Destination and span -Delta.
            Timer = AnimManager.GetTimerFloat(Target.GetFloat(), Duration, Destination, -Delta, Curve);
        }

        return false;
    }

    public override bool DoForward()
    {
        Timer += Time.deltaTime;

        // Past Duration the last Func sample is skipped; the setter writes Destination itself.
        if (Timer > Duration)
        {
            InDestination = true;
            OnForwardFinish?.Invoke();
            SetLoop(EventType.ForwardFinish);
            return true;
        }

        Target.SetFloat(Func(Timer, Duration, Origin, Delta));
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

        Target.SetFloat(Func(Timer, Duration, Destination, -Delta));
        return false;
    }
}

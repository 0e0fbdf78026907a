/*
 * Fades a CanvasGroup's alpha between Origin and Destination over Duration, one curve sample per
 * frame. The forward direction samples from Origin with Delta, and the backward direction samples
 * from Destination with the negated Delta, so both share an upward-counting Timer. StartForward
 * and StartBackward turn a running tween around by recomputing Timer from the live alpha.
 * DoForward and DoBackward end through the matching setter, which writes the exact end alpha and
 * runs the finish step.
 */
using UnityEngine;

public class TweenCG : TweenRoot
{
    public float Delta;
    public float Origin;
    public float Destination;
    public CanvasGroup Target;

    public CurveFunctionF Func;

    public TweenCG(CanvasGroup target, float origin, float destination, float duration,
        bool originActive, bool destActive, Curve curve) :
        base(true, curve, target)
    {
        Func = AnimManager.CurveFuncDicF[curve];

        Target     = target;
        InForward  = false;
        InBackward = false;

        // Origin 1 and destination 0 give Delta -1, so a backward run starts at 0 and climbs by
        // +1.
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
            if (Target.alpha.Equal(Origin))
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
            // Only true writes Origin and calls BackwardFinish; false just stops the tween where
            // it is.
            if (InOrigin_)
            {
                Target.alpha = Origin;

                BackwardFinish();
            }
        }
    }

    public override bool InDestination
    {
        get
        {
            if (Target.alpha.Equal(Destination))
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
                Target.alpha = Destination;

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

            // Timer is derived from the current alpha so that reversing does not make the alpha
            // jump.
            Timer = AnimManager.GetTimerFloat(Target.alpha, Duration, Origin, Delta, Curve);
        }

        return false;
    }

    public override bool StartBackward()
    {
        if (base.StartBackward() == true) return true;

        if (InForward)
        {
            InForward = false;

            Timer = AnimManager.GetTimerFloat(Target.alpha, Duration, Destination, -Delta, Curve);
        }

        return false;
    }

    public override bool DoForward()
    {
        Timer += Time.deltaTime;

        // A strict greater-than test means the frame where Timer equals Duration still samples the
        // curve once more.
        if (Timer > Duration)
        {
            InDestination = true;
            OnForwardFinish?.Invoke();
            SetLoop(EventType.ForwardFinish);
            return true;
        }

        Target.alpha = Func(Timer, Duration, Origin, Delta);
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

        Target.alpha = Func(Timer, Duration, Destination, -Delta);
        return false;
    }
}

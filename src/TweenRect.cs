/*
 * Resizes a RectTransform between two sizeDelta values. Start calls set the direction and, on
 * reversal, derive Timer from the current size. Do calls add Time.deltaTime and write the curve
 * sample. Past Duration, the end setter writes the exact size before the finish event and SetLoop.
 */
using UnityEngine;

/// <summary>
/// Tweens RectTransform.sizeDelta. The vector curves work in Vector3, so the sizes pass through
/// them with z at 0.
/// </summary>
public class TweenRect : TweenRoot
{
    public Vector2 Delta;
    public Vector2 Origin;
    public Vector2 Destination;
    public RectTransform Target;

    public CurveFunctionV Func;

    public TweenRect(RectTransform target, Vector2 origin, Vector2 destination, float duration,
        bool originActive, bool destActive, Curve curve, bool cg = false) : base(cg, curve,
        target)
    {
        Func = AnimManager.CurveFuncDicV[curve];

        Target     = target;
        InForward  = false;
        InBackward = false;

        // 100 by 50 to 200 by 50 gives Delta (100, 0), and backward runs start at (200, 50) with
        // (-100, 0).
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
            // The cast picks the Vector3 overload of Equal. Origin converts with z 0, so z always
            // matches and only width and height are tested, each within 0.0005.
            if (((Vector3)Target.sizeDelta).Equal(Origin))
                InOrigin_ = true;
            else
                InOrigin_ = false;

            return InOrigin_;
        }
        set
        {
            // Stopping is unconditional; only true writes Origin and calls BackwardFinish.
            InOrigin_  = value;
            InPause    = false;
            InForward  = false;
            InBackward = false;
            if (InOrigin_)
            {
                // The setter writes Origin without a curve sample, so the final size is exact.
                Target.sizeDelta = Origin;

                BackwardFinish();
            }
        }
    }

    public override bool InDestination
    {
        get
        {
            if (((Vector3)Target.sizeDelta).Equal(Destination))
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
                Target.sizeDelta = Destination;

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

            // Vector2 arguments convert to Vector3 with z 0 for GetTimerVec.
            Timer = AnimManager.GetTimerVec(Target.sizeDelta, Duration, Origin, Delta, Curve);
        }

        return false;
    }

    public override bool StartBackward()
    {
        if (base.StartBackward() == true) return true;

        if (InForward)
        {
            InForward = false;

            Timer = AnimManager.GetTimerVec(Target.sizeDelta, Duration, Destination, -Delta, Curve);
        }

        return false;
    }

    public override bool DoForward()
    {
        Timer += Time.deltaTime;

        if (Timer > Duration)
        {
            InDestination = true;
            OnForwardFinish?.Invoke();
            SetLoop(EventType.ForwardFinish);
            return true;
        }

        // The Vector3 result converts back to Vector2, dropping z.
        Target.sizeDelta = Func(Timer, Duration, Origin, Delta);
        return false;
    }

    public override bool DoBackward()
    {
        Timer += Time.deltaTime;

        // The comparison is strictly greater, so at Timer equal to Duration one more sample is
        // written before finishing.
        if (Timer > Duration)
        {
            InOrigin = true;
            OnBackwardFinish?.Invoke();
            SetLoop(EventType.BackwardFinish);
            return true;
        }

        Target.sizeDelta = Func(Timer, Duration, Destination, -Delta);
        return false;
    }
}

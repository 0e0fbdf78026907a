/*
 * Tweens a UI Text's integer fontSize between Origin and Destination over Duration. The float
 * curve is sampled each frame and its result cast to int. The backward direction samples from
 * Destination with -Delta, and reversing mid-run recomputes Timer from the current font size. On
 * completion the InDestination or InOrigin setter writes the exact size and runs the finish step
 * before the event and SetLoop.
 */
using UnityEngine.UI;

public class TweenFont : TweenRoot
{
    /// <summary>
    /// Sizes and their difference are whole numbers; Func receives them converted to float.
    /// </summary>
    public int Delta;
    public int Origin;
    public int Destination;
    public Text Target;

    public CurveFunctionF Func;

    public TweenFont(Text target, int origin, int destination, float duration,
        bool originActive, bool destActive, Curve curve, bool cg = false) : base(cg, curve, target)
    {
        Func = AnimManager.CurveFuncDicF[curve];

        Target     = target;
        InForward  = false;
        InBackward = false;

        // Origin 10 and destination 20 give Delta 10; a backward run starts at 20 with -10.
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
            if (Target.fontSize.Equal(Origin, 0))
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
            // Only true writes Origin and calls BackwardFinish; false leaves the current size
            // untouched.
            if (InOrigin_)
            {
                Target.fontSize = Origin;

                BackwardFinish();
            }
        }
    }

    public override bool InDestination
    {
        get
        {
            if (Target.fontSize.Equal(Destination, 0))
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
                Target.fontSize = Destination;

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

            // The current fontSize is an int, so Timer can only be recovered to the nearest whole
            // size, not the exact curve point reached.
            Timer = AnimManager.GetTimerFloat(Target.fontSize, Duration, Origin, Delta, Curve);
        }

        return false;
    }

    public override bool StartBackward()
    {
        if (base.StartBackward() == true) return true;

        if (InForward)
        {
            InForward = false;

            Timer = AnimManager.GetTimerFloat(Target.fontSize, Duration, Destination, -Delta, Curve);
        }

        return false;
    }

    public override bool DoForward()
    {
        // Time is fully qualified because only UnityEngine.UI is imported.
        Timer += UnityEngine.Time.deltaTime;

        if (Timer > Duration)
        {
            InDestination = true;
            OnForwardFinish?.Invoke();
            SetLoop(EventType.ForwardFinish);
            return true;
        }

        // The cast truncates toward zero, so a sample of 14.9 sets size 14; the size moves in
        // whole steps and lands exactly on Destination only through the setter at the end.
        Target.fontSize = (int) Func(Timer, Duration, Origin, Delta);
        return false;
    }

    public override bool DoBackward()
    {
        Timer += UnityEngine.Time.deltaTime;

        if (Timer > Duration)
        {
            InOrigin = true;
            OnBackwardFinish?.Invoke();
            SetLoop(EventType.BackwardFinish);
            return true;
        }

        Target.fontSize = (int) Func(Timer, Duration, Destination, -Delta);
        return false;
    }
}

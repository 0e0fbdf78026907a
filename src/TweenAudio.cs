/*
 * Moves an AudioSource's volume between Origin and Destination over Duration, sampling a float
 * curve each frame. Forward runs sample Func from Origin with Delta, and backward runs from
 * Destination with -Delta, so Timer counts up from zero in both directions. Reversing mid-run
 * recomputes Timer from the current volume. Once Timer passes Duration, the InDestination or
 * InOrigin setter snaps the exact volume before the finish event and SetLoop run.
 */
using UnityEngine;

public class TweenAudio : TweenRoot
{
    public float Delta;
    public float Origin;
    public float Destination;
    public AudioSource Target;

    public CurveFunctionF Func;

    public TweenAudio(AudioSource target, float origin, float destination, float duration,
        bool originActive, bool destActive, Curve curve, bool cg = false) : base(cg, curve, target)
    {
        Func = AnimManager.CurveFuncDicF[curve];

        Target     = target;
        InForward  = false;
        InBackward = false;

        // Delta is fixed at construction; origin 0.2 and destination 1 give 0.8, so a backward run
        // goes from 1 with -0.8.
        Delta       = destination - origin;
        Origin      = origin;
        Duration    = duration;
        Destination = destination;
        DestActive = destActive;
        OriginActive = originActive;
    }

    public override bool InOrigin
    {
        get
        {
            // Reads the live volume, so volume changes made outside this tween also count.
            if (Target.volume.Equal(Origin))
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
            // Only true snaps the volume and runs BackwardFinish; false only clears the pause and
            // direction flags.
            if (InOrigin_)
            {
                Target.volume = Origin;
                BackwardFinish();
            }
        }
    }

    public override bool InDestination
    {
        get
        {
            if (Target.volume.Equal(Destination))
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
                Target.volume = Destination;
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

            // Timer comes from the current volume instead of restarting, so a reversal continues
            // from the volume already reached.
            Timer = AnimManager.GetTimerFloat(Target.volume, Duration, Origin, Delta, Curve);
        }

        return false;
    }

    public override bool StartBackward()
    {
        if (base.StartBackward() == true) return true;

        if (InForward)
        {
            InForward = false;

            Timer = AnimManager.GetTimerFloat(Target.volume, Duration, Destination, -Delta, Curve);
        }

        return false;
    }

    public override bool DoForward()
    {
        Timer += Time.deltaTime;

        // Completion requires Timer strictly above Duration; the last sampled volume may fall
        // short, and the setter writes Destination exactly.
        if (Timer > Duration)
        {
            InDestination = true;
            OnForwardFinish?.Invoke();
            SetLoop(EventType.ForwardFinish);
            return true;
        }

        Target.volume = Func(Timer, Duration, Origin, Delta);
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

        Target.volume = Func(Timer, Duration, Destination, -Delta);
        return false;
    }
}

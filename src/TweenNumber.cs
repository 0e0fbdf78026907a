/*
 * Shows an integer in a Text counting from Origin to Destination, or back, over Duration. Each Do
 * call advances Timer, evaluates the float curve and writes its whole-number part. Past Duration,
 * the end setter writes the exact end number, and then the finish event and SetLoop follow. The
 * displayed text doubles as state: end checks compare it with the end numbers, and a reversal
 * parses it to rebuild Timer.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts the integer shown in a Text. When origin equals destination the end checks use the
/// stored flags, so a count of 0 to 0 still runs and fires its finish events.
/// </summary>
public class TweenNumber : TweenRoot
{
    public int Delta;
    public int Origin;
    public int Destination;
    public Text Target;

    public CurveFunctionF Func;

    public TweenNumber(Text target, int origin, int destination, float duration,
        bool originActive, bool destActive, Curve curve, bool cg = false) : base(cg, curve,
        target)
    {
        Func = AnimManager.CurveFuncDicF[curve];

        Target     = target;
        InForward  = false;
        InBackward = false;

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
            // Text is compared as strings, so "05" never matches 5.
            if (Delta != 0)
                InOrigin_ = Target.text == Origin.ToString();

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
                // Clearing the other flag keeps the two flags exclusive, which the getters rely on
                // when Delta is 0.
                InDestination_ = false;
                Target.text = Origin.ToString();

                BackwardFinish();
            }
        }
    }

    public override bool InDestination
    {
        get
        {
            if (Delta != 0)
                InDestination_ = Target.text == Destination.ToString();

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
                InOrigin_ = false;
                Target.text = Destination.ToString();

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

            // int.Parse needs the text to be a plain integer, as this tween writes it; other text
            // throws FormatException.
            Timer = AnimManager.GetTimerFloat(int.Parse(Target.text), Duration, Origin, Delta, Curve);
        }

        return false;
    }

    public override bool StartBackward()
    {
        if (base.StartBackward() == true) return true;

        if (InForward)
        {
            InForward = false;

            Timer = AnimManager.GetTimerFloat(int.Parse(Target.text), Duration, Destination, -Delta, Curve);
        }

        return false;
    }

    public override bool DoForward()
    {
        Timer += Time.deltaTime;

        if (Timer > Duration)
        {
            // Writes Destination's text and runs ForwardFinish before the event, so listeners read
            // the final number.
            InDestination = true;
            OnForwardFinish?.Invoke();
            SetLoop(EventType.ForwardFinish);
            return true;
        }

        // The cast truncates toward zero: a curve value of 9.9 shows "9", and -2.5 shows "-2".
        Target.text = ((int)Func(Timer, Duration, Origin, Delta)).ToString();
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

        // Backward samples run from Destination with -Delta, for example from 10 down to 0 with
        // span -10.
        Target.text = ((int)Func(Timer, Duration, Destination, -Delta)).ToString();
        return false;
    }
}

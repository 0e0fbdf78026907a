/*
 * Rotates a Transform's Euler angles between Origin and Destination over Duration, in local or
 * world space according to Local. The forward direction samples Func from Origin with Delta, the
 * backward direction from Destination with -Delta. Reversing mid-run recomputes Timer from the
 * live angles. Unlike the other tweens, both state getters here also run the finish step whenever
 * they find the angles at an end, so reading InOrigin or InDestination has side effects.
 */
using UnityEngine;

public class TweenEuler : TweenRoot
{
    public bool Local;
    public Vector3 Delta;

    public Vector3 Origin;
    public Vector3 Destination;

    public Transform Target;

    public CurveFunctionV Func;

    public TweenEuler(Transform target, Vector3 origin, Vector3 destination, float duration, bool local,
        bool originActive, bool destActive, Curve curve, bool cg = false) : base(cg, curve, target)
    {
        // GetComponent returns null when the target has no CanvasGroup, so this field may be null.
        CanvasGroup = target.GetComponent<CanvasGroup>();
        
        Curve = curve;
        Func  = AnimManager.CurveFuncDicV[curve];

        Target     = target;
        InForward  = false;
        InBackward = false;


        // Local chooses localEulerAngles or eulerAngles for every read, comparison and write in
        // this class.
        Local        = local;
        // Subtraction is per component, with no wrap to the short way round: a y of 350 going to
        // 10 gives -340, a near-full turn back through 180, not a 20-degree turn.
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
            if (Local)
            {
                // Unity reports Euler angles in the 0 to 360 range, so an Origin or Destination
                // given as, e.g., -90 reads back as 270 when compared here.
                if (Target.localEulerAngles.Equal(Origin))
                    InOrigin_ = true;
                else
                    InOrigin_ = false;
            }
            else
            {
                if (Target.eulerAngles.Equal(Origin))
                    InOrigin_ = true;
                else
                    InOrigin_ = false;
            }

            // Unlike the other tweens, this getter also runs BackwardFinish on reads at the origin.
            if (InOrigin_)
                BackwardFinish();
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
                if (Local)
                    Target.localEulerAngles = Origin;
                else
                    Target.eulerAngles = Origin;

                BackwardFinish();
            }
        }
    }

    public override bool InDestination
    {
        get
        {
            if (Local)
            {
                if (Target.localEulerAngles.Equal(Destination))
                    InDestination_ = true;
                else
                    InDestination_ = false;
            }
            else
            {
                if (Target.eulerAngles.Equal(Destination))
                    InDestination_ = true;
                else
                    InDestination_ = false;
            }

            // This getter also runs ForwardFinish on reads at the destination.
            if (InDestination_)
                ForwardFinish();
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
                if (Local)
                    Target.localEulerAngles = Destination;
                else
                    Target.eulerAngles = Destination;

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

            if (Local)
                Timer = AnimManager.GetTimerVec(Target.localEulerAngles, Duration, Origin, Delta, Curve);
            else
                Timer = AnimManager.GetTimerVec(Target.eulerAngles, Duration, Origin, Delta, Curve);
        }

        return false;
    }

    public override bool StartBackward()
    {
        if (base.StartBackward() == true) return true;

        if (InForward)
        {
            InForward = false;

            if (Local)
                Timer = AnimManager.GetTimerVec(Target.localEulerAngles, Duration, Destination, -Delta, Curve);
            else
                Timer = AnimManager.GetTimerVec(Target.eulerAngles, Duration, Destination, -Delta, Curve);
        }

        return false;
    }

    public override bool DoForward()
    {
        Timer += Time.deltaTime;

        // The InDestination setter writes Destination exactly, so the last frame's shortfall is
        // corrected before OnForwardFinish and SetLoop.
        if (Timer > Duration)
        {
            InDestination = true;
            OnForwardFinish?.Invoke();
            SetLoop(EventType.ForwardFinish);
            return true;
        }

        if (Local)
            Target.localEulerAngles = Func(Timer, Duration, Origin, Delta);
        else
            Target.eulerAngles = Func(Timer, Duration, Origin, Delta);

        return false;
    }

    public override bool DoBackward()
    {
        Timer += Time.deltaTime;

        if (Timer > Duration)
        {
            // The setter writes Origin in the space Local selects and runs BackwardFinish before
            // OnBackwardFinish and SetLoop.
            InOrigin = true;
            OnBackwardFinish?.Invoke();
            SetLoop(EventType.BackwardFinish);
            return true;
        }

        if (Local)
            Target.localEulerAngles = Func(Timer, Duration, Destination, -Delta);
        else
            Target.eulerAngles = Func(Timer, Duration, Destination, -Delta);

        return false;
    }
}

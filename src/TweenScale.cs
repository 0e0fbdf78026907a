/*
 * Scale tween: Func, picked from AnimManager.CurveFuncDicV by curve, maps Timer to
 * Target.localScale between Origin and Destination. The InOrigin and InDestination getters compare
 * the live scale. Their setters clear the direction flags and, when set true, snap to that end and
 * run the finish handler. A reversal midway recomputes Timer from the current scale instead of
 * restarting at 0.
 */
using UnityEngine;

public class TweenScale : TweenRoot
{
    public Vector3 Delta;

    public Vector3 Origin;

    public Vector3 Destination;

    public Transform Target;

    public CurveFunctionV Func;

    // 建構
    public TweenScale(Transform target,Vector3 origin,Vector3 destination,float duration, bool originActive, bool destActive,Curve curve,bool cg = false) : base(cg,curve,target)
    {
        CanvasGroup = target.GetComponent<CanvasGroup>();
        Func = AnimManager.CurveFuncDicV[curve];
        Target = target;
        InForward = false;
        InBackward = false;

        // Backward runs pass Destination and -Delta to the same Func. For example, origin (1,1,1)
        // and destination (2,2,2) give Delta (1,1,1), so the backward run goes from 2 back toward
        // 1.
        Delta = destination - origin;
        Origin = origin;
        Duration = duration;
        DestActive = destActive;
        Destination = destination;
        OriginActive = originActive;
    }

    // 是否到達最初的參考點 
    public override bool InOrigin
    {
        get 
        {            
            if(Target.localScale.Equal(Origin))
            {
                InOrigin_ = true;
            }
            else
            {
                InOrigin_ = false;
            }
            return InOrigin_;
        } set
        {
            InOrigin_ = value;
            InPause = false;
            InForward = false;
            InBackward = false;
            if(InOrigin_)
            {
                Target.localScale = Origin;
                BackwardFinish();
            }
        }
    }

    // 是否已到達終點 
    public override bool InDestination
    {
        get 
        {
            if(Target.localScale.Equal(Destination))
            {
                InDestination_ = true;
            }
            else
            {
                InDestination_ = false;
            }
            return InDestination_;
        } set
        {
            InDestination_ = value;
            InPause = false;
            InForward = false;
            InBackward = false;
            if(InDestination_)
            {
                Target.localScale = Destination;
                ForwardFinish();
            }
        }
    }

    public override bool StartForward()
    {
        if(base.StartForward())
        {
            return true;
        }

        if (InBackward)
        {
            InBackward = false;
            // InBackward is still true only when this start reverses a backward run. Timer then
            // comes from AnimManager.GetTimerVec with the current scale, Origin and Delta,
            // replacing the 0 that base set.
            Timer = AnimManager.GetTimerVec(Target.localScale,Duration,Origin,Delta,Curve);
        }
        return false;
    }

    public override bool StartBackward()
    {
        if(base.StartBackward())
        {
            return true;
        }

        if(InForward)
        {
            InForward = false;
            Timer = AnimManager.GetTimerVec(Target.localScale,Duration,Destination,-Delta,Curve);
        }
        return false;
    }

    // 什麼時候會回傳 true ?：動畫到達終點時會回傳 true，若回傳 true，AnimMgr 會將此物件刪除 
    public override bool DoForward()
    {
        if(Target == null)
        {
            // A destroyed Target pauses the tween, which takes it out of the forward list, and
            // returns false.
            Pause();
            return false;
        }

        Timer += Time.deltaTime;

        // The test is strictly greater: with Duration 0.5 and 0.2 s frames, the frames at 0.2 and
        // 0.4 use Func and the one at 0.6 snaps to Destination.
        if (Timer > Duration)
        {
            // The setter snaps the scale and clears InForward first. Finish handlers therefore see
            // the end value, and a PingPong StartBackward from SetLoop starts a full run at Timer
            // 0 rather than computing a reversal.
            InDestination = true;
            OnForwardFinish?.Invoke();
            SetLoop(EventType.ForwardFinish);
            return true;
        }

        Target.localScale = Func(Timer, Duration, Origin, Delta);
        return false;
    }

    public override bool DoBackward()
    {
        if(Target == null)
        {
            Pause();
            return false;
        }

        Timer += Time.deltaTime;

        if (Timer > Duration)
        {
            InOrigin = true;
            OnBackwardFinish?.Invoke();
            SetLoop(EventType.BackwardFinish);
            return true;
        }

        Target.localScale = Func(Timer, Duration, Destination, -Delta);
        return false;
    }
}

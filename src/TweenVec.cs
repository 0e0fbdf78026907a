/*
 * Position tween on a Transform, in local or world space according to Local. Func maps Timer to a
 * point from Origin toward Origin plus Delta, and backward runs feed Destination and -Delta to the
 * same function. The InOrigin and InDestination setters clear the direction flags and snap to that
 * end before running the finish handler. A reversal midway derives Timer from the current position
 * instead of restarting.
 */
using System;
using UnityEngine;

public class TweenVec : TweenRoot
{
    /// <summary>
    /// Chooses localPosition or position for every read and write, so Origin and Destination must
    /// be given in that same space.
    /// </summary>
    public bool Local = false;
    public Vector3 Delta;
    public Vector3 Origin;
    public Vector3 Destination;
    public Transform Target;
    public CurveFunctionV Func;

    // 建構
    public TweenVec(Transform target, Vector3 origin, Vector3 destination, float duration, bool local, bool originActive, bool destActive, Curve curve,bool cg = false) : base(cg,curve,target)
    {
        // The CanvasGroup is fetched whether or not cg is set; only the CG flag decides whether it
        // is used.
        CanvasGroup = target.GetComponent<CanvasGroup>();
        Curve = curve;
        Func = AnimManager.CurveFuncDicV[curve];
        Target = target;
        InForward = false;
        InBackward = false;
        Local = local;

        // For example, origin (0,0,0) and destination (3,4,0) give Delta (3,4,0), so backward runs
        // start at (3,4,0) and move by (-3,-4,0).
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
            if(Local)
            {
                if(Target.localPosition.Equal(Origin))
                {
                    InOrigin_ = true;
                }
                else
                {
                    InOrigin_ = false;
                }
            }
            else
            {
                if(Target.position.Equal(Origin))
                {
                    InOrigin_ = true;
                }
                else
                {
                    InOrigin_ = false;
                }
            }

            BackwardFinish();
            return InOrigin_;
        } set 
        {
            InOrigin_ = value;
            InPause = false;
            InForward = false;
            InBackward = false;

            // The flags are cleared before the snap, so a PingPong restart from SetLoop takes the
            // plain start path at Timer 0.
            if(InOrigin_)
            {
                if(Local)
                {
                    Target.localPosition = Origin;
                }
                else
                {
                    Target.position = Origin;
                }
                BackwardFinish();
            }
        }
    }

    // 是否到達終點
    public override bool InDestination
    { 
        get
        {
            if(Local)
            {
                if(Target.localPosition.Equal(Destination))
                {
                    InDestination_ = true;
                }
                else
                {
                    InDestination_ = false;
                }
            }
            else
            {
                if(Target.position.Equal(Destination))
                {
                    InDestination_ = true;
                }
                else
                {
                    InDestination_ = false;
                }
            }

            ForwardFinish();
            
            return InDestination_;
        }
        set
        {
            InDestination_ = value;
            InPause = false;
            InForward = false;
            InBackward = false;
            
            if(InDestination_)
            {
                if(Local)
                {
                    Target.localPosition = Destination;
                }
                else
                {
                    Target.position = Destination;
                }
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
            // This branch is reached only on a reversal midway. The current position in the chosen
            // space goes to AnimManager.GetTimerVec with Origin and Delta, producing Timer in
            // place of the 0 that base set.
            if(Local)
            {
                Timer = AnimManager.GetTimerVec(Target.localPosition,Duration,Origin,Delta,Curve);
            }
            else
            {
                Timer = AnimManager.GetTimerVec(Target.position, Duration, Origin, Delta,Curve);
            }
        }
        return false;
    }


    public override bool StartBackward()
    {
        if(base.StartBackward())
        {
            return true;
        }

        // 反向進行力導向動畫 
        if (InForward)
        {
            InForward = false;
            // Delta 送入反向 
            // timer 即所走的 duration ，只要把 delta 反向前往
            // 就等同反向動畫 
            if (Local)
            {
                Timer = AnimManager.GetTimerVec(Target.localPosition,Duration, Destination, -Delta,Curve);
            }
            else
            {
                Timer = AnimManager.GetTimerVec(Target.position, Duration, Destination, -Delta,Curve);                
            }
        }
        return false;
    }

    // 正向動畫 
    // 進入此函數時的 boolean 狀態： 非 OnForward 到達終點 且 非 OnBackward 到達原點 
    public override bool DoForward()
    {
        // 鍵物件摧毀時會自動清除，並回傳 true ，於 AnimMgr 將此物件自訂列表中移除  
        if (Target == null)
        {
            return true;
        }

        // 經過時間
        Timer += Time.deltaTime;

        // 到達終點
        if (Timer > Duration)
        {
            // Setting InDestination snaps to Destination and clears the flags before
            // OnForwardFinish and SetLoop run, so handlers see the exact end point.
            InDestination = true;
            OnForwardFinish?.Invoke();
            SetLoop(EventType.ForwardFinish);

            // 回傳 true ，於 AnimMgr 將此物件自訂列表中移除  
            return true;
        }

        // 正向動畫 
        if (Local)
        {
            Target.localPosition = Func(Timer, Duration, Origin, Delta);
        }
        else
        {
            Target.position = Func(Timer, Duration, Origin, Delta);
        }

        return false;
    }

    public override bool DoBackward()
    {
        if (Target == null)
        {
            // A destroyed Target ends the run by returning true, without a snap or finish
            // callbacks.
            return true;
        }

        // Timer also counts up in backward runs; the direction comes from the start point and the
        // sign of the delta passed to Func.
        Timer += Time.deltaTime;

        if (Timer > Duration)
        {
            // The order matches the forward finish: snap to Origin, fire OnBackwardFinish, then
            // let SetLoop restart.
            InOrigin = true;
            OnBackwardFinish?.Invoke();   
            SetLoop(EventType.BackwardFinish);

            return true;
        }

        // 反向力導向動畫
        if (Local)
        {
            Target.localPosition = Func(Timer, Duration, Destination, -Delta);
        }
        else
        {
            Target.position = Func(Timer, Duration, Destination, -Delta);
        }

        return false;
    }
}

/*
 * Runs a one-shot orthographic camera zoom as three timed phases inside DoForward. It eases size
 * and position toward the target, holds for Stay seconds, then eases back to the starting size and
 * position. StartZoom records the end points and curves and enters AnimManager.MoveForList.
 * OnForwardFinish fires when the return leg ends, and DoBackward throws.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Zoom2D : MoveRoot 
{
    public float Stay;

    public float Timer;
    public float Duration;
    public float TempTime;
    public float OnewayTime;

    public float SizeDelta;

    public float SizeOrigin;

    public float SizeDestination;

    public Vector3 PosDelta;

    public Vector3 PosOrigin;

    public Vector3 PosDestination;

    public Camera Camera;

    public Transform Target;

    public ZoomPhase Phase;

    public CurveFunctionF SizeFunc;

    public CurveFunctionV VecFunc;

    public Zoom2D(Camera camera)
    {
        Camera = camera;
    }

    public override bool DoForward()
    {
        Timer += Time.deltaTime;
        // TempTime is the length of the current phase. During Stay neither branch runs, so the
        // camera holds still.
        if(Timer < TempTime)
        {
            if(Phase == ZoomPhase.Forward)
            {
                Camera.orthographicSize = SizeFunc(Timer,OnewayTime,SizeOrigin,SizeDelta);
                Camera.transform.position = VecFunc(Timer,OnewayTime,PosOrigin,PosDelta);
            }
            else if(Phase == ZoomPhase.Bacward)
            {
                Camera.orthographicSize = SizeFunc(Timer,OnewayTime,SizeDestination,-SizeDelta);
                Camera.transform.position = VecFunc(Timer,OnewayTime,PosDestination,-PosDelta);
            }
            return false;
        }

        // At a phase boundary, Forward snaps to the exact end and starts Stay, and Stay starts the
        // return. The return then snaps back, fires OnForwardFinish and returns true.
        if(Phase == ZoomPhase.Forward)
        {
            Phase = ZoomPhase.Stay;
            Timer = 0;
            TempTime = Stay;
            Camera.orthographicSize = SizeDestination;
            Camera.transform.position = PosDestination;
        }
        else if(Phase == ZoomPhase.Stay)
        {
            Phase = ZoomPhase.Bacward;
            Timer = 0;
            TempTime = OnewayTime;
        }
        else if(Phase == ZoomPhase.Bacward)
        {
            Timer = 0;
            Camera.orthographicSize = SizeOrigin;
            Camera.transform.position = PosOrigin;
            ExtensionUnityAction.SafeInvoke(OnForwardFinish);
            return true;
        }
        else
        {
            throw new Exception();
        }

        return false;
    }

    public override bool DoBackward()
    {
        throw new Exception();
    }

    #region 運鏡

    // 運鏡
    public void StartZoom(float sizeOrigin,float sizeDestination,float duration,float stay,Transform target,Curve curve)
    {
        ExtensionUnityAction.SafeInvoke(OnForwardStart);

        Stay = stay;
        Duration = duration;
        // For example, duration 3 and stay 1 give 1 s out and 1 s back. If stay exceeds duration,
        // the result is negative and each moving phase ends on its first frame by snapping.
        OnewayTime = (duration - stay) / 2;
        SizeDelta = sizeDestination - sizeOrigin;
        SizeOrigin = sizeOrigin;
        SizeDestination = sizeDestination;
        PosDelta = target.position - Camera.transform.position;
        PosOrigin = Camera.transform.position;
        PosDestination = target.position;
        // With PosDelta.z zeroed and PosDestination keeping the camera's z, only x and y move and
        // the camera keeps its depth.
        PosDelta.z = 0;
        PosDestination.z = Camera.transform.position.z;
        Target = target;
        TempTime = OnewayTime;
        Phase = ZoomPhase.Forward;
        VecFunc = AnimManager.CurveFuncDicV[curve];
        SizeFunc = AnimManager.CurveFuncDicF[curve];
        // Removing before adding keeps a single entry in the list when a zoom restarts while one
        // is still running.
        AnimManager.MoveForList.Remove(this);
        AnimManager.MoveForList.Add(this);
    }

    #endregion
}

/*
 * Moves a Transform along a curve from its current position to a full 3D destination over a
 * duration, with no axis held. StartMove records the origin, offset and a curve function from
 * AnimManager.CurveFuncDicV, then enrolls the instance in AnimManager.MoveForList. DoForward
 * accumulates Time.deltaTime and writes the curved position until Timer exceeds Duration. At that
 * point it snaps exactly to Destination, resets Timer, fires OnForwardFinish and returns true.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

//=========================================== Move3D_Class
public class Move3D : MoveRoot
{
    public bool Local;
    public float Timer;
    public float Duration;
    public Vector3 Delta;
    public Vector3 Origin;
    public Vector3 Destination;
    public Transform Target;
    public CurveFunctionV Func;
    public Move3D(Transform target) { Target = target; }

    /// <summary>
    /// The getter is a 0.0005-tolerance comparison against Destination, recomputed on every read.
    /// Setting true moves the Transform straight onto Destination, and any set clears InPause.
    /// </summary>
    public override bool InDestination
    {
        get
        {
            if (Local)
            {
                if (Target.localPosition.Equal(Destination, 0.0005f)) InDestination_ = true;
                else InDestination_ = false;
            }
            else
            {
                if (Target.position.Equal(Destination, 0.0005f)) InDestination_ = true;
                else InDestination_ = false;
            }

            return InDestination_;
        }
        set
        {
            InDestination_ = value;
            InPause = false;

            if (Local)
            {
                if (InDestination_) Target.localPosition = Destination;
            }
            else
            {
                if (InDestination_) Target.position = Destination;
            }
        }
    }

    public override bool DoForward()
    {
        Timer += Time.deltaTime;
        if (Timer > Duration)
        {
            Timer = 0;
            // The final call lands exactly on Destination, whatever the curve returned on the last
            // step.
            if (Local) Target.localPosition = Destination;
            else Target.position = Destination;
            if (OnForwardFinish != null) OnForwardFinish();
            return true;
        }
        else
        {
            if (Local) Target.localPosition = Func(Timer, Duration, Origin, Delta);
            else Target.position = Func(Timer, Duration, Origin, Delta);
        }

        return false;
    }

    public override bool DoBackward()
    {
        throw new Exception();
    }

    public void StartMove(Vector3 destination, float duration, bool local, Curve curve)
    {
        Timer = 0;
        InDestination = false;

        Local = local;
        if (Local)
        {
            // Delta and Origin come from the same position, so moving from (1,1,1) to (4,5,1)
            // gives Delta (3,4,0).
            Delta = destination - Target.localPosition;
            Origin = Target.localPosition;
        }
        else
        {
            Delta = destination - Target.position;
            Origin = Target.position;
        }

        Duration = duration;
        Destination = destination;

        Func = AnimManager.CurveFuncDicV[curve];

        if (OnForwardStart != null) OnForwardStart();

        // Remove then Add keeps a single entry even when a running move is restarted.
        AnimManager.MoveForList.Remove(this);
        AnimManager.MoveForList.Add(this);
    }
}

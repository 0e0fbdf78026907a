/*
 * Drives a Transform toward a destination over a set duration along a curve, with one of x or y
 * optionally held in place and z always kept at its starting value. StartMove records the origin,
 * offset and curve function, then registers the instance in AnimManager.MoveForList. Each
 * DoForward call adds Time.deltaTime and writes the curved position; once time runs past Duration
 * it snaps to the end and fires OnForwardFinish. Local chooses localPosition or position for every
 * read and write, so it has to stay the same for the whole move.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

//=========================================== Move2D_Class
public class Move2D : MoveRoot
{
    public bool Local;
    public float Timer;
    public float Duration;
    public Vector3 Delta;
    public Vector3 Origin;
    public Vector3 Destination;
    public Transform Target;
    /// <summary>
    /// When set to X or Y, that axis is copied from the Transform's current value before each
    /// write, so it never animates.
    /// </summary>
    public Restrain2D Restrain2D;
    public CurveFunctionV Func;
    public Move2D(Transform target) { Target = target; }

    /// <summary>
    /// The getter compares the live position with Destination through Equal with a 0.0005 tolerance
    /// and caches the result. Setting true snaps onto Destination while still honouring Restrain2D,
    /// and any set clears InPause.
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
                if (InDestination_)
                {
                    Vector3 temp = Destination;
                    if (Restrain2D == Restrain2D.X)
                        temp.x = Target.localPosition.x;
                    else if (Restrain2D == Restrain2D.Y)
                        temp.y = Target.localPosition.y;
                    Target.localPosition = temp;
                }
            }
            else
            {
                if (InDestination_)
                {
                    Vector3 temp = Destination;
                    if (Restrain2D == Restrain2D.X)
                        temp.x = Target.position.x;
                    else if (Restrain2D == Restrain2D.Y)
                        temp.y = Target.position.y;
                    Target.position = temp;
                }
            }
        }
    }

    public override bool DoForward()
    {
        Timer += Time.deltaTime;
        // The comparison is strict, so with a Duration of 0 the first call with a positive
        // deltaTime finishes at once.
        if (Timer > Duration)
        {
            Timer = 0;
            Vector3 end = Destination;
            Vector3 current = Local ? Target.localPosition : Target.position;
            if (Restrain2D == Restrain2D.X)
                end.x = current.x;
            else if (Restrain2D == Restrain2D.Y)
                end.y = current.y;
            if (Local) Target.localPosition = end;
            else Target.position = end;
            if (OnForwardFinish != null) OnForwardFinish();
            // True tells the caller the move is done; the false below means it should keep
            // calling.
            return true;
        }
        else
        {
            if (Local)
            {
                Vector3 temp = Func(Timer, Duration, Origin, Delta);
                if (Restrain2D == Restrain2D.X)
                    temp.x = Target.localPosition.x;
                else if (Restrain2D == Restrain2D.Y)
                    temp.y = Target.localPosition.y;
                Target.localPosition = temp;
            }
            else
            {
                Vector3 temp = Func(Timer, Duration, Origin, Delta);
                if (Restrain2D == Restrain2D.X)
                    temp.x = Target.position.x;
                else if (Restrain2D == Restrain2D.Y)
                    temp.y = Target.position.y;
                Target.position = temp;
            }
        }
        return false;
    }

    /// <summary>
    /// This always throws, so this type can only be driven forward.
    /// </summary>
    public override bool DoBackward()
    {
        throw new Exception();
    }

    public void StartMove(Vector3 destination, float duration, bool local, Curve curve)
    {
        Timer = 0;
        // Going through the setter also clears InPause, and false skips the snap.
        InDestination = false;
        // Forcing z to the current z before Delta is taken makes Delta.z zero. From position
        // (0,0,5) to (3,4,9), Destination becomes (3,4,5) and Delta becomes (3,4,0).
        destination.z = local ? Target.localPosition.z : Target.position.z;
        Local = local;
        if (Local)
        {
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

        // Removing first keeps a restarted move in the list only once.
        AnimManager.MoveForList.Remove(this);
        AnimManager.MoveForList.Add(this);
    }
}

/*
 * Jitters a Transform around the position it had when StartShake was called, using a shake
 * function picked from AnimManager.ShakeFuncDicV by curve. Each DoForward call advances Timer,
 * places the Transform from the function's output and restores the starting z. Once Timer exceeds
 * Duration, setting InDestination to true puts the Transform back on Origin before OnForwardFinish
 * fires.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

//=========================================== Shake_Class
public class Shake : MoveRoot
{
    public int Repeat;
    public float Z;
    public float Timer;
    public float Duration;
    public Vector3 Origin;
    public Vector3 Strength;
    public Transform Target;
    public ShakeFunctionV Func;
    public Shake(Transform transform) { Target = transform; }

    /// <summary>
    /// This always works in world position, and the getter checks against Origin with a 0.0005
    /// tolerance.
    /// </summary>
    public override bool InDestination
    {
        get
        {
            if (Target.position.Equal(Origin, 0.0005f)) InDestination_ = true;
            else InDestination_ = false;
            return InDestination_;
        }
        set
        {
            InDestination_ = value;
            InPause = false;

            if (InDestination_)
                Target.position = Origin;
        }
    }

    public override bool DoForward()
    {
        Timer += Time.deltaTime;
        if (Timer > Duration)
        {
            Timer = 0;
            InDestination = true;
            if (OnForwardFinish != null) OnForwardFinish();
            return true;
        }
        else
        {
            Target.position = Func(Timer, Duration, Repeat, Origin, Strength);
            ExtensionTransform.SetZ(Target, Z);
        }

        return false;
    }

    public override bool DoBackward()
    {
        throw new Exception();
    }

    public void StartShake(int repeat, float duration, Vector3 strength, Curve curve)
    {
        Timer = 0;
        InDestination = false;

        Repeat = repeat;
        // Z is captured separately so every frame passes the starting z to SetZ, whatever the
        // function returns for z.
        Z = Target.position.z;
        Origin = Target.position;
        Strength = strength;
        Duration = duration;

        Func = AnimManager.ShakeFuncDicV[curve];
        ExtensionUnityAction.SafeInvoke(OnForwardStart);

        AnimManager.MoveForList.Remove(this);
        AnimManager.MoveForList.Add(this);
    }
}

/*
 * A run begins with StartForward or StartBackward. Each DoForward or DoBackward call then adds
 * Time.deltaTime to Timer, writes the curve value and returns true once the run is over. Past
 * Duration, the end flag's setter snaps Gray exactly to the end value and calls the finish hook,
 * and then the finish event fires and SetLoop follows. Reversing mid-run rebuilds Timer from the
 * current gray.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Tweens how gray a mesh is drawn: the x of every vertex's second UV set (1 gray, 0 normal
/// colour). It never uses a CanvasGroup, and both ends leave the mesh shown by default.
/// </summary>
public class TweenGrayMesh : TweenRoot
{
    public float Delta;
    public float Origin;
    public float Destination;
    public MeshFilter Target;

    public CurveFunctionF Func;

    public TweenGrayMesh(MeshFilter target, float origin, float destination, float duration,
        bool originActive = true, bool destActive = true, Curve curve = Curve.EaseOutQuad) : base(false, curve,
        target)
    {
        Func = AnimManager.CurveFuncDicF[curve];

        Target     = target;
        InForward  = false;
        InBackward = false;

        // Signed span: origin 1 and destination 0 give -1, and backward runs start at Destination
        // with -Delta, here +1.
        Delta        = destination - origin;
        Origin       = origin;
        Duration     = duration;
        DestActive   = destActive;
        Destination  = destination;
        OriginActive = originActive;
    }

    /// <summary>
    /// The setter writes the same pair to every vertex and forces each UV y to 1; the getter relies
    /// on that by reading one vertex.
    /// </summary>
    float Gray
    {
        get
        {
            List<Vector2> uvs = new List<Vector2>();
            Target.mesh.GetUVs(1, uvs);
            // Only vertex 0 is read; a mesh with no vertices has no entry 0, so this throws.
            return uvs[0].x;
        }
        set
        {
            Target.mesh.SetUVs(1, Enumerable.Repeat(new Vector2(value, 1), Target.mesh.vertices.Length).ToList());
        }
    }

    public override bool InOrigin
    {
        get
        {
            if (Gray.Equal(Origin))
                InOrigin_ = true;
            else
                InOrigin_ = false;

            return InOrigin_;
        }
        set
        {
            // Setting either value ends any run and pause; false only clears the flag and leaves
            // the mesh as it is.
            InOrigin_  = value;
            InPause    = false;
            InForward  = false;
            InBackward = false;
            if (InOrigin_)
            {
                Gray = Origin;

                BackwardFinish();
            }
        }
    }

    public override bool InDestination
    {
        get
        {
            if (Gray.Equal(Destination))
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
                Gray = Destination;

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

            // Timer is derived from the current gray with the forward curve's start, span and
            // duration, instead of being reset.
            Timer = AnimManager.GetTimerFloat(Gray, Duration, Origin, Delta, Curve);
        }

        return false;
    }

    public override bool StartBackward()
    {
        if (base.StartBackward() == true) return true;

        if (InForward)
        {
            InForward = false;

            Timer = AnimManager.GetTimerFloat(Gray, Duration, Destination, -Delta, Curve);
        }

        return false;
    }

    public override bool DoForward()
    {
        // A destroyed mesh filter ends the tween without finish events.
        if (Target == null)
        {
            return true;
        }

        Timer += Time.deltaTime;

        // The comparison is strict, and the last value doesn't come from Func: the setter writes
        // Destination exactly, even if Timer overshot by a frame.
        if (Timer > Duration)
        {
            InDestination = true;
            OnForwardFinish?.Invoke();
            SetLoop(EventType.ForwardFinish);
            return true;
        }

        Gray = Func(Timer, Duration, Origin, Delta);
        return false;
    }

    public override bool DoBackward()
    {
        if (Target == null)
        {
            return true;
        }

        Timer += Time.deltaTime;

        if (Timer > Duration)
        {
            InOrigin = true;
            OnBackwardFinish?.Invoke();
            SetLoop(EventType.BackwardFinish);
            return true;
        }

        Gray = Func(Timer, Duration, Destination, -Delta);
        return false;
    }
}

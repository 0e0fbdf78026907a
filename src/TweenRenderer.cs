/*
 * Drives a renderer's material colour. Start calls set the direction and, on reversal, derive
 * Timer from the colour read off Target. Do calls add Time.deltaTime and write Func's colour
 * through TargetColor. Past Duration, the end setter writes the exact colour and runs the finish
 * hook before the event and SetLoop. Reads always come from Target alone, while writes may reach
 * every child renderer.
 */
using UnityEngine;

/// <summary>
/// Tweens the "_Color" of a renderer's material (its own instance, or the shared one when
/// UseSharedMaterial is set; the material is looked up at each step, so the flag may be set after
/// construction). With AlphaOnly only alpha is written and compared; with Group every renderer
/// under the target gets the same colour.
/// </summary>
public class TweenRenderer : TweenRoot
{
    public bool Group = false;
    public bool AlphaOnly = false;
    public bool UseSharedMaterial = false;
    public Color Delta;
    public Color Origin;
    public Color Destination;
    public Renderer Target;

    public CurveFunctionC Func;

    /// <summary>
    /// The defaults leave the origin inactive and the destination active, with EaseOutQuad.
    /// </summary>
    public TweenRenderer(Renderer target, Color origin, Color destination, float duration,
        bool originActive = false, bool destActive = true, Curve curve = Curve.EaseOutQuad, bool cg = false,
        bool group = false) : base(cg, curve, target)
    {
        Func = AnimManager.CurveFuncDicC[curve];

        Target     = target;
        InForward  = false;
        InBackward = false;

        // Delta is computed on full colours even when only alpha will be written.
        Delta        = destination - origin;
        Origin       = origin;
        Group        = group;
        Duration     = duration;
        DestActive   = destActive;
        Destination  = destination;
        OriginActive = originActive;
    }

    Color TargetColor
    {
        get
        {
            // Target.material gives this renderer its own material instance; sharedMaterial
            // changes every renderer using that asset.
            return (UseSharedMaterial ? Target.sharedMaterial : Target.material).GetColor("_Color");
        }
        set
        {
            // GetComponentsInChildren includes Target's own renderer and, by default, skips
            // inactive children; the array is rebuilt on every write.
            Renderer[] renderers = Group ? Target.GetComponentsInChildren<Renderer>() : new Renderer[] { Target };
            for (int i = 0; i < renderers.Length; i++)
            {
                Material material = UseSharedMaterial ? renderers[i].sharedMaterial : renderers[i].material;
                Color color = value;
                if (AlphaOnly)
                {
                    // With AlphaOnly each renderer keeps its own rgb: a red material written with
                    // alpha 0.3 becomes red at 0.3.
                    color = material.GetColor("_Color");
                    color.a = value.a;
                }
                material.SetColor("_Color", color);
            }
        }
    }

    bool IsAt(Color color)
    {
        // Only Target's colour is checked, so with Group the children are never compared.
        return AlphaOnly ? TargetColor.a.Equal(color.a) : TargetColor.Equal(color);
    }

    public override bool InOrigin
    {
        get
        {
            // Recomputed on each read; with AlphaOnly, an origin that differs only in rgb still
            // counts as reached.
            if (IsAt(Origin))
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
            if (InOrigin_)
            {
                TargetColor = Origin;

                BackwardFinish();
            }
        }
    }

    public override bool InDestination
    {
        get
        {
            if (IsAt(Destination))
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
                TargetColor = Destination;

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

            // Timer is rebuilt from Target's current colour with the forward curve's start Origin
            // and span Delta.
            Timer = AnimManager.GetTimerColor(TargetColor, Duration, Origin, Delta, Curve);
        }

        return false;
    }

    public override bool StartBackward()
    {
        if (base.StartBackward() == true) return true;

        if (InForward)
        {
            InForward = false;

            Timer = AnimManager.GetTimerColor(TargetColor, Duration, Destination, new Color(-Delta.r, -Delta.g, -Delta.b, -Delta.a), Curve);
        }

        return false;
    }

    public override bool DoForward()
    {
        // A destroyed renderer ends the tween without finish events.
        if (Target == null)
        {
            return true;
        }

        Timer += Time.deltaTime;

        // Finishing writes the exact Destination through TargetColor, so the group and AlphaOnly
        // rules apply to the last value too.
        if (Timer > Duration)
        {
            InDestination = true;
            OnForwardFinish?.Invoke();
            SetLoop(EventType.ForwardFinish);
            return true;
        }

        TargetColor = Func(Timer, Duration, Origin, Delta);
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

        // Backward samples start at Destination and use Delta negated channel by channel.
        TargetColor = Func(Timer, Duration, Destination, new Color(-Delta.r, -Delta.g, -Delta.b, -Delta.a));
        return false;
    }
}

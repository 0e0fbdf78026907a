/*
 * Static registry and easing math for the animation system. Per-key tables keep one Shake, move,
 * zoom, stream or tween object per Transform, Renderer, AudioSource, MaterialUnit or MeshFilter.
 * The Create methods build a new object for a key, pausing and overwriting any entry already held
 * for it. The For, Bac, ReFor and ReBac methods fetch that object and call StartForward,
 * StartBackward, ReForward or ReBackward, throwing when nothing was registered; the Get methods
 * return null instead. Linear, EaseOutQuad and their shake forms do the interpolation; InitAtOnce
 * must register them by Curve before any GetTimer call, since those look them up by Curve to turn
 * a current value back into elapsed time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Every table and list here is static, so all AnimManager instances share one set of registries;
/// Update and InitAtOnce are the only instance members with behaviour.
/// </summary>
public class AnimManager : Regist
{
    /// <summary>
    /// Items stepped by Update through DoForward, once per Update call; an item stays in the list
    /// until its DoForward returns true.
    /// </summary>
    public static List<MoveRoot> MoveForList = new List<MoveRoot>();
    /// <summary>
    /// Backward counterpart of MoveForList: Update steps each item through DoBackward and drops it
    /// once that returns true.
    /// </summary>
    public static List<MoveRoot> MoveBacList = new List<MoveRoot>();

    /// <summary>
    /// Curve-to-inverse tables used by GetTimerVec, GetTimerFloat and GetTimerColor to turn a value
    /// back into a time; filled in InitAtOnce.
    /// </summary>
    public static Dictionary<Curve, TimerFunction> TimerFunctionDic = new Dictionary<Curve, TimerFunction>();
    /// <summary>
    /// Shake tables in three forms; InitAtOnce adds the same method-group names to each of them,
    /// and C# binds whichever overload matches that table's delegate type.
    /// </summary>
    public static Dictionary<Curve, ShakeFunctionF> ShakeFuncDicF = new Dictionary<Curve, ShakeFunctionF>();
    public static Dictionary<Curve, ShakeFunctionC> ShakeFuncDicC = new Dictionary<Curve, ShakeFunctionC>();
    public static Dictionary<Curve, ShakeFunctionV> ShakeFuncDicV = new Dictionary<Curve, ShakeFunctionV>();
    /// <summary>
    /// Interpolation tables in three forms, filled like the shake tables with the Linear and
    /// EaseOutQuad method groups; only those two Curve values are ever added here.
    /// </summary>
    public static Dictionary<Curve, CurveFunctionF> CurveFuncDicF = new Dictionary<Curve, CurveFunctionF>();
    public static Dictionary<Curve, CurveFunctionC> CurveFuncDicC = new Dictionary<Curve, CurveFunctionC>();
    public static Dictionary<Curve, CurveFunctionV> CurveFuncDicV = new Dictionary<Curve, CurveFunctionV>();

    /// <summary>
    /// One Shake per Transform; entries are added or overwritten by CreateShake and reused by
    /// Shake.
    /// </summary>
    public static Dictionary<Transform, Shake> ShakeDic = new Dictionary<Transform, Shake>();
    /// <summary>
    /// One Move2D per Transform, shared by Move2D and MoveOffset2D, so a 2D offset move on a
    /// Transform restarts the same object an absolute 2D move used.
    /// </summary>
    public static Dictionary<Transform, Move2D> MoveDic2D = new Dictionary<Transform, Move2D>();
    public static Dictionary<Transform, Move3D> MoveDic3D = new Dictionary<Transform, Move3D>();
    /// <summary>
    /// Keyed by the camera's Transform, though each Zoom2D is built from the Camera component on
    /// it.
    /// </summary>
    public static Dictionary<Transform, Zoom2D> ZoomDic2D = new Dictionary<Transform, Zoom2D>();
    /// <summary>
    /// Tween tables below are keyed by Transform even when the tween drives a component found on
    /// it, so each Transform holds at most one tween of each kind.
    /// </summary>
    public static Dictionary<Transform, TweenSr> TweenSrDic = new Dictionary<Transform, TweenSr>();
    public static Dictionary<Transform, TweenCG> TweenCgDic = new Dictionary<Transform, TweenCG>();
    public static Dictionary<Transform, TweenGra> TweenGraDic = new Dictionary<Transform, TweenGra>();
    public static Dictionary<Transform, TweenVec> TweenVecDic = new Dictionary<Transform, TweenVec>();
    public static Dictionary<Transform, TweenEuler> TweenEulerDic = new Dictionary<Transform, TweenEuler>();
    public static Dictionary<Transform, TweenFont> TweenFontDic = new Dictionary<Transform, TweenFont>();
    public static Dictionary<Transform, TweenRect> TweenRectDic = new Dictionary<Transform, TweenRect>();
    public static Dictionary<Transform, TweenScale> TweenScaleDic = new Dictionary<Transform, TweenScale>();
    public static Dictionary<Transform, TweenOutline> TweenOutlineDic = new Dictionary<Transform, TweenOutline>();
    public static Dictionary<Transform, TweenNumber> TweenNumberDic = new Dictionary<Transform, TweenNumber>();
    /// <summary>
    /// StreamScale entries are only made by CreateStreamScale; the Stream methods throw for a
    /// Transform that has none.
    /// </summary>
    public static Dictionary<Transform, StreamScale> StreamScaleDic = new Dictionary<Transform, StreamScale>();
    /// <summary>
    /// Keyed by the Renderer itself rather than its Transform.
    /// </summary>
    public static Dictionary<Renderer, TweenRenderer> TweenRendererDic = new Dictionary<Renderer, TweenRenderer>();
    /// <summary>
    /// Keyed by AudioSource; the Transform overloads resolve the AudioSource first so both kinds of
    /// call reach the same entry.
    /// </summary>
    public static Dictionary<AudioSource, TweenAudio> TweenAudioDic = new Dictionary<AudioSource, TweenAudio>();
    /// <summary>
    /// Two separate tables share MaterialUnit keys, so one MaterialUnit can hold a colour tween and
    /// a float tween at the same time.
    /// </summary>
    public static Dictionary<MaterialUnit, TweenMatColor> TweenMatColorDic = new Dictionary<MaterialUnit, TweenMatColor>();
    public static Dictionary<MaterialUnit, TweenMatFloat> TweenMatFloatDic = new Dictionary<MaterialUnit, TweenMatFloat>();

    public static Dictionary<MeshFilter, TweenGrayMesh> TweenGrayMeshDic = new Dictionary<MeshFilter, TweenGrayMesh>();

    public AnimManager()
    {
    }

    /// <summary>
    /// Steps both shared lists by one step each, forward items first and then backward ones. Count
    /// is read again on every pass, so an item added to a list during a step is reached in this
    /// same Update.
    /// </summary>
    public void Update()
    {
        for (int i = 0; i < MoveForList.Count; i++)
        {
            MoveRoot root = MoveForList[i];
            // True from DoForward means this item has finished and must leave the list; false
            // keeps it for the next Update.
            if (root.DoForward())
            {
                // Remove takes out the first equal entry and reports whether it found one; the
                // index is stepped back only when the list really shrank.
                if (MoveForList.Remove(root))
                {
                    // Removing shifts later items down one slot, so stepping back lets the loop's
                    // i++ land on the item that moved into slot i. Example: with [A, B, C], A
                    // finishing at i = 0 leaves [B, C]; i goes to -1 and then 0, so B is processed
                    // next rather than skipped.
                    i--;
                }
            }
        }
        // Same pattern for items run backward, with DoBackward deciding when an item is done.
        for (int i = 0; i < MoveBacList.Count; i++)
        {
            MoveRoot root = MoveBacList[i];
            if (root.DoBackward())
            {
                if (MoveBacList.Remove(root))
                {
                    i--;
                }
            }
        }
    }

    /// <summary>
    /// Registers the curve functions and enables the component. When the base call returns true,
    /// that result is passed back and none of the registrations run, so the tables are filled only
    /// on the path where the base reports false.
    /// </summary>
    public override bool InitAtOnce()
    {
        if (base.InitAtOnce())
        {
            return true;
        }
        // Dictionary.Add throws on a key already present, so these lines can succeed only once per
        // run; each Curve ends up with exactly one function per table.
        TimerFunctionDic.Add(Curve.Linear, LinearTimer);
        TimerFunctionDic.Add(Curve.EaseOutQuad, EaseOutQuadTimer);
        // Same method-group name goes into all three shake tables; overload resolution against
        // each table's delegate type picks the float, Color or Vector3 form.
        ShakeFuncDicF.Add(Curve.Linear, ShakeLinear);
        ShakeFuncDicF.Add(Curve.EaseOutQuad, ShakeEaseOutQuad);
        ShakeFuncDicC.Add(Curve.Linear, ShakeLinear);
        ShakeFuncDicC.Add(Curve.EaseOutQuad, ShakeEaseOutQuad);
        ShakeFuncDicV.Add(Curve.Linear, ShakeLinear);
        ShakeFuncDicV.Add(Curve.EaseOutQuad, ShakeEaseOutQuad);
        // Only Linear and EaseOutQuad are registered. Any other Curve value has no entry, and the
        // indexer lookups in the GetTimer methods throw KeyNotFoundException for it.
        CurveFuncDicF.Add(Curve.Linear, Linear);
        CurveFuncDicF.Add(Curve.EaseOutQuad, EaseOutQuad);
        CurveFuncDicC.Add(Curve.Linear, Linear);
        CurveFuncDicC.Add(Curve.EaseOutQuad, EaseOutQuad);
        CurveFuncDicV.Add(Curve.Linear, Linear);
        CurveFuncDicV.Add(Curve.EaseOutQuad, EaseOutQuad);
        // Enabled only after every table above has been filled.
        base.enabled = true;
        return false;
    }

    /// <summary>
    /// Inverse of Linear: solves value = delta * timer / duration + start for timer, giving how far
    /// into duration a value lies. Example: start 0, delta 10, duration 2 and value 5 give (5 - 0)
    /// * 2 / 10 = 1. A zero delta divides by zero here, which is why the vector and colour GetTimer
    /// forms pick a channel with non-zero delta first.
    /// </summary>
    public static float LinearTimer(float value, float duration, float start, float delta)
    {
        return (value - start) * duration / delta;
    }

    /// <summary>
    /// Inverse of EaseOutQuad. With p = (value - start) / delta, EaseOutQuad gives p = 2u - u² for
    /// u = timer / duration. The root of u² - 2u + p = 0 lying in 0..1 is u = 1 - sqrt(1 - p),
    /// written here as (2 - sqrt(4 - 4p)) / 2, then scaled by duration. Example: p = 0.75 gives (2
    /// - 1) / 2 = 0.5, so half of duration. For p above 1 the root is of a negative number and
    /// Mathf.Sqrt yields NaN.
    /// </summary>
    public static float EaseOutQuadTimer(float value, float duration, float start, float delta)
    {
        return (2 - Mathf.Sqrt(4 - 4 * (value - start) / delta)) / 2 * duration;
    }

    /// <summary>
    /// Damped oscillation around start built from Linear pieces. duration is split into repeat
    /// cycles of four equal slots, and cycle k has amplitude strength / (k + 1), so swings shrink
    /// to 1, 1/2, 1/3 of strength. Within a cycle the value goes start to start + amp in one slot,
    /// down to start - amp over two slots, and back to start in the last, so every cycle begins and
    /// ends at start.
    /// </summary>
    public static float ShakeLinear(float timer, float duration, int repeat, float start, float strength)
    {
        // Length of one slot. Example: duration 4 and repeat 2 give 4 / 8 = 0.5, so cycle 0 spans
        // 0..2 and cycle 1 spans 2..4.
        float duration2 = duration / (4 * repeat);
        // i counts slots and advances four per cycle, so i / 4 is the exact cycle index under
        // integer division. Example with slots of 0.5: timer 2.25 is past all four slots of cycle
        // 0, which end at 2.0, so the loop moves on to i = 4 and lands in the first slot of cycle
        // 1, where amp is strength / 2.
        for (int i = 0; i < repeat * 4; i += 4)
        {
            // Past the end the shake has settled at start. This check sits inside the loop, so it
            // is never reached when the loop body does not run.
            if (timer > duration)
            {
                return start;
            }
            // First slot: timer is rebased to the start of the slot and the value rises from start
            // by amp. Example with duration 4, repeat 2, strength 1: timer 0.25 lands here in
            // cycle 0, and Linear(0.25, 0.5, 0, 1) gives 0.5.
            if (timer <= (i + 1) * duration2)
            {
                timer -= i * duration2;
                return Linear(timer, duration2, start, strength / (i / 4 + 1));
            }
            // Middle two slots: from the peak down through start to the trough, a change of -2 *
            // amp over twice the slot length. Example: timer 1.0 rebased by 0.5 gives Linear(0.5,
            // 1, 1, -2) = 0, the crossing back through start.
            if (timer <= (i + 3) * duration2)
            {
                timer -= (i + 1) * duration2;
                return Linear(timer, 2 * duration2, start + strength / (i / 4 + 1), -2 * strength / (i / 4 + 1));
            }
            // Last slot: climbs from the trough back to start. Example: timer 1.75 rebased by 1.5
            // gives Linear(0.25, 0.5, -1, 1) = -0.5.
            if (timer <= (i + 4) * duration2)
            {
                timer -= (i + 3) * duration2;
                return Linear(timer, duration2, start - strength / (i / 4 + 1), strength / (i / 4 + 1));
            }
        }
        // Reached only when no slot matched, as when repeat is zero or less and the loop body
        // never runs.
        throw new Exception();
    }

    /// <summary>
    /// Colour form of the same slot layout and decay. Unity's Color operators divide, add and scale
    /// all four channels, so r, g, b and a each swing around start by their own share of strength.
    /// A channel with zero strength stays at its start value.
    /// </summary>
    public static Color ShakeLinear(float timer, float duration, int repeat, Color start, Color strength)
    {
        float duration2 = duration / (4 * repeat);
        for (int i = 0; i < repeat * 4; i += 4)
        {
            if (timer > duration)
            {
                return start;
            }
            if (timer <= (i + 1) * duration2)
            {
                timer -= i * duration2;
                return Linear(timer, duration2, start, strength / (i / 4 + 1));
            }
            if (timer <= (i + 3) * duration2)
            {
                timer -= (i + 1) * duration2;
                return Linear(timer, 2 * duration2, start + strength / (i / 4 + 1), -2 * strength / (i / 4 + 1));
            }
            if (timer <= (i + 4) * duration2)
            {
                timer -= (i + 3) * duration2;
                return Linear(timer, duration2, start - strength / (i / 4 + 1), strength / (i / 4 + 1));
            }
        }
        throw new Exception();
    }

    /// <summary>
    /// Vector3 form. Each axis of strength sets that axis's swing, so a strength of (1, 0, 0)
    /// shakes only x while y and z stay at start throughout.
    /// </summary>
    public static Vector3 ShakeLinear(float timer, float duration, int repeat, Vector3 start, Vector3 strength)
    {
        float duration2 = duration / (4 * repeat);
        for (int i = 0; i < repeat * 4; i += 4)
        {
            if (timer > duration)
            {
                return start;
            }
            if (timer <= (i + 1) * duration2)
            {
                timer -= i * duration2;
                return Linear(timer, duration2, start, strength / (i / 4 + 1));
            }
            if (timer <= (i + 3) * duration2)
            {
                timer -= (i + 1) * duration2;
                return Linear(timer, 2 * duration2, start + strength / (i / 4 + 1), -2 * strength / (i / 4 + 1));
            }
            if (timer <= (i + 4) * duration2)
            {
                timer -= (i + 3) * duration2;
                return Linear(timer, duration2, start - strength / (i / 4 + 1), strength / (i / 4 + 1));
            }
        }
        throw new Exception();
    }

    /// <summary>
    /// Same four-slot, decaying layout as ShakeLinear, but each leg is eased by EaseOutQuad, so it
    /// moves fast at its beginning and slows into its end point. Slot boundaries fall at the same
    /// times, so peaks and troughs are reached at the same moments as in the linear shake.
    /// </summary>
    public static float ShakeEaseOutQuad(float timer, float duration, int repeat, float start, float strength)
    {
        float duration2 = duration / (4 * repeat);
        for (int i = 0; i < repeat * 4; i += 4)
        {
            if (timer > duration)
            {
                return start;
            }
            if (timer <= (i + 1) * duration2)
            {
                timer -= i * duration2;
                // Example with slots of 0.5 and strength 1: timer 0.25 gives u = 0.5 and
                // EaseOutQuad yields 0.75, against 0.5 from the linear shake at the same moment.
                return EaseOutQuad(timer, duration2, start, strength / (i / 4 + 1));
            }
            if (timer <= (i + 3) * duration2)
            {
                timer -= (i + 1) * duration2;
                // Peak to trough is one eased segment, so the value slows only near the trough and
                // passes through start at speed.
                return EaseOutQuad(timer, 2 * duration2, start + strength / (i / 4 + 1), -2 * strength / (i / 4 + 1));
            }
            if (timer <= (i + 4) * duration2)
            {
                timer -= (i + 3) * duration2;
                return EaseOutQuad(timer, duration2, start - strength / (i / 4 + 1), strength / (i / 4 + 1));
            }
        }
        throw new Exception();
    }

    /// <summary>
    /// Colour form of the eased shake, easing each channel with the same timing; channels with zero
    /// strength keep their start values.
    /// </summary>
    public static Color ShakeEaseOutQuad(float timer, float duration, int repeat, Color start, Color strength)
    {
        float duration2 = duration / (4 * repeat);
        for (int i = 0; i < repeat * 4; i += 4)
        {
            if (timer > duration)
            {
                return start;
            }
            if (timer <= (i + 1) * duration2)
            {
                timer -= i * duration2;
                return EaseOutQuad(timer, duration2, start, strength / (i / 4 + 1));
            }
            if (timer <= (i + 3) * duration2)
            {
                timer -= (i + 1) * duration2;
                return EaseOutQuad(timer, 2 * duration2, start + strength / (i / 4 + 1), -2 * strength / (i / 4 + 1));
            }
            if (timer <= (i + 4) * duration2)
            {
                timer -= (i + 3) * duration2;
                return EaseOutQuad(timer, duration2, start - strength / (i / 4 + 1), strength / (i / 4 + 1));
            }
        }
        throw new Exception();
    }

    /// <summary>
    /// Vector3 form of the eased shake; each axis swings by its own strength component and all axes
    /// peak together.
    /// </summary>
    public static Vector3 ShakeEaseOutQuad(float timer, float duration, int repeat, Vector3 start, Vector3 strength)
    {
        float duration2 = duration / (4 * repeat);
        for (int i = 0; i < repeat * 4; i += 4)
        {
            if (timer > duration)
            {
                return start;
            }
            if (timer <= (i + 1) * duration2)
            {
                timer -= i * duration2;
                return EaseOutQuad(timer, duration2, start, strength / (i / 4 + 1));
            }
            if (timer <= (i + 3) * duration2)
            {
                timer -= (i + 1) * duration2;
                return EaseOutQuad(timer, 2 * duration2, start + strength / (i / 4 + 1), -2 * strength / (i / 4 + 1));
            }
            if (timer <= (i + 4) * duration2)
            {
                timer -= (i + 3) * duration2;
                return EaseOutQuad(timer, duration2, start - strength / (i / 4 + 1), strength / (i / 4 + 1));
            }
        }
        throw new Exception();
    }

    /// <summary>
    /// Straight-line interpolation from start by delta over duration. From timer ≥ duration on it
    /// returns exactly start + delta, so callers can overshoot the time without overshooting the
    /// value. A negative timer is not clamped and extrapolates before start. Example: timer 1,
    /// duration 4, start 2, delta 8 give 8 * 1 / 4 + 2 = 4.
    /// </summary>
    public static float Linear(float timer, float duration, float start, float delta)
    {
        if (timer >= duration)
        {
            return start + delta;
        }
        // A duration that Equal matches against zero with tolerance 0.0005 jumps straight to the
        // end value rather than dividing by a near-zero duration.
        if (duration.Equal(0f, 0.0005f))
        {
            return delta + start;
        }
        return delta * timer / duration + start;
    }

    /// <summary>
    /// Interpolates each channel with the float overload using one shared timer and duration, so
    /// all four channels reach their end values together.
    /// </summary>
    public static Color Linear(float timer, float duration, Color start, Color delta)
    {
        return new Color(
            Linear(timer, duration, start.r, delta.r),
            Linear(timer, duration, start.g, delta.g),
            Linear(timer, duration, start.b, delta.b),
            Linear(timer, duration, start.a, delta.a));
    }

    /// <summary>
    /// Per-axis interpolation with the float overload; each axis is clamped at the end on its own,
    /// so all three finish together at start + delta.
    /// </summary>
    public static Vector3 Linear(float timer, float duration, Vector3 start, Vector3 delta)
    {
        return new Vector3(
            Linear(timer, duration, start.x, delta.x),
            Linear(timer, duration, start.y, delta.y),
            Linear(timer, duration, start.z, delta.z));
    }

    /// <summary>
    /// Quadratic ease-out: with u = timer / duration the result is start + delta * u * (2 - u),
    /// full speed at u = 0 and zero speed at u = 1. Example: u = 0.5 gives start + 0.75 * delta,
    /// and u = 0.9 gives start + 0.99 * delta. Past the end it clamps to start + delta, like
    /// Linear.
    /// </summary>
    public static float EaseOutQuad(float timer, float duration, float start, float delta)
    {
        if (timer >= duration)
        {
            return start + delta;
        }
        if (duration.Equal(0f, 0.0005f))
        {
            return delta + start;
        }
        // Normalising is only reached after the zero-duration guard above has returned, so this
        // division does not see a near-zero duration.
        timer /= duration;
        // -delta * u * (u - 2) equals delta * u * (2 - u); at u = 1 it is exactly delta.
        return -delta * timer * (timer - 2) + start;
    }

    /// <summary>
    /// Eases each channel with the float overload so all four share the same timing.
    /// </summary>
    public static Color EaseOutQuad(float timer, float duration, Color start, Color delta)
    {
        return new Color(
            EaseOutQuad(timer, duration, start.r, delta.r),
            EaseOutQuad(timer, duration, start.g, delta.g),
            EaseOutQuad(timer, duration, start.b, delta.b),
            EaseOutQuad(timer, duration, start.a, delta.a));
    }

    /// <summary>
    /// Per-axis ease-out; a zero axis of delta leaves that axis at start.
    /// </summary>
    public static Vector3 EaseOutQuad(float timer, float duration, Vector3 start, Vector3 delta)
    {
        return new Vector3(
            EaseOutQuad(timer, duration, start.x, delta.x),
            EaseOutQuad(timer, duration, start.y, delta.y),
            EaseOutQuad(timer, duration, start.z, delta.z));
    }

    /// <summary>
    /// Starts a shake on target, reusing its registered Shake when there is one and otherwise
    /// creating and registering one; either way StartShake gets the new settings, and the object is
    /// returned so the caller can keep a handle. StartShake takes repeat before duration, the
    /// reverse of this method's parameter order.
    /// </summary>
    public static Shake Shake(Transform target, float duration, int repeat, Vector3 strength, Curve curve)
    {
        Shake shake;
        if (ShakeDic.TryGetValue(target, out shake))
        {
            shake.StartShake(repeat, duration, strength, curve);
        }
        else
        {
            // CreateShake adds the entry to ShakeDic, so later calls for this target take the
            // reuse branch above.
            shake = CreateShake(target);
            shake.StartShake(repeat, duration, strength, curve);
        }
        return shake;
    }

    /// <summary>
    /// Starts a 2D move toward destination, keeping target's current z so only x and y change. The
    /// z is read from localPosition or position to match local, the space StartMove is told to use.
    /// An existing Move2D is restarted in place; otherwise one is created and registered first.
    /// </summary>
    public static Move2D Move2D(Transform target, Vector3 destination, float duration, bool local, Curve curve)
    {
        Move2D move;
        if (local)
        {
            // Example: with local true and localPosition.z = -1, a destination of (3, 4, 10)
            // becomes (3, 4, -1).
            destination.z = target.localPosition.z;
        }
        else
        {
            destination.z = target.position.z;
        }
        if (MoveDic2D.TryGetValue(target, out move))
        {
            move.StartMove(destination, duration, local, curve);
        }
        else
        {
            move = CreateMove2D(target);
            move.StartMove(destination, duration, local, curve);
        }
        return move;
    }

    /// <summary>
    /// 3D form of Move2D: destination is used as given, z included, in the space chosen by local;
    /// the Move3D is reused or created the same way.
    /// </summary>
    public static Move3D Move3D(Transform target, Vector3 destination, float duration, bool local, Curve curve)
    {
        Move3D move;
        if (MoveDic3D.TryGetValue(target, out move))
        {
            move.StartMove(destination, duration, local, curve);
        }
        else
        {
            move = CreateMove3D(target);
            move.StartMove(destination, duration, local, curve);
        }
        return move;
    }

    /// <summary>
    /// Moves by offset from where target is now rather than to a fixed point. The current position
    /// is read once here, so the destination is fixed at call time even if target moves before the
    /// move starts. offset.z is dropped by restoring the current z. Example: position (1, 2, 5)
    /// plus offset (3, 0, 7) gives destination (4, 2, 5).
    /// </summary>
    public static Move2D MoveOffset2D(Transform target, Vector3 offset, float duration, bool local, Curve curve)
    {
        Move2D move;
        Vector3 destination;
        if (local)
        {
            destination = target.localPosition + offset;
            destination.z = target.localPosition.z;
        }
        else
        {
            destination = target.position + offset;
            destination.z = target.position.z;
        }
        if (MoveDic2D.TryGetValue(target, out move))
        {
            move.StartMove(destination, duration, local, curve);
        }
        else
        {
            move = CreateMove2D(target);
            move.StartMove(destination, duration, local, curve);
        }
        return move;
    }

    /// <summary>
    /// 3D offset move: destination is the current position plus the whole offset, z included.
    /// Example: localPosition (1, 2, 5) with offset (0, 0, -2) and local true gives (1, 2, 3).
    /// </summary>
    public static Move3D MoveOffset3D(Transform target, Vector3 offset, float duration, bool local, Curve curve)
    {
        Move3D move;
        Vector3 destination;
        if (local)
        {
            destination = target.localPosition + offset;
        }
        else
        {
            destination = target.position + offset;
        }
        if (MoveDic3D.TryGetValue(target, out move))
        {
            move.StartMove(destination, duration, local, curve);
        }
        else
        {
            move = CreateMove3D(target);
            move.StartMove(destination, duration, local, curve);
        }
        return move;
    }

    /// <summary>
    /// Starts a zoom from origin to destination over duration, reusing the Zoom2D registered for
    /// target or creating one. stay and zoom are passed to StartZoom unchanged.
    /// </summary>
    public static Zoom2D Zoom2D(Transform target, float origin, float destination, float duration, float stay, Transform zoom, Curve curve)
    {
        Zoom2D amp2D;
        if (ZoomDic2D.TryGetValue(target, out amp2D))
        {
            amp2D.StartZoom(origin, destination, duration, stay, zoom, curve);
        }
        else
        {
            amp2D = CreateZoom2D(target);
            amp2D.StartZoom(origin, destination, duration, stay, zoom, curve);
        }
        return amp2D;
    }

    /// <summary>
    /// Overload that takes the origin from the Camera's orthographicSize at call time, so the zoom
    /// starts from the camera's present size. target must carry a Camera, since its size is read on
    /// both branches.
    /// </summary>
    public static Zoom2D Zoom2D(Transform target, float destination, float duration, float stay, Transform zoom, Curve curve)
    {
        Zoom2D amp2D;
        Camera camera = target.GetComponent<Camera>();
        if (ZoomDic2D.TryGetValue(target, out amp2D))
        {
            amp2D.StartZoom(camera.orthographicSize, destination, duration, stay, zoom, curve);
        }
        else
        {
            amp2D = CreateZoom2D(target);
            amp2D.StartZoom(camera.orthographicSize, destination, duration, stay, zoom, curve);
        }
        return amp2D;
    }

    /// <summary>
    /// Starts the registered StreamScale forward. There is no create path here: CreateStreamScale
    /// must already have registered one for target, or a bare Exception is thrown.
    /// </summary>
    public static StreamScale StreamForScale(Transform target)
    {
        StreamScale tween;
        if (StreamScaleDic.TryGetValue(target, out tween))
        {
            tween.StartForward();
        }
        else
        {
            throw new Exception();
        }
        return tween;
    }

    /// <summary>
    /// Backward counterpart of StreamForScale, with the same requirement that CreateStreamScale ran
    /// for target first.
    /// </summary>
    public static StreamScale StreamBacScale(Transform target)
    {
        StreamScale tween;
        if (StreamScaleDic.TryGetValue(target, out tween))
        {
            tween.StartBackward();
        }
        else
        {
            throw new Exception();
        }
        return tween;
    }

    /// <summary>
    /// Calls ReForward on an existing StreamScale; throws when target has none registered.
    /// </summary>
    public static StreamScale StreamReForScale(Transform target)
    {
        StreamScale tween;
        if (StreamScaleDic.TryGetValue(target, out tween))
        {
            tween.ReForward();
        }
        else
        {
            throw new Exception();
        }
        return tween;
    }

    /// <summary>
    /// Calls ReBackward on an existing StreamScale; an unregistered target throws rather than
    /// returning null as GetStreamScale would.
    /// </summary>
    public static StreamScale StreamReBacScale(Transform target)
    {
        StreamScale tween;
        if (StreamScaleDic.TryGetValue(target, out tween))
        {
            tween.ReBackward();
        }
        else
        {
            throw new Exception();
        }
        return tween;
    }

    /// <summary>
    /// Starts the TweenSr registered for target forward and returns it. CreateTweenSr must have run
    /// for this Transform first; an unknown target throws rather than building a tween with guessed
    /// values.
    /// </summary>
    public static TweenSr TweenForSr(Transform target)
    {
        TweenSr tween;
        if (TweenSrDic.TryGetValue(target, out tween))
        {
            tween.StartForward();
        }
        else
        {
            throw new Exception();
        }
        return tween;
    }

    /// <summary>
    /// Looks up by the Renderer itself, matching how CreateTweenRenderer registers entries, and
    /// starts it forward; throws when none exists.
    /// </summary>
    public static TweenRenderer TweenForRenderer(Renderer target)
    {
        TweenRenderer tween;
        if (TweenRendererDic.TryGetValue(target, out tween))
        {
            tween.StartForward();
        }
        else
        {
            throw new Exception();
        }
        return tween;
    }

    /// <summary>
    /// Forward start for the TweenCG that CreateTweenCG registered under this Transform; throws for
    /// any other Transform.
    /// </summary>
    public static TweenCG TweenForCG(Transform target)
    {
        TweenCG tween;
        if (TweenCgDic.TryGetValue(target, out tween))
        {
            tween.StartForward();
        }
        else
        {
            throw new Exception();
        }
        return tween;
    }

    /// <summary>
    /// Forward start for a registered TweenGra; on a missing entry this form throws with no
    /// message, while TweenBacGra includes target.name.
    /// </summary>
    public static TweenGra TweenForGra(Transform target)
    {
        TweenGra tween;
        if (TweenGraDic.TryGetValue(target, out tween))
        {
            tween.StartForward();
        }
        else
        {
            throw new Exception();
        }
        return tween;
    }

    /// <summary>
    /// Forward start for the rotation tween made by CreateTweenEuler; throws if none was made for
    /// target.
    /// </summary>
    public static TweenEuler TweenForEuler(Transform target)
    {
        TweenEuler tween;
        if (TweenEulerDic.TryGetValue(target, out tween))
        {
            tween.StartForward();
        }
        else
        {
            throw new Exception();
        }
        return tween;
    }

    /// <summary>
    /// Forward start for the TweenVec registered by any of the CreateTweenVec2D, CreateTweenVec3D
    /// or offset methods. They all write TweenVecDic, so the most recent of them for a Transform is
    /// the one started.
    /// </summary>
    public static TweenVec TweenForVec(Transform target)
    {
        TweenVec tween;
        if (TweenVecDic.TryGetValue(target, out tween))
        {
            tween.StartForward();
        }
        else
        {
            throw new Exception();
        }
        return tween;
    }

    /// <summary>
    /// Forward start for a font-size tween; needs CreateTweenFont to have run for target, otherwise
    /// throws.
    /// </summary>
    public static TweenFont TweenForFont(Transform target)
    {
        TweenFont tween;
        if (TweenFontDic.TryGetValue(target, out tween))
        {
            tween.StartForward();
        }
        else
        {
            throw new Exception();
        }
        return tween;
    }

    /// <summary>
    /// Forward start for a TweenRect; throws when CreateTweenRect was never called for target.
    /// </summary>
    public static TweenRect TweenForRect(Transform target)
    {
        TweenRect tween;
        if (TweenRectDic.TryGetValue(target, out tween))
        {
            tween.StartForward();
        }
        else
        {
            throw new Exception();
        }
        return tween;
    }

    /// <summary>
    /// Forward start for a scale tween; every CreateTweenScale overload shares TweenScaleDic, so
    /// whichever ran last for target is started.
    /// </summary>
    public static TweenScale TweenForScale(Transform target)
    {
        TweenScale tween;
        if (TweenScaleDic.TryGetValue(target, out tween))
        {
            tween.StartForward();
        }
        else
        {
            throw new Exception();
        }
        return tween;
    }

    /// <summary>
    /// Resolves the AudioSource on target before the lookup, because TweenAudioDic is keyed by
    /// AudioSource; this and the AudioSource overload reach the same entry for the same source.
    /// </summary>
    public static TweenAudio TweenForAudio(Transform target)
    {
        TweenAudio tween;
        AudioSource audioSource = target.GetComponent<AudioSource>();
        if (TweenAudioDic.TryGetValue(audioSource, out tween))
        {
            tween.StartForward();
        }
        else
        {
            throw new Exception();
        }
        return tween;
    }

    /// <summary>
    /// Forward start when the caller already holds the AudioSource; throws if no CreateTweenAudio
    /// call registered it.
    /// </summary>
    public static TweenAudio TweenForAudio(AudioSource audioSource)
    {
        TweenAudio tween;
        if (TweenAudioDic.TryGetValue(audioSource, out tween))
        {
            tween.StartForward();
        }
        else
        {
            throw new Exception();
        }
        return tween;
    }

    /// <summary>
    /// Forward start for an Outline colour tween; throws when target has no registered
    /// TweenOutline.
    /// </summary>
    public static TweenOutline TweenForOutline(Transform target)
    {
        TweenOutline tween;
        if (TweenOutlineDic.TryGetValue(target, out tween))
        {
            tween.StartForward();
        }
        else
        {
            throw new Exception();
        }
        return tween;
    }

    /// <summary>
    /// Forward start for a TweenNumber; requires a prior CreateTweenNumber for target.
    /// </summary>
    public static TweenNumber TweenForNumber(Transform target)
    {
        TweenNumber tween;
        if (TweenNumberDic.TryGetValue(target, out tween))
        {
            tween.StartForward();
        }
        else
        {
            throw new Exception();
        }
        return tween;
    }

    /// <summary>
    /// Forward start for the float tween on a MaterialUnit; independent of any colour tween
    /// registered for the same MaterialUnit.
    /// </summary>
    public static TweenMatFloat TweenForMatFloat(MaterialUnit target)
    {
        TweenMatFloat tween;
        if (TweenMatFloatDic.TryGetValue(target, out tween))
        {
            tween.StartForward();
        }
        else
        {
            throw new Exception();
        }
        return tween;
    }

    /// <summary>
    /// Forward start for the colour tween on a MaterialUnit; throws when CreateTweenMatColor has
    /// not registered one.
    /// </summary>
    public static TweenMatColor TweenForMatColor(MaterialUnit target)
    {
        TweenMatColor tween;
        if (TweenMatColorDic.TryGetValue(target, out tween))
        {
            tween.StartForward();
        }
        else
        {
            throw new Exception();
        }
        return tween;
    }

    /// <summary>
    /// Forward start for a TweenGrayMesh keyed by MeshFilter; throws when none exists.
    /// </summary>
    public static TweenGrayMesh TweenForGrayMesh(MeshFilter target)
    {
        TweenGrayMesh tween;
        if (TweenGrayMeshDic.TryGetValue(target, out tween))
        {
            tween.StartForward();
        }
        else
        {
            throw new Exception();
        }
        return tween;
    }

    /// <summary>
    /// Runs the registered TweenSr backward. Same precondition as TweenForSr: CreateTweenSr must
    /// have run for target, or this throws.
    /// </summary>
    public static TweenSr TweenBacSr(Transform target)
    {
        TweenSr tween;
        if (TweenSrDic.TryGetValue(target, out tween))
        {
            tween.StartBackward();
        }
        else
        {
            throw new Exception();
        }
        return tween;
    }

    /// <summary>
    /// Backward start for the TweenRenderer keyed by this Renderer; throws when none was created.
    /// </summary>
    public static TweenRenderer TweenBacRenderer(Renderer target)
    {
        TweenRenderer tween;
        if (TweenRendererDic.TryGetValue(target, out tween))
        {
            tween.StartBackward();
        }
        else
        {
            throw new Exception();
        }
        return tween;
    }

    /// <summary>
    /// Backward start for a TweenCG; fails with a bare Exception for a Transform that CreateTweenCG
    /// never saw.
    /// </summary>
    public static TweenCG TweenBacCG(Transform target)
    {
        TweenCG tween;
        if (TweenCgDic.TryGetValue(target, out tween))
        {
            tween.StartBackward();
        }
        else
        {
            throw new Exception();
        }
        return tween;
    }

    /// <summary>
    /// Backward start for a TweenGra; requires a prior CreateTweenGra for target.
    /// </summary>
    public static TweenGra TweenBacGra(Transform target)
    {
        TweenGra tween;
        if (TweenGraDic.TryGetValue(target, out tween))
        {
            tween.StartBackward();
        }
        else
        {
            // The message carries target.name, so the error identifies which object had no
            // TweenGra.
            throw new Exception(target.name);
        }
        return tween;
    }

    /// <summary>
    /// Backward start for the shared TweenVec entry of target, whichever Create method last wrote
    /// it.
    /// </summary>
    public static TweenVec TweenBacVec(Transform target)
    {
        TweenVec tween;
        if (TweenVecDic.TryGetValue(target, out tween))
        {
            tween.StartBackward();
        }
        else
        {
            // Exception message is target.name, naming the object with no TweenVec registered.
            throw new Exception(target.name);
        }
        return tween;
    }

    /// <summary>
    /// Backward start for a registered rotation tween.
    /// </summary>
    public static TweenEuler TweenBacEuler(Transform target)
    {
        TweenEuler tween;
        if (TweenEulerDic.TryGetValue(target, out tween))
        {
            tween.StartBackward();
        }
        else
        {
            // Message names target so the failing object can be found.
            throw new Exception(target.name);
        }
        return tween;
    }

    /// <summary>
    /// Backward start for a font-size tween; throws if absent.
    /// </summary>
    public static TweenFont TweenBacFont(Transform target)
    {
        TweenFont tween;
        if (TweenFontDic.TryGetValue(target, out tween))
        {
            tween.StartBackward();
        }
        else
        {
            throw new Exception();
        }
        return tween;
    }

    /// <summary>
    /// Backward start for a size tween on a RectTransform; throws if CreateTweenRect never ran for
    /// target.
    /// </summary>
    public static TweenRect TweenBacRect(Transform target)
    {
        TweenRect tween;
        if (TweenRectDic.TryGetValue(target, out tween))
        {
            tween.StartBackward();
        }
        else
        {
            throw new Exception();
        }
        return tween;
    }

    /// <summary>
    /// Backward start for the TweenScale registered for target; throws if there is none.
    /// </summary>
    public static TweenScale TweenBacScale(Transform target)
    {
        TweenScale tween;
        if (TweenScaleDic.TryGetValue(target, out tween))
        {
            tween.StartBackward();
        }
        else
        {
            throw new Exception();
        }
        return tween;
    }

    /// <summary>
    /// Resolves target's AudioSource first, since entries are keyed by AudioSource, then starts
    /// that tween backward.
    /// </summary>
    public static TweenAudio TweenBacAudio(Transform target)
    {
        TweenAudio tween;
        AudioSource audioSource = target.GetComponent<AudioSource>();
        if (TweenAudioDic.TryGetValue(audioSource, out tween))
        {
            tween.StartBackward();
        }
        else
        {
            throw new Exception();
        }
        return tween;
    }

    /// <summary>
    /// Backward start by AudioSource directly; throws when that source has no tween.
    /// </summary>
    public static TweenAudio TweenBacAudio(AudioSource audioSource)
    {
        TweenAudio tween;
        if (TweenAudioDic.TryGetValue(audioSource, out tween))
        {
            tween.StartBackward();
        }
        else
        {
            throw new Exception();
        }
        return tween;
    }

    /// <summary>
    /// Backward start for an Outline colour tween; throws when none is registered.
    /// </summary>
    public static TweenOutline TweenBacOutline(Transform target)
    {
        TweenOutline tween;
        if (TweenOutlineDic.TryGetValue(target, out tween))
        {
            tween.StartBackward();
        }
        else
        {
            throw new Exception();
        }
        return tween;
    }

    /// <summary>
    /// Backward start for a TweenNumber; requires CreateTweenNumber for target beforehand.
    /// </summary>
    public static TweenNumber TweenBacNumber(Transform target)
    {
        TweenNumber tween;
        if (TweenNumberDic.TryGetValue(target, out tween))
        {
            tween.StartBackward();
        }
        else
        {
            throw new Exception();
        }
        return tween;
    }

    /// <summary>
    /// Backward start for a MaterialUnit float tween; throws when none exists.
    /// </summary>
    public static TweenMatFloat TweenBacMatFloat(MaterialUnit target)
    {
        TweenMatFloat tween;
        if (TweenMatFloatDic.TryGetValue(target, out tween))
        {
            tween.StartBackward();
        }
        else
        {
            throw new Exception();
        }
        return tween;
    }

    /// <summary>
    /// Backward start for a MaterialUnit colour tween; throws when none exists.
    /// </summary>
    public static TweenMatColor TweenBacMatColor(MaterialUnit target)
    {
        TweenMatColor tween;
        if (TweenMatColorDic.TryGetValue(target, out tween))
        {
            tween.StartBackward();
        }
        else
        {
            throw new Exception();
        }
        return tween;
    }

    /// <summary>
    /// Backward start for a TweenGrayMesh keyed by MeshFilter; throws if CreateTweenGrayMesh never
    /// ran for target.
    /// </summary>
    public static TweenGrayMesh TweenBacGrayMesh(MeshFilter target)
    {
        TweenGrayMesh tween;
        if (TweenGrayMeshDic.TryGetValue(target, out tween))
        {
            tween.StartBackward();
        }
        else
        {
            throw new Exception();
        }
        return tween;
    }

    /// <summary>
    /// Calls ReForward on the existing TweenSr and returns it; an unregistered target throws.
    /// </summary>
    public static TweenSr TweenReForSr(Transform target)
    {
        TweenSr tween;
        if (TweenSrDic.TryGetValue(target, out tween))
        {
            tween.ReForward();
        }
        else
        {
            throw new Exception();
        }
        return tween;
    }

    /// <summary>
    /// ReForward on the TweenRenderer registered for this Renderer; requires CreateTweenRenderer
    /// first.
    /// </summary>
    public static TweenRenderer TweenReForRenderer(Renderer target)
    {
        TweenRenderer tween;
        if (TweenRendererDic.TryGetValue(target, out tween))
        {
            tween.ReForward();
        }
        else
        {
            throw new Exception();
        }
        return tween;
    }

    /// <summary>
    /// ReForward on a registered TweenCG; throws for an unknown Transform.
    /// </summary>
    public static TweenCG TweenReForCG(Transform target)
    {
        TweenCG tween;
        if (TweenCgDic.TryGetValue(target, out tween))
        {
            tween.ReForward();
        }
        else
        {
            throw new Exception();
        }
        return tween;
    }

    /// <summary>
    /// ReForward on a registered TweenGra; unlike the Bac and ReBac forms, the exception here has
    /// no message.
    /// </summary>
    public static TweenGra TweenReForGra(Transform target)
    {
        TweenGra tween;
        if (TweenGraDic.TryGetValue(target, out tween))
        {
            tween.ReForward();
        }
        else
        {
            throw new Exception();
        }
        return tween;
    }

    /// <summary>
    /// ReForward on the TweenVec entry for target, whichever Create method last replaced it.
    /// </summary>
    public static TweenVec TweenReForVec(Transform target)
    {
        TweenVec tween;
        if (TweenVecDic.TryGetValue(target, out tween))
        {
            tween.ReForward();
        }
        else
        {
            throw new Exception();
        }
        return tween;
    }

    /// <summary>
    /// ReForward on a registered rotation tween; throws if none.
    /// </summary>
    public static TweenEuler TweenReForEuler(Transform target)
    {
        TweenEuler tween;
        if (TweenEulerDic.TryGetValue(target, out tween))
        {
            tween.ReForward();
        }
        else
        {
            throw new Exception();
        }
        return tween;
    }

    /// <summary>
    /// ReForward on a registered font-size tween; throws if none.
    /// </summary>
    public static TweenFont TweenReForFont(Transform target)
    {
        TweenFont tween;
        if (TweenFontDic.TryGetValue(target, out tween))
        {
            tween.ReForward();
        }
        else
        {
            throw new Exception();
        }
        return tween;
    }

    /// <summary>
    /// ReForward on the TweenRect for target; throws if CreateTweenRect never ran for it.
    /// </summary>
    public static TweenRect TweenReForRect(Transform target)
    {
        TweenRect tween;
        if (TweenRectDic.TryGetValue(target, out tween))
        {
            tween.ReForward();
        }
        else
        {
            throw new Exception();
        }
        return tween;
    }

    /// <summary>
    /// ReForward on the TweenScale for target; throws when absent.
    /// </summary>
    public static TweenScale TweenReForScale(Transform target)
    {
        TweenScale tween;
        if (TweenScaleDic.TryGetValue(target, out tween))
        {
            tween.ReForward();
        }
        else
        {
            throw new Exception();
        }
        return tween;
    }

    /// <summary>
    /// Finds the AudioSource on target and calls ReForward on its tween; the lookup key is the
    /// AudioSource, not the Transform.
    /// </summary>
    public static TweenAudio TweenReForAudio(Transform target)
    {
        TweenAudio tween;
        AudioSource audioSource = target.GetComponent<AudioSource>();
        if (TweenAudioDic.TryGetValue(audioSource, out tween))
        {
            tween.ReForward();
        }
        else
        {
            throw new Exception();
        }
        return tween;
    }

    /// <summary>
    /// ReForward for a caller that already holds the AudioSource; throws when none is registered
    /// for it.
    /// </summary>
    public static TweenAudio TweenReForAudio(AudioSource audioSource)
    {
        TweenAudio tween;
        if (TweenAudioDic.TryGetValue(audioSource, out tween))
        {
            tween.ReForward();
        }
        else
        {
            throw new Exception();
        }
        return tween;
    }

    /// <summary>
    /// ReForward on a registered Outline colour tween; throws when absent.
    /// </summary>
    public static TweenOutline TweenReForOutline(Transform target)
    {
        TweenOutline tween;
        if (TweenOutlineDic.TryGetValue(target, out tween))
        {
            tween.ReForward();
        }
        else
        {
            throw new Exception();
        }
        return tween;
    }

    /// <summary>
    /// ReForward on a registered TweenNumber; throws when absent.
    /// </summary>
    public static TweenNumber TweenReForNumber(Transform target)
    {
        TweenNumber tween;
        if (TweenNumberDic.TryGetValue(target, out tween))
        {
            tween.ReForward();
        }
        else
        {
            throw new Exception();
        }
        return tween;
    }

    /// <summary>
    /// ReForward on the MaterialUnit float tween; throws when absent.
    /// </summary>
    public static TweenMatFloat TweenReForMatFloat(MaterialUnit target)
    {
        TweenMatFloat tween;
        if (TweenMatFloatDic.TryGetValue(target, out tween))
        {
            tween.ReForward();
        }
        else
        {
            throw new Exception();
        }
        return tween;
    }

    /// <summary>
    /// ReForward on the MaterialUnit colour tween; throws when absent.
    /// </summary>
    public static TweenMatColor TweenReForMatColor(MaterialUnit target)
    {
        TweenMatColor tween;
        if (TweenMatColorDic.TryGetValue(target, out tween))
        {
            tween.ReForward();
        }
        else
        {
            throw new Exception();
        }
        return tween;
    }

    /// <summary>
    /// Calls ReBackward on the existing TweenSr; the same create-first rule as the other Sr methods
    /// applies.
    /// </summary>
    public static TweenSr TweenReBacSr(Transform target)
    {
        TweenSr tween;
        if (TweenSrDic.TryGetValue(target, out tween))
        {
            tween.ReBackward();
        }
        else
        {
            throw new Exception();
        }
        return tween;
    }

    /// <summary>
    /// ReBackward on the TweenRenderer keyed by this Renderer; throws when there is none.
    /// </summary>
    public static TweenRenderer TweenReBacRenderer(Renderer target)
    {
        TweenRenderer tween;
        if (TweenRendererDic.TryGetValue(target, out tween))
        {
            tween.ReBackward();
        }
        else
        {
            throw new Exception();
        }
        return tween;
    }

    /// <summary>
    /// ReBackward on a registered TweenCG; throws for a Transform without one.
    /// </summary>
    public static TweenCG TweenReBacCG(Transform target)
    {
        TweenCG tween;
        if (TweenCgDic.TryGetValue(target, out tween))
        {
            tween.ReBackward();
        }
        else
        {
            throw new Exception();
        }
        return tween;
    }

    /// <summary>
    /// ReBackward on a registered TweenGra.
    /// </summary>
    public static TweenGra TweenReBacGra(Transform target)
    {
        TweenGra tween;
        if (TweenGraDic.TryGetValue(target, out tween))
        {
            tween.ReBackward();
        }
        else
        {
            // Message is target.name so the object without a TweenGra can be identified.
            throw new Exception(target.name);
        }
        return tween;
    }

    /// <summary>
    /// ReBackward on the shared TweenVec entry for target.
    /// </summary>
    public static TweenVec TweenReBacVec(Transform target)
    {
        TweenVec tween;
        if (TweenVecDic.TryGetValue(target, out tween))
        {
            tween.ReBackward();
        }
        else
        {
            // Message is target.name, naming the object without a TweenVec.
            throw new Exception(target.name);
        }
        return tween;
    }

    /// <summary>
    /// ReBackward on a registered rotation tween.
    /// </summary>
    public static TweenEuler TweenReBacEuler(Transform target)
    {
        TweenEuler tween;
        if (TweenEulerDic.TryGetValue(target, out tween))
        {
            tween.ReBackward();
        }
        else
        {
            // Message is target.name, naming the object without a TweenEuler.
            throw new Exception(target.name);
        }
        return tween;
    }

    /// <summary>
    /// ReBackward on a registered font-size tween; throws when absent.
    /// </summary>
    public static TweenFont TweenReBacFont(Transform target)
    {
        TweenFont tween;
        if (TweenFontDic.TryGetValue(target, out tween))
        {
            tween.ReBackward();
        }
        else
        {
            throw new Exception();
        }
        return tween;
    }

    /// <summary>
    /// ReBackward on the TweenRect for target; throws when absent.
    /// </summary>
    public static TweenRect TweenReBacRect(Transform target)
    {
        TweenRect tween;
        if (TweenRectDic.TryGetValue(target, out tween))
        {
            tween.ReBackward();
        }
        else
        {
            throw new Exception();
        }
        return tween;
    }

    /// <summary>
    /// ReBackward on the TweenScale for target; throws when absent.
    /// </summary>
    public static TweenScale TweenReBacScale(Transform target)
    {
        TweenScale tween;
        if (TweenScaleDic.TryGetValue(target, out tween))
        {
            tween.ReBackward();
        }
        else
        {
            throw new Exception();
        }
        return tween;
    }

    /// <summary>
    /// Resolves target's AudioSource and calls ReBackward on its tween; throws when that source has
    /// none.
    /// </summary>
    public static TweenAudio TweenReBacAudio(Transform target)
    {
        TweenAudio tween;
        AudioSource audioSource = target.GetComponent<AudioSource>();
        if (TweenAudioDic.TryGetValue(audioSource, out tween))
        {
            tween.ReBackward();
        }
        else
        {
            throw new Exception();
        }
        return tween;
    }

    /// <summary>
    /// ReBackward by AudioSource directly; throws when it has no tween.
    /// </summary>
    public static TweenAudio TweenReBacAudio(AudioSource audioSource)
    {
        TweenAudio tween;
        if (TweenAudioDic.TryGetValue(audioSource, out tween))
        {
            tween.ReBackward();
        }
        else
        {
            throw new Exception();
        }
        return tween;
    }

    /// <summary>
    /// ReBackward on a registered Outline colour tween; throws when absent.
    /// </summary>
    public static TweenOutline TweenReBacOutline(Transform target)
    {
        TweenOutline tween;
        if (TweenOutlineDic.TryGetValue(target, out tween))
        {
            tween.ReBackward();
        }
        else
        {
            throw new Exception();
        }
        return tween;
    }

    /// <summary>
    /// ReBackward on a registered TweenNumber; throws when absent.
    /// </summary>
    public static TweenNumber TweenReBacNumber(Transform target)
    {
        TweenNumber tween;
        if (TweenNumberDic.TryGetValue(target, out tween))
        {
            tween.ReBackward();
        }
        else
        {
            throw new Exception();
        }
        return tween;
    }

    /// <summary>
    /// ReBackward on the MaterialUnit float tween; throws when absent.
    /// </summary>
    public static TweenMatFloat TweenReBacMatFloat(MaterialUnit target)
    {
        TweenMatFloat tween;
        if (TweenMatFloatDic.TryGetValue(target, out tween))
        {
            tween.ReBackward();
        }
        else
        {
            throw new Exception();
        }
        return tween;
    }

    /// <summary>
    /// ReBackward on the MaterialUnit colour tween; throws when absent.
    /// </summary>
    public static TweenMatColor TweenReBacMatColor(MaterialUnit target)
    {
        TweenMatColor tween;
        if (TweenMatColorDic.TryGetValue(target, out tween))
        {
            tween.ReBackward();
        }
        else
        {
            throw new Exception();
        }
        return tween;
    }

    /// <summary>
    /// Recovers elapsed time on the curve from a current vector value by inverting one axis only:
    /// the first of x, y, z whose delta Equal does not match zero within 0.0005. The result assumes
    /// all axes sit at the same point of the curve. Example: start (0, 0, 0), delta (0, 4, 0),
    /// value (9, 2, 9), duration 1 and Linear: x is skipped, y gives (2 - 0) * 1 / 4 = 0.5, and the
    /// x and z values are never read.
    /// </summary>
    public static float GetTimerVec(Vector3 value, float duration, Vector3 start, Vector3 delta, Curve curve)
    {
        if (!delta.x.Equal(0f, 0.0005f))
        {
            // Indexing TimerFunctionDic throws KeyNotFoundException for a Curve that InitAtOnce
            // did not register.
            return TimerFunctionDic[curve](value.x, duration, start.x, delta.x);
        }
        if (!delta.y.Equal(0f, 0.0005f))
        {
            return TimerFunctionDic[curve](value.y, duration, start.y, delta.y);
        }
        if (!delta.z.Equal(0f, 0.0005f))
        {
            return TimerFunctionDic[curve](value.z, duration, start.z, delta.z);
        }
        // Every axis of delta is at or near zero, so no axis can be inverted without dividing by
        // zero.
        throw new Exception();
    }

    /// <summary>
    /// Single-value form: delta goes straight to the timer function, with none of the near-zero
    /// check the vector and colour forms make.
    /// </summary>
    public static float GetTimerFloat(float value, float duration, float start, float delta, Curve curve)
    {
        return TimerFunctionDic[curve](value, duration, start, delta);
    }

    /// <summary>
    /// Colour form of GetTimerVec, trying r, g, b and then a, and inverting the first channel whose
    /// delta is not near zero. Example: a fade that changes only alpha has zero delta in r, g and
    /// b, so alpha is the channel inverted.
    /// </summary>
    public static float GetTimerColor(Color value, float duration, Color start, Color delta, Curve curve)
    {
        if (!delta.r.Equal(0f, 0.0005f))
        {
            return TimerFunctionDic[curve](value.r, duration, start.r, delta.r);
        }
        if (!delta.g.Equal(0f, 0.0005f))
        {
            return TimerFunctionDic[curve](value.g, duration, start.g, delta.g);
        }
        if (!delta.b.Equal(0f, 0.0005f))
        {
            return TimerFunctionDic[curve](value.b, duration, start.b, delta.b);
        }
        if (!delta.a.Equal(0f, 0.0005f))
        {
            return TimerFunctionDic[curve](value.a, duration, start.a, delta.a);
        }
        // All four channel deltas are at or near zero, leaving no channel to invert.
        throw new Exception();
    }

    /// <summary>
    /// Returns the registered Shake or null; unlike the Shake method, it never creates one.
    /// </summary>
    public static Shake GetShake(Transform target)
    {
        Shake shake;
        if (ShakeDic.TryGetValue(target, out shake))
        {
            return shake;
        }
        return null;
    }

    /// <summary>
    /// Returns the registered Move2D or null, without creating one.
    /// </summary>
    public static Move2D GetMove2D(Transform target)
    {
        Move2D move;
        if (MoveDic2D.TryGetValue(target, out move))
        {
            return move;
        }
        return null;
    }

    /// <summary>
    /// Returns the registered Move3D or null, without creating one.
    /// </summary>
    public static Move3D GetMove3D(Transform target)
    {
        Move3D move;
        if (MoveDic3D.TryGetValue(target, out move))
        {
            return move;
        }
        return null;
    }

    /// <summary>
    /// Returns the Zoom2D registered under the camera's Transform, or null.
    /// </summary>
    public static Zoom2D GetZoom2D(Transform target)
    {
        Zoom2D amp2D;
        if (ZoomDic2D.TryGetValue(target, out amp2D))
        {
            return amp2D;
        }
        return null;
    }

    /// <summary>
    /// Lookup that returns null where the Stream methods would throw.
    /// </summary>
    public static StreamScale GetStreamScale(Transform target)
    {
        StreamScale tween;
        if (StreamScaleDic.TryGetValue(target, out tween))
        {
            return tween;
        }
        return null;
    }

    /// <summary>
    /// Returns the TweenSr for target or null, so callers can test for one before calling
    /// TweenForSr.
    /// </summary>
    public static TweenSr GetTweenSr(Transform target)
    {
        TweenSr tween;
        if (TweenSrDic.TryGetValue(target, out tween))
        {
            return tween;
        }
        return null;
    }

    /// <summary>
    /// Returns the TweenRenderer keyed by this Renderer, or null.
    /// </summary>
    public static TweenRenderer GetTweenRenderer(Renderer target)
    {
        TweenRenderer tween;
        if (TweenRendererDic.TryGetValue(target, out tween))
        {
            return tween;
        }
        return null;
    }

    /// <summary>
    /// Returns the TweenCG for target, or null.
    /// </summary>
    public static TweenCG GetTweenCG(Transform target)
    {
        TweenCG tween;
        if (TweenCgDic.TryGetValue(target, out tween))
        {
            return tween;
        }
        return null;
    }

    /// <summary>
    /// Returns the TweenGra for target, or null.
    /// </summary>
    public static TweenGra GetTweenGra(Transform target)
    {
        TweenGra tween;
        if (TweenGraDic.TryGetValue(target, out tween))
        {
            return tween;
        }
        return null;
    }

    /// <summary>
    /// Returns target's TweenVec entry, whichever Create method made it, or null.
    /// </summary>
    public static TweenVec GetTweenVec(Transform target)
    {
        TweenVec tween;
        if (TweenVecDic.TryGetValue(target, out tween))
        {
            return tween;
        }
        return null;
    }

    /// <summary>
    /// Returns the rotation tween for target, or null.
    /// </summary>
    public static TweenEuler GetTweenEuler(Transform target)
    {
        TweenEuler tween;
        if (TweenEulerDic.TryGetValue(target, out tween))
        {
            return tween;
        }
        return null;
    }

    /// <summary>
    /// Returns the font-size tween for target, or null.
    /// </summary>
    public static TweenFont GetTweenFont(Transform target)
    {
        TweenFont tween;
        if (TweenFontDic.TryGetValue(target, out tween))
        {
            return tween;
        }
        return null;
    }

    /// <summary>
    /// Returns the TweenRect for target, or null.
    /// </summary>
    public static TweenRect GetTweenRect(Transform target)
    {
        TweenRect tween;
        if (TweenRectDic.TryGetValue(target, out tween))
        {
            return tween;
        }
        return null;
    }

    /// <summary>
    /// Returns the TweenScale for target, or null.
    /// </summary>
    public static TweenScale GetTweenScale(Transform target)
    {
        TweenScale tween;
        if (TweenScaleDic.TryGetValue(target, out tween))
        {
            return tween;
        }
        return null;
    }

    /// <summary>
    /// Resolves target's AudioSource first, since TweenAudioDic is keyed by AudioSource, then
    /// returns its tween or null.
    /// </summary>
    public static TweenAudio GetTweenAudio(Transform target)
    {
        TweenAudio tween;
        AudioSource audioSource = target.GetComponent<AudioSource>();
        if (TweenAudioDic.TryGetValue(audioSource, out tween))
        {
            return tween;
        }
        return null;
    }

    /// <summary>
    /// Returns the tween for this AudioSource, or null.
    /// </summary>
    public static TweenAudio GetTweenAudio(AudioSource audioSource)
    {
        TweenAudio tween;
        if (TweenAudioDic.TryGetValue(audioSource, out tween))
        {
            return tween;
        }
        return null;
    }

    /// <summary>
    /// Returns the Outline colour tween for target, or null.
    /// </summary>
    public static TweenOutline GetTweenOutline(Transform target)
    {
        TweenOutline tween;
        if (TweenOutlineDic.TryGetValue(target, out tween))
        {
            return tween;
        }
        return null;
    }

    /// <summary>
    /// Returns the TweenNumber for target, or null.
    /// </summary>
    public static TweenNumber GetTweenNumber(Transform target)
    {
        TweenNumber tween;
        if (TweenNumberDic.TryGetValue(target, out tween))
        {
            return tween;
        }
        return null;
    }

    /// <summary>
    /// Returns the float tween for this MaterialUnit, or null.
    /// </summary>
    public static TweenMatFloat GetTweenMatFloat(MaterialUnit target)
    {
        TweenMatFloat tween;
        if (TweenMatFloatDic.TryGetValue(target, out tween))
        {
            return tween;
        }
        return null;
    }

    /// <summary>
    /// Returns the colour tween for this MaterialUnit, or null.
    /// </summary>
    public static TweenMatColor GetTweenMatColor(MaterialUnit target)
    {
        TweenMatColor tween;
        if (TweenMatColorDic.TryGetValue(target, out tween))
        {
            return tween;
        }
        return null;
    }

    /// <summary>
    /// Returns the TweenGrayMesh for this MeshFilter, or null.
    /// </summary>
    public static TweenGrayMesh GetTweenGrayMesh(MeshFilter target)
    {
        TweenGrayMesh tween;
        if (TweenGrayMeshDic.TryGetValue(target, out tween))
        {
            return tween;
        }
        return null;
    }

    /// <summary>
    /// Always builds a fresh Shake for target. An existing entry is paused before its slot is
    /// overwritten, keeping one registered Shake per Transform. Nothing is started here; the Shake
    /// method calls StartShake afterwards.
    /// </summary>
    public static Shake CreateShake(Transform target)
    {
        if (ShakeDic.ContainsKey(target))
        {
            ShakeDic[target].Pause();
            ShakeDic[target] = new Shake(target);
            return ShakeDic[target];
        }
        Shake shake = new Shake(target);
        ShakeDic.Add(target, shake);
        return shake;
    }

    /// <summary>
    /// Builds a fresh Move2D, pausing and overwriting any existing one for target; the caller must
    /// start it.
    /// </summary>
    public static Move2D CreateMove2D(Transform target)
    {
        if (MoveDic2D.ContainsKey(target))
        {
            MoveDic2D[target].Pause();
            MoveDic2D[target] = new Move2D(target);
            return MoveDic2D[target];
        }
        Move2D move = new Move2D(target);
        MoveDic2D.Add(target, move);
        return move;
    }

    /// <summary>
    /// Builds a fresh Move3D, pausing and overwriting any existing one for target.
    /// </summary>
    public static Move3D CreateMove3D(Transform target)
    {
        if (MoveDic3D.ContainsKey(target))
        {
            MoveDic3D[target].Pause();
            MoveDic3D[target] = new Move3D(target);
            return MoveDic3D[target];
        }
        Move3D move = new Move3D(target);
        MoveDic3D.Add(target, move);
        return move;
    }

    /// <summary>
    /// Builds a Zoom2D from the Camera on target while keying it by the Transform; an existing zoom
    /// for target is paused and overwritten.
    /// </summary>
    public static Zoom2D CreateZoom2D(Transform target)
    {
        if (ZoomDic2D.ContainsKey(target))
        {
            ZoomDic2D[target].Pause();
            ZoomDic2D[target] = new Zoom2D(target.GetComponent<Camera>());
            return ZoomDic2D[target];
        }
        Zoom2D amp2D = new Zoom2D(target.GetComponent<Camera>());
        ZoomDic2D.Add(target, amp2D);
        return amp2D;
    }

    /// <summary>
    /// Builds a StreamScale from parallel lists of delays, durations and destination pairs, handed
    /// to the constructor unchanged. Any existing entry for target is paused and overwritten. The
    /// optional action lists default to null and are passed on as null.
    /// </summary>
    public static StreamScale CreateStreamScale(Transform target, List<float> delayList, List<float> durationList, List<VecPair> destKvList, bool originActive, bool destActive, Curve curve, bool cg = false, List<UnityEngine.Events.UnityAction> startActionList = null, List<UnityEngine.Events.UnityAction> finishActionList = null)
    {
        StreamScale tween;
        if (StreamScaleDic.ContainsKey(target))
        {
            tween = StreamScaleDic[target];
            tween.Pause();
            StreamScaleDic[target] = new StreamScale(target, delayList, durationList, destKvList, originActive, destActive, curve, cg, startActionList, finishActionList);
            return StreamScaleDic[target];
        }
        tween = new StreamScale(target, delayList, durationList, destKvList, originActive, destActive, curve, cg, startActionList, finishActionList);
        StreamScaleDic.Add(target, tween);
        return tween;
    }

    /// <summary>
    /// Overload that takes plain Vector3 destinations; registration and replacement work as in the
    /// VecPair overload.
    /// </summary>
    public static StreamScale CreateStreamScale(Transform target, List<float> delayList, List<float> durationList, List<Vector3> destList, bool originActive, bool destActive, Curve curve, bool cg = false, List<UnityEngine.Events.UnityAction> startActionList = null, List<UnityEngine.Events.UnityAction> finishActionList = null)
    {
        StreamScale tween;
        if (StreamScaleDic.ContainsKey(target))
        {
            tween = StreamScaleDic[target];
            tween.Pause();
            StreamScaleDic[target] = new StreamScale(target, delayList, durationList, destList, originActive, destActive, curve, cg, startActionList, finishActionList);
            return StreamScaleDic[target];
        }
        tween = new StreamScale(target, delayList, durationList, destList, originActive, destActive, curve, cg, startActionList, finishActionList);
        StreamScaleDic.Add(target, tween);
        return tween;
    }

    /// <summary>
    /// Alpha-only fade: both end colours copy the SpriteRenderer's current colour, read once here,
    /// and differ only in a. Example: color (1, 0.5, 0, 1) with originAlpha 0 and destAlpha 1 gives
    /// origin (1, 0.5, 0, 0) and destination (1, 0.5, 0, 1). target needs a SpriteRenderer.
    /// </summary>
    public static TweenSr CreateTweenSr(Transform target, float originAlpha, float destAlpha, float duration, bool originActive, bool destActive, Curve curve, bool cg = false, bool group = false)
    {
        TweenSr tween;
        SpriteRenderer sr = target.GetComponent<SpriteRenderer>();
        // Color is a struct, so these are independent copies; setting their alpha leaves sr.color
        // as it was.
        Color origin = sr.color;
        Color destination = sr.color;
        origin.a = originAlpha;
        destination.a = destAlpha;
        if (TweenSrDic.ContainsKey(target))
        {
            tween = TweenSrDic[target];
            // The old tween is paused before its slot is overwritten, so only the new instance
            // stays in the table.
            tween.Pause();
            TweenSrDic[target] = new TweenSr(sr, origin, destination, duration, originActive, destActive, curve, cg, group);
            return TweenSrDic[target];
        }
        tween = new TweenSr(sr, origin, destination, duration, originActive, destActive, curve, cg, group);
        TweenSrDic.Add(target, tween);
        return tween;
    }

    /// <summary>
    /// Fades to destAlpha from the sprite's present colour; rgb are kept, and the origin is
    /// sr.color as read when the tween is constructed.
    /// </summary>
    public static TweenSr CreateTweenSr(Transform target, float destAlpha, float duration, bool originActive, bool destActive, Curve curve, bool cg = false, bool group = false)
    {
        TweenSr tween;
        SpriteRenderer sr = target.GetComponent<SpriteRenderer>();
        Color destination = sr.color;
        destination.a = destAlpha;
        if (TweenSrDic.ContainsKey(target))
        {
            tween = TweenSrDic[target];
            tween.Pause();
            TweenSrDic[target] = new TweenSr(sr, sr.color, destination, duration, originActive, destActive, curve, cg, group);
            return TweenSrDic[target];
        }
        tween = new TweenSr(sr, sr.color, destination, duration, originActive, destActive, curve, cg, group);
        TweenSrDic.Add(target, tween);
        return tween;
    }

    /// <summary>
    /// Full-colour tween between two explicit colours; only the SpriteRenderer is taken from
    /// target.
    /// </summary>
    public static TweenSr CreateTweenSr(Transform target, Color origin, Color destination, float duration, bool originActive, bool destActive, Curve curve, bool cg = false, bool group = false)
    {
        TweenSr tween;
        SpriteRenderer sr = target.GetComponent<SpriteRenderer>();
        if (TweenSrDic.ContainsKey(target))
        {
            tween = TweenSrDic[target];
            tween.Pause();
            TweenSrDic[target] = new TweenSr(sr, origin, destination, duration, originActive, destActive, curve, cg, group);
            return TweenSrDic[target];
        }
        tween = new TweenSr(sr, origin, destination, duration, originActive, destActive, curve, cg, group);
        TweenSrDic.Add(target, tween);
        return tween;
    }

    /// <summary>
    /// Tweens from the sprite's current colour to destination, all four channels included.
    /// </summary>
    public static TweenSr CreateTweenSr(Transform target, Color destination, float duration, bool originActive, bool destActive, Curve curve, bool cg = false, bool group = false)
    {
        TweenSr tween;
        SpriteRenderer sr = target.GetComponent<SpriteRenderer>();
        if (TweenSrDic.ContainsKey(target))
        {
            tween = TweenSrDic[target];
            tween.Pause();
            TweenSrDic[target] = new TweenSr(sr, sr.color, destination, duration, originActive, destActive, curve, cg, group);
            return TweenSrDic[target];
        }
        tween = new TweenSr(sr, sr.color, destination, duration, originActive, destActive, curve, cg, group);
        TweenSrDic.Add(target, tween);
        return tween;
    }

    /// <summary>
    /// Alpha-only fade for a Renderer: both ends copy the "_Color" property of sharedMaterial and
    /// differ only in a. AlphaOnly is set on the new tween in both branches; the other
    /// CreateTweenRenderer overloads read from material and do not touch AlphaOnly.
    /// </summary>
    public static TweenRenderer CreateTweenRenderer(Renderer target, float originAlpha, float destAlpha, float duration, bool originActive, bool destActive, Curve curve, bool cg = false, bool group = false)
    {
        TweenRenderer tween;
        Color origin = target.sharedMaterial.GetColor("_Color");
        Color destination = target.sharedMaterial.GetColor("_Color");
        origin.a = originAlpha;
        destination.a = destAlpha;
        if (TweenRendererDic.ContainsKey(target))
        {
            tween = TweenRendererDic[target];
            tween.Pause();
            TweenRendererDic[target] = new TweenRenderer(target, origin, destination, duration, originActive, destActive, curve, cg, group);
            // AlphaOnly is assigned after construction, on the replacing instance here as well as
            // on the newly added one below.
            TweenRendererDic[target].AlphaOnly = true;
            return TweenRendererDic[target];
        }
        tween = new TweenRenderer(target, origin, destination, duration, originActive, destActive, curve, cg, group);
        TweenRendererDic.Add(target, tween);
        tween.AlphaOnly = true;
        return tween;
    }

    /// <summary>
    /// Fades to destAlpha from the colour the renderer's material has now, reading "_Color" from
    /// material for both ends. GetComponent returns the first Renderer on target's GameObject; that
    /// Renderer is what the tween drives, while target stays the key.
    /// </summary>
    public static TweenRenderer CreateTweenRenderer(Renderer target, float destAlpha, float duration, bool originActive, bool destActive, Curve curve, bool cg = false, bool group = false)
    {
        TweenRenderer tween;
        Renderer renderer = target.GetComponent<Renderer>();
        Color destination = renderer.material.GetColor("_Color");
        destination.a = destAlpha;
        if (TweenRendererDic.ContainsKey(target))
        {
            tween = TweenRendererDic[target];
            tween.Pause();
            // The origin colour is read again here, at construction, rather than taken from the
            // earlier read used for destination.
            TweenRendererDic[target] = new TweenRenderer(renderer, renderer.material.GetColor("_Color"), destination, duration, originActive, destActive, curve, cg, group);
            return TweenRendererDic[target];
        }
        tween = new TweenRenderer(renderer, renderer.material.GetColor("_Color"), destination, duration, originActive, destActive, curve, cg, group);
        TweenRendererDic.Add(target, tween);
        return tween;
    }

    /// <summary>
    /// Tweens between two explicit colours on the Renderer found on target's GameObject, keyed by
    /// target.
    /// </summary>
    public static TweenRenderer CreateTweenRenderer(Renderer target, Color origin, Color destination, float duration, bool originActive, bool destActive, Curve curve, bool cg = false, bool group = false)
    {
        TweenRenderer tween;
        Renderer renderer = target.GetComponent<Renderer>();
        if (TweenRendererDic.ContainsKey(target))
        {
            tween = TweenRendererDic[target];
            tween.Pause();
            TweenRendererDic[target] = new TweenRenderer(renderer, origin, destination, duration, originActive, destActive, curve, cg, group);
            return TweenRendererDic[target];
        }
        tween = new TweenRenderer(renderer, origin, destination, duration, originActive, destActive, curve, cg, group);
        TweenRendererDic.Add(target, tween);
        return tween;
    }

    /// <summary>
    /// Tweens from the material's current "_Color" to destination, all four channels included.
    /// </summary>
    public static TweenRenderer CreateTweenRenderer(Renderer target, Color destination, float duration, bool originActive, bool destActive, Curve curve, bool cg = false, bool group = false)
    {
        TweenRenderer tween;
        Renderer renderer = target.GetComponent<Renderer>();
        if (TweenRendererDic.ContainsKey(target))
        {
            tween = TweenRendererDic[target];
            tween.Pause();
            TweenRendererDic[target] = new TweenRenderer(renderer, renderer.material.GetColor("_Color"), destination, duration, originActive, destActive, curve, cg, group);
            return TweenRendererDic[target];
        }
        tween = new TweenRenderer(renderer, renderer.material.GetColor("_Color"), destination, duration, originActive, destActive, curve, cg, group);
        TweenRendererDic.Add(target, tween);
        return tween;
    }

    /// <summary>
    /// Tweens a CanvasGroup's alpha between two explicit values; target must carry a CanvasGroup.
    /// This family takes no cg flag, unlike most other Create methods.
    /// </summary>
    public static TweenCG CreateTweenCG(Transform target, float origin, float destination, float duration, bool originActive, bool destActive, Curve curve)
    {
        TweenCG tween;
        CanvasGroup cg = target.GetComponent<CanvasGroup>();
        if (TweenCgDic.ContainsKey(target))
        {
            tween = TweenCgDic[target];
            tween.Pause();
            TweenCgDic[target] = new TweenCG(cg, origin, destination, duration, originActive, destActive, curve);
            return TweenCgDic[target];
        }
        tween = new TweenCG(cg, origin, destination, duration, originActive, destActive, curve);
        TweenCgDic.Add(target, tween);
        return tween;
    }

    /// <summary>
    /// Origin is the CanvasGroup's alpha at call time.
    /// </summary>
    public static TweenCG CreateTweenCG(Transform target, float destination, float duration, bool originActive, bool destActive, Curve curve)
    {
        TweenCG tween;
        CanvasGroup cg = target.GetComponent<CanvasGroup>();
        if (TweenCgDic.ContainsKey(target))
        {
            tween = TweenCgDic[target];
            tween.Pause();
            TweenCgDic[target] = new TweenCG(cg, cg.alpha, destination, duration, originActive, destActive, curve);
            return TweenCgDic[target];
        }
        tween = new TweenCG(cg, cg.alpha, destination, duration, originActive, destActive, curve);
        TweenCgDic.Add(target, tween);
        return tween;
    }

    /// <summary>
    /// Alpha-only fade for a UI Graphic: both ends copy gra.color and differ only in a. Example:
    /// color (0.2, 0.2, 0.2, 1) with originAlpha 1 and destAlpha 0 keeps the grey and fades it out.
    /// </summary>
    public static TweenGra CreateTweenGra(Transform target, float originAlpha, float destAlpha, float duration, bool originActive, bool destActive, Curve curve, bool cg = false)
    {
        Graphic gra = target.GetComponent<Graphic>();
        TweenGra tween;
        Color origin = gra.color;
        Color destination = gra.color;
        origin.a = originAlpha;
        destination.a = destAlpha;
        if (TweenGraDic.ContainsKey(target))
        {
            tween = TweenGraDic[target];
            tween.Pause();
            TweenGraDic[target] = new TweenGra(gra, origin, destination, duration, originActive, destActive, curve, cg);
            return TweenGraDic[target];
        }
        tween = new TweenGra(gra, origin, destination, duration, originActive, destActive, curve, cg);
        TweenGraDic.Add(target, tween);
        return tween;
    }

    /// <summary>
    /// Fades to destAlpha from the Graphic's present colour, keeping its rgb.
    /// </summary>
    public static TweenGra CreateTweenGra(Transform target, float destAlpha, float duration, bool originActive, bool destActive, Curve curve, bool cg = false)
    {
        Graphic gra = target.GetComponent<Graphic>();
        TweenGra tween;
        Color destination = gra.color;
        destination.a = destAlpha;
        if (TweenGraDic.ContainsKey(target))
        {
            tween = TweenGraDic[target];
            tween.Pause();
            TweenGraDic[target] = new TweenGra(gra, gra.color, destination, duration, originActive, destActive, curve, cg);
            return TweenGraDic[target];
        }
        tween = new TweenGra(gra, gra.color, destination, duration, originActive, destActive, curve, cg);
        TweenGraDic.Add(target, tween);
        return tween;
    }

    /// <summary>
    /// Full-colour tween between two explicit colours on target's Graphic.
    /// </summary>
    public static TweenGra CreateTweenGra(Transform target, Color origin, Color destination, float duration, bool originActive, bool destActive, Curve curve, bool cg = false)
    {
        Graphic gra = target.GetComponent<Graphic>();
        TweenGra tween;
        if (TweenGraDic.ContainsKey(target))
        {
            tween = TweenGraDic[target];
            tween.Pause();
            TweenGraDic[target] = new TweenGra(gra, origin, destination, duration, originActive, destActive, curve, cg);
            return TweenGraDic[target];
        }
        tween = new TweenGra(gra, origin, destination, duration, originActive, destActive, curve, cg);
        TweenGraDic.Add(target, tween);
        return tween;
    }

    /// <summary>
    /// Tweens from the Graphic's current colour to destination, all channels included.
    /// </summary>
    public static TweenGra CreateTweenGra(Transform target, Color destination, float duration, bool originActive, bool destActive, Curve curve, bool cg = false)
    {
        Graphic gra = target.GetComponent<Graphic>();
        TweenGra tween;
        if (TweenGraDic.ContainsKey(target))
        {
            tween = TweenGraDic[target];
            tween.Pause();
            TweenGraDic[target] = new TweenGra(gra, gra.color, destination, duration, originActive, destActive, curve, cg);
            return TweenGraDic[target];
        }
        tween = new TweenGra(gra, gra.color, destination, duration, originActive, destActive, curve, cg);
        TweenGraDic.Add(target, tween);
        return tween;
    }

    /// <summary>
    /// Flattens both ends to target's current z, in local or world space according to local, so the
    /// tween changes only x and y. Example: local false, position.z = 0, origin (0, 0, 3) and
    /// destination (5, 5, -2) become (0, 0, 0) and (5, 5, 0).
    /// </summary>
    public static TweenVec CreateTweenVec2D(Transform target, Vector3 origin, Vector3 destination, float duration, bool local, bool originActive, bool destActive, Curve curve, bool cg = false)
    {
        TweenVec tween;
        if (local)
        {
            origin.z = target.localPosition.z;
            destination.z = target.localPosition.z;
        }
        else
        {
            origin.z = target.position.z;
            destination.z = target.position.z;
        }
        if (TweenVecDic.ContainsKey(target))
        {
            tween = TweenVecDic[target];
            tween.Pause();
            TweenVecDic[target] = new TweenVec(target, origin, destination, duration, local, originActive, destActive, curve, cg);
            return TweenVecDic[target];
        }
        tween = new TweenVec(target, origin, destination, duration, local, originActive, destActive, curve, cg);
        TweenVecDic.Add(target, tween);
        return tween;
    }

    /// <summary>
    /// Origin is target's current position in the chosen space; only the destination's z is
    /// overwritten, since the origin already carries the current z.
    /// </summary>
    public static TweenVec CreateTweenVec2D(Transform target, Vector3 destination, float duration, bool local, bool originActive, bool destActive, Curve curve, bool cg = false)
    {
        TweenVec tween;
        Vector3 origin;
        if (local)
        {
            origin = target.localPosition;
            destination.z = target.localPosition.z;
        }
        else
        {
            origin = target.position;
            destination.z = target.position.z;
        }
        if (TweenVecDic.ContainsKey(target))
        {
            tween = TweenVecDic[target];
            tween.Pause();
            TweenVecDic[target] = new TweenVec(target, origin, destination, duration, local, originActive, destActive, curve, cg);
            return TweenVecDic[target];
        }
        tween = new TweenVec(target, origin, destination, duration, local, originActive, destActive, curve, cg);
        TweenVecDic.Add(target, tween);
        return tween;
    }

    /// <summary>
    /// Destination is current position plus offset with z kept, so offset.z has no effect. Example:
    /// localPosition (2, 1, -3) with offset (1, 1, 9) gives (3, 2, -3).
    /// </summary>
    public static TweenVec CreateTweenVecOffset2D(Transform target, Vector3 offset, float duration, bool local, bool originActive, bool destActive, Curve curve, bool cg = false)
    {
        TweenVec tween;
        Vector3 origin;
        Vector3 destination;
        if (local)
        {
            origin = target.localPosition;
            destination = target.localPosition + offset;
            destination.z = target.localPosition.z;
        }
        else
        {
            origin = target.position;
            destination = target.position + offset;
            destination.z = target.position.z;
        }
        if (TweenVecDic.ContainsKey(target))
        {
            tween = TweenVecDic[target];
            tween.Pause();
            TweenVecDic[target] = new TweenVec(target, origin, destination, duration, local, originActive, destActive, curve, cg);
            return TweenVecDic[target];
        }
        tween = new TweenVec(target, origin, destination, duration, local, originActive, destActive, curve, cg);
        TweenVecDic.Add(target, tween);
        return tween;
    }

    /// <summary>
    /// 3D form: origin and destination pass through unchanged, z included; local is handed to the
    /// constructor with them.
    /// </summary>
    public static TweenVec CreateTweenVec3D(Transform target, Vector3 origin, Vector3 destination, float duration, bool local, bool originActive, bool destActive, Curve curve, bool cg = false)
    {
        TweenVec tween;
        if (TweenVecDic.ContainsKey(target))
        {
            tween = TweenVecDic[target];
            tween.Pause();
            TweenVecDic[target] = new TweenVec(target, origin, destination, duration, local, originActive, destActive, curve, cg);
            return TweenVecDic[target];
        }
        tween = new TweenVec(target, origin, destination, duration, local, originActive, destActive, curve, cg);
        TweenVecDic.Add(target, tween);
        return tween;
    }

    /// <summary>
    /// Origin is target's current position in the space chosen by local; destination is used as
    /// given.
    /// </summary>
    public static TweenVec CreateTweenVec3D(Transform target, Vector3 destination, float duration, bool local, bool originActive, bool destActive, Curve curve, bool cg = false)
    {
        TweenVec tween;
        Vector3 origin;
        if (local)
        {
            origin = target.localPosition;
        }
        else
        {
            origin = target.position;
        }
        if (TweenVecDic.ContainsKey(target))
        {
            tween = TweenVecDic[target];
            tween.Pause();
            TweenVecDic[target] = new TweenVec(target, origin, destination, duration, local, originActive, destActive, curve, cg);
            return TweenVecDic[target];
        }
        tween = new TweenVec(target, origin, destination, duration, local, originActive, destActive, curve, cg);
        TweenVecDic.Add(target, tween);
        return tween;
    }

    /// <summary>
    /// Destination is current position plus the full offset, z included. Example: position (0, 0,
    /// 10) with offset (0, 2, -4) gives (0, 2, 6).
    /// </summary>
    public static TweenVec CreateTweenVecOffset3D(Transform target, Vector3 offset, float duration, bool local, bool originActive, bool destActive, Curve curve, bool cg = false)
    {
        TweenVec tween;
        Vector3 origin;
        Vector3 destination;
        if (local)
        {
            origin = target.localPosition;
            destination = target.localPosition + offset;
        }
        else
        {
            origin = target.position;
            destination = target.position + offset;
        }
        if (TweenVecDic.ContainsKey(target))
        {
            tween = TweenVecDic[target];
            tween.Pause();
            TweenVecDic[target] = new TweenVec(target, origin, destination, duration, local, originActive, destActive, curve, cg);
            return TweenVecDic[target];
        }
        tween = new TweenVec(target, origin, destination, duration, local, originActive, destActive, curve, cg);
        TweenVecDic.Add(target, tween);
        return tween;
    }

    /// <summary>
    /// Rotation tween between two explicit Euler-angle vectors; local is handed to the constructor
    /// unchanged.
    /// </summary>
    public static TweenEuler CreateTweenEuler(Transform target, Vector3 origin, Vector3 destination, float duration, bool local, bool originActive, bool destActive, Curve curve, bool cg = false)
    {
        TweenEuler tween;
        if (TweenEulerDic.ContainsKey(target))
        {
            tween = TweenEulerDic[target];
            tween.Pause();
            TweenEulerDic[target] = new TweenEuler(target, origin, destination, duration, local, originActive, destActive, curve, cg);
            return TweenEulerDic[target];
        }
        tween = new TweenEuler(target, origin, destination, duration, local, originActive, destActive, curve, cg);
        TweenEulerDic.Add(target, tween);
        return tween;
    }

    /// <summary>
    /// Origin is read from localEulerAngles or eulerAngles, which Unity reports in the 0 to 360
    /// range, so a rotation set to -30 is read back as 330 and that becomes the origin.
    /// </summary>
    public static TweenEuler CreateTweenEuler(Transform target, Vector3 destination, float duration, bool local, bool originActive, bool destActive, Curve curve, bool cg = false)
    {
        TweenEuler tween;
        Vector3 origin;
        if (local)
        {
            origin = target.localEulerAngles;
        }
        else
        {
            origin = target.eulerAngles;
        }
        if (TweenEulerDic.ContainsKey(target))
        {
            tween = TweenEulerDic[target];
            tween.Pause();
            TweenEulerDic[target] = new TweenEuler(target, origin, destination, duration, local, originActive, destActive, curve, cg);
            return TweenEulerDic[target];
        }
        tween = new TweenEuler(target, origin, destination, duration, local, originActive, destActive, curve, cg);
        TweenEulerDic.Add(target, tween);
        return tween;
    }

    /// <summary>
    /// Tweens a UI Text's font size between two whole-number sizes; target needs a Text component.
    /// </summary>
    public static TweenFont CreateTweenFont(Transform target, int origin, int destination, float duration, bool originActive, bool destActive, Curve curve, bool cg = false)
    {
        Text text = target.GetComponent<Text>();
        TweenFont tween;
        if (TweenFontDic.ContainsKey(target))
        {
            tween = TweenFontDic[target];
            tween.Pause();
            TweenFontDic[target] = new TweenFont(text, origin, destination, duration, originActive, destActive, curve, cg);
            return TweenFontDic[target];
        }
        tween = new TweenFont(text, origin, destination, duration, originActive, destActive, curve, cg);
        TweenFontDic.Add(target, tween);
        return tween;
    }

    /// <summary>
    /// Origin is text.fontSize at call time.
    /// </summary>
    public static TweenFont CreateTweenFont(Transform target, int destination, float duration, bool originActive, bool destActive, Curve curve, bool cg = false)
    {
        Text text = target.GetComponent<Text>();
        TweenFont tween;
        if (TweenFontDic.ContainsKey(target))
        {
            tween = TweenFontDic[target];
            tween.Pause();
            TweenFontDic[target] = new TweenFont(text, text.fontSize, destination, duration, originActive, destActive, curve, cg);
            return TweenFontDic[target];
        }
        tween = new TweenFont(text, text.fontSize, destination, duration, originActive, destActive, curve, cg);
        TweenFontDic.Add(target, tween);
        return tween;
    }

    /// <summary>
    /// Tweens a RectTransform between two explicit sizes; target must be a UI element with a
    /// RectTransform.
    /// </summary>
    public static TweenRect CreateTweenRect(Transform target, Vector2 origin, Vector2 destination, float duration, bool originActive, bool destActive, Curve curve, bool cg = false)
    {
        TweenRect tween;
        RectTransform rectTransform = target.GetComponent<RectTransform>();
        if (TweenRectDic.ContainsKey(target))
        {
            tween = TweenRectDic[target];
            tween.Pause();
            TweenRectDic[target] = new TweenRect(rectTransform, origin, destination, duration, originActive, destActive, curve, cg);
            return TweenRectDic[target];
        }
        tween = new TweenRect(rectTransform, origin, destination, duration, originActive, destActive, curve, cg);
        TweenRectDic.Add(target, tween);
        return tween;
    }

    /// <summary>
    /// Origin is rect.size, the width and height the rectangle has now.
    /// </summary>
    public static TweenRect CreateTweenRect(Transform target, Vector2 destination, float duration, bool originActive, bool destActive, Curve curve, bool cg = false)
    {
        TweenRect tween;
        RectTransform rectTransform = target.GetComponent<RectTransform>();
        if (TweenRectDic.ContainsKey(target))
        {
            tween = TweenRectDic[target];
            tween.Pause();
            TweenRectDic[target] = new TweenRect(rectTransform, rectTransform.rect.size, destination, duration, originActive, destActive, curve, cg);
            return TweenRectDic[target];
        }
        tween = new TweenRect(rectTransform, rectTransform.rect.size, destination, duration, originActive, destActive, curve, cg);
        TweenRectDic.Add(target, tween);
        return tween;
    }

    /// <summary>
    /// Uniform scale tween: each float becomes the same value on all three axes. Example: origin
    /// 0.5 and destination 2 give (0.5, 0.5, 0.5) and (2, 2, 2).
    /// </summary>
    public static TweenScale CreateTweenScale(Transform target, float origin, float destination, float duration, bool originActive, bool destActive, Curve curve, bool cg = false)
    {
        Vector3 vector3 = new Vector3(destination, destination, destination);
        Vector3 vector31 = new Vector3(origin, origin, origin);
        TweenScale tween;
        if (TweenScaleDic.ContainsKey(target))
        {
            tween = TweenScaleDic[target];
            tween.Pause();
            TweenScaleDic[target] = new TweenScale(target, vector31, vector3, duration, originActive, destActive, curve, cg);
            return TweenScaleDic[target];
        }
        tween = new TweenScale(target, vector31, vector3, duration, originActive, destActive, curve, cg);
        TweenScaleDic.Add(target, tween);
        return tween;
    }

    /// <summary>
    /// Starts from target.localScale, which may be non-uniform, and ends at a uniform destination;
    /// x, y and z each travel their own distance.
    /// </summary>
    public static TweenScale CreateTweenScale(Transform target, float destination, float duration, bool originActive, bool destActive, Curve curve, bool cg = false)
    {
        Vector3 vector3 = new Vector3(destination, destination, destination);
        TweenScale tween;
        if (TweenScaleDic.ContainsKey(target))
        {
            tween = TweenScaleDic[target];
            tween.Pause();
            TweenScaleDic[target] = new TweenScale(target, target.localScale, vector3, duration, originActive, destActive, curve, cg);
            return TweenScaleDic[target];
        }
        tween = new TweenScale(target, target.localScale, vector3, duration, originActive, destActive, curve, cg);
        TweenScaleDic.Add(target, tween);
        return tween;
    }

    /// <summary>
    /// Scale tween between two explicit, possibly non-uniform, vectors.
    /// </summary>
    public static TweenScale CreateTweenScale(Transform target, Vector3 origin, Vector3 destination, float duration, bool originActive, bool destActive, Curve curve, bool cg = false)
    {
        TweenScale tween;
        if (TweenScaleDic.ContainsKey(target))
        {
            tween = TweenScaleDic[target];
            tween.Pause();
            TweenScaleDic[target] = new TweenScale(target, origin, destination, duration, originActive, destActive, curve, cg);
            return TweenScaleDic[target];
        }
        tween = new TweenScale(target, origin, destination, duration, originActive, destActive, curve, cg);
        TweenScaleDic.Add(target, tween);
        return tween;
    }

    /// <summary>
    /// From the present localScale to an explicit vector.
    /// </summary>
    public static TweenScale CreateTweenScale(Transform target, Vector3 destination, float duration, bool originActive, bool destActive, Curve curve, bool cg = false)
    {
        TweenScale tween;
        if (TweenScaleDic.ContainsKey(target))
        {
            tween = TweenScaleDic[target];
            tween.Pause();
            TweenScaleDic[target] = new TweenScale(target, target.localScale, destination, duration, originActive, destActive, curve, cg);
            return TweenScaleDic[target];
        }
        tween = new TweenScale(target, target.localScale, destination, duration, originActive, destActive, curve, cg);
        TweenScaleDic.Add(target, tween);
        return tween;
    }

    /// <summary>
    /// Volume tween between explicit values, keyed by the AudioSource on target rather than by
    /// target itself.
    /// </summary>
    public static TweenAudio CreateTweenAudio(Transform target, float origin, float destination, float duration, bool originActive, bool destActive, Curve curve, bool cg = false)
    {
        TweenAudio tween;
        AudioSource audioSource = target.GetComponent<AudioSource>();
        if (TweenAudioDic.ContainsKey(audioSource))
        {
            tween = TweenAudioDic[audioSource];
            tween.Pause();
            TweenAudioDic[audioSource] = new TweenAudio(audioSource, origin, destination, duration, originActive, destActive, curve, cg);
            return TweenAudioDic[audioSource];
        }
        tween = new TweenAudio(audioSource, origin, destination, duration, originActive, destActive, curve, cg);
        TweenAudioDic.Add(audioSource, tween);
        return tween;
    }

    /// <summary>
    /// Origin is the AudioSource's volume at call time.
    /// </summary>
    public static TweenAudio CreateTweenAudio(Transform target, float destination, float duration, bool originActive, bool destActive, Curve curve, bool cg = false)
    {
        TweenAudio tween;
        AudioSource audioSource = target.GetComponent<AudioSource>();
        if (TweenAudioDic.ContainsKey(audioSource))
        {
            tween = TweenAudioDic[audioSource];
            tween.Pause();
            TweenAudioDic[audioSource] = new TweenAudio(audioSource, audioSource.volume, destination, duration, originActive, destActive, curve, cg);
            return TweenAudioDic[audioSource];
        }
        tween = new TweenAudio(audioSource, audioSource.volume, destination, duration, originActive, destActive, curve, cg);
        TweenAudioDic.Add(audioSource, tween);
        return tween;
    }

    /// <summary>
    /// Same as the Transform overload but taking the AudioSource directly; both register in the
    /// same table.
    /// </summary>
    public static TweenAudio CreateTweenAudio(AudioSource audioSource, float origin, float destination, float duration, bool originActive, bool destActive, Curve curve, bool cg = false)
    {
        TweenAudio tween;
        if (TweenAudioDic.ContainsKey(audioSource))
        {
            tween = TweenAudioDic[audioSource];
            tween.Pause();
            TweenAudioDic[audioSource] = new TweenAudio(audioSource, origin, destination, duration, originActive, destActive, curve, cg);
            return TweenAudioDic[audioSource];
        }
        tween = new TweenAudio(audioSource, origin, destination, duration, originActive, destActive, curve, cg);
        TweenAudioDic.Add(audioSource, tween);
        return tween;
    }

    /// <summary>
    /// From the source's current volume to destination, keyed by that AudioSource.
    /// </summary>
    public static TweenAudio CreateTweenAudio(AudioSource audioSource, float destination, float duration, bool originActive, bool destActive, Curve curve, bool cg = false)
    {
        TweenAudio tween;
        if (TweenAudioDic.ContainsKey(audioSource))
        {
            tween = TweenAudioDic[audioSource];
            tween.Pause();
            TweenAudioDic[audioSource] = new TweenAudio(audioSource, audioSource.volume, destination, duration, originActive, destActive, curve, cg);
            return TweenAudioDic[audioSource];
        }
        tween = new TweenAudio(audioSource, audioSource.volume, destination, duration, originActive, destActive, curve, cg);
        TweenAudioDic.Add(audioSource, tween);
        return tween;
    }

    /// <summary>
    /// Alpha-only fade for a UI Outline: both ends copy effectColor and differ only in a.
    /// </summary>
    public static TweenOutline CreateTweenOutline(Transform target, float originAlpha, float destAlpha, float duration, bool originActive, bool destActive, Curve curve, bool cg = false)
    {
        Outline outline = target.GetComponent<Outline>();
        TweenOutline tween;
        Color origin = outline.effectColor;
        Color destination = outline.effectColor;
        origin.a = originAlpha;
        destination.a = destAlpha;
        if (TweenOutlineDic.ContainsKey(target))
        {
            tween = TweenOutlineDic[target];
            tween.Pause();
            TweenOutlineDic[target] = new TweenOutline(outline, origin, destination, duration, originActive, destActive, curve, cg);
            return TweenOutlineDic[target];
        }
        tween = new TweenOutline(outline, origin, destination, duration, originActive, destActive, curve, cg);
        TweenOutlineDic.Add(target, tween);
        return tween;
    }

    /// <summary>
    /// Fades the outline to destAlpha from its current effectColor, keeping rgb.
    /// </summary>
    public static TweenOutline CreateTweenOutline(Transform target, float destAlpha, float duration, bool originActive, bool destActive, Curve curve, bool cg = false)
    {
        Outline outline = target.GetComponent<Outline>();
        TweenOutline tween;
        Color destination = outline.effectColor;
        destination.a = destAlpha;
        if (TweenOutlineDic.ContainsKey(target))
        {
            tween = TweenOutlineDic[target];
            tween.Pause();
            TweenOutlineDic[target] = new TweenOutline(outline, outline.effectColor, destination, duration, originActive, destActive, curve, cg);
            return TweenOutlineDic[target];
        }
        tween = new TweenOutline(outline, outline.effectColor, destination, duration, originActive, destActive, curve, cg);
        TweenOutlineDic.Add(target, tween);
        return tween;
    }

    /// <summary>
    /// Outline colour tween between two explicit colours.
    /// </summary>
    public static TweenOutline CreateTweenOutline(Transform target, Color origin, Color destination, float duration, bool originActive, bool destActive, Curve curve, bool cg = false)
    {
        Outline outline = target.GetComponent<Outline>();
        TweenOutline tween;
        if (TweenOutlineDic.ContainsKey(target))
        {
            tween = TweenOutlineDic[target];
            tween.Pause();
            TweenOutlineDic[target] = new TweenOutline(outline, origin, destination, duration, originActive, destActive, curve, cg);
            return TweenOutlineDic[target];
        }
        tween = new TweenOutline(outline, origin, destination, duration, originActive, destActive, curve, cg);
        TweenOutlineDic.Add(target, tween);
        return tween;
    }

    /// <summary>
    /// From the outline's current effectColor to destination, all channels included.
    /// </summary>
    public static TweenOutline CreateTweenOutline(Transform target, Color destination, float duration, bool originActive, bool destActive, Curve curve, bool cg = false)
    {
        Outline outline = target.GetComponent<Outline>();
        TweenOutline tween;
        if (TweenOutlineDic.ContainsKey(target))
        {
            tween = TweenOutlineDic[target];
            tween.Pause();
            TweenOutlineDic[target] = new TweenOutline(outline, outline.effectColor, destination, duration, originActive, destActive, curve, cg);
            return TweenOutlineDic[target];
        }
        tween = new TweenOutline(outline, outline.effectColor, destination, duration, originActive, destActive, curve, cg);
        TweenOutlineDic.Add(target, tween);
        return tween;
    }

    /// <summary>
    /// Counts a Text's shown number between two integers; target needs a Text component.
    /// </summary>
    public static TweenNumber CreateTweenNumber(Transform target, int origin, int destination, float duration, bool originActive, bool destActive, Curve curve, bool cg = false)
    {
        Text text = target.GetComponent<Text>();
        TweenNumber tween;
        if (TweenNumberDic.ContainsKey(target))
        {
            tween = TweenNumberDic[target];
            tween.Pause();
            TweenNumberDic[target] = new TweenNumber(text, origin, destination, duration, originActive, destActive, curve, cg);
            return TweenNumberDic[target];
        }
        tween = new TweenNumber(text, origin, destination, duration, originActive, destActive, curve, cg);
        TweenNumberDic.Add(target, tween);
        return tween;
    }

    /// <summary>
    /// Origin comes from int.Parse(text.text), so the Text must hold a plain integer: "12" gives
    /// 12, while an empty string or "12.5" throws FormatException before any tween is made.
    /// </summary>
    public static TweenNumber CreateTweenNumber(Transform target, int destination, float duration, bool originActive, bool destActive, Curve curve, bool cg = false)
    {
        Text text = target.GetComponent<Text>();
        TweenNumber tween;
        if (TweenNumberDic.ContainsKey(target))
        {
            tween = TweenNumberDic[target];
            tween.Pause();
            TweenNumberDic[target] = new TweenNumber(text, int.Parse(text.text), destination, duration, originActive, destActive, curve, cg);
            return TweenNumberDic[target];
        }
        tween = new TweenNumber(text, int.Parse(text.text), destination, duration, originActive, destActive, curve, cg);
        TweenNumberDic.Add(target, tween);
        return tween;
    }

    /// <summary>
    /// Colour tween on a MaterialUnit between two explicit colours; the MaterialUnit itself is the
    /// key.
    /// </summary>
    public static TweenMatColor CreateTweenMatColor(MaterialUnit target, Color origin, Color destination, float duration, bool originActive, bool destActive, Curve curve, bool cg = false)
    {
        TweenMatColor tween;
        if (TweenMatColorDic.ContainsKey(target))
        {
            tween = TweenMatColorDic[target];
            tween.Pause();
            TweenMatColorDic[target] = new TweenMatColor(target, origin, destination, duration, originActive, destActive, curve, cg);
            return TweenMatColorDic[target];
        }
        tween = new TweenMatColor(target, origin, destination, duration, originActive, destActive, curve, cg);
        TweenMatColorDic.Add(target, tween);
        return tween;
    }

    /// <summary>
    /// Origin is the MaterialUnit's colour as returned by GetColor at call time.
    /// </summary>
    public static TweenMatColor CreateTweenMatColor(MaterialUnit target, Color destination, float duration, bool originActive, bool destActive, Curve curve, bool cg = false)
    {
        TweenMatColor tween;
        if (TweenMatColorDic.ContainsKey(target))
        {
            tween = TweenMatColorDic[target];
            tween.Pause();
            TweenMatColorDic[target] = new TweenMatColor(target, target.GetColor(), destination, duration, originActive, destActive, curve, cg);
            return TweenMatColorDic[target];
        }
        tween = new TweenMatColor(target, target.GetColor(), destination, duration, originActive, destActive, curve, cg);
        TweenMatColorDic.Add(target, tween);
        return tween;
    }

    /// <summary>
    /// Float tween on a MaterialUnit between two explicit values, registered apart from any colour
    /// tween on the same unit.
    /// </summary>
    public static TweenMatFloat CreateTweenMatFloat(MaterialUnit target, float origin, float destination, float duration, bool originActive, bool destActive, Curve curve, bool cg = false)
    {
        TweenMatFloat tween;
        if (TweenMatFloatDic.ContainsKey(target))
        {
            tween = TweenMatFloatDic[target];
            tween.Pause();
            TweenMatFloatDic[target] = new TweenMatFloat(target, origin, destination, duration, originActive, destActive, curve, cg);
            return TweenMatFloatDic[target];
        }
        tween = new TweenMatFloat(target, origin, destination, duration, originActive, destActive, curve, cg);
        TweenMatFloatDic.Add(target, tween);
        return tween;
    }

    /// <summary>
    /// Origin is the value returned by GetFloat at call time.
    /// </summary>
    public static TweenMatFloat CreateTweenMatFloat(MaterialUnit target, float destination, float duration, bool originActive, bool destActive, Curve curve, bool cg = false)
    {
        TweenMatFloat tween;
        if (TweenMatFloatDic.ContainsKey(target))
        {
            tween = TweenMatFloatDic[target];
            tween.Pause();
            TweenMatFloatDic[target] = new TweenMatFloat(target, target.GetFloat(), destination, duration, originActive, destActive, curve, cg);
            return TweenMatFloatDic[target];
        }
        tween = new TweenMatFloat(target, target.GetFloat(), destination, duration, originActive, destActive, curve, cg);
        TweenMatFloatDic.Add(target, tween);
        return tween;
    }

    /// <summary>
    /// Tween on a MeshFilter between two float values, keyed by the MeshFilter; like CreateTweenCG
    /// it takes no cg flag.
    /// </summary>
    public static TweenGrayMesh CreateTweenGrayMesh(MeshFilter target, float origin, float destination, float duration, bool originActive, bool destActive, Curve curve)
    {
        TweenGrayMesh tween;
        if (TweenGrayMeshDic.ContainsKey(target))
        {
            tween = TweenGrayMeshDic[target];
            tween.Pause();
            TweenGrayMeshDic[target] = new TweenGrayMesh(target, origin, destination, duration, originActive, destActive, curve);
            return TweenGrayMeshDic[target];
        }
        tween = new TweenGrayMesh(target, origin, destination, duration, originActive, destActive, curve);
        TweenGrayMeshDic.Add(target, tween);
        return tween;
    }
}

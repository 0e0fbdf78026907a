/*
 * Animates a Transform's localScale through a chain of timed segments, forward or backward, with a
 * delay after each segment except the last and optional start and finish actions for each segment.
 * Segments come from one of two sources. The pair constructor takes key/value scale pairs, each
 * pair its own start and end. The list constructor takes a plain list of scales, each segment
 * running from one scale to the next, and Consecutive records which source is in use. StartForward
 * and StartBackward load the current segment into the Temp fields. DoForward and DoBackward,
 * called once per frame, advance Timer, sample Func, step to the next segment after its duration
 * plus delay, and snap to the end through the InDestination or InOrigin setter on the last
 * segment.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;


public class StreamScale : StreamRoot
{
    /// <summary>
    /// In pair mode each entry is a whole segment, run from Key to Value going forward and from
    /// Value to Key going backward, so neighbouring pairs need not share endpoints.
    /// </summary>
    public List<VecPair> DestKvList = new List<VecPair>();

    /// <summary>
    /// In list mode entry 0 is the origin and the last entry the destination, and each neighbouring
    /// pair of entries forms one segment, so N scales give N - 1 segments.
    /// </summary>
    public List<Vector3> DestList = new List<Vector3>();

    /// <summary>
    /// TempDest, TempDelta and TempOrigin, with the base TempDuration and TempDelay, describe the
    /// segment now playing; they are reloaded whenever Phase changes, and Func is always sampled
    /// from them rather than from the lists.
    /// </summary>
    public Vector3 TempDest;
    public Vector3 TempDelta;
    public Vector3 TempOrigin;
    public Transform Target;

    public CurveFunctionV Func;

    /// <summary>
    /// Needs one duration per pair and one delay between each two pairs, e.g. 3 pairs need 3
    /// durations and 2 delays, plus 3 start and 3 finish actions when those lists pass
    /// ExtList.Valid. Any mismatch throws a plain Exception, and an empty pair list with an empty
    /// delay list throws too, since 0 - 0 is not 1.
    /// </summary>
    public StreamScale(Transform target, List<float> delayList, List<float> durationList, List<VecPair> destKvList,
        bool originActive, bool destActive, Curve curve, bool cg = false, List<UnityAction> startActionList      = null,
        List<UnityAction> finishActionList = null) :
        base(cg, curve, target)
    {
        Func   = AnimManager.CurveFuncDicV[curve];
        Target = target;

        // Pair-mode phases run from 0 to TotPhase, so 3 pairs give phases 0, 1 and 2.
        TotPhase           = destKvList.Count - 1;
        Consecutive        = false;
        DelayList          = delayList;
        DestKvList         = destKvList;
        DurationList       = durationList;
        StartActionList    = startActionList;
        FinishActionList = finishActionList;

        if (ExtList.Valid(StartActionList) && DestKvList.Count != StartActionList.Count) throw new Exception();
        if (ExtList.Valid(FinishActionList) && DestKvList.Count != FinishActionList.Count) throw new Exception();
        if (DestKvList.Count - DelayList.Count    != 1) throw new Exception();
        if (DestKvList.Count - DurationList.Count != 0) throw new Exception();

        InForward    = false;
        InBackward   = false;
        DestActive   = destActive;
        OriginActive = originActive;
    }

    /// <summary>
    /// N scales make N - 1 segments, so 4 scales need 3 durations, 2 delays and, when given, 3
    /// start and 3 finish actions. A list of fewer than two scales throws, because its delay count
    /// would have to be negative.
    /// </summary>
    public StreamScale(Transform target, List<float> delayList, List<float> durationList, List<Vector3> destList,
        bool originActive, bool destActive, Curve curve, bool cg = false, List<UnityAction> startActionList      = null,
        List<UnityAction> finishActionList = null) :
        base(cg, curve, target)
    {
        Func   = AnimManager.CurveFuncDicV[curve];
        Target = target;

        // List-mode phases run from 1 to TotPhase, one per segment, so 4 scales give phases 1 to
        // 3.
        TotPhase           = destList.Count - 1;
        Consecutive        = true;
        DestList           = destList;
        DelayList          = delayList;
        DurationList       = durationList;
        StartActionList    = startActionList;
        FinishActionList = finishActionList;

        if (ExtList.Valid(StartActionList) && DestList.Count - StartActionList.Count != 1) throw new Exception();
        if (ExtList.Valid(FinishActionList) && DestList.Count - FinishActionList.Count != 1) throw new Exception();
        if (DestList.Count - DelayList.Count    != 2) throw new Exception();
        if (DestList.Count - DurationList.Count != 1) throw new Exception();

        InForward    = false;
        InBackward   = false;
        DestActive   = destActive;
        OriginActive = originActive;
    }

    public override bool InOrigin
    {
        get
        {
            // Compares the live scale each time it is read, so scale changes made outside this
            // class are reflected.
            if (Consecutive)
            {
                if (Target.localScale.Equal(DestList[0]))
                    InOrigin_ = true;
                else
                    InOrigin_ = false;
            }
            else
            {
                if (Target.localScale.Equal(DestKvList[0].Key))
                    InOrigin_ = true;
                else
                    InOrigin_ = false;
            }

            return InOrigin_;
        }
        set
        {
            // Assigning clears the pause and direction flags; only true snaps the scale to the
            // first scale and runs BackwardFinish, while false leaves the scale where it is.
            InOrigin_  = value;
            InPause    = false;
            InForward  = false;
            InBackward = false;
            AtDestination = true;

            if (InOrigin_)
            {
                if (Consecutive)
                    Target.localScale = DestList[0];
                else
                    Target.localScale = DestKvList[0].Key;

                BackwardFinish();
            }
        }
    }

    public override bool InDestination
    {
        get
        {
            // The end is the final list entry in list mode, or the Value of the final pair in pair
            // mode.
            if (Consecutive)
            {
                if (Target.localScale.Equal(DestList.Back()))
                    InDestination_ = true;
                else
                    InDestination_ = false;
            }
            else
            {
                if (Target.localScale.Equal(DestKvList.Back().Value))
                    InDestination_ = true;
                else
                    InDestination_ = false;
            }

            return InDestination_;
        }
        set
        {
            InDestination_ = value;
            InPause        = false;
            InForward      = false;
            InBackward     = false;
            AtOrigin = true;

            // DoForward relies on this snap to land exactly on the end scale, since the last
            // sampled frame may stop short of it.
            if (InDestination_)
            {
                if (Consecutive)
                    Target.localScale = DestList.Back();
                else
                    Target.localScale = DestKvList.Back().Value;

                ForwardFinish();
            }
        }
    }

    public override bool StartForward()
    {
        if (base.StartForward() == true) return true;

        // Reversing mid-run: the backward phase counter counts from the other end, so TotPhase -
        // Phase (TotPhase + 1 - Phase in consecutive mode, which counts from 1) maps it to the same
        // segment in forward numbering, e.g. TotPhase 2, backward Phase 1 becomes forward Phase 2
        // in consecutive mode.
        if (InBackward)
        {
            InBackward = false;

            Phase = Consecutive ? TotPhase + 1 - Phase : TotPhase - Phase;

            if (Consecutive)
            {
                TempDest     = DestList[Phase];
                TempOrigin   = DestList[Phase - 1];
                TempDuration = DurationList[Phase - 1];
                TempDelta    = TempDest - TempOrigin;
                // TempDelay is reloaded only when a delay follows this segment; on the final phase
                // it keeps its previous value, which DoForward does not read there.
                if (Phase != DestList.Count - 1) TempDelay = DelayList[Phase - 1];
            }
            else
            {
                TempDest     = DestKvList[Phase].Value;
                TempOrigin   = DestKvList[Phase].Key;
                TempDuration = DurationList[Phase];
                TempDelta    = TempDest - TempOrigin;
                if (Phase != DestKvList.Count - 1) TempDelay = DelayList[Phase];
            }

            // Timer is derived from the current scale and the new segment's origin, delta and
            // curve instead of being reset, so the reversed motion resumes from the scale already
            // reached.
            Timer = AnimManager.GetTimerVec(Target.localScale, TempDuration, TempOrigin, TempDelta, Curve);
        }
        else
        {
            if (Consecutive)
            {
                // The first list-mode segment runs DestList[0] to DestList[1], with its duration
                // and delay at index 0; the Phase != TotPhase check skips the delay when there is
                // only one segment.
                Phase        = 1;
                TempDest     = DestList[Phase];
                if (Phase != TotPhase) TempDelay = DelayList[0];
                TempOrigin   = DestList[0];
                TempDuration = DurationList[0];
            }
            else
            {
                Phase        = 0;
                TempDest     = DestKvList[Phase].Value;
                if (Phase != TotPhase) TempDelay = DelayList[Phase];
                TempOrigin   = DestKvList[0].Key;
                TempDuration = DurationList[Phase];
            }

            TempDelta = TempDest - TempOrigin;

            // A start action fires only on a fresh start; reversing mid-run does not fire the
            // current segment's start action again.
            if (ExtList.Valid(StartActionList)) StartActionList[0].SafeInvoke();
        }

        return false;
    }

    public override bool StartBackward()
    {
        if (base.StartBackward() == true) return true;

        if (InForward)
        {
            InForward = false;

            // For example, in pair mode with TotPhase 2, forward Phase 0 becomes backward Phase 2,
            // whose pair DestKvList.Back(2) is the first pair.
            Phase = Consecutive ? TotPhase + 1 - Phase : TotPhase - Phase;

            if (Consecutive)
            {
                // Back(k) reads k from the end, so backward phase p in consecutive mode runs from
                // scale Back(p-1) to Back(p).
                TempDest     = DestList.Back(Phase);
                TempOrigin   = DestList.Back(Phase - 1);
                TempDuration = DurationList.Back(Phase - 1);
                TempDelta    = TempDest - TempOrigin;
                if (Phase != DestList.Count - 1) TempDelay = DelayList.Back(Phase - 1);
            }
            else
            {
                // Pair mode plays a pair backward by swapping its ends, so Value becomes the
                // origin and Key the destination.
                TempDest     = DestKvList.Back(Phase).Key;
                TempOrigin   = DestKvList.Back(Phase).Value;
                TempDuration = DurationList.Back(Phase);
                TempDelta    = TempDest - TempOrigin;
                if (Phase != DestKvList.Count - 1) TempDelay = DelayList.Back(Phase);
            }

            Timer = AnimManager.GetTimerVec(Target.localScale, TempDuration, TempOrigin, TempDelta, Curve);
        }
        else
        {
            if (Consecutive)
            {
                // A fresh backward run starts at the last scale, heads toward the one before it,
                // and uses the last duration and the last delay.
                Phase        = 1;
                TempDest     = DestList.Back(1);
                if (Phase != TotPhase) TempDelay = DelayList.Back();
                TempOrigin   = DestList.Back();
                TempDuration = DurationList.Back();
            }
            else
            {
                Phase        = 0;
                TempDest     = DestKvList.Back().Key;
                if (Phase != TotPhase) TempDelay = DelayList.Back();
                TempOrigin   = DestKvList.Back().Value;
                TempDuration = DurationList.Back();
            }

            TempDelta = TempDest - TempOrigin;

            // Start actions are also read from the end, so a segment fires the same start action
            // in both directions.
            if (ExtList.Valid(StartActionList)) StartActionList.Back().SafeInvoke();
        }

        return false;
    }

    public override bool DoForward()
    {
        // Returns true only on the frame the final segment completes; every other frame returns
        // false.
        Timer += Time.deltaTime;

        // No delay follows the final phase, so its completion is checked against the duration
        // alone.
        if (Phase == TotPhase)
        {
            if (Timer >= TempDuration)
            {
                // The setter snaps the scale and runs ForwardFinish first; then the last finish
                // action, OnForwardFinish and SetLoop run in that order.
                InDestination = true;
                if (ExtList.Valid(FinishActionList)) FinishActionList.Back().SafeInvoke();
                OnForwardFinish?.Invoke();
                SetLoop(EventType.ForwardFinish);
                return true;
            }

            Target.localScale = Func(Timer, TempDuration, TempOrigin, TempDelta);
        }
        else
        {
            // Each non-final segment lasts its duration plus its delay. With durations 1 and 1 and
            // a delay of 0.5, the scale is sampled for Timer 0 to 1, holds until 1.5, then phase 2
            // begins with Timer at 0.
            if (Timer >= TempDuration + TempDelay)
            {
                Phase++;
                // Setting Timer to 0 discards any time past the threshold, so a long frame does
                // not carry into the next segment.
                Timer      = 0;
                ActionLock = false;

                if (Consecutive)
                {
                    TempDest     = DestList[Phase];
                    TempOrigin   = DestList[Phase - 1];
                    TempDuration = DurationList[Phase - 1];
                    TempDelta    = TempDest - TempOrigin;
                    if (Phase != DestList.Count - 1) TempDelay = DelayList[Phase - 1];
                    if (ExtList.Valid(StartActionList)) StartActionList[Phase - 1].SafeInvoke();
                }
                else
                {
                    TempDest     = DestKvList[Phase].Value;
                    TempOrigin   = DestKvList[Phase].Key;
                    TempDuration = DurationList[Phase];
                    TempDelta    = TempDest - TempOrigin;
                    if (Phase != DestKvList.Count - 1) TempDelay = DelayList[Phase];
                    if (ExtList.Valid(StartActionList)) StartActionList[Phase].SafeInvoke();
                }
            }
            else
            {
                // Between the duration and the end of the delay the scale is not written and keeps
                // its last sampled value; ActionLock limits the finish action to the first frame
                // of this gap.
                if (Timer >= TempDuration)
                {
                    if (!ActionLock)
                    {
                        if (Consecutive)
                        {
                            // List-mode action lists are indexed by Phase - 1 because list phases
                            // start at 1.
                            if (ExtList.Valid(FinishActionList)) FinishActionList[Phase - 1].SafeInvoke();
                        }
                        else
                        {
                            if (ExtList.Valid(FinishActionList)) FinishActionList[Phase].SafeInvoke();
                        }
                    }

                    ActionLock = true;
                }
                else
                {
                    Target.localScale = Func(Timer, TempDuration, TempOrigin, TempDelta);
                }
            }
        }

        return false;
    }

    public override bool DoBackward()
    {
        // Uses the same timing as DoForward but reads segments from the end of the lists; it
        // finishes by snapping through InOrigin and firing FinishActionList[0], the first
        // segment's finish action.
        Timer += Time.deltaTime;

        if (Phase == TotPhase)
        {
            if (Timer >= TempDuration)
            {
                InOrigin = true;
                if (ExtList.Valid(FinishActionList)) FinishActionList[0].SafeInvoke();
                OnBackwardFinish?.Invoke();
                SetLoop(EventType.BackwardFinish);
                return true;
            }

            Target.localScale = Func(Timer, TempDuration, TempOrigin, TempDelta);
        }
        else
        {
            if (Timer >= TempDuration + TempDelay)
            {
                Phase++;
                Timer      = 0;
                ActionLock = false;

                if (Consecutive)
                {
                    // Backward phase p in list mode plays the same segment as forward phase
                    // TotPhase + 1 - p, in the opposite direction.
                    TempDest     = DestList.Back(Phase);
                    TempOrigin   = DestList.Back(Phase - 1);
                    TempDuration = DurationList.Back(Phase - 1);
                    TempDelta    = TempDest - TempOrigin;
                    if (Phase != DestList.Count - 1) TempDelay = DelayList.Back(Phase - 1);
                    if (ExtList.Valid(StartActionList)) StartActionList.Back(Phase - 1).SafeInvoke();
                }
                else
                {
                    TempDest     = DestKvList.Back(Phase).Key;
                    TempOrigin   = DestKvList.Back(Phase).Value;
                    TempDuration = DurationList.Back(Phase);
                    TempDelta    = TempDest - TempOrigin;
                    if (Phase != DestKvList.Count - 1) TempDelay = DelayList.Back(Phase);
                    if (ExtList.Valid(StartActionList)) StartActionList.Back(Phase).SafeInvoke();
                }
            }
            else
            {
                if (Timer >= TempDuration)
                {
                    if (!ActionLock)
                    {
                        if (Consecutive)
                        {
                            // Finish actions are read from the end too, so each segment fires its
                            // own finish action whichever way it runs.
                            if (ExtList.Valid(FinishActionList)) FinishActionList.Back(Phase - 1).SafeInvoke();
                        }
                        else
                        {
                            if (ExtList.Valid(FinishActionList)) FinishActionList.Back(Phase).SafeInvoke();
                        }
                    }

                    ActionLock = true;
                }
                else
                {
                    Target.localScale = Func(Timer, TempDuration, TempOrigin, TempDelta);
                }
            }
        }

        return false;
    }
}

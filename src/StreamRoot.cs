/*
 * Adds reversible playback on top of TweenRoot. StartForward and StartBackward move the instance
 * between AnimManager.MoveForList and MoveBacList. ForwardFinish and BackwardFinish set AtOrigin
 * or AtDestination, so a repeat request in the same direction returns true without restarting.
 * Reversing mid-play resets Timer and drops the instance from the other list, and while playing
 * the component is shown and, when CG is set, made non-interactable.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

//=========================================== Stream_Class
public abstract class StreamRoot : TweenRoot
{
    public bool AtOrigin;
    public bool AtDestination;
    public int Phase;
    public int TotPhase;
    public bool ActionLock;
    public bool Consecutive;
    public List<float> DelayList = new List<float>();
    public List<float> DurationList = new List<float>();
    public float TempDelay;
    public float TempDuration;
    public List<UnityAction> StartActionList = new List<UnityAction>();
    public List<UnityAction> FinishActionList = new List<UnityAction>();
    public StreamRoot(bool cg, Curve curve, Component comp) : base(cg, curve, comp) { }

    public override bool StartForward()
    {
        // Resume is called before the early return, so it runs even when nothing restarts.
        Resume();

        if (InForward || AtDestination) return true;
        Timer = 0;
        InForward = true;
        AtOrigin = false;
        Component.SetActive(true);

        // OnForwardStart fires only when starting from the origin, while OnBackwardStart fires on
        // every backward start.
        if (InOrigin) ExtensionUnityAction.SafeInvoke(OnForwardStart);

        if (CG) CanvasGroup.interactable = false;

        if (InBackward)
            AnimManager.MoveBacList.Remove(this);

        AnimManager.MoveForList.Add(this);
        return false;
    }

    public override bool StartBackward()
    {
        Resume();

        if (InBackward || AtOrigin) return true;
        Timer = 0;
        InBackward = true;
        AtDestination = false;
        Component.SetActive(true);
        ExtensionUnityAction.SafeInvoke(OnBackwardStart);
        if (CG) CanvasGroup.interactable = false;

        if (InForward)
            AnimManager.MoveForList.Remove(this);

        AnimManager.MoveBacList.Add(this);
        return false;
    }

    public override void ForwardFinish()
    {
        base.ForwardFinish();
        AtOrigin = false;
        AtDestination = true;
    }

    public override void BackwardFinish()
    {
        base.BackwardFinish();
        AtOrigin = true;
        AtDestination = false;
    }
}

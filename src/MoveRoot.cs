/*
 * Holds the shared state for movers: the reached and paused flags and the start and finish
 * callbacks. Playing state is tied to membership of AnimManager.MoveForList and MoveBacList. Pause
 * and Resume only take the instance out of or put it back into the forward list, and InPause
 * guards them so repeated calls do nothing. The event helpers differ in order and lifetime: Push
 * variants put the new handler ahead of existing ones, Add appends it, and Onetime variants
 * unsubscribe themselves after their first run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

//=========================================== MoveRoot_Class
public abstract class MoveRoot
{
    public bool InDestination_;
    public bool InPause;
    public UnityAction OnForwardStart;
    public UnityAction OnForwardFinish;

    public abstract bool DoForward();
    public abstract bool DoBackward();

    public bool IsPlaying
    {
        get { return AnimManager.MoveForList.Contains(this) || AnimManager.MoveBacList.Contains(this); }
    }

    public virtual bool InDestination
    {
        get
        {
            return InDestination_;
        }
        set { InDestination_ = value; }
    }

    public virtual void Pause()
    {
        if (!InPause)
        {
            InPause = true;
            AnimManager.MoveForList.Remove(this);
        }
    }

    public virtual void Resume()
    {
        if (InPause)
        {
            InPause = false;
            AnimManager.MoveForList.Add(this);
        }
    }

    public virtual void PushEvent(EventType type, UnityAction action)
    {
        switch (type)
        {
            // Writing action + existing makes the new handler run before the ones already
            // subscribed.
            case EventType.ForwardStart: OnForwardStart = action + OnForwardStart; break;
            case EventType.ForwardFinish: OnForwardFinish = action + OnForwardFinish; break;
        }
    }

    public virtual void AddEventOnetime(EventType type, UnityAction action)
    {
        switch (type)
        {
            case EventType.ForwardStart:
                // The lambda captures the variable action, which after this line holds the
                // combined delegate. That is exactly what gets subscribed next, so the first
                // invocation removes both the handler and its remover.
                action += () => { OnForwardStart -= action;};
                OnForwardStart += action; 
                break;
            case EventType.ForwardFinish:
                action += () => { OnForwardFinish -= action; };
                OnForwardFinish += action; 
                break;
        }
    }

    public virtual void PushEventOnetime(EventType type, UnityAction action)
    {
        switch (type)
        {
            case EventType.ForwardStart:
                action += () => { OnForwardStart -= action; };
                OnForwardStart = action + OnForwardStart; 
                break;
            case EventType.ForwardFinish:
                action += () => { OnForwardFinish -= action; };
                OnForwardFinish = action + OnForwardFinish; 
                break;
        }
    }
}

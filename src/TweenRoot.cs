/*
 * Shared state machine for tweens that run in either direction under AnimManager: a running tween
 * sits in MoveForList while InForward or in MoveBacList while InBackward. StartForward and
 * StartBackward move it between those lists, switch the target on, turn off CanvasGroup
 * interaction and fire the start callbacks. Subclasses call base first and then use the still-set
 * opposite flag to recompute Timer. The finish handlers apply the end active state, SetLoop chains
 * Repeat or PingPong restarts, and Pause and Resume leave or rejoin a list without changing
 * direction.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public abstract class TweenRoot : MoveRoot
{
    public bool InOrigin_;
    public bool CG;
    public bool Repeat;
    public bool PingPong;
    public bool InForward;
    public bool InBackward;
    public Curve Curve;

    public Component Component;
    public UnityAction OnBackwardStart;
    public UnityAction OnBackwardFinish;
    public CanvasGroup CanvasGroup;
    public float Duration;
    /// <summary>
    /// Seconds into the current run, reset to 0 by each start; subclasses replace it when a run
    /// reverses midway.
    /// </summary>
    public float Timer;
    public bool DestActive;
    public bool OriginActive;
    public bool IgnoreActiveControll;

    /// <summary>
    /// CanvasGroup is looked up only when cg is true, so CG should only be set on objects that
    /// carry one.
    /// </summary>
    public TweenRoot(bool cg,Curve curve,Component comp) 
    {
        CG = cg;
        Curve = curve;
        Component = comp;
        if(cg)
        {
            CanvasGroup = comp.GetComponent<CanvasGroup>();
        }
    }

    // 是否到達最初的延遲參考點 
    public virtual bool InOrigin
    { 
        get
        {
            return InOrigin_;
        } 
        set
        {
            InOrigin_ = value;
        }
    }

    /// <summary>
    /// Does nothing unless the tween is running in one direction; the direction flags stay set so
    /// Resume knows which list to rejoin.
    /// </summary>
    public override void Pause()
    {
        if(!InPause)
        {
            if(InForward)
            {
                InPause = true;
                AnimManager.MoveForList.Remove(this);
            }
            else if(InBackward)
            {
                InPause = true;
                AnimManager.MoveBacList.Remove(this);
            }
        }
    }

    public override void Resume()
    {
        if(InPause)
        {
            InPause = false;
            if(InForward)
            {
                AnimManager.MoveForList.Add(this);
            }
            else if(InBackward)
            {
                AnimManager.MoveBacList.Add(this);
            }
        }
    }

    /// <summary>
    /// Called by subclasses after a finish event. Repeat wins when both flags are set and restarts
    /// the same direction from its start point; PingPong turns a forward finish into a backward run
    /// and the reverse.
    /// </summary>
    public void SetLoop(EventType eventType)
    {
        if(eventType == EventType.ForwardFinish)
        {
            if(Repeat)
            {
                ReForward();
            }
            else if(PingPong)
            {
                StartBackward();
            }
        }
        else if(eventType == EventType.BackwardFinish)
        {
            if(Repeat)
            {
                ReBackward();
            }
            else if(PingPong)
            {
                StartForward();
            }
        }
    }

    /// <summary>
    /// Takes the tween out of whichever list holds it. Assigning InOrigin = true then makes the
    /// overriding setters in the shown subclasses snap to Origin and clear the flags, so
    /// StartForward passes its checks and runs a full pass from Timer 0. If Origin equals
    /// Destination, the InDestination check still stops it.
    /// </summary>
    public virtual void ReForward()
    {
        if(InForward)
        {
            InForward = false;
            AnimManager.MoveForList.Remove(this);
        }
        if(InBackward)
        {
            InBackward = false;
            AnimManager.MoveBacList.Remove(this);
        }
        Timer = 0;
        InOrigin = true;
        StartForward();
    }
    public virtual void ReBackward()
    {
        if(InForward)
        {
            InForward = false;
            AnimManager.MoveForList.Remove(this);
        }
        if(InBackward)
        {
            InBackward = false;
            AnimManager.MoveBacList.Remove(this);
        }
        Timer = 0;
        InDestination = true;
        StartBackward();
    }

    // 什麼時候會回傳 true?  
    //      1. 動畫播到一半，Ctrl + S，然後剛好執行到此處的時候
    //      2. 之前 ReForward 間不容髮，直接展開了新的一輪，而此輪還沒結束的時候 
    public virtual bool StartForward()
    {
        // Resume runs first, so a paused tween asked to start again rejoins its list even when the
        // checks below return early.
        Resume();
        // 當已經在正向動畫歷程中，無法再從新執行 
        if (InForward || InDestination)
        {
            return true;
        }

        // 此變數會在 DoForward 的時候進行自動規限          
        Timer = 0;

        // 將自身加到 正向動畫清單 中，並將反向動畫清單中的自身移除 
        InForward = true;

        if(!IgnoreActiveControll)
        {
            Component.SetActive(true);
        }
        ExtensionUnityAction.SafeInvoke(OnForwardStart);
        if(CG && !IgnoreActiveControll)
        {
            CanvasGroup.interactable = false;
        }

        // InBackward stays true after this. Once base returns false, the subclass overrides read
        // it to tell a reversal from a fresh start, and they clear it themselves.
        if (InBackward)
        {
            AnimManager.MoveBacList.Remove(this);
        }

        AnimManager.MoveForList.Add(this);
        return false;
    }

    // 也有和 正向 類似情形，不在贅述
    public virtual bool StartBackward()
    {
        Resume();
        // Returns true without changes when the tween is already running backward or already sits
        // at the origin.
        if (InBackward || InOrigin)
        {
            return true;
        }
        Timer = 0;
        InBackward = true;
        if(!IgnoreActiveControll)
        {
            Component.SetActive(true);
        }
        ExtensionUnityAction.SafeInvoke(OnBackwardStart);
        if(CG && !IgnoreActiveControll)
        {
            CanvasGroup.interactable = false;
        }

        if (InForward)
        {
            AnimManager.MoveForList.Remove(this);
        }

        AnimManager.MoveBacList.Add(this);
        return false;
    }

    /// <summary>
    /// With IgnoreActiveControll set, neither visibility nor interactability is touched, at start
    /// or at finish.
    /// </summary>
    public virtual void ForwardFinish()
    {
        if(!IgnoreActiveControll)
        {
            Component.SetActive(DestActive);
            if(CG)
            {
                CanvasGroup.interactable = DestActive;
            }
        }
    }

    public virtual void BackwardFinish()
    {
        if(!IgnoreActiveControll)
        {
            Component.SetActive(OriginActive);
            if(CG)
            {
                CanvasGroup.interactable = OriginActive;
            }
        }
    }

    /// <summary>
    /// Prepends: action + existing puts the new handler at the head of the invocation list, so it
    /// runs before handlers added earlier.
    /// </summary>
    public override void PushEvent(EventType type,UnityAction action)
    {
        if(type == EventType.ForwardStart)
        {
            OnForwardStart = action + OnForwardStart;
        }
        else if(type == EventType.ForwardFinish)
        {
            OnForwardFinish = action + OnForwardFinish;
        }
        else if(type == EventType.BackwardStart)
        {
            OnBackwardStart = action + OnBackwardStart;
        }
        else if(type == EventType.BackwardFinish)
        {
            OnBackwardFinish = action + OnBackwardFinish;
        }
    }

    #region ExtensionMove

    /// <summary>
    /// Appends a handler that removes itself. The lambda captures the variable action, which after
    /// += holds the handler plus the remover, so the first call removes that whole pair from the
    /// event. Removing it during the call does not cut the current invocation short, because
    /// delegates are immutable and the running list is already fixed.
    /// </summary>
    public override void AddEventOnetime(EventType type,UnityAction action)
    {
        if(type == EventType.ForwardStart)
        {
            action += () => {
                OnForwardStart -= action;
            };
            OnForwardStart += action;
        }
        else if(type == EventType.ForwardFinish)
        {
            action += () => {
                OnForwardFinish -= action;
            };
            OnForwardFinish += action;
        }
        else if(type == EventType.BackwardStart)
        {
            action += () => {
                OnBackwardStart-= action;
            };
            OnBackwardStart += action;
        }
        else if(type == EventType.BackwardFinish)
        {
            action += () => {
                OnBackwardFinish -= action;
            };
            OnBackwardFinish += action;
        }
    }

    /// <summary>
    /// Uses the same self-removing pair as AddEventOnetime, but places it ahead of the existing
    /// handlers as PushEvent does.
    /// </summary>
    public override void PushEventOnetime(EventType type,UnityAction action)
    {
        if(type == EventType.ForwardStart)
        {
            action += () => {
                OnForwardStart -= action;
            };
            OnForwardStart = action + OnForwardStart;
        }
        else if(type == EventType.ForwardFinish)
        {
            action += () => {
                OnForwardFinish -= action;
            };
            OnForwardFinish = action + OnForwardFinish;
        }
        else if(type == EventType.BackwardStart)
        {
            action += () => {
                OnBackwardStart-= action;
            };
            OnBackwardStart = action + OnBackwardStart;
        }
        else if(type == EventType.BackwardFinish)
        {
            action += () => {
                OnBackwardFinish -= action;
            };
            OnBackwardFinish = action + OnBackwardFinish;
        }
    }

    #endregion
}

/*
 * Color tween for a SpriteRenderer, with an optional Group mode that tints descendant renderers
 * too. Each step sets Target.color from Func. In Group mode it then sets every child to its
 * recorded original color multiplied by the target color, or scales only the child's alpha when
 * AlphaOnly is set. UpdateChildSpriteRenderer refreshes the child list and the original-color
 * table at each start and when snapping to either end, and children moved out from under the
 * target are dropped as they are met.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class TweenSr : TweenRoot
{
    public bool Group = false;
    /// <summary>
    /// The constructor does not set this; assign it after construction to tint only alpha.
    /// </summary>
    public bool AlphaOnly = false;
    public Color Delta;
    public Color Origin;
    public Color Destination;
    public SpriteRenderer Target;
    // 更新的子物件列表
    public List<SpriteRenderer> ChildList = new List<SpriteRenderer>();
    // 子物件原色表
    public Dictionary<SpriteRenderer,Color> ColorDic = new Dictionary<SpriteRenderer, Color>();
    public CurveFunctionC Func;

    // 建構 
    public TweenSr(SpriteRenderer target, Color origin, Color destination, float duration, bool originActive, bool destActive, Curve curve,bool cg = false,bool group = false) : base(cg,curve,target)
    {
        Func = AnimManager.CurveFuncDicC[curve];
        Target = target;
        InForward = false;
        InBackward = false;

        // Color components are unclamped floats, so Delta can be negative. Backward runs build
        // -Delta by hand because UnityEngine.Color has no unary minus.
        Delta = destination - origin;
        Origin = origin;
        Group = group;
        Duration = duration;
        DestActive = destActive;
        Destination = destination;
        OriginActive = originActive;
    }

    // 是否到達最初的參考點   
    public override bool InOrigin
    {
        get 
        {
            if(Target.color.Equal(Origin))
            {
                InOrigin_ = true;
            }
            else
            {
                InOrigin_ = false;
            }
            return InOrigin_;
        } set 
        {
            InOrigin_ = value;
            InPause = false;
            InForward = false;
            InBackward = false;
            if(InOrigin_)
            {
                Target.color = Origin;
                UpdateChildSpriteRenderer();
                if(Group)
                {
                    for(int i = 0;i < ChildList.Count;i++)
                    {
                        if(!ChildList[i].transform.IsChildOf(Target.transform))
                        {
                            // RemoveAt(i--) keeps the index on the element that slid into slot i.
                            ChildList.RemoveAt(i--);
                        }
                        else
                        {
                            // The key exists because UpdateChildSpriteRenderer, called just above,
                            // records every child it lists.
                            Color originalColor = ColorDic[ChildList[i]];
                            // For example, a child with original (1,0.5,0.5,1) under target
                            // (0.5,1,1,0.5) becomes (1,0.5,0.5,0.5) with AlphaOnly, while the full
                            // componentwise product below gives (0.5,0.5,0.5,0.5).
                            if(AlphaOnly)
                            {
                                ChildList[i].color = new Color(originalColor.r,originalColor.g,originalColor.b,originalColor.a * Target.color.a);
                            }
                            else
                            {
                                ChildList[i].color = originalColor * Target.color;
                            }
                        }
                    }
                }
                BackwardFinish();
            }
        }
    }

    public override bool InDestination
    {
        get 
        {
            if(Target.color.Equal(Destination))
            {
                InDestination_ = true;
            }
            else
            {
                InDestination_ = false;
            }
            return InDestination_;
        } set
        {
            InDestination_ = value;
            InPause = false;
            InForward = false;
            InBackward = false;
            if(InDestination_)
            {
                Target.color = Destination;
                UpdateChildSpriteRenderer();
                if(Group)
                {
                    for(int i = 0;i < ChildList.Count;i++)
                    {
                        if(!ChildList[i].transform.IsChildOf(Target.transform))
                        {
                            ChildList.RemoveAt(i--);
                        }
                        else
                        {
                            Color originalColor = ColorDic[ChildList[i]];
                            if(AlphaOnly)
                            {
                                ChildList[i].color = new Color(originalColor.r,originalColor.g,originalColor.b,originalColor.a * Target.color.a);
                            }
                            else
                            {
                                ChildList[i].color = originalColor * Target.color;
                            }
                        }
                    }
                }
                ForwardFinish();
            }
        }
    }

    public override bool StartForward()
    {
        if(base.StartForward())
        {
            return true;
        }

        // The child list is rebuilt on each start, so children added since the last run are tinted
        // and recorded.
        UpdateChildSpriteRenderer();

        if (InBackward)
        {
            InBackward = false;
            // This branch is reached only on a reversal. Timer comes from
            // AnimManager.GetTimerColor with the current color in place of the 0 that base set.
            Timer = AnimManager.GetTimerColor(Target.color, Duration, Origin, Delta,Curve);
        }
        return false;
    }

    public override bool StartBackward()
    {
        if(base.StartBackward())
        {
            return true;
        }

        UpdateChildSpriteRenderer();
            
        if(InForward)
        {
            InForward = false;
            Timer = AnimManager.GetTimerColor(Target.color, Duration, Destination, new Color(-Delta.r,-Delta.g,-Delta.b,-Delta.a),Curve);
        }
        return false;
    }

    // 什麼時候會回傳 true ?：動畫到達終點時會回傳 true，若回傳 true，AnimMgr 會將此物件刪除 
    public override bool DoForward()
    {
        // A destroyed target pauses the tween and lets AnimMgr remove it.
        if (Target == null)
        {
            InPause = true;
            return true;
        }

        Timer += Time.deltaTime;

        if (Timer > Duration)
        {
            // Setting InDestination snaps the target and its children and clears InForward before
            // the finish callback and SetLoop run.
            InDestination = true;
            OnForwardFinish?.Invoke();
            SetLoop(EventType.ForwardFinish);
            return true;
        }

        // Children follow in the same frame, after the target color is set, because they multiply
        // by Target.color.
        Target.color = Func(Timer, Duration, Origin, Delta);

        if(Group)
        {
            for(int i = 0;i < ChildList.Count;i++)
            {
                if(!ChildList[i].transform.IsChildOf(Target.transform))
                {
                    ChildList.RemoveAt(i--);
                }
                else
                {
                    Color originalColor = ColorDic[ChildList[i]];
                    if(AlphaOnly)
                    {
                        ChildList[i].color = new Color(originalColor.r,originalColor.g,originalColor.b,originalColor.a * Target.color.a);
                    }
                    else
                    {
                        ChildList[i].color = originalColor * Target.color;
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// 什麼時候會回傳 true ?：動畫到達終點時會回傳 true，若回傳 true，AnimMgr 會將此物件刪除  
    /// </summary>
    public override bool DoBackward()
    {
        if (Target == null)
        {
            InPause = true;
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

        // The backward run starts from Destination with the negated delta, which plays the same
        // curve from the other end.
        Target.color = Func(Timer, Duration, Destination, new Color(-Delta.r,-Delta.g,-Delta.b,-Delta.a));

        if(Group)
        {
            for(int i = 0;i < ChildList.Count;i++)
            {
                if(!ChildList[i].transform.IsChildOf(Target.transform))
                {
                    ChildList.RemoveAt(i--);
                }
                else
                {
                    Color originalColor = ColorDic[ChildList[i]];
                    if(AlphaOnly)
                    {
                        ChildList[i].color = new Color(originalColor.r,originalColor.g,originalColor.b,originalColor.a * Target.color.a);
                    }
                    else
                    {
                        ChildList[i].color = originalColor * Target.color;
                    }
                }
            }
        }

        return false;
    }

    // 更新子物件，將up to down 補充加入更新列表，並將原先子物件色彩加入色彩表
    public void UpdateChildSpriteRenderer()
    {
        if(Group)
        {
            // GetComponentsInChildren returns the target's own renderer first, and the loop skips
            // it by starting at 1. With this default overload, inactive children are left out.
            SpriteRenderer[] tempList = Target.GetComponentsInChildren<SpriteRenderer>();
            // A fresh list on each call drops renderers that are no longer under the target.
            ChildList = new List<SpriteRenderer>();
            for(int i = 1;i < tempList.Length;i++)
            {
                SpriteRenderer child = tempList[i];
                ChildList.Add(child);

                // A child's color is recorded only the first time it is seen. Later restarts
                // therefore keep multiplying from the untinted color, not from one the tween has
                // already tinted.
                if(!ColorDic.ContainsKey(child))
                {
                    ColorDic.Add(child,child.color);
                }
            }
            // Entries for renderers that are no longer children are removed. The keys are copied
            // to a list first because a Dictionary cannot be changed while its Keys are being
            // enumerated.
            var keyList = ColorDic.Keys.ToList();
            for(int i = 0;i < keyList.Count;i++)
            {
                if(!ChildList.Contains(keyList[i]))
                {
                    ColorDic.Remove(keyList[i]);
                }
            }
        }
    }
}

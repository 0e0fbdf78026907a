/*
 * Extension methods that let a Component, Transform, Renderer, AudioSource, ScrollRect or
 * MaterialUnit start, fetch or create animations by calling the AnimManager static method of the
 * matching name. Almost every method passes comp.transform, or the Renderer, AudioSource or
 * MaterialUnit itself, together with its other arguments in the same order, and returns
 * AnimManager's result unchanged, so all animation state lives in AnimManager. Locate is the only
 * method that computes anything: it works out a scroll target before handing it to
 * AnimManager.Move2D. Methods are grouped by animation type into Get, Create and the For, Bac,
 * ReFor and ReBac variants.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Component扩展
/// </summary>
public static class ExtensionAnim
{
    /// <summary>
    /// Accepts any Component because every Component has a transform property; AnimManager receives
    /// that Transform, so calls made through different components of one GameObject all reach the
    /// same Transform.
    /// </summary>
    public static Shake Shake(this Component comp, float duration, int repeat, Vector3 strength, Curve curve)
    {
        return AnimManager.Shake(comp.transform, duration, repeat, strength, curve);
    }

    /// <summary>
    /// Defaults are local false and Curve.EaseOutQuad. C# compiles optional-parameter defaults into
    /// each call site, so a change to them here only reaches callers once they are recompiled.
    /// </summary>
    public static Move2D Move2D(this Component comp, Vector3 destination, float duration, bool local = false, Curve curve = Curve.EaseOutQuad)
    {
        return AnimManager.Move2D(comp.transform, destination, duration, local, curve);
    }

    /// <summary>
    /// Unlike Move2D this overload has no defaults, so local and curve must always be passed; they
    /// reach AnimManager.Move3D in the same order.
    /// </summary>
    public static Move3D Move3D(this Component comp, Vector3 destination, float duration, bool local, Curve curve)
    {
        return AnimManager.Move3D(comp.transform, destination, duration, local, curve);
    }

    /// <summary>
    /// Takes an offset instead of a destination and, alone among the Move methods, defaults
    /// duration to 0.25f; how the offset is applied is decided in AnimManager.MoveOffset2D.
    /// </summary>
    public static Move2D MoveOffset2D(this Component comp, Vector3 offset, float duration = 0.25f, bool local = false, Curve curve = Curve.EaseOutQuad)
    {
        return AnimManager.MoveOffset2D(comp.transform, offset, duration, local, curve);
    }

    /// <summary>
    /// The 3D counterpart of MoveOffset2D, but with every parameter required and a Move3D result.
    /// </summary>
    public static Move3D MoveOffset3D(this Component comp, Vector3 offset, float duration, bool local, Curve curve)
    {
        return AnimManager.MoveOffset3D(comp.transform, offset, duration, local, curve);
    }

    /// <summary>
    /// Scrolls the content so that its child at index lines up with the top (Up) or bottom (Down)
    /// of the content's parent.
    /// </summary>
    public static Move2D Locate(this UnityEngine.UI.ScrollRect scrollRect, int index, float duration, Curve curve, LocatePos pos)
    {
        // The content's parent is used as the visible area; the explicit cast throws
        // InvalidCastException when that parent is not a RectTransform, and the child cast below
        // behaves the same way.
        RectTransform content = scrollRect.content;
        RectTransform view = (RectTransform)content.parent;
        // index must lie between 0 and content.childCount - 1. The child's localPosition is
        // relative to content, which is why it is combined with content's own position in the
        // formulas below.
        RectTransform child = (RectTransform)content.GetChild(index);
        // Copies the current local position so x and z stay unchanged; only y is overwritten,
        // which makes this a vertical-only scroll.
        Vector3 destination = content.localPosition;
        if (pos == LocatePos.Up)
        {
            // Solves content.y + child.localPosition.y + child.rect.yMax = view.rect.yMax, putting
            // the child's top edge on the view's top edge. Example: view yMax 200, child y -300
            // and child yMax 50 give 200 + 300 - 50 = 450, and the check 450 - 300 + 50 = 200
            // matches the view's top.
            destination.y = view.rect.yMax - child.localPosition.y - child.rect.yMax;
        }
        else if (pos == LocatePos.Down)
        {
            // Same equation with bottom edges. Example: view yMin -200, child y -300 and child
            // yMin -50 give -200 + 300 + 50 = 150, and the check 150 - 300 - 50 = -200 puts the
            // child's bottom on the view's bottom.
            destination.y = view.rect.yMin - child.localPosition.y - child.rect.yMin;
        }
        else
        {
            // Any other LocatePos value throws with the value's name as the message, before any
            // animation is created.
            throw new System.Exception(pos.ToString());
        }
        // destination was built from content.localPosition, so true is passed for the local
        // argument to match.
        return AnimManager.Move2D(content, destination, duration, true, curve);
    }

    /// <summary>
    /// Extends Transform rather than Component, so it is called on a Transform directly; origin,
    /// destination, duration, stay, targetZoom and curve reach AnimManager.Zoom2D unchanged.
    /// </summary>
    public static Zoom2D Zoom2D(this Transform target, float origin, float destination, float duration, float stay, Transform targetZoom, Curve curve)
    {
        return AnimManager.Zoom2D(target, origin, destination, duration, stay, targetZoom, curve);
    }

    /// <summary>
    /// Same as the overload above but without origin; the starting value is then left to the
    /// matching AnimManager.Zoom2D overload.
    /// </summary>
    public static Zoom2D Zoom2D(this Transform target, float destination, float duration, float stay, Transform targetZoom, Curve curve)
    {
        return AnimManager.Zoom2D(target, destination, duration, stay, targetZoom, curve);
    }


    /// <summary>
    /// The Get methods only pass the Transform to AnimManager and return its answer as is, so what
    /// comes back when the Transform has no such animation is decided there.
    /// </summary>
    public static Shake GetShake(this Component comp)
    {
        return AnimManager.GetShake(comp.transform);
    }

    /// <summary>
    /// Looks up a Move2D for the Transform, the same type that Move2D, MoveOffset2D and Locate
    /// return.
    /// </summary>
    public static Move2D GetMove2D(this Component comp)
    {
        return AnimManager.GetMove2D(comp.transform);
    }

    public static Move3D GetMove3D(this Component comp)
    {
        return AnimManager.GetMove3D(comp.transform);
    }

    public static Zoom2D GetZoom2D(this Component comp)
    {
        return AnimManager.GetZoom2D(comp.transform);
    }


    /// <summary>
    /// The Create methods take only the target. Unlike Shake above, no duration, repeat, strength
    /// or curve is passed, so AnimManager.CreateShake alone decides the new object's initial
    /// settings.
    /// </summary>
    public static Shake CreateShake(this Component comp)
    {
        return AnimManager.CreateShake(comp.transform);
    }

    public static Move2D CreateMove2D(this Component comp)
    {
        return AnimManager.CreateMove2D(comp.transform);
    }

    public static Move3D CreateMove3D(this Component comp)
    {
        return AnimManager.CreateMove3D(comp.transform);
    }

    /// <summary>
    /// Works from any Component's Transform, whereas the Zoom2D methods above need a Transform as
    /// receiver.
    /// </summary>
    public static Zoom2D CreateZoom2D(this Component comp)
    {
        return AnimManager.CreateZoom2D(comp.transform);
    }

    /// <summary>
    /// The TweenFor, TweenBac, TweenReFor and TweenReBac families below all share one shape: pass
    /// the target and return AnimManager's tween of the named type. The only difference between the
    /// families is which AnimManager method is called; this class adds no logic to tell them apart.
    /// </summary>
    public static TweenSr TweenForSr(this Component comp)
    {
        return AnimManager.TweenForSr(comp.transform);
    }
    /// <summary>
    /// Renderer overloads pass the Renderer itself rather than comp.transform, so AnimManager gets
    /// that exact Renderer instance; the AudioSource and MaterialUnit overloads do the same with
    /// their receivers.
    /// </summary>
    public static TweenRenderer TweenForRenderer(this Renderer comp)
    {
        return AnimManager.TweenForRenderer(comp);
    }

    public static TweenCG TweenForCG(this Component comp)
    {
        return AnimManager.TweenForCG(comp.transform);
    }

    /// <summary>
    /// TweenVec is also the type returned by CreateTweenVec2D, CreateTweenVec3D and both offset
    /// variants, so this one accessor covers every position-tween overload.
    /// </summary>
    public static TweenVec TweenForVec(this Component comp)
    {
        return AnimManager.TweenForVec(comp.transform);
    }

    /// <summary>
    /// Returns a TweenEuler for the Transform, the type that CreateTweenEuler also produces.
    /// </summary>
    public static TweenEuler TweenForEuler(this Component comp)
    {
        return AnimManager.TweenForEuler(comp.transform);
    }

    public static TweenGra TweenForGra(this Component comp)
    {
        return AnimManager.TweenForGra(comp.transform);
    }

    public static TweenFont TweenForFont(this Component comp)
    {
        return AnimManager.TweenForFont(comp.transform);
    }

    /// <summary>
    /// TweenRect is the type CreateTweenRect returns after narrowing its Vector3 inputs to Vector2.
    /// </summary>
    public static TweenRect TweenForRect(this Component comp)
    {
        return AnimManager.TweenForRect(comp.transform);
    }

    public static TweenScale TweenForScale(this Component comp)
    {
        return AnimManager.TweenForScale(comp.transform);
    }

    /// <summary>
    /// AudioSource is itself a Component, so two overloads exist: with an AudioSource receiver C#
    /// picks the more specific AudioSource overload below, which hands AnimManager the AudioSource
    /// instead of its Transform.
    /// </summary>
    public static TweenAudio TweenForAudio(this Component comp)
    {
        return AnimManager.TweenForAudio(comp.transform);
    }

    public static TweenAudio TweenForAudio(this AudioSource audioSource)
    {
        return AnimManager.TweenForAudio(audioSource);
    }

    public static TweenOutline TweenForOutline(this Component comp)
    {
        return AnimManager.TweenForOutline(comp.transform);
    }

    /// <summary>
    /// Number tweens take int values in CreateTweenNumber; this accessor only passes the Transform.
    /// </summary>
    public static TweenNumber TweenForNumber(this Component comp)
    {
        return AnimManager.TweenForNumber(comp.transform);
    }

    /// <summary>
    /// Takes a MaterialUnit instead of a Component and passes it on unchanged; there is no
    /// Transform-based overload for the material tweens.
    /// </summary>
    public static TweenMatFloat TweenForMatFloat(this MaterialUnit materialUnit)
    {
        return AnimManager.TweenForMatFloat(materialUnit);
    }

    public static TweenMatColor TweenForMatColor(this MaterialUnit materialUnit)
    {
        return AnimManager.TweenForMatColor(materialUnit);
    }

    /// <summary>
    /// Start of the Bac family, covering the same types as the For family, with Renderer,
    /// AudioSource and MaterialUnit again passed directly.
    /// </summary>
    public static TweenRenderer TweenBacRenderer(this Renderer comp)
    {
        return AnimManager.TweenBacRenderer(comp);
    }

    public static TweenSr TweenBacSr(this Component comp)
    {
        return AnimManager.TweenBacSr(comp.transform);
    }

    public static TweenCG TweenBacCG(this Component comp)
    {
        return AnimManager.TweenBacCG(comp.transform);
    }

    public static TweenVec TweenBacVec(this Component comp)
    {
        return AnimManager.TweenBacVec(comp.transform);
    }

    public static TweenEuler TweenBacEuler(this Component comp)
    {
        return AnimManager.TweenBacEuler(comp.transform);
    }

    public static TweenGra TweenBacGra(this Component comp)
    {
        return AnimManager.TweenBacGra(comp.transform);
    }

    public static TweenFont TweenBacFont(this Component comp)
    {
        return AnimManager.TweenBacFont(comp.transform);
    }

    public static TweenRect TweenBacRect(this Component comp)
    {
        return AnimManager.TweenBacRect(comp.transform);
    }

    public static TweenScale TweenBacScale(this Component comp)
    {
        return AnimManager.TweenBacScale(comp.transform);
    }

    public static TweenAudio TweenBacAudio(this Component comp)
    {
        return AnimManager.TweenBacAudio(comp.transform);
    }

    /// <summary>
    /// As with TweenForAudio, this overload wins over the Component one whenever the receiver's
    /// static type is AudioSource.
    /// </summary>
    public static TweenAudio TweenBacAudio(this AudioSource audioSource)
    {
        return AnimManager.TweenBacAudio(audioSource);
    }

    public static TweenOutline TweenBacOutline(this Component comp)
    {
        return AnimManager.TweenBacOutline(comp.transform);
    }

    public static TweenNumber TweenBacNumber(this Component comp)
    {
        return AnimManager.TweenBacNumber(comp.transform);
    }

    public static TweenMatFloat TweenBacMatFloat(this MaterialUnit materialUnit)
    {
        return AnimManager.TweenBacMatFloat(materialUnit);
    }

    public static TweenMatColor TweenBacMatColor(this MaterialUnit materialUnit)
    {
        return AnimManager.TweenBacMatColor(materialUnit);
    }

    /// <summary>
    /// The ReFor family forwards the same way, each method calling the AnimManager method of the
    /// same name.
    /// </summary>
    public static TweenRenderer TweenReForRenderer(this Renderer comp)
    {
        return AnimManager.TweenReForRenderer(comp);
    }

    public static TweenSr TweenReForSr(this Component comp)
    {
        return AnimManager.TweenReForSr(comp.transform);
    }

    public static TweenCG TweenReForCG(this Component comp)
    {
        return AnimManager.TweenReForCG(comp.transform);
    }

    public static TweenVec TweenReForVec(this Component comp)
    {
        return AnimManager.TweenReForVec(comp.transform);
    }

    public static TweenEuler TweenReForEuler(this Component comp)
    {
        return AnimManager.TweenReForEuler(comp.transform);
    }

    public static TweenGra TweenReForGra(this Component comp)
    {
        return AnimManager.TweenReForGra(comp.transform);
    }

    public static TweenFont TweenReForFont(this Component comp)
    {
        return AnimManager.TweenReForFont(comp.transform);
    }

    public static TweenRect TweenReForRect(this Component comp)
    {
        return AnimManager.TweenReForRect(comp.transform);
    }

    public static TweenScale TweenReForScale(this Component comp)
    {
        return AnimManager.TweenReForScale(comp.transform);
    }

    public static TweenAudio TweenReForAudio(this Component comp)
    {
        return AnimManager.TweenReForAudio(comp.transform);
    }

    public static TweenAudio TweenReForAudio(this AudioSource audioSource)
    {
        return AnimManager.TweenReForAudio(audioSource);
    }

    public static TweenOutline TweenReForOutline(this Component comp)
    {
        return AnimManager.TweenReForOutline(comp.transform);
    }

    public static TweenNumber TweenReForNumber(this Component comp)
    {
        return AnimManager.TweenReForNumber(comp.transform);
    }

    /// <summary>
    /// In every family the material variants take a MaterialUnit and never touch a Transform.
    /// </summary>
    public static TweenMatFloat TweenReForMatFloat(this MaterialUnit materialUnit)
    {
        return AnimManager.TweenReForMatFloat(materialUnit);
    }

    public static TweenMatColor TweenReForMatColor(this MaterialUnit materialUnit)
    {
        return AnimManager.TweenReForMatColor(materialUnit);
    }

    /// <summary>
    /// The ReBac family, the last of the four; Renderer is again passed directly.
    /// </summary>
    public static TweenRenderer TweenReBacRenderer(this Renderer comp)
    {
        return AnimManager.TweenReBacRenderer(comp);
    }



    public static TweenSr TweenReBacSr(this Component comp)
    {
        return AnimManager.TweenReBacSr(comp.transform);
    }

    public static TweenCG TweenReBacCG(this Component comp)
    {
        return AnimManager.TweenReBacCG(comp.transform);
    }

    public static TweenVec TweenReBacVec(this Component comp)
    {
        return AnimManager.TweenReBacVec(comp.transform);
    }

    public static TweenEuler TweenReBacEuler(this Component comp)
    {
        return AnimManager.TweenReBacEuler(comp.transform);
    }

    public static TweenGra TweenReBacGra(this Component comp)
    {
        return AnimManager.TweenReBacGra(comp.transform);
    }

    public static TweenFont TweenReBacFont(this Component comp)
    {
        return AnimManager.TweenReBacFont(comp.transform);
    }

    public static TweenRect TweenReBacRect(this Component comp)
    {
        return AnimManager.TweenReBacRect(comp.transform);
    }

    public static TweenScale TweenReBacScale(this Component comp)
    {
        return AnimManager.TweenReBacScale(comp.transform);
    }

    public static TweenAudio TweenReBacAudio(this Component comp)
    {
        return AnimManager.TweenReBacAudio(comp.transform);
    }

    public static TweenAudio TweenReBacAudio(this AudioSource audioSource)
    {
        return AnimManager.TweenReBacAudio(audioSource);
    }

    public static TweenOutline TweenReBacOutline(this Component comp)
    {
        return AnimManager.TweenReBacOutline(comp.transform);
    }

    public static TweenNumber TweenReBacNumber(this Component comp)
    {
        return AnimManager.TweenReBacNumber(comp.transform);
    }

    public static TweenMatFloat TweenReBacMatFloat(this MaterialUnit materialUnit)
    {
        return AnimManager.TweenReBacMatFloat(materialUnit);
    }

    public static TweenMatColor TweenReBacMatColor(this MaterialUnit materialUnit)
    {
        return AnimManager.TweenReBacMatColor(materialUnit);
    }


    /// <summary>
    /// The GetTween methods follow the same rule as GetShake: lookup only, result returned
    /// unchanged. They cover the same fourteen tween types as the families above.
    /// </summary>
    public static TweenRenderer GetTweenRenderer(this Renderer comp)
    {
        return AnimManager.GetTweenRenderer(comp);
    }

    public static TweenSr GetTweenSr(this Component comp)
    {
        return AnimManager.GetTweenSr(comp.transform);
    }

    public static TweenCG GetTweenCG(this Component comp)
    {
        return AnimManager.GetTweenCG(comp.transform);
    }

    public static TweenVec GetTweenVec(this Component comp)
    {
        return AnimManager.GetTweenVec(comp.transform);
    }

    public static TweenEuler GetTweenEuler(this Component comp)
    {
        return AnimManager.GetTweenEuler(comp.transform);
    }

    public static TweenGra GetTweenGra(this Component comp)
    {
        return AnimManager.GetTweenGra(comp.transform);
    }

    public static TweenFont GetTweenFont(this Component comp)
    {
        return AnimManager.GetTweenFont(comp.transform);
    }

    public static TweenRect GetTweenRect(this Component comp)
    {
        return AnimManager.GetTweenRect(comp.transform);
    }

    public static TweenScale GetTweenScale(this Component comp)
    {
        return AnimManager.GetTweenScale(comp.transform);
    }

    public static TweenAudio GetTweenAudio(this Component comp)
    {
        return AnimManager.GetTweenAudio(comp.transform);
    }

    public static TweenAudio GetTweenAudio(this AudioSource audioSource)
    {
        return AnimManager.GetTweenAudio(audioSource);
    }

    public static TweenOutline GetTweenOutline(this Component comp)
    {
        return AnimManager.GetTweenOutline(comp.transform);
    }

    public static TweenNumber GetTweenNumber(this Component comp)
    {
        return AnimManager.GetTweenNumber(comp.transform);
    }

    public static TweenMatFloat GetTweenMatFloat(this MaterialUnit materialUnit)
    {
        return AnimManager.GetTweenMatFloat(materialUnit);
    }

    public static TweenMatColor GetTweenMatColor(this MaterialUnit materialUnit)
    {
        return AnimManager.GetTweenMatColor(materialUnit);
    }


    /// <summary>
    /// First of four CreateTweenRenderer overloads: float or Color values, each with or without an
    /// explicit origin. Most Create methods share the defaults originActive false, destActive true,
    /// Curve.EaseOutQuad and cg false; only the Renderer and Sr overloads also take group.
    /// </summary>
    public static TweenRenderer CreateTweenRenderer(this Renderer comp, float origin, float destination, float duration, bool originActive = false, bool destActive = true, Curve curve = Curve.EaseOutQuad, bool cg = false, bool group = false)
    {
        return AnimManager.CreateTweenRenderer(comp, origin, destination, duration, originActive, destActive, curve, cg, group);
    }
    /// <summary>
    /// Without origin the call carries one value fewer, and the starting value is chosen by the
    /// matching AnimManager overload.
    /// </summary>
    public static TweenRenderer CreateTweenRenderer(this Renderer comp, float destination, float duration, bool originActive = false, bool destActive = true, Curve curve = Curve.EaseOutQuad, bool cg = false, bool group = false)
    {
        return AnimManager.CreateTweenRenderer(comp, destination, duration, originActive, destActive, curve, cg, group);
    }
    /// <summary>
    /// The Color overload; because float and Color are separate types, the argument type selects
    /// the float or Color AnimManager overload at compile time.
    /// </summary>
    public static TweenRenderer CreateTweenRenderer(this Renderer comp, Color origin, Color destination, float duration, bool originActive = false, bool destActive = true, Curve curve = Curve.EaseOutQuad, bool cg = false, bool group = false)
    {
        return AnimManager.CreateTweenRenderer(comp, origin, destination, duration, originActive, destActive, curve, cg, group);
    }
    public static TweenRenderer CreateTweenRenderer(this Renderer comp, Color destination, float duration, bool originActive = false, bool destActive = true, Curve curve = Curve.EaseOutQuad, bool cg = false, bool group = false)
    {
        return AnimManager.CreateTweenRenderer(comp, destination, duration, originActive, destActive, curve, cg, group);
    }
    /// <summary>
    /// Same four-overload layout as CreateTweenRenderer, but it passes comp.transform and so can be
    /// called from any Component.
    /// </summary>
    public static TweenSr CreateTweenSr(this Component comp, float origin, float destination, float duration, bool originActive = false, bool destActive = true, Curve curve = Curve.EaseOutQuad, bool cg = false, bool group = false)
    {
        return AnimManager.CreateTweenSr(comp.transform, origin, destination, duration, originActive, destActive, curve, cg, group);
    }

    /// <summary>
    /// A bare number such as 1 converts implicitly to float but not to Color, and duration has no
    /// default, so comp.CreateTweenSr(1, 0.5f) binds to this overload.
    /// </summary>
    public static TweenSr CreateTweenSr(this Component comp, float destination, float duration, bool originActive = false, bool destActive = true, Curve curve = Curve.EaseOutQuad, bool cg = false, bool group = false)
    {
        return AnimManager.CreateTweenSr(comp.transform, destination, duration, originActive, destActive, curve, cg, group);
    }
    public static TweenSr CreateTweenSr(this Component comp, Color origin, Color destination, float duration, bool originActive = false, bool destActive = true, Curve curve = Curve.EaseOutQuad, bool cg = false, bool group = false)
    {
        return AnimManager.CreateTweenSr(comp.transform, origin, destination, duration, originActive, destActive, curve, cg, group);
    }

    public static TweenSr CreateTweenSr(this Component comp, Color destination, float duration, bool originActive = false, bool destActive = true, Curve curve = Curve.EaseOutQuad, bool cg = false, bool group = false)
    {
        return AnimManager.CreateTweenSr(comp.transform, destination, duration, originActive, destActive, curve, cg, group);
    }

    /// <summary>
    /// CreateTweenCG has no cg flag and only float values; its other defaults match the other
    /// Create methods.
    /// </summary>
    public static TweenCG CreateTweenCG(this Component comp, float origin, float destination, float duration, bool originActive = false, bool destActive = true, Curve curve = Curve.EaseOutQuad)
    {
        return AnimManager.CreateTweenCG(comp.transform, origin, destination, duration, originActive, destActive, curve);
    }

    public static TweenCG CreateTweenCG(this Component comp, float destination, float duration, bool originActive = false, bool destActive = true, Curve curve = Curve.EaseOutQuad)
    {
        return AnimManager.CreateTweenCG(comp.transform, destination, duration, originActive, destActive, curve);
    }

    /// <summary>
    /// CreateTweenGra offers float and Color forms like CreateTweenSr, but without the group flag.
    /// </summary>
    public static TweenGra CreateTweenGra(this Component comp, float origin, float destination, float duration, bool originActive = false, bool destActive = true, Curve curve = Curve.EaseOutQuad, bool cg = false)
    {
        return AnimManager.CreateTweenGra(comp.transform, origin, destination, duration, originActive, destActive, curve, cg);
    }

    public static TweenGra CreateTweenGra(this Component comp, float destination, float duration, bool originActive = false, bool destActive = true, Curve curve = Curve.EaseOutQuad, bool cg = false)
    {
        return AnimManager.CreateTweenGra(comp.transform, destination, duration, originActive, destActive, curve, cg);
    }

    public static TweenGra CreateTweenGra(this Component comp, Color origin, Color destination, float duration, bool originActive = false, bool destActive = true, Curve curve = Curve.EaseOutQuad, bool cg = false)
    {
        return AnimManager.CreateTweenGra(comp.transform, origin, destination, duration, originActive, destActive, curve, cg);
    }

    public static TweenGra CreateTweenGra(this Component comp, Color destination, float duration, bool originActive = false, bool destActive = true, Curve curve = Curve.EaseOutQuad, bool cg = false)
    {
        return AnimManager.CreateTweenGra(comp.transform, destination, duration, originActive, destActive, curve, cg);
    }

    /// <summary>
    /// Position tween with an explicit start and end; local comes right after duration and before
    /// originActive, so positional arguments must keep this exact order.
    /// </summary>
    public static TweenVec CreateTweenVec2D(this Component comp, Vector3 origin, Vector3 destination, float duration, bool local = false, bool originActive = false, bool destActive = true, Curve curve = Curve.EaseOutQuad, bool cg = false)
    {
        return AnimManager.CreateTweenVec2D(comp.transform, origin, destination, duration, local, originActive, destActive, curve, cg);
    }

    /// <summary>
    /// The only Create overload with a default duration, 0.25f, so comp.CreateTweenVec2D(target) is
    /// a complete call.
    /// </summary>
    public static TweenVec CreateTweenVec2D(this Component comp, Vector3 destination, float duration = 0.25f, bool local = false, bool originActive = false, bool destActive = true, Curve curve = Curve.EaseOutQuad, bool cg = false)
    {
        return AnimManager.CreateTweenVec2D(comp.transform, destination, duration, local, originActive, destActive, curve, cg);
    }

    /// <summary>
    /// Calls CreateTweenVec3D but still returns TweenVec, the same type as the 2D version; duration
    /// is required here.
    /// </summary>
    public static TweenVec CreateTweenVec3D(this Component comp, Vector3 origin, Vector3 destination, float duration, bool local = false, bool originActive = false, bool destActive = true, Curve curve = Curve.EaseOutQuad, bool cg = false)
    {
        return AnimManager.CreateTweenVec3D(comp.transform, origin, destination, duration, local, originActive, destActive, curve, cg);
    }

    public static TweenVec CreateTweenVec3D(this Component comp, Vector3 destination, float duration, bool local = false, bool originActive = false, bool destActive = true, Curve curve = Curve.EaseOutQuad, bool cg = false)
    {
        return AnimManager.CreateTweenVec3D(comp.transform, destination, duration, local, originActive, destActive, curve, cg);
    }

    /// <summary>
    /// Offset forms of the position tween, forwarding to CreateTweenVecOffset2D and
    /// CreateTweenVecOffset3D with the same parameter order as the destination forms.
    /// </summary>
    public static TweenVec CreateTweenVecOffset2D(this Component comp, Vector3 offset, float duration, bool local = false, bool originActive = false, bool destActive = true, Curve curve = Curve.EaseOutQuad, bool cg = false)
    {
        return AnimManager.CreateTweenVecOffset2D(comp.transform, offset, duration, local, originActive, destActive, curve, cg);
    }

    public static TweenVec CreateTweenVecOffset3D(this Component comp, Vector3 offset, float duration, bool local = false, bool originActive = false, bool destActive = true, Curve curve = Curve.EaseOutQuad, bool cg = false)
    {
        return AnimManager.CreateTweenVecOffset3D(comp.transform, offset, duration, local, originActive, destActive, curve, cg);
    }

    /// <summary>
    /// Vector3 tween for TweenEuler with the local flag, otherwise laid out like CreateTweenVec2D.
    /// </summary>
    public static TweenEuler CreateTweenEuler(this Component comp, Vector3 origin, Vector3 destination, float duration, bool local = false, bool originActive = false, bool destActive = true, Curve curve = Curve.EaseOutQuad, bool cg = false)
    {
        return AnimManager.CreateTweenEuler(comp.transform, origin, destination, duration, local, originActive, destActive, curve, cg);
    }

    public static TweenEuler CreateTweenEuler(this Component comp, Vector3 destination, float duration, bool local = false, bool originActive = false, bool destActive = true, Curve curve = Curve.EaseOutQuad, bool cg = false)
    {
        return AnimManager.CreateTweenEuler(comp.transform, destination, duration, local, originActive, destActive, curve, cg);
    }

    /// <summary>
    /// Font values are ints, and a float does not convert implicitly to int, so passing 12.5f fails
    /// to compile instead of being rounded.
    /// </summary>
    public static TweenFont CreateTweenFont(this Component comp, int origin, int destination, float duration, bool originActive = false, bool destActive = true, Curve curve = Curve.EaseOutQuad, bool cg = false)
    {
        return AnimManager.CreateTweenFont(comp.transform, origin, destination, duration, originActive, destActive, curve, cg);
    }

    public static TweenFont CreateTweenFont(this Component comp, int destination, float duration, bool originActive = false, bool destActive = true, Curve curve = Curve.EaseOutQuad, bool cg = false)
    {
        return AnimManager.CreateTweenFont(comp.transform, destination, duration, originActive, destActive, curve, cg);
    }

    /// <summary>
    /// The Vector3 arguments are cast to Vector2, which drops z: (100, 50, 7) is sent as (100, 50).
    /// </summary>
    public static TweenRect CreateTweenRect(this Component comp, Vector3 origin, Vector3 destination, float duration, bool originActive = false, bool destActive = true, Curve curve = Curve.EaseOutQuad, bool cg = false)
    {
        return AnimManager.CreateTweenRect(comp.transform, (Vector2)origin, (Vector2)destination, duration, originActive, destActive, curve, cg);
    }

    /// <summary>
    /// The single destination gets the same cast, so a z value passed here never reaches
    /// AnimManager.
    /// </summary>
    public static TweenRect CreateTweenRect(this Component comp, Vector3 destination, float duration, bool originActive = false, bool destActive = true, Curve curve = Curve.EaseOutQuad, bool cg = false)
    {
        return AnimManager.CreateTweenRect(comp.transform, (Vector2)destination, duration, originActive, destActive, curve, cg);
    }

    /// <summary>
    /// Four scale overloads, float values and Vector3 values, each with or without origin, all
    /// calling CreateTweenScale with the same trailing defaults.
    /// </summary>
    public static TweenScale CreateTweenScale(this Component comp, float origin, float destination, float duration, bool originActive = false, bool destActive = true, Curve curve = Curve.EaseOutQuad, bool cg = false)
    {
        return AnimManager.CreateTweenScale(comp.transform, origin, destination, duration, originActive, destActive, curve, cg);
    }

    public static TweenScale CreateTweenScale(this Component comp, float destination, float duration, bool originActive = false, bool destActive = true, Curve curve = Curve.EaseOutQuad, bool cg = false)
    {
        return AnimManager.CreateTweenScale(comp.transform, destination, duration, originActive, destActive, curve, cg);
    }

    /// <summary>
    /// The Vector3 form; whether a float or a Vector3 is passed picks the AnimManager overload at
    /// compile time.
    /// </summary>
    public static TweenScale CreateTweenScale(this Component comp, Vector3 origin, Vector3 destination, float duration, bool originActive = false, bool destActive = true, Curve curve = Curve.EaseOutQuad, bool cg = false)
    {
        return AnimManager.CreateTweenScale(comp.transform, origin, destination, duration, originActive, destActive, curve, cg);
    }

    public static TweenScale CreateTweenScale(this Component comp, Vector3 destination, float duration, bool originActive = false, bool destActive = true, Curve curve = Curve.EaseOutQuad, bool cg = false)
    {
        return AnimManager.CreateTweenScale(comp.transform, destination, duration, originActive, destActive, curve, cg);
    }

    /// <summary>
    /// The Component audio overloads pass comp.transform; the AudioSource overloads below pass the
    /// AudioSource itself.
    /// </summary>
    public static TweenAudio CreateTweenAudio(this Component comp, float origin, float destination, float duration, bool originActive = false, bool destActive = true, Curve curve = Curve.EaseOutQuad, bool cg = false)
    {
        return AnimManager.CreateTweenAudio(comp.transform, origin, destination, duration, originActive, destActive, curve, cg);
    }

    public static TweenAudio CreateTweenAudio(this Component comp, float destination, float duration, bool originActive = false, bool destActive = true, Curve curve = Curve.EaseOutQuad, bool cg = false)
    {
        return AnimManager.CreateTweenAudio(comp.transform, destination, duration, originActive, destActive, curve, cg);
    }

    /// <summary>
    /// AudioSource is more specific than Component, so calling CreateTweenAudio on an AudioSource
    /// variable binds here and not to the Transform-based overload.
    /// </summary>
    public static TweenAudio CreateTweenAudio(this AudioSource audioSource, float origin, float destination, float duration, bool originActive = false, bool destActive = true, Curve curve = Curve.EaseOutQuad, bool cg = false)
    {
        return AnimManager.CreateTweenAudio(audioSource, origin, destination, duration, originActive, destActive, curve, cg);
    }

    public static TweenAudio CreateTweenAudio(this AudioSource audioSource, float destination, float duration, bool originActive = false, bool destActive = true, Curve curve = Curve.EaseOutQuad, bool cg = false)
    {
        return AnimManager.CreateTweenAudio(audioSource, destination, duration, originActive, destActive, curve, cg);
    }

    /// <summary>
    /// Outline tweens accept float or Color values, with and without origin, like CreateTweenSr but
    /// without group.
    /// </summary>
    public static TweenOutline CreateTweenOutline(this Component comp, float origin, float destination, float duration, bool originActive = false, bool destActive = true, Curve curve = Curve.EaseOutQuad, bool cg = false)
    {
        return AnimManager.CreateTweenOutline(comp.transform, origin, destination, duration, originActive, destActive, curve, cg);
    }

    public static TweenOutline CreateTweenOutline(this Component comp, float destination, float duration, bool originActive = false, bool destActive = true, Curve curve = Curve.EaseOutQuad, bool cg = false)
    {
        return AnimManager.CreateTweenOutline(comp.transform, destination, duration, originActive, destActive, curve, cg);
    }

    public static TweenOutline CreateTweenOutline(this Component comp, Color origin, Color destination, float duration, bool originActive = false, bool destActive = true, Curve curve = Curve.EaseOutQuad, bool cg = false)
    {
        return AnimManager.CreateTweenOutline(comp.transform, origin, destination, duration, originActive, destActive, curve, cg);
    }

    public static TweenOutline CreateTweenOutline(this Component comp, Color destination, float duration, bool originActive = false, bool destActive = true, Curve curve = Curve.EaseOutQuad, bool cg = false)
    {
        return AnimManager.CreateTweenOutline(comp.transform, destination, duration, originActive, destActive, curve, cg);
    }

    /// <summary>
    /// Number tweens use int values, like CreateTweenFont.
    /// </summary>
    public static TweenNumber CreateTweenNumber(this Component comp, int origin, int destination, float duration, bool originActive = false, bool destActive = true, Curve curve = Curve.EaseOutQuad, bool cg = false)
    {
        return AnimManager.CreateTweenNumber(comp.transform, origin, destination, duration, originActive, destActive, curve, cg);
    }

    public static TweenNumber CreateTweenNumber(this Component comp, int destination, float duration, bool originActive = false, bool destActive = true, Curve curve = Curve.EaseOutQuad, bool cg = false)
    {
        return AnimManager.CreateTweenNumber(comp.transform, destination, duration, originActive, destActive, curve, cg);
    }

    /// <summary>
    /// Material color tween; the MaterialUnit is passed on unchanged.
    /// </summary>
    public static TweenMatColor CreateTweenMatColor(this MaterialUnit materialUnit, Color origin, Color destination, float duration, bool originActive = false, bool destActive = true, Curve curve = Curve.EaseOutQuad, bool cg = false)
    {
        return AnimManager.CreateTweenMatColor(materialUnit, origin, destination, duration, originActive, destActive, curve, cg);
    }

    public static TweenMatColor CreateTweenMatColor(this MaterialUnit materialUnit, Color destination, float duration, bool originActive = false, bool destActive = true, Curve curve = Curve.EaseOutQuad, bool cg = false)
    {
        return AnimManager.CreateTweenMatColor(materialUnit, destination, duration, originActive, destActive, curve, cg);
    }

    /// <summary>
    /// Material float tween, with the same parameter layout as the color version.
    /// </summary>
    public static TweenMatFloat CreateTweenMatFloat(this MaterialUnit materialUnit, float origin, float destination, float duration, bool originActive = false, bool destActive = true, Curve curve = Curve.EaseOutQuad, bool cg = false)
    {
        return AnimManager.CreateTweenMatFloat(materialUnit, origin, destination, duration, originActive, destActive, curve, cg);
    }

    public static TweenMatFloat CreateTweenMatFloat(this MaterialUnit materialUnit, float destination, float duration, bool originActive = false, bool destActive = true, Curve curve = Curve.EaseOutQuad, bool cg = false)
    {
        return AnimManager.CreateTweenMatFloat(materialUnit, destination, duration, originActive, destActive, curve, cg);
    }

    // StreamScale的扩展方法 //

    public static StreamScale StreamForScale(this Component comp)
    {
        // Stream methods exist only for scale and follow the same For, Bac, ReFor, ReBac, Get and
        // Create pattern as the tweens.
        return AnimManager.StreamForScale(comp.transform);
    }

    public static StreamScale StreamBacScale(this Component comp)
    {
        return AnimManager.StreamBacScale(comp.transform);
    }

    public static StreamScale StreamReForScale(this Component comp)
    {
        return AnimManager.StreamReForScale(comp.transform);
    }

    public static StreamScale StreamReBacScale(this Component comp)
    {
        return AnimManager.StreamReBacScale(comp.transform);
    }

    /// <summary>
    /// Lookup only, with the result returned unchanged like the other Get methods.
    /// </summary>
    public static StreamScale GetStreamScale(this Component comp)
    {
        return AnimManager.GetStreamScale(comp.transform);
    }

    /// <summary>
    /// delayList, durationList and destKvList are passed on as the same List instances, with no
    /// copies made here. When startActionList and finishActionList are left out, they reach
    /// AnimManager as null.
    /// </summary>
    public static StreamScale CreateStreamScale(this Component comp, List<float> delayList, List<float> durationList, List<VecPair> destKvList, bool originActive = false, bool destActive = true, Curve curve = Curve.EaseOutQuad, bool cg = false,
        List<UnityAction> startActionList = null, List<UnityAction> finishActionList = null)
    {
        return AnimManager.CreateStreamScale(comp.transform, delayList, durationList, destKvList, originActive, destActive, curve, cg, startActionList, finishActionList);
    }

    /// <summary>
    /// Differs from the overload above only in taking List&lt;Vector3&gt; destinations instead of
    /// List&lt;VecPair&gt;; the list type alone decides which AnimManager overload runs.
    /// </summary>
    public static StreamScale CreateStreamScale(this Component comp, List<float> delayList, List<float> durationList, List<Vector3> destList,
	    bool originActive = false, bool destActive = true, Curve curve = Curve.EaseOutQuad, bool cg = false, List<UnityAction> startActionList = null, List<UnityAction> finishActionList = null)
    {
        return AnimManager.CreateStreamScale(comp.transform, delayList, durationList, destList, originActive, destActive, curve, cg, startActionList, finishActionList);
    }
}

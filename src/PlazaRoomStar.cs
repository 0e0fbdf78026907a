/*
 * Lazily builds a tween on the sprite that runs forward and then backward, and then passes the
 * star to ResourceManager.Save.
 */
using UnityEngine;

public class PlazaRoomStar : MonoBehaviour
{
    public bool Inited;

    public TweenSr TweenSr;

    public void Show()
    {
        Initialize();
        TweenSr.StartForward();

    }

    public void Initialize()
    {
        if (Inited) return;
        // The guard keeps the finish handlers from being added again on later Show calls.
        Inited = true;

        TweenSr = transform.GetComponent<SpriteRenderer>().CreateTweenSr(0, 1, 0.25f, false, true, Curve.EaseOutQuad);

        TweenSr.OnForwardFinish += () =>
         {
             TweenSr.StartBackward();
         };

        TweenSr.OnBackwardFinish += () =>
         {
             ResourceManager.Save(this, false);
         };
    }
}

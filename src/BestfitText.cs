/*
 * A Text that picks its own font size so that the text's preferred height meets the rect's height.
 * Whenever OnPopulateMesh sees text that differs from the last text it saw, DelayCall waits one
 * frame and then runs Bestfit. Bestfit steps the size by one from the current settings until the
 * height crosses the rect height, and then writes the result to fontSize.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class BestfitText : Text
{
    /// <summary>
    /// Last text seen by OnPopulateMesh. Writing fontSize in Bestfit rebuilds the mesh with the
    /// same text, so this check stops Bestfit from starting again.
    /// </summary>
    protected string FormerText;
    public int VerticalMinSize = 1;
    /// <summary>
    /// Together with VerticalMinSize, this bounds the chosen size; the defaults keep it between 1
    /// and 29.
    /// </summary>
    public int VerticalMaxSize = 29;

    protected void Update()
    {
    }

    protected override void OnPopulateMesh(VertexHelper toFill)
    {
        base.OnPopulateMesh(toFill);

        if (text != FormerText)
        {
            FormerText = text;
            StartCoroutine(DelayCall(Bestfit, 1));
        }
    }

    protected void Bestfit()
    {
        TextGenerationSettings settings = GetGenerationSettings(rectTransform.rect.size);
        bool isBig = false;
        bool isSmall = false;
        int count = 0;
        // The size moves one step per pass, and isBig and isSmall record the direction taken so
        // far. Example: with a rect height of 100 at scale 1, size 30 measures 120 and 29 measures
        // 98. The loop shrinks to 29 and sets isBig, then sees 98 < 100 and stops at 29.
        while (true)
        {
            count++;
            // After 1000 passes the loop stops with the current size and logs an error.
            if(count > 1000)
            {
                Debug.LogError("Crush");
                break;
            }
            float verticalHeight = cachedTextGenerator.GetPreferredHeight(text, settings);
            // The rect height is multiplied by canvas.scaleFactor before it is compared with the
            // generator's preferred height.
            if(verticalHeight > rectTransform.rect.size.y * canvas.scaleFactor)
            {
                --settings.fontSize;
                if (settings.fontSize < VerticalMinSize)
                {
                    settings.fontSize = VerticalMinSize;
                    break;
                }
                else if (settings.fontSize > VerticalMaxSize)
                {
                    settings.fontSize = VerticalMaxSize;
                }
                else if(isSmall)
                {
                    // The size had been growing and now overflows, so it stops at the size just
                    // decremented to, the last one that fit.
                    break;
                }
                else
                {
                    isBig = true;
                }
            }
            else if (verticalHeight < rectTransform.rect.size.y * canvas.scaleFactor)
            {
                if (isBig)
                {
                    // The size had been shrinking and now fits, so it is kept.
                    break;
                }

                ++settings.fontSize;

                if (settings.fontSize < VerticalMinSize)
                {
                    settings.fontSize = VerticalMinSize;
                }
                else if (settings.fontSize >= VerticalMaxSize)
                {
                    settings.fontSize = VerticalMaxSize;
                    break;
                }
                else
                {
                    isSmall = true;
                }
            }
            else if(ExtensionEqua.Equal(verticalHeight, rectTransform.rect.size.y * canvas.scaleFactor, ExtensionEqua.FloatPrecision))
            {
                break;
            }
        }

        fontSize = settings.fontSize;
    }

    /// <summary>
    /// Yields null once per frame for the given count, then invokes the action; a frame value of 1
    /// delays the call by one frame.
    /// </summary>
    protected IEnumerator DelayCall(UnityAction unityAction, int frame)
    {
        while (frame-- > 0)
        {
            yield return null;
        }

        unityAction.SafeInvoke();
    }
}

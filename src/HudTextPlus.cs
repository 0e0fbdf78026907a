/*
 * Floating text that either drifts along Direction at Speed or is tweened to a destination. Text
 * and Outline are looked up lazily on the same object. The first Show overload selects Direction
 * mode pointing up, and the other two select Position mode and start a position tween, which
 * leaves Update idle. SetTween fades the color from origin to dest and passes the object to
 * ResourceManager.Save when the fade finishes forward. If a TextPlus has an ImagePlus that draws,
 * the image gets a matching fade.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 飘字效果
/// </summary>
public class HudTextPlus : MonoBehaviour
{
    public enum Mode
    {
        Position,
        Direction
    }

    public Text Text_;

    public Outline Outline_;

    public float Speed;

    public Mode MoveMode;

    public Vector3 Direction;

    public Text Text
    {
        get
        {
            if (Text_ == null)
            {
                Text_ = GetComponent<Text>();
            }
            return Text_;
        }

        set
        {
            Text_ = value;
        }
    }

    public Outline Outline
    {
        get
        {
            if (Outline_ == null)
            {
                Outline_ = GetComponent<Outline>();
            }
            return Outline_;
        }

        set
        {
            Outline_ = value;
        }
    }

    public void Update()
    {
        if (MoveMode == Mode.Direction)
        {
            // Example: with Speed 2 and Direction up, the text rises 2 units per second.
            transform.position += Direction * Speed * Time.deltaTime;
        }
    }

    public void SetTween(float time, Color origin, Color dest)
    {
        TweenRoot tween = Text.CreateTweenGra(origin, dest, time, false, false, Curve.EaseOutQuad, false);

        tween.StartForward();

        tween.OnForwardFinish = () =>
        {
            ResourceManager.Save(gameObject, false);
        };

        TextPlus textPlus = Text.GetComponent<TextPlus>();

        if(textPlus != null)
        {
            if (textPlus.ImagePlus.Draw)
            {
                Color color = textPlus.ImagePlus.color;

                // Both colors are multiplied by the image's own color, so a white image at alpha 1
                // fades from origin to dest just like the text.
                textPlus.ImagePlus.CreateTweenGra(color * origin, color * dest, time, true, true, Curve.EaseOutQuad, false);
            }
        }
    }

    public void SetOutline(Color color, Vector2 size)
    {
        Outline.effectColor = color;
        Outline.effectDistance = size;
    }

    public void SetDirection(Vector3 direction)
    {
        Direction = direction;
    }

    public void Show(string str, int size, float speed)
    {
        MoveMode = Mode.Direction;
        Outline.enabled = false;
        Text.text = str;
        Text.color = Color.white;
        Text.fontSize = size;
        Speed = speed;
        Direction = Vector3.up;
    }

    public void Show(string str, int size, float time, Vector3 dest)
    {
        MoveMode = Mode.Position;
        Outline.enabled = false;
        Text.text = str;
        Text.color = Color.white;
        Text.fontSize = size;
        Direction = Vector3.up;
        TweenRoot tween = Text.CreateTweenVec2D(dest, time, false, true, true, Curve.EaseOutQuad, false);
        tween.StartForward();
    }

    public void Show(string str, int size, float time, Vector3 origin, Vector3 dest)
    {
        MoveMode = Mode.Position;
        Outline.enabled = false;
        Text.text = str;
        // Unlike the other two overloads, this one leaves Text.color as it was.
        Text.fontSize = size;
        Direction = Vector3.up;
        TweenRoot tween = Text.CreateTweenVec2D(origin, dest, time, false, true, true, Curve.EaseOutQuad, false);
        tween.StartForward();
    }
}

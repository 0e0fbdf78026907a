/// <summary>
/// Easing modes, plus delegate shapes taking timer, duration, start and delta for colour, float and
/// vector values.
/// </summary>
public enum Curve
{
	Linear = 0,
    EaseOutQuad
}

public delegate UnityEngine.Color CurveFunctionC(float timer, float duration, UnityEngine.Color start, UnityEngine.Color delta);

public delegate float CurveFunctionF(float timer, float duration, float start, float delta);

public delegate UnityEngine.Vector3 CurveFunctionV(float timer, float duration, UnityEngine.Vector3 start, UnityEngine.Vector3 delta);

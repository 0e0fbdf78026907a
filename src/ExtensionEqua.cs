/*
 * Tolerance equality for float, int, Vector3 and Color. The vector and colour forms call the float
 * form for each component, so every component must pass, and the int form with precision 0 is
 * exact equality.
 */
using UnityEngine;

/// <summary>
/// Compares values within a tolerance.
/// </summary>
public static class ExtensionEqua
{
    public const float FloatPrecision = 0.0005f;

    public static bool Equal(this float value, float target, float precision = FloatPrecision)
    {
        // The bound is inclusive, and the absolute value makes the test symmetric in value and
        // target.
        return Mathf.Abs(value - target) <= precision;
    }

    public static bool Equal(this int value, int target, int precision = 0)
    {
        return Mathf.Abs(value - target) <= precision;
    }

    public static bool Equal(this Vector3 value, Vector3 target, float precision = FloatPrecision)
    {
        return value.x.Equal(target.x, precision) && value.y.Equal(target.y, precision) && value.z.Equal(target.z, precision);
    }

    public static bool Equal(this Color value, Color target, float precision = FloatPrecision)
    {
        return value.r.Equal(target.r, precision) && value.g.Equal(target.g, precision) && value.b.Equal(target.b, precision) && value.a.Equal(target.a, precision);
    }
}

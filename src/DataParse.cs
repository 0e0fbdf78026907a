/*
 * Converts Unity colors, vectors and transforms to and from strings of space-separated numbers.
 * Each ToStr output uses the token layout its parser reads: three numbers for a vector and six for
 * a transform, position first and Euler angles second.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// 用来解析数据库传的数据
/// </summary>
public static class DataParse
{
    public static Color ToColor(this string str)
    {
        // Expects four numbers r g b a, parsed with the invariant culture, e.g. "1 0.5 0 1"; extra
        // tokens are ignored and fewer than four throw.
        string[] values = str.Split(' ');
        return new Color(float.Parse(values[0], CultureInfo.InvariantCulture), float.Parse(values[1], CultureInfo.InvariantCulture), float.Parse(values[2], CultureInfo.InvariantCulture), float.Parse(values[3], CultureInfo.InvariantCulture));
    }

    /// <summary>
    /// 将Vector3转为字符串
    /// </summary>
    public static string ToStr(this Vector3 vector)
    {
        return string.Format("{0} {1} {2}", vector.x, vector.y, vector.z);
    }

    public static string ToStr(this Vector3 vector, int accuray)
    {
        // Builds a fixed-point format such as F2, so (1.234, 5, 0) becomes "1.23 5.00 0.00".
        string format = string.Format("F{0}", accuray);
        return string.Format("{0} {1} {2}", vector.x.ToString(format), vector.y.ToString(format), vector.z.ToString(format));
    }

    /// <summary>
    /// 将字符串转为Vector3
    /// </summary>
    public static Vector3 ToVector(this string str)
    {
        string[] xyz = str.Split(' ');
        return new Vector3(float.Parse(xyz[0]), float.Parse(xyz[1]), float.Parse(xyz[2]));
    }

    /// <summary>
    /// 将Transform转为字符串
    /// </summary>
    public static string ToStr(this Transform transform)
    {
        return string.Format("{0} {1} {2} {3} {4} {5}", transform.position.x, transform.position.y, transform.position.z, transform.eulerAngles.x, transform.eulerAngles.y, transform.eulerAngles.z);
    }

    /// <summary>
    /// 将字符串转为位置和欧拉角
    /// </summary>
    public static Vector3[] ToTransform(this string str)
    {
        string[] xyz = str.Split(' ');
        // Index 0 holds the position and index 1 the Euler angles, the order ToStr(Transform)
        // writes them.
        Vector3[] vector = new Vector3[2]
        {
            new Vector3(float.Parse(xyz[0]), float.Parse(xyz[1]), float.Parse(xyz[2])),
            new Vector3(float.Parse(xyz[3]), float.Parse(xyz[4]), float.Parse(xyz[5])),
        };
        return vector;
    }
}

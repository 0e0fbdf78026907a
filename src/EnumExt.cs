/*
 * Returns an enum value's hash code as a decimal string.
 */
using System;
using UnityEngine;

public static class EnumExt
{
    public static string GetHashString(this System.Enum e)
    {
        return e.GetHashCode().ToString();
    }
}

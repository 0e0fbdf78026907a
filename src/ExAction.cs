/*
 * Extension methods that call an Action or Action<double> only when it is not null, so callers can
 * skip the null check.
 */
using System;
using UnityEngine;

/// <summary>
/// Action的扩展
/// </summary>
public static class ExAction
{
    /// <summary>
    /// 安全回调
    /// </summary>
    public static void SafeInvoke(this Action action)
    {
		if (action != null)
        {
            action();
        }
    }

    public static void SafeInvoke(this Action<double> action, double arg)
    {
        if (action != null)
        {
            action(arg);
        }
    }
}

/*
 * Null-checked invokers for plain and double-argument UnityAction delegates, so an unset callback
 * is skipped instead of throwing.
 */
using UnityEngine.Events;

/// <summary>
/// UnityAction的扩展
/// </summary>
public static class ExtensionUnityAction
{
    /// <summary>
    /// 安全回调
    /// </summary>
    public static void SafeInvoke(this UnityAction action)
    {
        if (action != null)
        {
            action();
        }
    }

    public static void SafeInvoke(this UnityAction<double> action, double arg)
    {
        if (action != null)
        {
            action(arg);
        }
    }
}

/*
 * Extension that invokes a parameterless Action only when it is not null.
 */
using System;

public static class ActionExt
{
    public static void InvokeIfNotNull(this Action action)
    {
        if (action != null)
        {
            action();
        }
    }
}

/*
 * Converts a bool to 1 for true and 0 for false.
 */
using UnityEngine;

public static class ExtensionBool
{
    public static int ToInt(this bool boolean)
    {
        return boolean ? 1 : 0;
    }
}

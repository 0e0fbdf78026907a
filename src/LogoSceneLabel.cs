/*
 * Two string labels whose values equal their own field names.
 */
using UnityEngine;
using UnityEngine.UI;

public class LogoSceneLabel
{
    public static string DebugText = "DebugText";

    public static string ManagerGame = "ManagerGame";
}

/*
 * Shader property names for Material get and set calls.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class MaterialLabel
{
    public static string DefaultMatColor = "_Color";
    public static string GrayMatGrayLerp = "_GrayLerp";
    public static string TimerMatFill = "_Fill";
}

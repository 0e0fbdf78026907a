/*
 * Static string fields naming sign item parts, each equal to its field name.
 */
using UnityEngine;


public class SignItemLabel
{
    public static string Amount = "Amount";
    public static string Index = "Index";
    public static string Award = "Award";
    public static string Tick = "Tick";
}

/*
 * Static string and number helpers, mostly extension methods that forward to Auxiliary,
 * textUtility.StringExtension, StringFilter, DateUtil and ResourceManager. ToBool, FillZero,
 * ToEnum and GetBytes do their own work through the .NET library.
 */
using System;
using System.Collections.Generic;
using System.Text;

public static class StringUtil
{
    public static string Join(List<string> list, string separator)
    {
        // Null entries join as empty strings: {"a", null, "b"} with "," gives "a,,b".
        return string.Join(separator, list);
    }

    /// <summary>
    /// An empty string gives 0.
    /// </summary>
    public static int ToInt(string str)
    {
        return Auxiliary.StringToInt(str, 0);
    }

    /// <summary>
    /// Numbers are read as Auxiliary.StringToBool does (0 is false); "true"/"false" are read as
    /// words.
    /// </summary>
    public static bool ToBool(string str)
    {
        bool value;
        // bool.TryParse ignores case and surrounding spaces, so " TRUE " is read as a word before
        // the numeric fallback is tried.
        return bool.TryParse(str, out value) ? value : Auxiliary.StringToBool(str, false);
    }

    public static bool ToBool(this int value)
    {
        return value != 0;
    }

    public static string FillZero(this int value, int length)
    {
        // Pads on the left only and never cuts: 7 with length 3 gives "007", while 1234 stays
        // "1234".
        return value.ToString().PadLeft(length, '0');
    }

    public static T ToEnum<T>(this string str)
    {
        // Enum.Parse is case-sensitive, throws for a name that isn't a member, and also accepts
        // numeric strings such as "2".
        return (T)Enum.Parse(typeof(T), str);
    }

    public static int GetBytes(this string str)
    {
        // Counts UTF-8 bytes, not characters: "é" gives 2 though its Length is 1.
        return Encoding.UTF8.GetByteCount(str);
    }

    public static string Between(this string str, int startIndex, int endIndex)
    {
        return textUtility.StringExtension.Between(str, startIndex, endIndex);
    }

    /// <summary>
    /// Both ends are inclusive, as with Between.
    /// </summary>
    public static string Replace(this string str, int startIndex, int endIndex, string newStr)
    {
        // The inclusive end becomes a length: indexes 2 to 4 give 4 - 2 + 1 = 3 characters
        // replaced.
        return textUtility.StringExtension.Replace(str, startIndex, endIndex - startIndex + 1, newStr);
    }

    public static bool ContainSensitiveWord(this string str)
    {
        return StringFilter.ContainSensitiveWord(str);
    }

    public static DateTime GetTime(this string timeStamp)
    {
        return DateUtil.GetTime(timeStamp);
    }

    public static Current CurrentParse(this string str)
    {
        return Auxiliary.CurrentParse(str);
    }

    public static int StringToInt(this string str, int defaultValue = 0)
    {
        return Auxiliary.StringToInt(str, defaultValue);
    }

    public static float StringToFloat(this string str, float defaultValue = 0)
    {
        return Auxiliary.StringToFloat(str, defaultValue);
    }

    public static bool StringToBool(this string str, bool defaultValue = false)
    {
        return Auxiliary.StringToBool(str, defaultValue);
    }

    public static string ShrinkBigNumberStr(this double value, int accuracy = 1)
    {
        return Auxiliary.ShrinkBigNumberStr(value, accuracy);
    }

    /// <summary>
    /// The registered object of this name, as ResourceManager.Get.
    /// </summary>
    public static UnityEngine.Transform Get(this string goName)
    {
        return ResourceManager.Get(goName);
    }
}

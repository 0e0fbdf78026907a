using System;
using System.Collections.Generic;
using System.Linq;
using textUtility;

/// <summary>
/// List and Dictionary extensions for the global namespace; the list helpers forward to
/// textUtility.ListExtension.
/// </summary>
public static class ExtList
{
    public static bool Valid<T>(this List<T> list)
    {
        return ListExtension.IsAvailable(list);
    }

    /// <summary>
    /// Index counts from the end: 0 is the last element.
    /// </summary>
    public static T Back<T>(this List<T> list, int index = 0)
    {
        return ListExtension.Back(list, index);
    }

    public static T Forward<T>(this List<T> list, int index, bool remove = false)
    {
        return ListExtension.Forward(list, index, remove);
    }

    public static T Roll<T>(this List<T> list)
    {
        return ListExtension.Roll(list);
    }

    public static List<T> Random<T>(this List<T> list, int amt = 1, bool allDifferent = true, bool remove = false, Func<T, bool> func = null)
    {
        return ListExtension.Random(list, amt, allDifferent, remove, func);
    }

    /// <summary>
    /// One value drawn from those the filter accepts; with remove set its entry is taken out.
    /// </summary>
    public static TV Random<TK, TV>(this Dictionary<TK, TV> dictionary, bool remove = false, Func<TV, bool> func = null)
    {
        TK key = ListExtension.Random(dictionary.Keys.ToList(), 1, true, false, k => func == null || func(dictionary[k]))[0];
        TV value = dictionary[key];
        if (remove)
        {
            dictionary.Remove(key);
        }
        return value;
    }

    public static List<T> Disturb<T>(this List<T> list)
    {
        return ListExtension.Disturb(list);
    }

    public static bool UniqueAdd<T>(this List<T> list, T obj)
    {
        return ListExtension.UniqueAdd(list, obj);
    }

    public static bool UniqueAdd<TK, TV>(this Dictionary<TK, TV> dictionary, TK key, TV value)
    {
        if (dictionary.ContainsKey(key))
        {
            return false;
        }
        dictionary.Add(key, value);
        return true;
    }

    /// <summary>
    /// Adds obj unless an item that equal matches is already held.
    /// </summary>
    public static bool AddUnique<T>(this List<T> list, T obj, Func<T, T, bool> equal)
    {
        if (list.MyContains(item => equal(item, obj)))
        {
            return false;
        }
        list.Add(obj);
        return true;
    }

    public static void ForEach<T>(this List<T> list, Action<T> action, bool remove)
    {
        ListExtension.ForEach(list, action, remove);
    }

    public static void MySort<T>(this List<T> list, Func<T, T, bool> func)
    {
        ListExtension.MySort(list, func);
    }

    public static float MySum<T>(this List<T> list, Func<T, float> func, int count = -1)
    {
        return ListExtension.MySum(list, func, count);
    }

    public static bool MyContains<T>(this List<T> list, Func<T, bool> func)
    {
        return ListExtension.MyContains(list, func);
    }

    /// <summary>
    /// Index of the largest func result; ties keep the earliest.
    /// </summary>
    public static int MyMaxIndex<T>(this List<T> list, Func<T, float> func)
    {
        return list.IndexOf(ListExtension.MyMax(list, func));
    }
}

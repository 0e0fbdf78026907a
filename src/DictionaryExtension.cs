/*
 * Extension methods on Dictionary that check for content, read an entry by position, and find the
 * position with the lowest or highest score from a caller's function. The positional methods copy
 * Keys and Values into two separate lists and pair them by index, so a position means the place in
 * the dictionary's own enumeration order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public static class DictionaryExtension
{
    public static bool IsAvailable<Key, Value>(this Dictionary<Key, Value> dictionary)
    {
        // Also returns false when called on a null reference, which an extension method allows.
        return dictionary != null && dictionary.Count > 0;
    }

    /// <summary>
    /// 根据索引号获取键值对
    /// 该方法会新建一个List所以要谨慎使用，频繁使用就new GC List 了
    /// </summary>
    public static KVPair<Key, Value> GetAtIndex<Key, Value>(this Dictionary<Key, Value> dictionary, int index)
    {
        // Both lists are rebuilt on every call, and an index outside 0 to Count-1 throws from the
        // List indexer.
        List<Key> keyList = dictionary.Keys.ToList();
        List<Value> valueList = dictionary.Values.ToList();
        return new KVPair<Key, Value>
        {
            key = keyList[index],
            value = valueList[index]
        };
    }

    public static int MyMin<Key, Value>(this Dictionary<Key, Value> dictionary, Func<Key, Value, float> func)
    {
        List<Key> keyList = dictionary.Keys.ToList();
        List<Value> valueList = dictionary.Values.ToList();
        if (keyList.Count < 1)
        {
            // An empty dictionary gives -1 rather than a valid position.
            return -1;
        }

        // The comparison is strict, so ties keep the earlier position: scores 3, 1, 1 give 1.
        float min = func(keyList[0], valueList[0]);
        int index = 0;
        for (int i = 1; i < keyList.Count; i++)
        {
            if (min > func(keyList[i], valueList[i]))
            {
                min = func(keyList[i], valueList[i]);
                index = i;
            }
        }
        return index;
    }

    public static int MyMax<Key, Value>(this Dictionary<Key, Value> dictionary, Func<Key, Value, float> func)
    {
        List<Key> keyList = dictionary.Keys.ToList();
        List<Value> valueList = dictionary.Values.ToList();
        if (keyList.Count < 1)
        {
            return -1;
        }

        // As in MyMin, ties keep the earlier position: scores 2, 5, 5 give 1.
        float max = func(keyList[0], valueList[0]);
        int index = 0;
        for (int i = 1; i < keyList.Count; i++)
        {
            if (max < func(keyList[i], valueList[i]))
            {
                max = func(keyList[i], valueList[i]);
                index = i;
            }
        }
        return index;
    }
}

/*
 * Builds a list of every integer from startIndex to endIndex inclusive; the list is empty when
 * start exceeds end.
 */
using System.Collections.Generic;
using UnityEngine;

public static class CompleteExtension
{    public static List<int> CompleteInts(int startIndex, int endIndex)
    {
        List<int> list = new List<int>();
        for (int i = startIndex; i <= endIndex; i++)
        {
            list.Add(i);
        }
        return list;
    }
}

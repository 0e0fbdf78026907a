/*
 * Extension helpers over List<T>: circular and from-the-end indexing, random picks and shuffling,
 * a bubble sort driven by a swap predicate, and selector-based minimum, maximum, sum and any-match
 * scans. Helpers that read list[0] or take a modulus by Count throw on an empty list.
 */
using System;
using System.Collections.Generic;

namespace textUtility
{
    public static class ListExtension
    {
        /// <summary>
        /// Rotates left by one and returns the new head: [a,b,c] becomes [b,c,a] and b is returned,
        /// while a single-item list returns that same item.
        /// </summary>
        public static T Roll<T>(this List<T> list)
        {
            var temp = list[0];
            list.RemoveAt(0);
            list.Add(temp);
            return list[0];
        }

        public static void Switch<T>(this List<T> list,int index0,int index1)
        {
            var temp=list[index0];
            list[index0] = list[index1];
            list[index1] = temp;
        }

        /// <summary>
        /// Wraps below zero: with Count 3, Prev(0) reads index (0+3-1)%3 = 2 and Next(2) reads
        /// index 0. The index is expected in 0..Count-1.
        /// </summary>
        public static T Prev<T>(this List<T> list, int index)
        {
            return list[(index+list.Count-1)%list.Count];
        }
        
        public static T Next<T>(this List<T> list, int index)
        {
            return list[(index+1)%list.Count];
        }

        /// <summary>
        /// Counts from the end, so index 0 is the last item. With remove set, the item is also
        /// taken out of the list.
        /// </summary>
        public static T Back<T>(this List<T> list, int index, bool remove = false)
        {
            var returnValue = list[list.Count - 1 - index];
            if (remove)
            {
                list.RemoveAt(list.Count - 1 - index);
            }
            return returnValue;
        }
        
        /// <summary>
        /// A List&lt;T&gt; receiver binds to the List&lt;T&gt; overload above. This overload serves
        /// other IList&lt;T&gt; types such as arrays, and on a fixed-size array remove makes
        /// RemoveAt throw.
        /// </summary>
        public static T Back<T>(this IList<T> list, int index, bool remove = false)
        {
            var returnValue = list[list.Count - 1 - index];
            if (remove)
            {
                list.RemoveAt(list.Count - 1 - index);
            }
            return returnValue;
        }
        
        public static T Forward<T>(this List<T> list,int index,bool remove=false)
        {
            var returnValue = list[index];
            if (remove)
            {
                list.RemoveAt(index);
            }

            return returnValue;
        }

        /// <summary>
        /// Draws random indices until amt items are collected. func rejects items outright,
        /// allDifferent rejects items already drawn (by equality), and remove takes each accepted
        /// item out of the source so it cannot be drawn again.
        /// </summary>
        public static List<T> Random<T>(this List<T> list, int amt = 1, bool allDifferent = true, bool remove = false,
            Func<T, bool> func = null)
        {
            // The guard compares against Count, not against distinct values. So [x, x] with amt 2
            // passes it, every second draw is rejected, and the attempt limit below throws.
            if (amt > list.Count && allDifferent) throw new Exception();
            int safe = 0;
            var returnValue = new List<T>();
            while (returnValue.Count < amt)
            {
                // Every pass counts, rejected ones included, so the call throws once 10001 passes
                // have run without filling the result.
                if (safe++ > 10000) throw new Exception();
                var rull = UnityEngine.Random.Range(0, list.Count);
                var item = list[rull];
                if (func != null && !func(item)) continue;
                if (allDifferent && returnValue.Contains(item))
                {
                    continue;
                }

                if (remove)
                {
                   list.RemoveAt(rull);
                   returnValue.Add(item);
                }
                else
                {
                    returnValue.Add(item);
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Returns a shuffled copy; the draws remove from a copy, so the source list is left
        /// unchanged and equal values are each kept.
        /// </summary>
        public static List<T> Disturb<T>(this List<T> list)
        {
            var returnValue = new List<T>();
            returnValue.AddRange(Random(new List<T>(list), list.Count, false, true));
            return returnValue;
        }

        public static bool IsAvailable<T>(this List<T> list)
        {
            // Because this is an extension method, it can be called on a null reference, and it
            // reports false there just as it does for an empty list.
            if (list == null || list.Count == 0) return false;

            return true;
        }

        public static bool UniqueAdd<T>(this List<T> list, T obj)
        {
            // Returns true only when no equal item was present and obj was appended.
            if (!list.Contains(obj))
            {
                list.Add(obj);
                return true;
            }

            return false;
        }

        /// <summary>
        /// A call with only an action binds to List&lt;T&gt;.ForEach, since instance methods win
        /// over extensions; this one is reached when remove is passed. With remove, the i-- after
        /// RemoveAt keeps the shifted next item from being skipped, and the list ends up empty.
        /// </summary>
        public static void ForEach<T>(this List<T> list, Action<T> action, bool remove = false)
        {
            for (var i = 0; i < list.Count; i++)
            {
                action.Invoke(list[i]);
                if (remove)
                {
                    list.RemoveAt(i--);
                }
            }
        }

        /// <summary>
        /// Index counts from the end: 0 removes the last item.
        /// </summary>
        public static void BackRemoveAt<T>(this List<T> list,int index)
        {
            list.RemoveAt(list.Count-1-index);
        }

        /// <summary>
        /// func(a, b) returning true swaps the pair, so (a, b) =&gt; a &gt; b sorts ascending.
        /// Equal items are never swapped, which keeps their order, and a pass with no swaps ends
        /// the sort early.
        /// </summary>
        public static void MySort<T>(this List<T> list, Func<T, T, bool> func)
        {
            // 冒泡排序法
            var flag = false;
            for (var i = 0; i < list.Count; i++)
            {
                flag = true;
                for (var j = 0; j < list.Count - i - 1; j++)
                {
                    if (func(list[j], list[j + 1]))
                    {
                        flag = false;
                        var temp = list[j];
                        list[j] = list[j + 1];
                        list[j + 1] = temp;
                    }
                }

                if (flag)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// The strict comparison keeps the first of several equal minima. func runs a second time
        /// on each new minimum, so its value is computed twice for that item.
        /// </summary>
        public static T MyMin<T>(this List<T> list, Func<T, float> func)
        {
            var min = func(list[0]);
            var index = 0;
            for (int i = 1; i < list.Count; i++)
            {
                if (min > func(list[i]))
                {
                    min = func(list[i]);
                    index = i;
                }
            }

            return list[index];
        }

        /// <summary>
        /// Mirrors MyMin: the first of several equal maxima wins.
        /// </summary>
        public static T MyMax<T>(this List<T> list, Func<T, float> func)
        {
            var max = func(list[0]);
            var index = 0;
            for (int i = 1; i < list.Count; i++)
            {
                if (max < func(list[i]))
                {
                    max = func(list[i]);
                    index = i;
                }
            }

            return list[index];
        }

        public static float MySum<T>(this List<T> list, Func<T, float> func, int count = -1)
        {
            // A count of -1 means the whole list. Any other value sums only the first count items,
            // so count 2 over values 1, 2, 3 gives 3.
            if (count == -1)
            {
                count = list.Count;
            }

            float sum = 0;
            for (var i = 0; i < count; i++)
            {
                sum += func(list[i]);
            }

            return sum;
        }

        /// <summary>
        /// Stops at the first item func accepts; an empty list gives false.
        /// </summary>
        public static bool MyContains<T>(this List<T> list, Func<T, bool> func)
        {
            for (var i = 0; i < list.Count; i++)
            {
                if (func(list[i]))
                {
                    return true;
                }
            }

            return false;
        }
    }
}

/*
 * String helpers for slicing by parentheses or by inclusive ranges, and for replacing text by
 * position or across a list.
 */
using System;
using System.Collections.Generic;

namespace textUtility
{
    public static class StringExtension
    {
        public static bool IsNullOrEmpty(this string str)
        {
            return string.IsNullOrEmpty(str);
        }
        
        public static string Unwrap(this string str)
        {
            // Takes the text between the first '(' and the last ')', so "f(a(b))" gives "a(b)".
            int startIndex = str.IndexOf('(') + 1;
            int endIndex= str.LastIndexOf(')') - 1;
            return str.Substring(startIndex, endIndex - startIndex + 1);
        }
        
        public static string Replace(this string str, int index, int length,string newStr)
        {
            // Swaps the length characters at index for newStr: "abcd" with 1, 2, "X" gives "aXd".
            str = str.Remove(index, length);
            str=str.Insert(index, newStr);
            return str;
        }

        public static string Between(this string str, int startIndex, int endIndex)
        {
            // Both ends are inclusive, so "hello" from 1 to 3 gives "ell".
            if(startIndex>endIndex) throw new Exception();
            if(startIndex==endIndex) return str[startIndex].ToString();
            else return str.Substring(startIndex,endIndex - startIndex+ 1);
        }

        public static List<string> ReplaceAll(this List<string> strings, string oldValue, string newValue)
        {
            var returnValue = new List<string>();
            for (var i = 0; i < strings.Count; i++)
            {
                // Builds a new list; the source strings are left unchanged.
                returnValue.Add(strings[i].Replace(oldValue, newValue));
            }

            return returnValue;
        }
    }
}

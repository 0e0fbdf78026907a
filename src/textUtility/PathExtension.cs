/*
 * File-system helpers for Unity asset paths, and for picking a file or folder name that is not yet
 * taken on disk.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace textUtility
{
    public static class PathExtension
    {
        public static string GetRelativePath(this string path)
        {
            // Every occurrence of Application.dataPath is cut out, so with dataPath "/p/Assets"
            // the path "/p/Assets/a.png" becomes "Assets/a.png".
            return "Assets" + path.Replace(Application.dataPath, string.Empty);
        }

        public static List<string> GetAllFileNameFromPath(this List<string> pathes)
        {
            var returnValue=new List<string>();
            foreach (var path in pathes)
            {
                returnValue.Add(Path.GetFileName(path));
            }

            return returnValue;
        }

        public static string GetUnRepeatFileName(this string fileName)
        {
            var extension = Path.GetExtension(fileName);
            var dir = Path.GetDirectoryName(fileName) ?? string.Empty;
            var name = Path.GetFileNameWithoutExtension(fileName);
            var i = 1;
            var returnValue = Path.Combine(dir, $"{name}{extension}");

            // Appends an increasing counter until no file has the name: if "a.txt" and "a (1).txt"
            // exist, "a (2).txt" is returned.
            while (File.Exists(returnValue))
            {
                returnValue = Path.Combine(dir, $"{name} ({i++}){extension}");
            }

            return returnValue;
        }

        public static string GetUnRepeatDirectoryName(this string directoryName)
        {
            var i = 1;
            var returnValue = directoryName;
            while (Directory.Exists(returnValue))
            {
                // The counter goes after the whole name, as in "Data (1)". Nothing is created
                // here, so the name is known to be free only at the moment it is checked.
                returnValue = $"{directoryName} ({i++})";
            }

            return returnValue;
        }
    }
}

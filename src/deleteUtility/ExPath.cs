/*
 * String extension methods for paths: converting an absolute project path into an
 * "Assets"-relative one, and finding a file or directory name that does not exist yet by adding "
 * (n)".
 */
using System.IO;
using UnityEngine;

namespace deleteUtility
{
    /// <summary>
    /// 路径扩展方法库。
    /// </summary>
    public static class ExPath
    {
        public static string GetRelativePath(this string path)
        {
            // Removes every occurrence of Application.dataPath, so "/p/Assets/a.png" with dataPath
            // "/p/Assets" gives "Assets/a.png".
            return "Assets" + path.Replace(Application.dataPath, string.Empty);
        }

        public static string GetUnRepeatFileName(this string fileName)
        {
            string fileExtension = Path.GetExtension(fileName);   // 文件类型
            // A root or bare name has no directory, and the empty string makes Path.Combine return
            // just the name.
            string fileDirectory = Path.GetDirectoryName(fileName) ?? string.Empty;  // 文件所在目录
            string filenameWithoutExtension = Path.GetFileNameWithoutExtension(fileName);
            int i = 1;

            string outputFilename = Path.Combine(fileDirectory, string.Format("{0}{1}", filenameWithoutExtension, fileExtension));

            while (File.Exists(outputFilename))
            {
                // Candidates go "name.ext", then "name (1).ext", "name (2).ext", and so on until
                // no file exists.
                outputFilename = Path.Combine(fileDirectory, string.Format("{0} ({1}){2}", filenameWithoutExtension, i++, fileExtension));
            }
            return outputFilename;
        }

        public static string GetUnRepeatDirectoryName(this string directoryName)
        {
            int i = 1;
            string outputDirectoryName = directoryName;

            // Only existing directories are checked, so a file with the same name does not count
            // as a clash.
            while (Directory.Exists(outputDirectoryName))
            {
                outputDirectoryName = string.Format("{0} ({1})", directoryName, i++);
            }

            return outputDirectoryName;
        }
    }
}

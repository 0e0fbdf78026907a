/*
 * String extension methods for paths: the same Assets-relative conversion, and a name-suffixing
 * search that joins the directory with a forward slash instead of using Path.Combine.
 */
using System.IO;
using UnityEngine;

namespace labelUtility
{
    /// <summary>
    /// 路径扩展方法库。
    /// </summary>
    public static class ExPath
    {
        public static string GetRelativePath(this string path)
        {
            return "Assets" + path.Replace(Application.dataPath, string.Empty);
        }

        public static string GetUnRepeatFileName(this string fileName)
        {
            string fileExtension = Path.GetExtension(fileName);   // 文件类型
            string fileDirectory = Path.GetDirectoryName(fileName);  // 文件所在目录
            // The slash is added only when there is a directory, so a bare name stays unprefixed.
            if (!string.IsNullOrEmpty(fileDirectory)) fileDirectory += "/";
            string filenameWithoutExtension = Path.GetFileNameWithoutExtension(fileName);
            int i = 0;

            string outputFilename = string.Format("{0}{1}{2}", fileDirectory, filenameWithoutExtension, fileExtension);

            while (File.Exists(outputFilename))
            {
                // i is raised before it is used, so the first alternative is "name (1).ext".
                i++;
                outputFilename = string.Format("{0}{1} ({2}){3}", fileDirectory, filenameWithoutExtension, i, fileExtension);
            }
            return outputFilename;
        }
    }
}

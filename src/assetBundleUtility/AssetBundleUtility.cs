/*
 * Manages asset bundles by scanning a local folder into name and MD5 records, checking them
 * against a remote "name|md5" list, loading bundles that match from disk and downloading the
 * others into persistent storage, plus list, path, sort, string and MD5 helpers.
 * UpdateAllAssetBundle parses the remote list, splits it into stale and up-to-date sets, gives
 * every set the caller's per-set callbacks, then LoadAndDownloadAssetBundles starts one coroutine
 * per set on the lazily created Instance. Completions are counted in a counter shared by closures,
 * and the batch callbacks plus OnDownloadOrUpdateFinish fire from it. The per-set callbacks must
 * be assigned before any load starts, which both public entry methods do. Download progress from
 * concurrent requests is shared through the static progressDict.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using System.IO;

namespace assetBundleUtility
{
    /// <summary>
    /// One bundle record; the NonSerialized members are runtime-only state, so only Object and URL
    /// take part in serialization.
    /// </summary>
    [Serializable]
    public class AssetBundleSet
    {
        [NonSerialized]
        public string Name;
        [NonSerialized]
        public string MD5;
        [NonSerialized]
        public string StreamingPath;
        [NonSerialized]
        public string PersistentPath;
        [NonSerialized]
        public AssetBundle AssetBundle;
        [NonSerialized]
        public System.Action<AssetBundleSet, bool> GetSucceedCallback;
        [NonSerialized]
        public System.Action<AssetBundleSet, string> GetFailedCallback;

        public UnityEngine.Object Object;
        public string URL;
    }

    public class AssetBundleUtility : MonoBehaviour
    {
        /// <summary>
        /// Raised from the completion counter once a batch's last load or download ends, whether
        /// any of them failed or not.
        /// </summary>
        public static Action OnDownloadOrUpdateFinish;

        /// <summary>
        /// Prefix that turns a local file path into a URL WWW can read, used only by loadBundle.
        /// </summary>
        private static string FTPPrefix = "file://";
        /// <summary>
        /// Latest progress of every download ever started, shared across batches; downloadBundle
        /// shows the lowest value, and finished requests are set to 1.0 so they stop lowering it.
        /// </summary>
        static Dictionary<WWW, float> progressDict = new Dictionary<WWW, float>();
        public static AssetBundleUtility instance;
        /// <summary>
        /// Created on first access as a GameObject kept across scene loads; all coroutines of this
        /// class run on it, so destroying that object stops loads in flight.
        /// </summary>
        public static AssetBundleUtility Instance
        {
            get
            {
                if (instance == null)
                {
                    var go = new GameObject("AssetBundleUtility");
                    DontDestroyOnLoad(go);
                    instance = go.AddComponent<AssetBundleUtility>();
                }
                return instance;
            }
        }

        /// <summary>
        /// Hashes the "name|md5" lines without URLs as UTF-8 and returns the digest as 32 uppercase
        /// hex characters, giving one fingerprint for the whole list; the same sets in another
        /// order give a different result.
        /// </summary>
        public static string GetMD5OfAssetBundleSets(List<AssetBundleSet> assetBundleSets)
        {
            var dictStr = CreateMD5Dictionary(assetBundleSets, false);
            var bytes = MD5Utility.GetMD5(dictStr);
            var str = MD5Utility.BytesToString(bytes);
            return str;
        }

        /// <summary>
        /// Joins one "name|md5" line per set, plus "|url" when includeURL is set, with CRLF between
        /// lines but none after the last; e.g. sets A/X and B/Y give "A|X\r\nB|Y", and an empty
        /// list gives an empty string.
        /// </summary>
        public static string CreateMD5Dictionary(List<AssetBundleSet> assetBundleSets, bool includeURL)
        {
            //e.x Shit1|Dff14d069c140c5c6dff17b88e21a099/r/nShit2|Ccd14569c140c5c6dff17b88e21a099
            var sb = new StringBuilder();
            for (int i = 0; i < assetBundleSets.Count; i++)
            {
                sb.Append(string.Format("{0}|{1}", assetBundleSets[i].Name, assetBundleSets[i].MD5));
                if (includeURL)
                {
                    sb.Append(string.Format("|{0}", assetBundleSets[i].URL));
                }
                //如果不是最后一个 则加上换行
                if (i < assetBundleSets.Count - 1)
                {
                    sb.Append("\r\n");
                }
            }
            return sb.ToString();
        }

        //e.x Shit1|Dff14d069c140c5c6dff17b88e21a099/r/nShit2|Ccd14569c140c5c6dff17b88e21a099/r/n
        private static List<AssetBundleSet> ParseMD5Dictionary(string md5Dictionary)
        {
            List<AssetBundleSet> assetBundleSets = new List<AssetBundleSet>();
            // Trim drops a trailing CRLF so no empty last line is made; every remaining line must
            // hold at least one '|', since the second field is read by index, and fields after the
            // second are ignored.
            var lines = md5Dictionary.Trim().Split(new string[] { "\r\n" }, StringSplitOptions.None).ToList();
            //e.x Shit1|Dff14d069c140c5c6dff17b88e21a099
            for (int i = 0; i < lines.Count; i++)
            {
                AssetBundleSet assetBundleSet = new AssetBundleSet();
                var assetBundleMd5 = lines[i].Split('|');
                //我们约定要单机版也包含assetBundle的线上版本号
                assetBundleSet.Name = assetBundleMd5[0].Replace(Bundle.version,string.Empty);
                assetBundleSet.MD5 = assetBundleMd5[1];

                assetBundleSets.Add(assetBundleSet);
            }
            return assetBundleSets;
        }

        /// <summary>
        /// Puts every given set on the up-to-date side, so each one is loaded from its
        /// StreamingPath and nothing is downloaded.
        /// </summary>
        static public void LoadAllAssetBundle(List<AssetBundleSet> assetBundleSets, Action allSucceedCallback, Action haveFailedCallback, Action<AssetBundleSet, bool> getSucceedCallback, Action<AssetBundleSet, string> getFailedCallback)
        {
            List<AssetBundleSet> staleAssetBundleSets = new List<AssetBundleSet>();

            //写当前callback
            foreach (var o in assetBundleSets)
            {
                o.GetSucceedCallback = getSucceedCallback;
                o.GetFailedCallback = getFailedCallback;
            }

            LoadAndDownloadAssetBundles(staleAssetBundleSets, assetBundleSets, allSucceedCallback, haveFailedCallback);
        }

        //更新集合的数量
        static public int UpdateAllAssetBundle(string md5Dictionary, string persistentFolder, List<AssetBundleSet> assetBundleSets, Action allSucceedCallback, Action haveFailedCallback, Action<AssetBundleSet, bool> getSucceedCallback, Action<AssetBundleSet, string> getFailedCallback)
        {
            // The return value is the count of stale sets, which equals the number of downloads
            // this call starts.
            List<AssetBundleSet> staleAssetBundleSets = new List<AssetBundleSet>();
            List<AssetBundleSet> upToDateAssetBundleSets = new List<AssetBundleSet>();
            // Fills both lists from the remote entries; local sets that the remote list does not
            // name end up in neither list and are not loaded.
            GetStaleAndUpToDateAssetBundleSets(md5Dictionary, persistentFolder, assetBundleSets, staleAssetBundleSets, upToDateAssetBundleSets);

            //写当前callback
            foreach (var o in staleAssetBundleSets)
            {
                o.GetSucceedCallback = getSucceedCallback;
                o.GetFailedCallback = getFailedCallback;
            }

            foreach (var o in upToDateAssetBundleSets)
            {
                o.GetSucceedCallback = getSucceedCallback;
                o.GetFailedCallback = getFailedCallback;
            }
            LoadAndDownloadAssetBundles(staleAssetBundleSets, upToDateAssetBundleSets, allSucceedCallback, haveFailedCallback);

            return staleAssetBundleSets.Count;
        }

        /// <summary>
        /// For each remote entry, finds the first local set with the same Name; an equal MD5 puts
        /// that local set in the up-to-date list, a different MD5 puts it in the stale list with
        /// its existing PersistentPath, and no match makes the remote entry itself stale.
        /// </summary>
        static void GetStaleAndUpToDateAssetBundleSets(string md5Dictionary, string persistentFolder, List<AssetBundleSet> assetBundleSets, List<AssetBundleSet> staleAssetBundleSets, List<AssetBundleSet> upToDateAssetBundleSets)
        {
            var remoteMD5Sets = ParseMD5Dictionary(md5Dictionary);

            foreach (var remote in remoteMD5Sets)
            {
                bool staleFlag = true;

                foreach (var local in assetBundleSets)
                {
                    if (local.Name == remote.Name)
                    {
                        if (local.MD5 == remote.MD5)
                        {
                            staleFlag = false;
                            upToDateAssetBundleSets.Add(local);
                        }
                        else
                        {
                            local.URL = remote.URL;
                            staleAssetBundleSets.Add(local);
                            staleFlag = false;
                        }

                        // Only the first local set with a matching name is considered, so
                        // duplicate local names after the first are never compared.
                        break;
                    }
                }

                if (staleFlag)
                {
                    // A remote-only entry gets its target path built from the persistent folder
                    // and its name; if that path resolves outside the folder, e.g. folder
                    // "/data/p" and name "../x" giving "/data/x", the entry is skipped and not
                    // downloaded.
                    remote.PersistentPath = string.Format("{0}{1}{2}", persistentFolder, Path.DirectorySeparatorChar, remote.Name);
                    if (!IsPathInsideFolder(persistentFolder, remote.PersistentPath))
                    {
                        continue;
                    }
                    staleAssetBundleSets.Add(remote);
                }
            }

            return;
        }

        /// <summary>
        /// Resolves both paths to full form and accepts only paths strictly below the folder; the
        /// added separator stops "/data/p2/x" from passing for folder "/data/p", and any exception
        /// from path resolution counts as outside.
        /// </summary>
        private static bool IsPathInsideFolder(string folder, string path)
        {
            try
            {
                string baseFull = Path.GetFullPath(folder + Path.DirectorySeparatorChar);
                string full = Path.GetFullPath(path);
                // The length test rejects a path equal to the folder itself.
                return full.Length > baseFull.Length && full.StartsWith(baseFull, StringComparison.Ordinal);
            }
            catch (Exception)
            {
                return false;
            }
        }

        static void LoadAndDownloadAssetBundles(List<AssetBundleSet> staleAssetBundleSets, List<AssetBundleSet> upToDateAssetBundleSets, Action allSucceedCallback, Action haveFailedCallback)
        {
            // remainAmount and failedFlag are locals captured by every lambda below, so the ref
            // arguments all update the same shared variables; if both lists are empty nothing
            // starts and no batch callback or finish event fires.
            int remainAmount = upToDateAssetBundleSets.Count + staleAssetBundleSets.Count;
            bool failedFlag = false;

            foreach (var o in upToDateAssetBundleSets)
            {
                LoadBundle(o, () =>
                {
                    // failedFlag is read when the load ends, not when the lambda is made, so a
                    // failure that finished earlier is seen here.
                    LoadAndDownloadAssetBundleSucceedCallback(ref remainAmount, failedFlag, allSucceedCallback);
                },
                () =>
                {
                    LoadAndDownloadAssetBundleFailedCallback(ref remainAmount, ref failedFlag, haveFailedCallback);
                });
            }

            foreach (var o in staleAssetBundleSets)
            {
                DownloadBundle(o, () =>
                {
                    LoadAndDownloadAssetBundleSucceedCallback(ref remainAmount, failedFlag, allSucceedCallback);
                },
                () =>
                {
                    LoadAndDownloadAssetBundleFailedCallback(ref remainAmount, ref failedFlag, haveFailedCallback);
                });
            }
        }

        /// <summary>
        /// Called once per finished item; only the call that brings the counter to zero raises the
        /// finish event and, when nothing failed, allSucceedCallback.
        /// </summary>
        static void LoadAndDownloadAssetBundleSucceedCallback(ref int remainAmount, bool failedFlag, Action allSucceedCallback)
        {
            if (--remainAmount == 0)
            {
                ExAction.SafeInvoke(OnDownloadOrUpdateFinish);
                if (!failedFlag)
                {
                    allSucceedCallback();
                }
            }
        }

        /// <summary>
        /// haveFailedCallback fires on the first failure only, as soon as it happens; the counter
        /// still drops, so the finish event comes after the last item whatever its outcome.
        /// </summary>
        static void LoadAndDownloadAssetBundleFailedCallback(ref int remainAmount, ref bool failedFlag, Action haveFailedCallback)
        {
            if (!failedFlag)
            {
                failedFlag = true;
                haveFailedCallback();
            }
            if (--remainAmount == 0)
            {
                ExAction.SafeInvoke(OnDownloadOrUpdateFinish);
            }

        }

        /// <summary>
        /// Scans the persistent folder, returning an empty list if it does not exist, and returns
        /// the records sorted by Name.
        /// </summary>
        static public List<AssetBundleSet> GetAssetBundleSetsFromFolders(string persistentFolder)
        {
            List<AssetBundleSet> assetBundleSets = new List<AssetBundleSet>();

            if (Directory.Exists(persistentFolder))
            {
                assetBundleSets.AddRange(GetAllAssetBundleSetFromFolder(persistentFolder, persistentFolder));
            }

            List<AssetBundleSet> sortedAssetBundles = new List<AssetBundleSet>();
            sortedAssetBundles.AddRange(assetBundleSets);
            //记录并取代斜杠
            for (int i = 0; i < sortedAssetBundles.Count; i++)
            {
                // Turns every slash of either kind into the platform separator.
                sortedAssetBundles[i].StreamingPath = sortedAssetBundles[i].StreamingPath.Replace(@"\", Path.DirectorySeparatorChar.ToString()).Replace(@"/", Path.DirectorySeparatorChar.ToString());
            }

            // MySort swaps when the comparison is true, so a pair is swapped when the second name
            // sorts before the first; e.g. "b","a" becomes "a","b", and "ab","abc" becomes
            // "abc","ab" because CompareASCII ranks a longer name ahead of its own prefix.
            sortedAssetBundles.MySort(
                (assetBundleSet0, assetBundleSet1) =>
                    SortExtension.CompareASCII(assetBundleSet1.Name, assetBundleSet0.Name));

            return sortedAssetBundles;
        }

        /// <summary>
        /// Builds one record per file under folder, with the four lists kept index-aligned: path,
        /// file name, MD5 of the content and the path with folder swapped for persistentFolder.
        /// </summary>
        static List<AssetBundleSet> GetAllAssetBundleSetFromFolder(string folder, string persistentFolder)
        {
            //单机  folder是StreamingAssets路径 
            //热更   Floder是Persist路径
            List<string> pathes = new List<string>();
            List<string> names = new List<string>();
            List<string> md5s = new List<string>();
            List<string> newPaths = new List<string>();

            //没有Replace则为StreamingPath
            pathes.AddRange(Directory.GetFiles(folder, "*", SearchOption.AllDirectories));
            // Meta and manifest files are removed before names and hashes are taken, so every
            // later list lines up with pathes by index.
            RemoveMetaFilePath(pathes);
            RemoveManifestFilePath(pathes);

            // Name is only the file name, so files of the same name in different subfolders give
            // records with equal names.
            names = pathes.GetAllFileNameFromPath();
            md5s = MD5Utility.GetAllMD5StringFromPath(pathes);
            // Built from the raw paths before slash normalisation; when folder and
            // persistentFolder are the same string the paths come back unchanged.
            newPaths = pathes.ReplaceAll(folder, persistentFolder);

            //Slash Ruling
            for (int i = 0; i < pathes.Count; i++)
            {
                pathes[i] = pathes[i].Replace(@"\", Path.DirectorySeparatorChar.ToString()).Replace(@"/", Path.DirectorySeparatorChar.ToString());
            }

            List<AssetBundleSet> assetBundleSets = new List<AssetBundleSet>();
            for (int i = 0; i < names.Count; i++)
            {
                AssetBundleSet assetBundleSet = new AssetBundleSet();
                assetBundleSet.StreamingPath = pathes[i];
                assetBundleSet.Name = names[i];
                assetBundleSet.MD5 = md5s[i];
                assetBundleSet.PersistentPath = newPaths[i];
                assetBundleSets.Add(assetBundleSet);
            }

            return assetBundleSets;
        }

        static void RemoveMetaFilePath(List<string> pathes)
        {
            for (int i = 0; i < pathes.Count; i++)
            {
                if (pathes[i].EndsWith(".meta"))
                {
                    // The decrement keeps i on the element that shifts into the removed slot, so
                    // consecutive matches are all removed.
                    pathes.RemoveAt(i--);
                }
            }
        }

        static void RemoveManifestFilePath(List<string> pathes)
        {
            for (int i = 0; i < pathes.Count; i++)
            {
                if (pathes[i].EndsWith(".manifest"))
                {
                    // Same index step as in RemoveMetaFilePath, so back-to-back manifest paths are
                    // all dropped.
                    pathes.RemoveAt(i--);
                }
            }
        }

        static public void LoadBundle(AssetBundleSet assetBundleSet, Action succeedCallback, Action failedCallback)
        {
            // Runs on the shared Instance, creating it on first use.
            Instance.StartCoroutine(loadBundle(assetBundleSet, succeedCallback, failedCallback));
        }

        static public void DownloadBundle(AssetBundleSet assetBundleSet, Action succeedCallback, Action failedCallback)
        {
            // Like LoadBundle, the coroutine lives on the shared Instance object.
            Instance.StartCoroutine(downloadBundle(assetBundleSet, succeedCallback, failedCallback));
        }

        /// <summary>
        /// The set's GetSucceedCallback and GetFailedCallback must already be assigned; the per-set
        /// callback always runs before the batch callback.
        /// </summary>
        static IEnumerator loadBundle(AssetBundleSet assetBundleSet, Action succeedCallback, Action failedCallback)
        {
            WWW www = new WWW(FTPPrefix + assetBundleSet.StreamingPath);
            yield return www;
            if (!string.IsNullOrEmpty(www.error))
            {
                assetBundleSet.GetFailedCallback(assetBundleSet, www.error);
                failedCallback();
                yield break;
            }

            assetBundleSet.AssetBundle = www.assetBundle;
            // false tells the per-set callback the bundle came from local storage; downloadBundle
            // passes true.
            assetBundleSet.GetSucceedCallback(assetBundleSet, false);
            succeedCallback();
        }

        /// <summary>
        /// Downloads from the platform folder on the bundle server, updates the shared progress
        /// display each frame while waiting, then writes the bytes to PersistentPath and keeps the
        /// loaded bundle.
        /// </summary>
        static IEnumerator downloadBundle(AssetBundleSet assetBundleSet, Action succeedCallback, Action failedCallback)
        {
            string folder = "";
            if (Application.platform == RuntimePlatform.Android) { folder = "android"; }
            else if (Application.platform == RuntimePlatform.IPhonePlayer) { folder = "ios"; }
            else { folder = "windows"; }

            // Any platform other than Android and iPhone uses the "windows" folder; URL is
            // overwritten here, so a value set earlier is not used, and Bundle.version is appended
            // only to the request, not to URL.
            assetBundleSet.URL = HttpManager.AssetbundleUrl + folder + "/" + assetBundleSet.Name;
            WWW www = new WWW(assetBundleSet.URL + Bundle.version);
            while (!www.isDone)
            {
                //更新進度
                if (progressDict.ContainsKey(www))
                {
                    progressDict[www] = www.progress;
                }
                else
                {
                    progressDict.Add(www, www.progress);
                }

                // The panel shows the slowest download of all recorded ones; e.g. requests at 0.3
                // and 0.8 display 0.3.
                float minProgress = 1.0f;
                foreach (var o in progressDict)
                {
                    if (o.Value < minProgress)
                    {
                        minProgress = o.Value;
                    }
                }
                UpdatePanel.SetProgress(minProgress);
                yield return null;
            }

            // Marked complete before the error check, so a failed request also stops lowering the
            // displayed minimum.
            progressDict[www] = 1.0f;

            if (!string.IsNullOrEmpty(www.error))
            {
                assetBundleSet.GetFailedCallback(assetBundleSet, www.error);
                failedCallback();
                yield break;
            }
            if (!Directory.Exists(assetBundleSet.PersistentPath))
            {
                // Creates the parent folder of the target file; CreateDirectory does nothing when
                // that folder already exists.
                Directory.CreateDirectory(Path.GetDirectoryName(assetBundleSet.PersistentPath));
            }

            // The file is written before the bundle is taken and before either callback runs, so
            // it is on disk when callers hear of success.
            File.WriteAllBytes(assetBundleSet.PersistentPath, www.bytes);
            assetBundleSet.AssetBundle = www.assetBundle;
            assetBundleSet.GetSucceedCallback(assetBundleSet, true);
            succeedCallback();
        }
    }

    public static class ListExtension
    {
        /// <summary>
        /// Moves the first item to the end and returns the new first item; e.g. [a,b,c] becomes
        /// [b,c,a] and returns b; an empty list throws.
        /// </summary>
        public static T Roll<T>(this List<T> list)
        {
            T temp = list[0];
            list.RemoveAt(0);
            list.Add(temp);
            return list[0];
        }

        public static void Switch<T>(this List<T> list, int index0, int index1)
        {
            T temp = list[index0];
            list[index0] = list[index1];
            list[index1] = temp;
        }

        /// <summary>
        /// Wraps around both ends; with three items Prev(0) returns index 2 and Next(2) returns
        /// index 0; an empty list gives a modulo by zero.
        /// </summary>
        public static T Prev<T>(this List<T> list, int index)
        {
            return list[(index + list.Count - 1) % list.Count];
        }

        public static T Next<T>(this List<T> list, int index)
        {
            return list[(index + 1) % list.Count];
        }

        /// <summary>
        /// Counts from the end, so index 0 is the last item; with remove set the item is also taken
        /// out.
        /// </summary>
        public static T Back<T>(this List<T> list, int index, bool remove = false)
        {
            T result = list[list.Count - 1 - index];
            if (remove)
            {
                list.RemoveAt(list.Count - 1 - index);
            }
            return result;
        }

        /// <summary>
        /// Reads list[index], taking it out of the list as well when remove is set.
        /// </summary>
        public static T Forward<T>(this List<T> list, int index, bool remove = false)
        {
            T result = list[index];
            if (remove)
            {
                list.RemoveAt(index);
            }
            return result;
        }

        /// <summary>
        /// Draws amt items at random; func filters candidates, allDifferent rejects values already
        /// drawn by equality, and remove takes each pick out of the source list.
        /// </summary>
        public static List<T> Random<T>(this List<T> list, int amt = 1, bool allDifferent = true, bool remove = false, Func<T, bool> func = null)
        {
            if (amt > list.Count && allDifferent)
            {
                throw new Exception();
            }
            int tryAmt = 0;
            List<T> result = new List<T>();
            while (result.Count < amt)
            {
                // Attempts, including rejected ones, are capped so a filter no item can pass ends
                // in an exception instead of looping forever.
                if (tryAmt++ > 10000)
                {
                    throw new Exception();
                }
                int rangeIndex = UnityEngine.Random.Range(0, list.Count);
                T v = list[rangeIndex];
                if (func != null)
                {
                    if (!func(v))
                    {
                        continue;
                    }
                }
                // Equality is by value, so with allDifferent two equal items in the list can never
                // both be drawn.
                if (allDifferent && result.Contains(v))
                {
                    continue;
                }
                if (remove)
                {
                    list.RemoveAt(rangeIndex);
                    result.Add(v);
                }
                else
                {
                    result.Add(v);
                }
            }
            return result;
        }

        /// <summary>
        /// Works on a copy and draws every item with removal, so the result is a random permutation
        /// and the source list is left unchanged.
        /// </summary>
        public static List<T> Disturb<T>(this List<T> list)
        {
            List<T> result = new List<T>();
            result.AddRange(new List<T>(list).Random(list.Count, false, true));
            return result;
        }

        public static List<T2> ToSingleList<T1, T2>(this List<T1> twoLevelList) where T1 : List<T2>
        {
            return null;
        }

        /// <summary>
        /// False for both null and empty lists.
        /// </summary>
        public static bool Valid<T>(this List<T> list)
        {
            if (list == null || list.Count == 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns whether the item was added; an item already present by equality is not added
        /// again.
        /// </summary>
        public static bool UniqueAdd<T>(this List<T> list, T obj)
        {
            if (!list.Contains(obj))
            {
                list.Add(obj);
                return true;
            }
            return false;
        }

        /// <summary>
        /// A call with one argument binds to List&lt;T&gt;.ForEach instead, so this runs only when
        /// remove is passed; with remove set each item is handled and then removed, leaving the
        /// list empty.
        /// </summary>
        public static void ForEach<T>(this List<T> list, Action<T> action, bool remove = false)
        {
            for (int i = 0; i < list.Count; i++)
            {
                action(list[i]);
                if (remove)
                {
                    list.RemoveAt(i--);
                }
            }
        }

        public static void BackRemoveAt<T>(this List<T> list, int index)
        {
            // Index 0 removes the last item, matching Back.
            list.RemoveAt(list.Count - 1 - index);
        }

        /// <summary>
        /// Bubble sort where func(a, b) true swaps neighbours a and b; equal items are not swapped,
        /// so their order is kept, and a pass with no swap ends the sort early.
        /// </summary>
        public static void MySort<T>(this List<T> list, Func<T, T, bool> func)
        {
            bool end = false;
            for (int i = 0; i < list.Count; i++)
            {
                end = true;
                //index    start    end = n-1-i
                for (int j = 0; j < list.Count - i - 1; j++)
                {
                    if (func(list[j], list[j + 1]))
                    {
                        end = false;
                        T temp = list[j];
                        list[j] = list[j + 1];
                        list[j + 1] = temp;
                    }
                }
                if (end)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Throws on an empty list through list[0]; func may run twice for an item that lowers the
        /// minimum.
        /// </summary>
        public static float MyMin<T>(this List<T> list, Func<T, float> func)
        {
            float min = func(list[0]);
            for (int i = 1; i < list.Count; i++)
            {
                if (min > func(list[i]))
                {
                    min = func(list[i]);
                }
            }
            return min;
        }

        /// <summary>
        /// Mirror of MyMin for the maximum, with the same empty-list and double-call behaviour.
        /// </summary>
        public static float MyMax<T>(this List<T> list, Func<T, float> func)
        {
            float max = func(list[0]);
            for (int i = 1; i < list.Count; i++)
            {
                if (max < func(list[i]))
                {
                    max = func(list[i]);
                }
            }
            return max;
        }

        /// <summary>
        /// count -1 sums the whole list; otherwise only the first count items, and a count above
        /// the list size throws.
        /// </summary>
        public static float MySum<T>(this List<T> list, Func<T, float> func, int count = -1)
        {
            if (count == -1)
            {
                count = list.Count;
            }
            float retval = 0;
            for (int i = 0; i < count; i++)
            {
                retval += func(list[i]);
            }
            return retval;
        }

        public static bool MyContains<T>(this List<T> list, Func<T, bool> func)
        {
            // Returns at the first item func accepts, so later items are not evaluated.
            for (int i = 0; i < list.Count; i++)
            {
                if (func(list[i]))
                {
                    return true;
                }
            }
            return false;
        }

    }

    public static class PathExtension
    {
        /// <summary>
        /// Strips every occurrence of Application.dataPath and adds "Assets" in front, e.g.
        /// dataPath + "/Tex/a.png" gives "Assets/Tex/a.png".
        /// </summary>
        public static string GetRelativePath(this string path)
        {
            return "Assets" + path.Replace(Application.dataPath, string.Empty);
        }

        public static List<string> GetAllFileNameFromPath(this List<string> pathes)
        {
            // One file name per path, in the same order, so the result stays index-aligned with
            // the input.
            List<string> names = new List<string>();
            foreach (var path in pathes)
            {
                names.Add(Path.GetFileName(path));
            }
            return names;
        }

        /// <summary>
        /// Returns the path unchanged if no file exists there, else counts up; e.g. if "a.txt" and
        /// "a (1).txt" exist the result is "a (2).txt".
        /// </summary>
        public static string GetUnRepeatFileName(this string fileName)
        {
            string ext = Path.GetExtension(fileName);
            string directory = Path.GetDirectoryName(fileName) ?? string.Empty;
            string fileNameWithoutExt = Path.GetFileNameWithoutExtension(fileName);
            string newFileName = Path.Combine(directory, string.Format("{0}{1}", fileNameWithoutExt, ext));
            int checkCount = 1;
            while (File.Exists(newFileName))
            {
                newFileName = Path.Combine(directory, string.Format("{0} ({1}){2}", fileNameWithoutExt, checkCount++, ext));
            }
            return newFileName;
        }

        /// <summary>
        /// Same numbering for folders, applied to the whole name, so "Dir" becomes "Dir (1)" when
        /// "Dir" exists.
        /// </summary>
        public static string GetUnRepeatDirectoryName(this string directoryName)
        {
            int checkCount = 1;
            //适用于文件夹
            string newDirectoryName = directoryName;
            while (Directory.Exists(newDirectoryName) == true)
            {
                newDirectoryName = string.Format("{0} ({1})", directoryName, checkCount++);
            }
            return newDirectoryName;
        }

    }

    public static class SortExtension
    {
        /// <summary>
        /// Compares character codes left to right and returns true when str0 comes first at the
        /// first difference, or when str1 is a proper prefix of str0; equal strings and an empty
        /// str0 give false.
        /// </summary>
        public static bool CompareASCII(string str0, string str1)
        {
            for (int i = 0; i < str0.Length; i++)
            {
                if (i >= str1.Length)
                {
                    return true;
                }
                if (str0[i] < str1[i])
                {
                    return true;
                }
                if (str0[i] > str1[i])
                {
                    return false;
                }
            }
            return false;
        }

    }

    public static class StringExtension
    {
        public static List<string> ReplaceAll(this List<string> strings, string oldValue, string newValue)
        {
            // Builds a new list and leaves the source list unchanged; each string has every
            // occurrence of oldValue replaced.
            List<string> retVals = new List<string>();
            for (int i = 0; i < strings.Count; i++)
            {
                retVals.Add(strings[i].Replace(oldValue, newValue));
            }
            return retVals;
        }
    }

    public class MD5Utility
    {
        public static byte[] GetMD5(string str)
        {
            // 创建一个MD5CryptoServiceProvider对象，用于生成本地MD5特征码
            System.Security.Cryptography.MD5CryptoServiceProvider md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
            // 将字符串转换成字节
            byte[] bufferServer = System.Text.Encoding.UTF8.GetBytes(str);
            // 获取传入字符串的MD5特征码
            byte[] bufferServerMD5 = md5.ComputeHash(bufferServer);
            return bufferServerMD5;
        }

        public static byte[] GetMD5(FileStream fileStream)
        {
            System.Security.Cryptography.MD5CryptoServiceProvider md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
            // Hashes from the stream's current position to its end.
            byte[] updateAssetBundleMD5 = md5.ComputeHash(fileStream);
            return updateAssetBundleMD5;
        }

        //返回十六进制
        public static string BytesToString(byte[] bytes)
        {
            StringBuilder sb = new StringBuilder();
            foreach (var b in bytes)
            {
                // "X2" writes each byte as two uppercase hex digits, e.g. 0x0F becomes "0F", so a
                // 16-byte digest gives 32 characters.
                sb.Append(b.ToString("X2"));
            }
            return sb.ToString();
        }

        public static List<string> GetAllMD5StringFromPath(List<string> pathes)
        {
            List<string> md5s = new List<string>();
            for (int i = 0; i < pathes.Count; i++)
            {
                // One hash per path, in input order, so the result is index-aligned with pathes.
                string md5Str = GetMD5StringFromPath(pathes[i]);
                md5s.Add(md5Str);
            }
            return md5s;
        }

        public static string GetMD5StringFromPath(string path)
        {
            // FileShare.ReadWrite lets the file be hashed even while another handle has it open
            // for writing.
            FileStream fileStream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            byte[] updateAssetBundleMD5 = GetMD5(fileStream);
            string md5Str = BytesToString(updateAssetBundleMD5);
            fileStream.Close();
            return md5Str;
        }
    }
}

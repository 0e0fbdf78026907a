/*
 * Loads the game's asset bundles into static fields and serves named assets from them, or, in
 * debug mode, from public object lists on the singleton instance. Begin sets Instance and starts
 * ILoadAll, which fetches each streaming-assets bundle in a fixed order and then sets Complete
 * through its callback. A separate hot-update path copies the bundles named in
 * HotUpdateAssetBundleNames into the persistent HotUpdate folder, tracked by CopyCount.
 * UpdateAssetBundles compares those bundles' combined MD5 with the server's and either downloads
 * or loads them. Per-bundle callbacks store each bundle in a static field, and
 * FinishDownloadAndLoad registers their skeletons, textures, sprites and language XML.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using DragonBones;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.UI;
using assetBundleUtility;

public class Bundle : MonoBehaviour
{
    public static string version = "1_3_7";

    /// <summary>
    /// Set only at the end of FinishDownloadAndLoad or SkipUpdateForDebugMode, after every
    /// hot-update asset has been registered.
    /// </summary>
    public static bool UpdateComplete;
    /// <summary>
    /// Hot-update bundles, assigned by DownloadAssetBundleSucceed according to the set's name and
    /// read by FinishDownloadAndLoad.
    /// </summary>
    public static AssetBundle NewDressSke;
    public static AssetBundle NewDressTex;
    public static AssetBundle NewFlowerTex;

    /// <summary>
    /// Each entry is also a file name inside the persistent HotUpdate folder. Config is in this
    /// list, so the Config bundle is assigned by the hot-update callbacks; no streaming loader in
    /// this class fills it.
    /// </summary>
    public static List<String> HotUpdateAssetBundleNames = new List<string>()
    {
        ResourceLabel.Config,
        ResourceLabel.NewDressSke,
        ResourceLabel.NewDressTex,
        ResourceLabel.NewFlowerTex,
    };
    public List<UnityEngine.Object> NewDressSkeList;
    public List<UnityEngine.Object> NewDressTexList;
    public List<UnityEngine.Object> NewDressTexConfigList;
    public List<UnityEngine.Object> NewDressSpriteList;
    public List<UnityEngine.Object> NewFlowerSpriteList;

    /// <summary>
    /// Assigned in Begin. The static Load, LoadAtlasSprites and SkipUpdateForDebugMode read their
    /// lists through it, so Begin must run first.
    /// </summary>
    public static Bundle Instance;

    /// <summary>
    /// Becomes true once ILoadAll has awaited every bundle load, whether or not each one succeeded.
    /// </summary>
    public static bool Complete;

    /// <summary>
    /// Filled by the matching Load* coroutine. A field stays null if its download reported an
    /// error, because the error is only logged.
    /// </summary>
    public static AssetBundle Atlas;
    public static AssetBundle Atlas2;
    public static AssetBundle Defaul;
    public static AssetBundle UI;
    public static AssetBundle Effect;
    public static AssetBundle Audio;
    public static AssetBundle Scene;
    public static AssetBundle Config;
    public static AssetBundle Discard;
    public static AssetBundle PlazaRoom;

    /// <summary>
    /// Debug-mode sources for the special "Atlas" and "Expression" names in Load.
    /// </summary>
    public Texture2D AtlasTexture;
    public Texture2D ExpressionTexture;

    /// <summary>
    /// Debug-mode lists that Load searches by object name, one list per Folder value.
    /// </summary>
    public List<UnityEngine.Object> DefaultList;
    public List<UnityEngine.Object> UiList;
    public List<UnityEngine.Object> AtlasList;
    public List<Sprite> Atlas2List;
    public List<UnityEngine.Object> EffectList;
    public List<UnityEngine.Object> AudioList;
    public List<UnityEngine.Object> SceneList;
    public List<UnityEngine.Object> ConfigList;
    public List<UnityEngine.Object> DiscardList;
    public List<UnityEngine.Object> PlazaRoomList;

    /// <summary>
    /// Number of hot-update copies still in flight. It is raised when a copy starts and lowered
    /// after its file is written. If a stream read fails, its callback never runs and the count
    /// stays above zero.
    /// </summary>
    static int CopyCount = 0;
    /// <summary>
    /// UpdateAmt holds the count returned by UpdateAllAssetBundle; UpdateFinishAmt counts bundles
    /// actually downloaded, for the progress panel.
    /// </summary>
    public static int UpdateAmt;
    public static int UpdateFinishAmt;

    public static bool CopyComplete
    {
        get
        {
            // Also true before CopyAssetBundles has ever run, and when every hot-update file
            // already existed, since nothing was counted.
            return CopyCount == 0;
        }
    }

    /// <summary>
    /// Entry point for the startup load. It registers this component as Instance before any Load
    /// call can dereference it.
    /// </summary>
    public void Begin()
    {
        Instance = this;

        LoadAll(() =>
        {
            Complete = true;
        });
    }

    /// <summary>
    /// In debug mode, scans the folder's list and returns the first object whose name matches, cast
    /// with "as", so a type mismatch yields null rather than an exception. Folder.Atlas2 has no
    /// debug branch and reaches the throw. Otherwise it returns the bundle's LoadAsset result
    /// directly, so the throw is reached only for a folder without a branch.
    /// </summary>
    public static T Load<T>(string goName, Folder folder) where T : UnityEngine.Object
    {
        if (Initializer.Instance.DebugMode)
        {
            if (folder == Folder.UI)
            {
                for (int i = 0; i < Instance.UiList.Count; i++)
                {
                    if (Instance.UiList[i].name == goName)
                    {
                        return Instance.UiList[i] as T;
                    }
                }
            }
            else if (folder == Folder.Default)
            {
                for (int i = 0; i < Instance.DefaultList.Count; i++)
                {
                    if (Instance.DefaultList[i].name == goName)
                    {
                        return Instance.DefaultList[i] as T;
                    }
                }
            }
            else if (folder == Folder.Audio)
            {
                for (int i = 0; i < Instance.AudioList.Count; i++)
                {
                    if (Instance.AudioList[i].name == goName)
                    {
                        return Instance.AudioList[i] as T;
                    }
                }
            }
            else if (folder == Folder.Config)
            {
                for (int i = 0; i < Instance.ConfigList.Count; i++)
                {
                    if (Instance.ConfigList[i].name == goName)
                    {
                        return Instance.ConfigList[i] as T;
                    }
                }
            }
            else if (folder == Folder.Effect)
            {
                for (int i = 0; i < Instance.EffectList.Count; i++)
                {
                    if (Instance.EffectList[i].name == goName)
                    {
                        return Instance.EffectList[i] as T;
                    }
                }
            }
            else if (folder == Folder.Scene)
            {
                // "Expression" is not looked up in SceneList; a new centre-pivoted Sprite is built
                // from ExpressionTexture on every call.
                if (goName == "Expression")
                {
                    return Sprite.Create(Instance.ExpressionTexture, new Rect(0, 0, Instance.AtlasTexture.width, Instance.AtlasTexture.height), new Vector2(0.5f, 0.5f)) as T;
                }
                for (int i = 0; i < Instance.SceneList.Count; i++)
                {
                    if (Instance.SceneList[i].name == goName)
                    {
                        return Instance.SceneList[i] as T;
                    }
                }
            }
            else if (folder == Folder.Discard)
            {
                for (int i = 0; i < Instance.DiscardList.Count; i++)
                {
                    if (Instance.DiscardList[i].name == goName)
                    {
                        return Instance.DiscardList[i] as T;
                    }
                }
            }
            else if (folder == Folder.Atlas)
            {
                if (goName == "Atlas")
                {
                    // "Atlas" likewise builds a fresh full-texture Sprite from AtlasTexture on
                    // each call instead of searching AtlasList.
                    return Sprite.Create(Instance.AtlasTexture, new Rect(0, 0, Instance.AtlasTexture.width, Instance.AtlasTexture.height), new Vector2(0.5f, 0.5f)) as T;
                }
                for (int i = 0; i < Instance.AtlasList.Count; i++)
                {
                    if (Instance.AtlasList[i].name == goName)
                    {
                        return Instance.AtlasList[i] as T;
                    }
                }
            }
            else if (folder == Folder.PlazaRoom)
            {
                for (int i = 0; i < Instance.PlazaRoomList.Count; i++)
                {
                    if (Instance.PlazaRoomList[i].name == goName)
                    {
                        return Instance.PlazaRoomList[i] as T;
                    }
                }
            }
        }
        else
        {
            if (folder == Folder.UI)
            {
                return UI.LoadAsset<T>(goName);
            }
            else if (folder == Folder.Audio)
            {
                return Audio.LoadAsset<T>(goName);
            }
            else if (folder == Folder.Default)
            {
                return Defaul.LoadAsset<T>(goName);
            }
            else if (folder == Folder.Config)
            {
                return Config.LoadAsset<T>(goName);
            }
            else if (folder == Folder.Effect)
            {
                return Effect.LoadAsset<T>(goName);
            }
            else if (folder == Folder.Scene)
            {
                return Scene.LoadAsset<T>(goName);
            }
            else if (folder == Folder.Atlas)
            {
                return Atlas.LoadAsset<T>(goName);
            }
            else if (folder == Folder.Atlas2)
            {
                return Atlas2.LoadAsset<T>(goName);
            }
            else if (folder == Folder.Discard)
            {
                return Discard.LoadAsset<T>(goName);
            }
            else if (folder == Folder.PlazaRoom)
            {
                return PlazaRoom.LoadAsset<T>(goName);
            }
        }
        // Reached when the debug search finds no matching name or the folder has no branch in the
        // active mode; the name and folder are logged and then thrown.
        DebugManager.Log(goName + " " + folder);
        throw new Exception(goName + " " + folder);
    }

    /// <summary>
    /// Fills the shared sprite dictionaries, keyed by sprite name. In debug mode only Atlas2List is
    /// used. Otherwise Atlas2, Atlas and Scene must already be loaded by ILoadAll, or the calls
    /// dereference null fields.
    /// </summary>
    public static void LoadAtlasSprites()
    {
        if (Initializer.Instance.DebugMode)
        {
            for (int i = 0; i < Instance.Atlas2List.Count; i++)
            {
                ResourceManager.ObjectDictionary.UniqueAdd(Instance.Atlas2List[i].name, Instance.Atlas2List[i]);
            }
        }
        else
        {
            Sprite[] sprites = Atlas2.LoadAllAssets<Sprite>();
            for (int i = 0; i < sprites.Length; i++)
            {
                ResourceManager.ObjectDictionary.UniqueAdd((sprites[i]).name, sprites[i]);
            }
            sprites = Atlas.LoadAllAssets<Sprite>();
            for (int i = 0; i < sprites.Length; i++)
            {
                ResourceManager.ObjectDictionary.UniqueAdd((sprites[i]).name, sprites[i]);
            }
            // LoadAssetWithSubAssets returns the sprites sliced from the named texture asset
            // rather than the texture itself.
            sprites = Scene.LoadAssetWithSubAssets<Sprite>("FlowerItemAtlas1");
            for (int i = 0; i < sprites.Length; i++)
            {
                ResourceManager.ObjectDictionary.UniqueAdd((sprites[i]).name, sprites[i]);
            }
            List<UnityEngine.Object> classicSpriteList = new List<UnityEngine.Object>();
            // The two stand textures' sprites go into both CloseSpriteDictionary and
            // SpriteDictionary.
            classicSpriteList.AddRange(Scene.LoadAssetWithSubAssets("stand_texture_0", typeof(Sprite)));
            classicSpriteList.AddRange(Scene.LoadAssetWithSubAssets("stand_texture_1", typeof(Sprite)));
            for (int i = 0; i < classicSpriteList.Count; i++)
            {
                Sprite sprite = (Sprite)classicSpriteList[i];
                PlayerManager.CloseSpriteDictionary.Add(sprite.name, sprite);
                ResourceManager.SpriteDictionary.UniqueAdd(sprite.name, sprite);
            }
        }
    }
    /// <summary>
    /// Async counterpart of the release branch of Load, covering eight folders. Atlas2 and
    /// PlazaRoom are not among them and reach the bare throw; Atlas2 is served by LoadAllAsync.
    /// </summary>
    public static AssetBundleRequest LoadAsync<T>(string goName, Folder folder)
    {
        if (folder == Folder.UI)
        {
            return UI.LoadAssetAsync<T>(goName);
        }
        else if (folder == Folder.Audio)
        {
            return Audio.LoadAssetAsync<T>(goName);
        }
        else if (folder == Folder.Default)
        {
            return Defaul.LoadAssetAsync<T>(goName);
        }
        else if (folder == Folder.Config)
        {
            return Config.LoadAssetAsync<T>(goName);
        }
        else if (folder == Folder.Effect)
        {
            return Effect.LoadAssetAsync<T>(goName);
        }
        else if (folder == Folder.Scene)
        {
            return Scene.LoadAssetAsync<T>(goName);
        }
        else if (folder == Folder.Atlas)
        {
            return Atlas.LoadAssetAsync<T>(goName);
        }
        else if (folder == Folder.Discard)
        {
            return Discard.LoadAssetAsync<T>(goName);
        }
        throw new Exception();
    }
    /// <summary>
    /// Only Folder.Atlas2 is supported; any other folder throws.
    /// </summary>
    public static AssetBundleRequest LoadAllAsync<T>(Folder folder)
    {
        if (folder == Folder.Atlas2)
        {
            return Atlas2.LoadAllAssetsAsync<T>();
        }
        throw new Exception();
    }

    public static string GetStreamPath()
    {
        if (Application.isEditor)
        {
            return "file://" + Application.streamingAssetsPath + "/Bundle/Windows/";
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return "file://" + Application.streamingAssetsPath + "/Bundle/IOS/";
        }
        else if (Application.isMobilePlatform || Application.isConsolePlatform)
        {
            return Application.streamingAssetsPath + "/Bundle/Android/";
        }
        else
        {
            return "file://" + Application.streamingAssetsPath + "/Bundle/Windows/";
        }
    }
    public static string GetPersistingPath()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return "file://" + Application.persistentDataPath;
        }
        else if (Application.isMobilePlatform)
        {
            return Application.streamingAssetsPath;
        }
        else
        {
            return "file://" + Application.persistentDataPath;
        }
    }
    /// <summary>
    /// Same platform split as GetPersistingPath but always rooted at streamingAssetsPath;
    /// LoadAssetBundleFromStream uses it as the base of its URL.
    /// </summary>
    public static string GetStreamingUrlPath()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return "file://" + Application.streamingAssetsPath;
        }
        else if (Application.isMobilePlatform)
        {
            return Application.streamingAssetsPath;
        }
        else
        {
            return "file://" + Application.streamingAssetsPath;
        }
    }
    /// <summary>
    /// The coroutine runs on Initializer's MonoBehaviour, so its lifetime follows that object
    /// rather than this component.
    /// </summary>
    public void LoadAll(UnityEngine.Events.UnityAction callback)
    {
        Initializer.Instance.StartCoroutine(ILoadAll(callback));
    }

    /// <summary>
    /// Each yield waits for the previous bundle before the next starts. Default comes first because
    /// the player config is read from that folder. A failed bundle is only logged, and the sequence
    /// continues to the callback.
    /// </summary>
    public static IEnumerator ILoadAll(UnityEngine.Events.UnityAction callback)
    {

        yield return LoadDefaul();
        // Outside debug mode, until Logo.Complete is set, the config work waits for an async load
        // of PlayerConfig from the Default bundle. Otherwise it runs at once. The self-assignment
        // runs the property's getter and then its setter.
        if (!Logo.Complete && !Initializer.Instance.DebugMode)
        {
            ResourceManager.AddAsyncLoad<TextAsset>(ResourceLabel.PlayerConfig, Folder.Default, () =>
            {
                ConfigManager.ConfigDocument = ConfigManager.ConfigDocument;
                HttpManager.GetBuyPackLimitFlag();
            });
        }
        else
        {
            ConfigManager.ConfigDocument = ConfigManager.ConfigDocument;
            HttpManager.GetBuyPackLimitFlag();
        }
        yield return LoadUI();
        yield return LoadScene();
        yield return LoadAudio();
        yield return LoadAtlas2();
        yield return LoadAtlas();
        yield return LoadEffect();
        // Runs only after every bundle coroutine above has finished.
        SpriteAsset.AddAllBundleSpriteInfo();

        if (callback != null)
        {
            callback();
        }
    }

    /// <summary>
    /// Each loader follows the same pattern: wait for the WWW request, store the bundle on success,
    /// and on error log it and leave the field unchanged.
    /// </summary>
    public static IEnumerator LoadUI()
    {
        WWW www = new WWW(GetStreamPath() + "ui");
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            UI = www.assetBundle;
        }
        else
        {
            Debug.Log(www.error);
        }
    }
    public static IEnumerator LoadAtlas()
    {
        WWW www = new WWW(GetStreamPath() + "atlas");
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            Atlas = www.assetBundle;
        }
        else
        {
            Debug.Log(www.error);
        }
    }
    public static IEnumerator LoadAtlas2()
    {
        WWW www = new WWW(GetStreamPath() + "atlas2");
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            Atlas2 = www.assetBundle;
        }
        else
        {
            Debug.Log(www.error);
        }
    }
    public static IEnumerator LoadAudio()
    {
        WWW www = new WWW(GetStreamPath() + "audio");
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            Audio = www.assetBundle;
        }
        else
        {
            Debug.Log(www.error);
        }
    }
    public static IEnumerator LoadDefaul()
    {
        WWW www = new WWW(GetStreamPath() + "default");
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            Defaul = www.assetBundle;
        }
        else
        {
            Debug.Log(www.error);
        }
    }
    public static IEnumerator LoadEffect()
    {
        WWW www = new WWW(GetStreamPath() + "effect");
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            Effect = www.assetBundle;
        }
        else
        {
            Debug.Log(www.error);
        }
    }
    public static IEnumerator LoadScene()
    {
        WWW www = new WWW(GetStreamPath() + "scene");
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            Scene = www.assetBundle;
        }
        else
        {
            Debug.Log(www.error);
        }
    }
    /// <summary>
    /// Neither this loader nor LoadPlazaRoom is started by ILoadAll; one must finish before Load is
    /// used with its folder.
    /// </summary>
    public static IEnumerator LoadDiscard()
    {
        WWW www = new WWW(GetStreamPath() + "discard");
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            Discard = www.assetBundle;
        }
        else
        {
            Debug.Log(www.error);
        }
    }
    public static IEnumerator LoadPlazaRoom()
    {
        WWW www = new WWW(GetStreamPath() + "plazaroom");
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            PlazaRoom = www.assetBundle;
        }
        else
        {
            Debug.Log(www.error);
        }
    }

    /// <summary>
    /// Ensures each hot-update bundle exists under persistentDataPath/HotUpdate by copying it from
    /// the platform's streaming folder. A file that already exists is never overwritten. The
    /// platform folder comes from Application.platform only, so the editor falls into "Windows".
    /// </summary>
    public static void CopyAssetBundles()
    {
        string path = string.Format("{0}{1}HotUpdate", Application.persistentDataPath, Path.DirectorySeparatorChar);

        if (!Directory.Exists(path))
        {
            Directory.CreateDirectory(path);
        }

        string InternalPath = "";
        if(Application.platform == RuntimePlatform.IPhonePlayer)
        {
            InternalPath = "IOS";
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            InternalPath = "Android";
        }
        else
        {
            InternalPath = "Windows";
        }

        foreach (var name in HotUpdateAssetBundleNames)
        {
            // Example: with an empty folder all four names are missing, CopyCount rises to 4, and
            // CopyComplete turns true only after the fourth write.
            if (!File.Exists(path + Path.DirectorySeparatorChar + name))
            {
                CopyCount++;
                // The foreach variable is a new variable on each iteration, so each callback
                // writes to its own file name.
                Initializer.Instance.StartCoroutine(LoadAssetBundleFromStream(InternalPath, name, (www) =>
                {
                    File.WriteAllBytes(path + Path.DirectorySeparatorChar + name, www.bytes);
                    CopyOneAssetBundleFinish();
                }));
            }
        }
    }
    private static void CopyOneAssetBundleFinish()
    {
        CopyCount--;
    }

    public static IEnumerator LoadAssetBundleFromStream(string folder, string name, Action<WWW> callback)
    {
        WWW www = new WWW(GetStreamingUrlPath() + Path.DirectorySeparatorChar + "Bundle" + Path.DirectorySeparatorChar +
            folder + Path.DirectorySeparatorChar + "HotUpdate" + Path.DirectorySeparatorChar + name);
        yield return www;

        if (string.IsNullOrEmpty(www.error))
        {
            callback(www);
        }
        else
        {
            Debug.Log(www.error);
            Initializer.DebugText.text = www.error;
            Initializer.DebugText.SetActive(true);
            Initializer.DebugText.enabled = true;
        }
    }
    /// <summary>
    /// Returns true only when an exception is caught; debug mode and both normal paths return
    /// false. The FinishDownloadAndLoad handler is subscribed before either the update or the load
    /// starts, so it is in place for whichever path runs.
    /// </summary>
    public static bool UpdateAssetBundles()
    {
        try
        {
            // Each marker overwrites the previous one on the debug label; the catch block replaces
            // it with the exception text.
            Initializer.DebugText.text = "U0";
            if (Initializer.Instance.DebugMode)
            {
                SkipUpdateForDebugMode();
                return false;
            }
            Initializer.DebugText.text = "U1";
            string updatePath = string.Format("{0}{1}HotUpdate", Application.persistentDataPath, Path.DirectorySeparatorChar);
            Initializer.DebugText.text = "U2";
            List<AssetBundleSet> assetBundleSets = AssetBundleUtility.GetAssetBundleSetsFromFolders(updatePath);
            Initializer.DebugText.text = "U3";

            string md5OfAssetBundles = AssetBundleUtility.GetMD5OfAssetBundleSets(assetBundleSets);

            bool needUpdate;

            // If any of the three server values is empty, the local bundles are loaded without
            // comparison.
            if (string.IsNullOrEmpty(HttpManager.Md5) || string.IsNullOrEmpty(HttpManager.Md5Dictionnary) || string.IsNullOrEmpty(HttpManager.AssetbundleUrl))
            {
                needUpdate = false;
                Debug.LogWarning(string.Format("NeedUpdate : {0} connection error", needUpdate));
            }
            else
            {
                // The MD5 covers all sets together, so one changed bundle is enough to take the
                // update path.
                needUpdate = md5OfAssetBundles != HttpManager.Md5;
                Debug.LogWarning(string.Format("NeedUpdate : {0}", needUpdate));
            }
            AssetBundleUtility.OnDownloadOrUpdateFinish += FinishDownloadAndLoad;
            if (needUpdate)
            {
                Initializer.DebugText.text = "U4";
                // The progress panel starts at 0 of UpdateAmt; DownloadAssetBundleSucceed advances
                // it.
                UpdateAmt = AssetBundleUtility.UpdateAllAssetBundle(HttpManager.Md5Dictionnary, updatePath, assetBundleSets, DownloadAllAssetBundleSucceed, DownloadAllAssetBundleFailed, DownloadAssetBundleSucceed, DownloadAssetBundleFailed);
                UpdatePanel.Show();
                UpdatePanel.SetProgress(UpdateAmt, 0);
            }
            else
            {
                Initializer.DebugText.text = "U5";
                AssetBundleUtility.LoadAllAssetBundle(assetBundleSets, DownloadAllAssetBundleSucceed, DownloadAllAssetBundleFailed, DownloadAssetBundleSucceed, DownloadAssetBundleFailed);
            }
            return false;
        }
        catch (Exception e)
        {
            Initializer.EnableDebugLab();
            Initializer.DebugText.text = e.ToString();
            return true;
        }
    }

    /// <summary>
    /// Registers the hot-update content and needs NewDressSke, NewDressTex, Config and NewFlowerTex
    /// assigned first. The steps run in order, and an exception skips all later steps, including
    /// setting UpdateComplete. The catch appends to the debug label, so the last stage marker stays
    /// in front of the exception text.
    /// </summary>
    private static void FinishDownloadAndLoad()
    {
        try
        {
            Initializer.DebugText.text = "01";
            Initializer.DebugText.text = "02";
            TextAsset[] byteAtlasStrings = NewDressSke.LoadAllAssets<TextAsset>();
            foreach (var item in byteAtlasStrings)
            {
                UnityFactory.factory.LoadDragonBonesData(item);
            }

            Initializer.DebugText.text = "03";
            byteAtlasStrings = NewDressTex.LoadAllAssets<TextAsset>();
            // Text assets and textures are paired by array index, and the texture's name becomes
            // the atlas key. The loop is bounded by the text asset count, so the two arrays must
            // match in length and order.
            Texture2D[] byteAtlasTextures = NewDressTex.LoadAllAssets<Texture2D>();
            for (int i = 0; i < byteAtlasStrings.Length; i++)
            {
                ResourceManager.ObjectDictionary.Add(byteAtlasTextures[i].name, byteAtlasTextures[i]);
                UnityFactory.factory.LoadTextureAtlasData(byteAtlasStrings[i], byteAtlasTextures[i].name);
            }

            Initializer.DebugText.text = "04";
            Sprite[] newDressSprites = NewDressTex.LoadAllAssets<Sprite>();
            for (int i = 0; i < newDressSprites.Length; i++)
            {
                PlayerManager.CloseSpriteDictionary.Add(newDressSprites[i].name, newDressSprites[i]);
                ResourceManager.ObjectDictionary.UniqueAdd(newDressSprites[i].name, newDressSprites[i]);
            }

            Initializer.DebugText.text = "051";
            // Each language is an XML text asset in the Config bundle; malformed XML makes LoadXml
            // throw into the catch block.
            TextAsset english = Config.LoadAsset<TextAsset>(ResourceLabel.English);
            XmlDocument document = new XmlDocument();
            document.LoadXml(english.text);
            Language.AddLanguageDocument(CurrentLanguage.English, document);
            Initializer.DebugText.text = "061";

            TextAsset chineseSimplified = Config.LoadAsset<TextAsset>(ResourceLabel.ChineseSimplified);
            document = new XmlDocument();
            document.LoadXml(chineseSimplified.text);
            Language.AddLanguageDocument(CurrentLanguage.ChineseSimplified, document);

            Initializer.DebugText.text = "071";
            TextAsset chineseTraditional = Config.LoadAsset<TextAsset>(ResourceLabel.ChineseTraditional);
            document = new XmlDocument();
            document.LoadXml(chineseTraditional.text);
            Language.AddLanguageDocument(CurrentLanguage.ChineseTraditional, document);

            Initializer.DebugText.text = "08";
            Initializer.DebugText.text = "09";

            Sprite[] newFlowerSprites = NewFlowerTex.LoadAllAssets<Sprite>();
            for (int i = 0; i < newFlowerSprites.Length; i++)
            {
                ResourceManager.ObjectDictionary.UniqueAdd(newFlowerSprites[i].name, newFlowerSprites[i]);
            }

            // Reached only if every registration above succeeded; the panel is hidden through
            // DelayCall with an argument of 1.
            UpdateComplete = true;
            DelayCall.Call(1, UpdatePanel.Hide);


        }
        catch (Exception e)
        {
            Debug.Log(e);
            Initializer.DebugText.text += e.ToString();
            Initializer.EnableDebugLab();
        }
    }

    /// <summary>
    /// Has no body; the post-load work is subscribed separately in UpdateAssetBundles.
    /// </summary>
    public static void DownloadAllAssetBundleSucceed()
    {
    }

    public static void DownloadAllAssetBundleFailed()
    {
        Debug.Log("failed");
    }

    /// <summary>
    /// Routes a bundle to its static field by set name; a name matching none of the four assigns
    /// nothing. Only downloaded bundles advance progress. Example: with UpdateAmt 3, the second
    /// download calls SetProgress(3, 2). Locally loaded bundles pass false and are not counted.
    /// </summary>
    public static void DownloadAssetBundleSucceed(AssetBundleSet assetBundleSet, bool isDownload)
    {
        if (assetBundleSet.Name == ResourceLabel.NewDressSke)
        {
            NewDressSke = assetBundleSet.AssetBundle;
        }
        else if (assetBundleSet.Name == ResourceLabel.NewDressTex)
        {
            NewDressTex = assetBundleSet.AssetBundle;
        }
        else if (assetBundleSet.Name == ResourceLabel.Config)
        {
            Config = assetBundleSet.AssetBundle;
        }
        else if (assetBundleSet.Name == ResourceLabel.NewFlowerTex)
        {
            NewFlowerTex = assetBundleSet.AssetBundle;
        }
        if (isDownload)
        {
            UpdateFinishAmt++;
            UpdatePanel.SetProgress(UpdateAmt, UpdateFinishAmt);
        }
    }

    /// <summary>
    /// Falls back to the copy already on disk and passes false, so the failed bundle does not
    /// advance the progress count. On a '/' platform every backslash becomes '/'. On Windows
    /// forward slashes become backslashes and a doubled backslash collapses to one.
    /// </summary>
    public static void DownloadAssetBundleFailed(AssetBundleSet assetBundleSet, String error)
    {
        Debug.Log(assetBundleSet.Name + "  " + error);
        String persistentPath = assetBundleSet.PersistentPath;
        persistentPath = persistentPath.Replace("/", Path.DirectorySeparatorChar.ToString());
        persistentPath = persistentPath.Replace("\\", Path.DirectorySeparatorChar.ToString());
        persistentPath = persistentPath.Replace("\\\\", Path.DirectorySeparatorChar.ToString());
        DownloadAssetBundleSucceed(new AssetBundleSet() { Name = assetBundleSet.Name, AssetBundle = AssetBundle.LoadFromFile(persistentPath) }, false);
    }

    /// <summary>
    /// Does the same registration as FinishDownloadAndLoad, but from the public lists, and sets
    /// UpdateComplete without touching the update panel.
    /// </summary>
    public static void SkipUpdateForDebugMode()
    {
        foreach (var item in Instance.NewDressSkeList)
        {
            UnityFactory.factory.LoadDragonBonesData(item as TextAsset);
        }
        for (int i = 0; i < Instance.NewDressTexList.Count; i++)
        {
            // Indexed by the NewDressTexList count, so the config list must hold at least as many
            // entries, in the same order.
            TextAsset atlas = Instance.NewDressTexConfigList[i] as TextAsset;
            Texture2D tex2d = Instance.NewDressTexList[i] as Texture2D;
            ResourceManager.ObjectDictionary.Add(tex2d.name, tex2d);
            UnityFactory.factory.LoadTextureAtlasData(atlas, tex2d.name);
        }
        for (int i = 0; i < Instance.NewDressSpriteList.Count; i++)
        {
            Sprite item = Instance.NewDressSpriteList[i] as Sprite;
            PlayerManager.CloseSpriteDictionary.Add(item.name, item);
            ResourceManager.ObjectDictionary.UniqueAdd(item.name, item);
        }

        for (int i = 0; i < Instance.ConfigList.Count; i++)
        {
            TextAsset t = Instance.ConfigList[i] as TextAsset;
            if (t.name == ResourceLabel.English)
            {
                XmlDocument document = new XmlDocument();
                document.LoadXml(t.text);
                Language.AddLanguageDocument(CurrentLanguage.English, document);
            }
            else if (t.name == ResourceLabel.ChineseSimplified)
            {
                XmlDocument document = new XmlDocument();
                document.LoadXml(t.text);
                Language.AddLanguageDocument(CurrentLanguage.ChineseSimplified, document);
            }
            else if (t.name == ResourceLabel.ChineseTraditional)
            {
                XmlDocument document = new XmlDocument();
                document.LoadXml(t.text);
                Language.AddLanguageDocument(CurrentLanguage.ChineseTraditional, document);
            }
        }
        // DefaultList is also scanned for language files, so a language present in both lists is
        // added twice, the Default copy last.
        for (int i = 0; i < Instance.DefaultList.Count; i++)
        {
            TextAsset t = Instance.DefaultList[i] as TextAsset;
            if (t.name == ResourceLabel.English)
            {
                XmlDocument document = new XmlDocument();
                document.LoadXml(t.text);
                Language.AddLanguageDocument(CurrentLanguage.English, document);
            }
            else if (t.name == ResourceLabel.ChineseSimplified)
            {
                XmlDocument document = new XmlDocument();
                document.LoadXml(t.text);
                Language.AddLanguageDocument(CurrentLanguage.ChineseSimplified, document);
            }
            else if (t.name == ResourceLabel.ChineseTraditional)
            {
                XmlDocument document = new XmlDocument();
                document.LoadXml(t.text);
                Language.AddLanguageDocument(CurrentLanguage.ChineseTraditional, document);
            }
        }
        // Flower sprites need no pairing; each is added by its own name.
        foreach (var item in Instance.NewFlowerSpriteList)
        {
            Sprite sprite = item as Sprite;
            ResourceManager.ObjectDictionary.UniqueAdd(sprite.name, sprite);
        }
        UpdateComplete = true;
    }
}

/*
 * Looks up localised strings in XML documents registered per CurrentLanguage through
 * AddLanguageDocument. Every GetStr overload ends in the (page, id, language) form. That form
 * searches each document of the language for lan/page/id and returns the first match, with literal
 * "\n" turned into line breaks. Initialize picks the language once: from config, forced to
 * Simplified Chinese in audit builds, or from the system language when none is saved. It then
 * highlights the matching language button. Single-string keys join page and id with "__".
 */
using LitJson;
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 方法说明:注意传入语言的长度不能超过最大长度
/// </summary>
public class Language
{

    /// <summary>
    /// Its name, "Public", is the page used by GetStr(id).
    /// </summary>
    public enum LangType
    {
        Public
    }

    /// <summary>
    /// 启用语言种类
    /// </summary>
    public enum Enabled
    {
        English, ChineseSimplified, ChineseTraditional
    }
    public static string[] availableArr = { Language.Enabled.ChineseSimplified.ToString(), Language.Enabled.English.ToString(), Language.Enabled.ChineseTraditional.ToString() };

    static SystemLanguage defaultLan = SystemLanguage.English;
    public static string lan = SystemLanguage.English.ToString();
    public static string lanForUI = SystemLanguage.English.ToString();// initial as English
    
    /// <summary>
    /// GetStr and ContainNode index this directly, so a language with no registered document throws
    /// KeyNotFoundException.
    /// </summary>
    public static Dictionary<CurrentLanguage, List<XmlDocument>> XmlDocumentDictionary = new Dictionary<CurrentLanguage, List<XmlDocument>>();
    static bool Inited = false;
    static Font defaultFont;

    public static Dictionary<CurrentLanguage, TextAsset> languageDic;
    /// <summary>
    /// On first read, loads the three language TextAssets from the Config folder; later reads
    /// return the same dictionary.
    /// </summary>
    public static Dictionary<CurrentLanguage, TextAsset> LanguageDic
    {
        get
        {
            if (null == languageDic)
            {
                languageDic = new Dictionary<CurrentLanguage, TextAsset>();
                languageDic.Add(CurrentLanguage.English, ResourceManager.Load<TextAsset>(CurrentLanguage.English.ToString(), Folder.Config));
                languageDic.Add(CurrentLanguage.ChineseSimplified, ResourceManager.Load<TextAsset>(CurrentLanguage.ChineseSimplified.ToString(), Folder.Config));
                languageDic.Add(CurrentLanguage.ChineseTraditional, ResourceManager.Load<TextAsset>(CurrentLanguage.ChineseTraditional.ToString(), Folder.Config));
            }
            return languageDic;
        }
    }
    /// <summary>
    /// Documents pile up per language and are searched in the order they were added, so the
    /// earliest document holding a key wins.
    /// </summary>
    public static void AddLanguageDocument(CurrentLanguage language, XmlDocument document)
    {
        if (XmlDocumentDictionary.ContainsKey(language))
        {
            XmlDocumentDictionary[language].Add(document);
        }
        else
        {
            XmlDocumentDictionary.Add(language, new List<XmlDocument>() { document });
        }
    }
    /// <summary>
    /// Runs only once; it needs ConfigManager and the language buttons to be loaded already, which
    /// WaitToInit's order provides.
    /// </summary>
    public static void Initialize()
    {
        if (Inited) return;
        Inited = true;

        LanguageManager.CurrentLanguage = ConfigManager.GetStringFormConfig("Language").ToEnum<CurrentLanguage>();
        if (Initializer.Instance.AuditEdition)
        {
            LanguageManager.CurrentLanguage = CurrentLanguage.ChineseSimplified;
        }
        if (LanguageManager.CurrentLanguage == CurrentLanguage.Default) //玩家未选择语言，根据手机初始化语言
        {
            if (Application.systemLanguage == SystemLanguage.ChineseSimplified)
            {
                LanguageManager.CurrentLanguage = CurrentLanguage.ChineseSimplified;
            }
            else if (Application.systemLanguage == SystemLanguage.ChineseTraditional)
            {
                LanguageManager.CurrentLanguage = CurrentLanguage.ChineseTraditional;
            }
            else
            {
                LanguageManager.CurrentLanguage = CurrentLanguage.English;
            }
        }


        // The current language's button is disabled and orange, the other two enabled and light
        // gray. If the language is none of the three, no button changes.
        if (LanguageManager.CurrentLanguage == CurrentLanguage.English)
        {
            ResourceManager.Get<Button>(CanvasLabel.L_TraChi, true).interactable = true;
            ResourceManager.Get<Button>(CanvasLabel.L_SimChi, true).interactable = true;
            ResourceManager.Get<Button>(CanvasLabel.L_English, true).interactable = false;

            ResourceManager.Get<Button>(CanvasLabel.L_TraChi, true).image.color = Lib.LightGray;
            ResourceManager.Get<Button>(CanvasLabel.L_SimChi, true).image.color = Lib.LightGray;
            ResourceManager.Get<Button>(CanvasLabel.L_English, true).image.color = Lib.Orange;
        }
        else if (LanguageManager.CurrentLanguage == CurrentLanguage.ChineseSimplified)
        {
            ResourceManager.Get<Button>(CanvasLabel.L_TraChi, true).interactable = true;
            ResourceManager.Get<Button>(CanvasLabel.L_SimChi, true).interactable = false;
            ResourceManager.Get<Button>(CanvasLabel.L_English, true).interactable = true;

            ResourceManager.Get<Button>(CanvasLabel.L_TraChi, true).image.color = Lib.LightGray;
            ResourceManager.Get<Button>(CanvasLabel.L_SimChi, true).image.color = Lib.Orange;
            ResourceManager.Get<Button>(CanvasLabel.L_English, true).image.color = Lib.LightGray;
        }
        else if (LanguageManager.CurrentLanguage == CurrentLanguage.ChineseTraditional)
        {
            ResourceManager.Get<Button>(CanvasLabel.L_TraChi, true).interactable = false;
            ResourceManager.Get<Button>(CanvasLabel.L_SimChi, true).interactable = true;
            ResourceManager.Get<Button>(CanvasLabel.L_English, true).interactable = true;

            ResourceManager.Get<Button>(CanvasLabel.L_TraChi, true).image.color = Lib.Orange;
            ResourceManager.Get<Button>(CanvasLabel.L_SimChi, true).image.color = Lib.LightGray;
            ResourceManager.Get<Button>(CanvasLabel.L_English, true).image.color = Lib.LightGray;
        }
    }

    /// <summary>
    /// Only sets the field; LanguageManager.SwitchLanguage does the refreshing of texts and
    /// scripts.
    /// </summary>
    public static void SwitchLanguage(CurrentLanguage currentLanguage)
    {
        LanguageManager.CurrentLanguage = currentLanguage;
    }

    public static void LoadFromResource()
    {
    }

    public static void Load(Action callBack)
    {
    }

    /// <summary>
    /// Replaces the tokens "_$0_", "_$1_" and so on with the arguments' ToString. Example: "Got
    /// _$0_ of _$1_" with (3, 10) gives "Got 3 of 10". The closing underscore keeps "_$1_" from
    /// matching inside "_$10_". A null or empty input returns empty; a null argument throws.
    /// </summary>
    public static string GetReplacedText(string old, params object[] _replace)
    {
        if (old == string.Empty || old == null)
            return string.Empty;
        string result = old;
        int len = _replace.Length;
        for (int i = 0; i < len; i++)
        {
            result = result.Replace("_$" + i + "_", _replace[i].ToString());
        }
        return result;
    }

    public static string GetStr(string id, LangType type = LangType.Public)
    {
        return GetStr(type.ToString(), id);
    }

    /// <summary>
    /// Example: "UI__U_Lab" splits into page "UI" and id "U_Lab". A key without "__" throws
    /// IndexOutOfRangeException.
    /// </summary>
    public static string GetStr(string pageAndID)
    {
        string[] group = pageAndID.Split(new string[] { "__" }, StringSplitOptions.None);
        return GetStr(group[0], group[1]);
    }

    /// <summary>
    /// Any system language other than the two Chinese variants is looked up as English.
    /// </summary>
    public static string GetStr(string pageAndID, SystemLanguage language)
    {
        string[] group = pageAndID.Split(new string[] { "__" }, StringSplitOptions.None);
        CurrentLanguage currentLanguage;
        if (language == SystemLanguage.ChineseSimplified)
            currentLanguage = CurrentLanguage.ChineseSimplified;
        else if (language == SystemLanguage.ChineseTraditional)
            currentLanguage = CurrentLanguage.ChineseTraditional;
        else
            currentLanguage = CurrentLanguage.English;
        return GetStr(group[0], group[1], currentLanguage);
    }

    public static string GetStr(string page, string id)
    {
        return GetStr(page, id, LanguageManager.CurrentLanguage);
    }
    /// <summary>
    /// //判断一个page下是否包含id节点
    /// </summary>
    public static bool ContainNode(string page, string id)
    {
        CurrentLanguage language = LanguageManager.CurrentLanguage;
        List<XmlDocument> list = XmlDocumentDictionary[language];
        foreach (var pair in list)
        {
            //Get LanguageWindow node
            XmlNode _first = pair.SelectSingleNode("lan/" + page);//传入的xml文件是以LanguageWindow打头记录的
            if (_first == null)
                continue;
            //--------------
            XmlNode _second = _first.SelectSingleNode(id);                                                    //第二大标题
            if (_second != null)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// In audit builds the requested language is replaced by Simplified Chinese. A missing key
    /// returns a visible error string instead of throwing.
    /// </summary>
    public static string GetStr(string page, string id, CurrentLanguage language)
    {

        if (Initializer.Instance.AuditEdition)
        {
            language = CurrentLanguage.ChineseSimplified;
        }

        List<XmlDocument> list = XmlDocumentDictionary[language];
        foreach (var pair in list)
        {
            //Get LanguageWindow node
            XmlNode _first = pair.SelectSingleNode("lan/" + page);//"lan/" + 页面相关的xml文件，以lan目录为起点
            if (_first == null)
                continue;

            XmlNode _second = _first.SelectSingleNode(id);  //lan/页面相关的xml文件/id
            if (_second != null)
            {             
                // Line breaks are stored in the XML as the two characters backslash and n.
                return _second.InnerText.Replace("\\n", "\n");
            }
        }

        string err = ("Topic missing page[" + page + "] id[" + id + "]");
        Debug.LogError(err);
        return err;
    }

    //获取分享文本,主要用于简体时分享微信
    public static string GetShareUrl()
    {
        string id;
        if (Application.isEditor)
            id = LanguageLabel.Android__ShareUrl;
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
            id = LanguageLabel.IOS__ShareUrl;
        else if (Application.isMobilePlatform)
            id = LanguageLabel.Android__ShareUrl;
        else
            throw new System.Exception();
        return Language.GetStr(id);
    }

    /// <summary>
    /// 根据字体名获取对应的字体
    /// </summary>
    public static Font GetFont(Enabled font)
    {
        Font f = null;
        return f;
    }

    /// <summary>
    /// 获取操作系统上的字体
    /// </summary>
    /// <returns>The system font.</returns>
    public static Font GetSystemFont()
    {
        // Creates a dynamic Arial font from the operating system at size 20.
        Font font = Font.CreateDynamicFontFromOSFont("Arial", 20);
        return font;
    }

    public static Font GetNumberFont()
    {
        return null;
    }

    public static string GetSpecifiedLang1()
    {
        string language = string.Empty;
        if (Application.systemLanguage.ToString() == SystemLanguage.ChineseSimplified.ToString())
            language = SystemLanguage.Chinese.ToString();
        else
            language = Application.systemLanguage.ToString();

        if (!isInEnabled(language))
            language = defaultLan.ToString();
        language = SystemLanguage.English.ToString();
        return language;
    }

    /// <summary>
    /// Case-sensitive match against the names of the Enabled enum.
    /// </summary>
    static bool isInEnabled(string value)
    {
        bool isIn = false;
        string[] enableArr = Enum.GetNames(typeof(Enabled));
        foreach (string tmpName in enableArr)
            if (value == tmpName)
                return true;
        return isIn;
    }


    public static Font font;

    /// <summary>
    /// 根据程序修正当前程序齐备文件路径
    /// </summary>
    public static string GetLanguagePath()
    {
        // With lan at its default this gives "XML/lan/English".
        return "XML/lan/" + lan;
    }
}

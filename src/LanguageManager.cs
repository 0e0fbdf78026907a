/*
 * Registers Text and TextMesh components together with the parts of their text, so that
 * SwitchLanguage can rebuild them all. Translate joins the parts: MulLanStr parts are looked up in
 * the current language each time, and any other part uses its ToString. SwitchLanguage sets the
 * new language and refreshes Manager, the registered scripts, the texts, the achievements and the
 * skills. Last, it raises OnLanguageChange with the old and new languages.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

/// <summary>
/// Splits a page-and-id key on LanguagePageSeperator. ToString looks the key up again on each call,
/// so a stored instance follows language switches.
/// </summary>
public class MulLanStr
{
    public string ID;
    public string Page;

    public MulLanStr(string pageAndID)
    {
        string[] parts = pageAndID.Split(new string[] { LanguageLabel.LanguagePageSeperator}, StringSplitOptions.None);
        Page = parts[0];
        ID = parts[1];
    }

    public override string ToString()
    {
        return Language.GetStr(Page, ID);
    }
}

public class LanguageManager : Regist
{
    // The control text for changing the language
    public static Dictionary<Text, object[]> TextDictionary = new Dictionary<Text, object[]>();
    public static Dictionary<TextMesh, object[]> TextMeshDictionary = new Dictionary<TextMesh, object[]>();

    /// <summary>
    /// Raised last, after every text and script has been refreshed.
    /// </summary>
    public static System.Action<CurrentLanguage, CurrentLanguage> OnLanguageChange;                // before, after

    public static CurrentLanguage CurrentLanguage;

    /// <summary>
    /// Adding a Text that is already registered replaces its parts; either way the text is set at
    /// once.
    /// </summary>
    public static void Add(Text text, params object[] objs)
    {
        if (TextDictionary.ContainsKey(text))
        {
            TextDictionary[text] = objs;
            text.text = Translate(objs);
        }
        else
        {
            TextDictionary.Add(text, objs);
            text.text = Translate(objs);
        }
    }

    public static void Add(TextMesh textMesh, params object[] objs)
    {
        if (TextMeshDictionary.ContainsKey(textMesh))
        {
            TextMeshDictionary[textMesh] = objs;
            textMesh.text = Translate(objs);
        }
        else
        {
            TextMeshDictionary.Add(textMesh, objs);
            textMesh.text = Translate(objs);
        }
    }

    public static void SwitchLanguage(CurrentLanguage currentLanguage)
    {
        CurrentLanguage before = CurrentLanguage;
        CurrentLanguage = currentLanguage;

        Language.SwitchLanguage(currentLanguage);

        Manager.SwitchLanguage();

        foreach (var regist in Initializer.RegistList)                                              // script switch
        {
            regist.SwitchLanguage();
        }

        foreach (var pair in TextDictionary)                                                        // Text switch
        {
            pair.Key.text = Translate(pair.Value);
        }

        foreach (var pair in TextMeshDictionary)                                                        // Text switch
        {
            pair.Key.text = Translate(pair.Value);
        }

        foreach(var pair in AchieveManager.AchieveItemDictionary)
        {
            if(pair.Value.Item != null)
            {
                pair.Value.DescriptionText.text = AchieveItem.GetDescription(pair.Value.Description, pair.Value.TargetValue);
            }
        }

        for (int i = 0; i < Manager.SkillList.Count; i++)
        {
            Manager.SkillList[i].SwitchLanguage();
        }

        if (OnLanguageChange != null)
            OnLanguageChange(before, currentLanguage);
    }

    /// <summary>
    /// Example: the parts {"Lv. ", 5} give "Lv. 5". A null part adds nothing.
    /// </summary>
    public static string Translate(object[] objs)
    {
        string result = string.Empty;
        for (int i = 0; i < objs.Length; i++)
        {
            MulLanStr mls = objs[i] as MulLanStr;
            if (mls == null)
            {
                result += objs[i];
            }
            else
            {
                result += mls.ToString();
            }
        }
        return result;
    }
}

/*
 * Manages the player's nickname. FirstInit loads the saved name, the cost formula and the default
 * name lists. The setting panel is free and cannot be closed while no name exists, and later
 * renames charge coins. ResetNickName validates the input with ChectInputFieldValue and sends it
 * through HttpManager.SetNickName. On success, ResetSucceed pays, stores and shows the name,
 * closes the panel and raises OnSetNickNameSucceed. All state is static, so FirstInit must run
 * before any panel method uses these fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using System.Xml;

public class NickNameManager : Regist
{
    public static string NickName;
    public static InputField NicknameInputField;
    public static Action OnSetNickNameSucceed;

    /// <summary>
    /// Set when the panel opens and read by ResetNickName and ResetSucceed; it is 0 while no
    /// nickname exists, so the first name is free.
    /// </summary>
    public static double cost;
    public static string costFml;
    public static Text costTxt;

    /// <summary>
    /// Limit in width units: a character up to code 127 counts 1 and any other counts 2, so 12
    /// allows 12 ASCII characters or 6 wider ones.
    /// </summary>
    static int MaxNicknameLength = 12;
    public override void FirstInit()
    {
        // Goes through SetNickName, so the loaded value is also written back to config and shown
        // on the label.
        SetNickName(ConfigManager.GetStringFormConfig(PlayerConfigLabel.NickName));
        costTxt = ResourceManager.Get<Text>(CanvasLabel.T_CostTxt);
        NicknameInputField = ResourceManager.Get<InputField>(CanvasLabel.T_InputField);
        string[] _strTmp = ResourceManager.Load<TextAsset>(ResourceLabel.DefaultNickName, Folder.Config).text.Split('\n');
        DefaultFirstNames = _strTmp[0].Split('|')[1].Split(',').ToList();
        DefaultLastNames = _strTmp[1].Split('|')[1].Split(',').ToList();
        XmlDocument xml = ConfigManager.GetXmlDocument(ResourceLabel.CostConfig);
        costFml = xml.SelectSingleNode(ConfigLabel.RootNode + "/" + ConfigLabel.ChildNode).Attributes[1].Value;
    }
    public static bool ShowNickNameSettingPanelFirstTime()
    {
        if (!string.IsNullOrEmpty(NickName)) { return false; }
        ShowNickNameSettingPanel();
        return true;
    }

    public static void ShowNickNameSettingPanel()
    {
        if (string.IsNullOrEmpty(NickName))
        {
            // With no name yet, the rename is free and the close button is hidden, so the panel
            // can only be left by setting a name.
            cost = 0;
            costTxt.SetActive(false);
            ResourceManager.SetActive(CanvasLabel.T_Close, false);
        }
        else
        {
            // The formula gets "c" as CoinPerson times 100 rounded to a whole number, e.g. 1.234
            // gives "123".
            cost = Auxiliary.FmlParse(costFml, "c", (Manager.CoinPerson * 100).ToString("0"));
            costTxt.SetActive(true);
            costTxt.text = TransferLabel.CoinSprite + " " + Auxiliary.ShrinkAllNumberStr(cost, 1);
            ResourceManager.SetActive(CanvasLabel.T_Close, true);
            NicknameInputField.text = NickName;
        }

        ResourceManager.SetText(CanvasLabel.T_Tit, Language.GetStr(LanguageLabel.UI__T_Tit));
        if (!TutorialManager.PlazaRoomTutorial && !TutorialManager.VisitTutorial && !TutorialManager.DressroomTutorial)
        {
            ResourceManager.Get(CanvasLabel.C_Main).TweenBacCG();
        }
        ResourceManager.Get(CanvasLabel.T_NickNameBK).TweenForCG();
    }
    public static void CloseNickNameSettingPanel()
    {
        ResourceManager.Get(CanvasLabel.C_Main).TweenForCG();
        ResourceManager.Get(CanvasLabel.T_NickNameBK).TweenBacCG();
    }
    public static void SetNickName(string nickName)
    {
        NickName = nickName;
        ConfigManager.SaveStringToConfig(PlayerConfigLabel.NickName, nickName);
        ResourceManager.SetText(CanvasLabel.C_NickNameLab, nickName);
    }
    public static void SetRandomName()
    {
        // Joins one random entry from each list after trimming single quotes; nothing is saved
        // until ResetNickName succeeds.
        NicknameInputField.text = DefaultFirstNames.Random(1)[0].Trim('\'') + DefaultLastNames.Random(1)[0].Trim('\'');
    }
    public static void ResetNickName()
    {
        // Unchanged input with an existing name skips validation and the server call and finishes
        // as a free success.
        if (NicknameInputField.text == NickName && !string.IsNullOrEmpty(NickName))
        {
            cost = 0;
            ResetSucceed();
            return;
        }
        // When the cost exceeds Manager.Coin, the cost goes to Manager.Pay and the method returns
        // before any name check or request.
        if (cost > Manager.Coin)
        {
            Manager.Pay(string.Empty, cost, Current.Coin, () => { }, StaticsManager.ItemID.None, StaticsManager.ConsumeModule.None, false, false);
            return;
        }

        // The panel stops taking input until a failed check, ResetFailed or ResetSucceed turns it
        // back on.
        ResourceManager.SetText(CanvasLabel.T_Tit, Language.GetStr(LanguageLabel.UI__T_Checking));
        ResourceManager.Get<CanvasGroup>(CanvasLabel.T_NickNameBK).interactable = false;
        if (ChectInputFieldValue())
        {
            HttpManager.SetNickName(NicknameInputField.text, ResetSucceed, ResetFailed);
        }
        else
        {
            ResourceManager.SetText(CanvasLabel.T_Tit, Language.GetStr(LanguageLabel.UI__T_Tit));
            ResourceManager.Get<CanvasGroup>(CanvasLabel.T_NickNameBK).interactable = true;
        }
    }
    public static void ResetFailed(string str)
    {
        ResourceManager.SetText(CanvasLabel.T_Tit, Language.GetStr(LanguageLabel.UI__T_Tit));
        ResourceManager.Get<CanvasGroup>(CanvasLabel.T_NickNameBK).interactable = true;
        Bubble.Show(null, str, null, null, null, null, true);
    }
    public static void ResetSucceed()
    {
        // Pays the cost fixed when the panel opened, which is 0 for a first name or an unchanged
        // one.
        Manager.Pay(string.Empty, cost, Current.Coin, () => { }, StaticsManager.ItemID.None, StaticsManager.ConsumeModule.None, false, false);
        ResourceManager.Get<CanvasGroup>(CanvasLabel.T_NickNameBK).interactable = true;
        SetNickName(NicknameInputField.text);
        AudioManager.PlayClip(AudioLabel.Close);
        CloseNickNameSettingPanel();
        OnSetNickNameSucceed.SafeInvoke();
    }

    public static bool ChectInputFieldValue()
    {
        NicknameInputField.text = NicknameInputField.text.Trim();
        int _totalLength = 0;
        int _sIndex = 0;
        for (int i = 0; i < NicknameInputField.text.Length; i++)
        {
            if (NicknameInputField.text[i] <= 127) { _totalLength += 1; }
            else if (NicknameInputField.text[i] > 127) { _totalLength += 2; }
            // _sIndex marks the first character that pushes the total past the limit. It uses 0 as
            // "not yet set", because one character adds at most 2. Example: 11 ASCII letters then
            // a wide one give 11, then 13 at i = 11, so _sIndex is 11.
            if (_totalLength > MaxNicknameLength && _sIndex == 0) { _sIndex = i; }
        }
        if (_totalLength == 0)
        {
            Bubble.Show(null, Language.GetStr(LanguageLabel.UI__T_AllWhiteSpace), null, null, null, null, true);
            return false;
        }
        if (_totalLength > MaxNicknameLength)
        {
            Bubble.Show(null, Language.GetStr(LanguageLabel.UI__T_TooLong), null, null, null, null, true);
            // Cuts the field to the characters before the overflowing one, the 11 letters above,
            // and still returns false so the player must submit again.
            NicknameInputField.text = NicknameInputField.text.Substring(0, _sIndex);
            return false;
        }
        if (StringFilter.ContainSensitiveWord(NicknameInputField.text))
        {
            Bubble.Show(null, Language.GetStr(LanguageLabel.Common__ContainSensitiveWord), null, null, null, null, true);
            return false;
        }
        return true;
    }
    static List<string> DefaultLastNames = new List<string>();
    static List<string> DefaultFirstNames = new List<string>();
}

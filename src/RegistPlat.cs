/*
 * Three UI panels share static state: a form that mails the account ID, a panel for previewing eye
 * and mouse dress changes, and a confirmation bubble that charges for those changes. For each
 * Regist class, RegistReference looks up the widgets and ThirdInit uses them, so ThirdInit needs
 * RegistReference to have run first. ChangeMousePanel.Open copies the live player's dress ids into
 * an editable list. EyeCloseItem buttons change slot 5 of that list, then rebuild the preview and
 * recompute the costs. Saving or closing with a change opens ChangeMouseBubble, which shows
 * ChangeMousePanel's costs and calls back SaveDressIds to apply and pay for the change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Open resets the mail field and prefills the content with the account ID; OnConfirmClick checks
/// both fields before calling HttpManager.SendEmail.
/// </summary>
public class BackupIDPanel : Regist   {
    public static Text panelTxt;
    public static Transform panel;
    public static Text backupTxt;
    public static Button backupBtn;
    public static Text cancelTxt;
    public static Button cancelBtn;
    public static Text confirmTxt;
    public static Button confirmBtn;
    public static Text mailTxt;
    public static InputField mailInput;
    public static Text contentTxt;
    public static InputField contentInput;

    public override void RegistReference()
    {
        panelTxt = ResourceManager.Get<Text>(CanvasLabel.Ld_Tit);
        panel = ResourceManager.Get(CanvasLabel.Ld_Info);
        backupTxt = ResourceManager.Get<Text>(CanvasLabel.L_BackupLab);
        backupBtn = ResourceManager.Get<Button>(CanvasLabel.L_BackupBtn);
        cancelTxt = ResourceManager.Get<Text>(CanvasLabel.Ld_CancelLab);
        cancelBtn = ResourceManager.Get<Button>(CanvasLabel.Ld_Cancel);
        confirmTxt = ResourceManager.Get<Text>(CanvasLabel.Ld_ConfirmLab);
        confirmBtn = ResourceManager.Get<Button>(CanvasLabel.Ld_Confirm);
        mailTxt = ResourceManager.Get<Text>(CanvasLabel.Ld_Placeholder0);
        mailInput = ResourceManager.Get<InputField>(CanvasLabel.Ld_InputField0);
        contentTxt = ResourceManager.Get<Text>(CanvasLabel.Ld_Placeholder);
        contentInput = ResourceManager.Get<InputField>(CanvasLabel.Ld_InputField);
    }
    public override void ThirdInit()
    {
        panel.CreateTweenCG(0, 1, 0.25f);
        LanguageManager.Add(panelTxt, Language.GetStr(LanguageLabel.UI__Ld_Title));
        LanguageManager.Add(backupTxt, Language.GetStr(LanguageLabel.UI__Ld_Title));
        LanguageManager.Add(cancelTxt, Language.GetStr(LanguageLabel.Common__Cancel));
        LanguageManager.Add(confirmTxt, Language.GetStr(LanguageLabel.Common__Confirm));
        // The backup button opens this panel, and the panel's own buttons cancel or send.
        backupBtn.onClick.AddListener(Open);
        cancelBtn.onClick.AddListener(OnCancelClick);
        confirmBtn.onClick.AddListener(OnConfirmClick);
    }
    public static void Open()
    {
        AudioManager.PlayClip(ResourceLabel.BtnClip); 
        panel.TweenForCG();
        mailInput.text = string.Empty;
        mailTxt.text = Language.GetStr(LanguageLabel.UI__Lb_Placeholder0);
        // %NUM% in the localized text is replaced with HttpManager.ID, so the content field starts
        // filled and passes the empty check unless the player clears it.
        contentInput.text = Language.GetStr(LanguageLabel.UI__Ld_PlaceHolder).Replace("%NUM%", HttpManager.ID);
    }
    public static void Close()
    {
        AudioManager.PlayClip(ResourceLabel.BtnClip); 
        panel.TweenBacCG(); 
    }
    public static void OnCancelClick()
    {
        Close();
    }
    public static void OnConfirmClick()
    {
        string _sTheMail = mailInput.text;
        // The mail check only requires a non-empty value containing '@'; for example, "a@" passes.
        if (string.IsNullOrEmpty(_sTheMail) || !_sTheMail.Contains("@"))
        {
            Bubble.Show(null, Language.GetStr(LanguageLabel.UI__Lb_Send3), null, null, null, null, true);
            return;
        }
        string _sTheContent = contentInput.text;
        if (string.IsNullOrEmpty(_sTheContent))
        {
            Bubble.Show(null, Language.GetStr(LanguageLabel.UI__Lb_Send2), null, null, null, null, true);
            return;
        }
        // The sent message appears right after the call, with no callback waiting on its result.
        HttpManager.SendEmail(_sTheMail, _sTheContent);
        Bubble.Show(null, Language.GetStr(LanguageLabel.UI__Lb_Send0), null, null, null, null, true);
        Close();
    }
}
/// <summary>
/// Confirmation bubble that shows the costs last computed by ChangeMousePanel.SetCostText and runs
/// the callbacks passed to Open.
/// </summary>
public class ChangeMouseBubble : Regist  {
    public static Text titleTxt;
    public static Text coinTxt;
    public static Text diamondTxt;
    public static Text confirmTxt;
    public static Text cancelTxt;
    public static Button confirmBtn;
    public static Button cancelBtn;
    public static Transform panel, subPanel;
    /// <summary>
    /// These callbacks stay stored after Close until the next Open replaces them.
    /// </summary>
    public static Action confirmCallback, cancelCallback;
    public override void RegistReference()
    {
        titleTxt = ResourceManager.Get<Text>(CanvasLabel.AM_Title);
        coinTxt = ResourceManager.Get<Text>(CanvasLabel.AM_CoinLab);
        diamondTxt = ResourceManager.Get<Text>(CanvasLabel.AM_DiamondLab);
        confirmTxt = ResourceManager.Get<Text>(CanvasLabel.AM_ConfirmLab);
        cancelTxt = ResourceManager.Get<Text>(CanvasLabel.AM_CancelLab);
        confirmBtn = ResourceManager.Get<Button>(CanvasLabel.AM_Confirm);
        cancelBtn = ResourceManager.Get<Button>(CanvasLabel.AM_Cancel);
        panel = ResourceManager.Get(CanvasLabel.AM_Bubble);
        subPanel = ResourceManager.Get(CanvasLabel.AM_Bubble0);
    }
    public override void ThirdInit()
    {
        LanguageManager.Add(titleTxt, new MulLanStr(LanguageLabel.UI__AL_Tip));
        LanguageManager.Add(confirmTxt, new MulLanStr(LanguageLabel.Common__Confirm));
        LanguageManager.Add(cancelTxt, new MulLanStr(LanguageLabel.Common__Cancel));

        panel.CreateTweenCG(1, 0.25f);
        subPanel.CreateTweenScale(Vector3.one, 0.25f, true);
        confirmBtn.onClick.AddListener(OnConfirmClick);
        cancelBtn.onClick.AddListener(OnCancelClick);
    }
    public static void Open(Action confirm,Action cancel)
    {
        AudioManager.PlayClip(ResourceLabel.BubbleClip);
        panel.TweenForCG();
        subPanel.TweenForScale();
        // Costs are read from ChangeMousePanel rather than passed in, so SetCostText must have run
        // for the current selection.
        coinTxt.text = Auxiliary.ShrinkAllNumberStr(ChangeMousePanel.goldCost, 0);
        diamondTxt.text = Auxiliary.ShrinkAllNumberStr(ChangeMousePanel.diamondCost, 0);
        confirmCallback = confirm;
        cancelCallback = cancel;
    }
    public static void Close()
    {
        panel.TweenBacCG();
        subPanel.TweenBacScale();
    }
    public static void OnConfirmClick()
    {
        Close();
        // The bubble closes first, then confirm runs, and the clip plays after the callback
        // returns.
        confirmCallback.SafeInvoke();  AudioManager.PlayClip(ResourceLabel.CurrentClip);
    }
    public static void OnCancelClick()
    {
        Close();
        cancelCallback.SafeInvoke();  AudioManager.PlayClip(ResourceLabel.CloseClip);
    }
}
/// <summary>
/// Previews eye and mouse dress choices on a separate player instance, prices the change, and on
/// confirmation applies slots 5 and 6 to the live player.
/// </summary>
public class ChangeMousePanel : Regist
{
    public static Text titleTxt;
    public static Text closeTxt;
    public static TextPlus costTxt;
    public static Button resetBtn;
    public static Button saveBtn;
    public static Button closeBtn;
    public static Button eyeBtn;
    public static Button mouseBtn;
    public static Image eyeIcon;
    public static Image mouseIcon;
    public static Text eyeTxt;
    public static Text mouseTxt;
    public static Transform playerPos, eyeTab, mouseTab,eyeScroll,mouseScroll;
    public static Transform panel;

    /// <summary>
    /// Dress ids of the live player taken at Open; slot 5 is the eye item and slot 6 the mouse
    /// item, as SaveDressIds uses them.
    /// </summary>
    public static List<int> originDressIds = new List<int>();
    /// <summary>
    /// Edited copy compared slot by slot with originDressIds; both lists have the same length
    /// because each one is built as a copy of the other.
    /// </summary>
    public static List<int> currentDressIds = new List<int>();
    /// <summary>
    /// Filled once in ThirdInit with the keys of PlayerManager.CloseItemDictionary.
    /// </summary>
    public static Dictionary<int, EyeCloseItem> eyeCloseItemDict = new Dictionary<int, EyeCloseItem>();
    public static Dictionary<int, MouseCloseItem> mouseCloseItemDict = new Dictionary<int, MouseCloseItem>();
    public static string goldCostFml, diamondCostFml;
    /// <summary>
    /// Written by SetCostText and read by the save and close checks, ChangeMouseBubble and
    /// SaveDressIds.
    /// </summary>
    public static double goldCost, diamondCost;

    /// <summary>
    /// Preview instance under playerPos; it is destroyed and rebuilt on each Open, reset and item
    /// click.
    /// </summary>
    public static Player player;
    public override void RegistReference()
    {
        titleTxt = ResourceManager.Get<Text>(CanvasLabel.AL_Tit);
        closeTxt = ResourceManager.Get<Text>(CanvasLabel.AL_CloseLab);
        costTxt = ResourceManager.Get<TextPlus>(CanvasLabel.AL_CostLab);
        resetBtn = ResourceManager.Get<Button>(CanvasLabel.AL_Reset);
        saveBtn = ResourceManager.Get<Button>(CanvasLabel.AL_Save);
        closeBtn = ResourceManager.Get<Button>(CanvasLabel.AL_Close);
        eyeBtn = ResourceManager.Get<Button>(CanvasLabel.AL_HairBtn);
        mouseBtn = ResourceManager.Get<Button>(CanvasLabel.AL_DressBtn);
        eyeIcon = ResourceManager.Get<Image>(CanvasLabel.AL_HairIcon);
        mouseIcon = ResourceManager.Get<Image>(CanvasLabel.AL_DressIcon);
        eyeTxt = ResourceManager.Get<Text>(CanvasLabel.AL_HairLab);
        mouseTxt = ResourceManager.Get<Text>(CanvasLabel.AL_DressLab);
        playerPos = ResourceManager.Get(CanvasLabel.AL_PlayerPos);
        eyeTab = ResourceManager.Get(CanvasLabel.AL_EyeTab);
        mouseTab = ResourceManager.Get(CanvasLabel.AL_MouseTab);
        panel = ResourceManager.Get(CanvasLabel.AL_ChangeMousePanel);
        eyeScroll = ResourceManager.Get(CanvasLabel.AL_EyeParent);
        mouseScroll = ResourceManager.Get(CanvasLabel.AL_MouseParent);
    }
    public override void ThirdInit()
    {
        System.Xml.XmlDocument xml = ConfigManager.GetXmlDocument(ResourceLabel.CostConfig);
        System.Xml.XmlNodeList nodes =  xml.SelectSingleNode(ConfigLabel.RootNode).ChildNodes;
        // The gold formula is attribute 1 of child node 1, and the diamond formula is attribute 1
        // of child node 2, under the cost config root.
        goldCostFml = nodes[1].Attributes[1].Value;
        diamondCostFml = nodes[2].Attributes[1].Value;

        LanguageManager.Add(titleTxt, new MulLanStr(LanguageLabel.UI__AL_Title));
        LanguageManager.Add(closeTxt, new MulLanStr(LanguageLabel.UI__AL_Close));
        LanguageManager.Add(eyeTxt, new MulLanStr(LanguageLabel.UI__AL_Eye));
        LanguageManager.Add(mouseTxt, new MulLanStr(LanguageLabel.UI__AL_Mouse));

        // Makes one entry per eye or mouse CloseItem; items for other body parts get no entry.
        foreach (var pair in PlayerManager.CloseItemDictionary)
        {
            if(pair.Value.BodyPart == BodyPart.Eye)
            {
                EyeCloseItem closeItem = new EyeCloseItem(pair.Value);
                eyeCloseItemDict.Add(pair.Key, closeItem);
            }else if(pair.Value.BodyPart == BodyPart.Mouse)
            {
                MouseCloseItem closeItem = new MouseCloseItem(pair.Value);
                mouseCloseItemDict.Add(pair.Key, closeItem);
            }
        }

        panel.CreateTweenCG(1, 0.25f);
        // Tab buttons grow by 0.1 on each axis when selected, so a scale of 1 becomes 1.1.
        eyeBtn.CreateTweenScale(eyeBtn.transform.localScale + Vector3.one * 0.1f, 0.25f, true);
        mouseBtn.CreateTweenScale(mouseBtn.transform.localScale + Vector3.one * 0.1f, 0.25f, true);
        saveBtn.onClick.AddListener(OnSaveClick);
        resetBtn.onClick.AddListener(OnResetClick);
        eyeBtn.onClick.AddListener(OnEyeTabClick);
        mouseBtn.onClick.AddListener(OnMouseTabClick);
        closeBtn.onClick.AddListener(OnCloseClick);
    }
    public static void Open()
    {
        panel.TweenForCG();

        // Removes the preview left from an earlier opening before building a new one.
        if (player != null) GameObject.Destroy(player.gameObject);
        originDressIds = PlayerManager.Player.GetCurrentChangableDressIDs();
        // A copy, so edits to currentDressIds leave originDressIds as the baseline for
        // HasCloseChanged.
        currentDressIds = new List<int>(originDressIds);
        BuildPlayer(currentDressIds);

        SetCostText();
        OnEyeTabClick();
    }
    public static void SetCostText()
    {
        if (HasCloseChanged())
        {
            // Gold cost gets "c" as CircleIncome times 6 rounded, e.g. 12.5 gives "75"; diamond
            // cost gets "l" as GardenLevel.
            goldCost = Auxiliary.FmlParse(goldCostFml, "c", (Manager.CircleIncome * 6).ToString("0"));
            diamondCost = Auxiliary.FmlParse(diamondCostFml, "l", Manager.GardenLevel.ToString());
        }
        else
        {
            goldCost = 0;
            diamondCost = 0;
        }
        costTxt.text = Language.GetStr(LanguageLabel.UI__AL_Cost) + " "
             + TransferLabel.CoinSprite + Auxiliary.ShrinkAllNumberStr(goldCost, 0) + " "
            + TransferLabel.DiamondSprite + Auxiliary.ShrinkAllNumberStr(diamondCost, 0);
    }
    public static void BuildPlayer(List<int> dressIds)
    {
        player = PlayerManager.Instance.GetRawPlayer();
        player.transform.SetParent(playerPos);
        player.transform.localPosition = Vector3.zero;
        foreach (int id in dressIds)
        {
            // Every id must exist in CloseItemDictionary, or the indexer throws
            // KeyNotFoundException.
            CloseItem closeItem = PlayerManager.CloseItemDictionary[id];
            closeItem.ChangeDress(player, false);
        }
        // The lambda reads the static player field when it runs, so if another click rebuilt the
        // preview in the meantime, it acts on the newest instance.
        DelayCall.Call(1, () =>
        {
            player.DisplayInUI(30, true);
        });
    }
    public static void Close()
    {
        AudioManager.PlayClip(ResourceLabel.CloseClip);
        panel.TweenBacCG();
    }
    public static void OnMouseTabClick()
    {
        AudioManager.PlayClip(ResourceLabel.BtnClip);
        eyeScroll.SetActive(false);
        eyeIcon.SetActive(false);
        eyeBtn.TweenBacScale();
        mouseScroll.SetActive(true);
        mouseIcon.SetActive(true);
        mouseBtn.TweenForScale();
        // The last sibling draws on top, so the selected tab button covers its neighbour.
        mouseBtn.transform.SetAsLastSibling();
        // Rebuilds the shown tab's layout at once after its children were toggled, instead of
        // waiting for Unity's next layout pass.
        LayoutRebuilder.ForceRebuildLayoutImmediate(mouseTab.GetComponent<RectTransform>());
    }
    public static void OnEyeTabClick()
    {
        AudioManager.PlayClip(ResourceLabel.BtnClip);
        eyeScroll.SetActive(true);
        eyeIcon.SetActive(true);
        eyeBtn.TweenForScale();
        eyeBtn.transform.SetAsLastSibling();
        mouseScroll.SetActive(false);
        mouseIcon.SetActive(false);
        mouseBtn.TweenBacScale();
        LayoutRebuilder.ForceRebuildLayoutImmediate(eyeTab.GetComponent<RectTransform>());
    }
    public static void OnCloseClick()
    {
        // If either currency falls short, the panel closes and the edits are dropped, since the
        // next Open rebuilds from the live player. Otherwise the bubble asks first: confirming
        // saves but leaves the panel open, and cancelling closes it.
        if (HasCloseChanged())
        {
            if(Manager.coin < goldCost)
            {
                Close();
                return;
            }
            if (Manager.diamond < diamondCost)
            {
                Close();
                return;
            }
            ChangeMouseBubble.Open(SaveDressIds, Close);
        }
        else
        {
            Close();
        }
    }
    public static void OnResetClick()
    {
        AudioManager.PlayClip(ResourceLabel.BtnClip);
        // Restores the selection from the saved ids and rebuilds the preview from them.
        currentDressIds = new List<int>( originDressIds);
        GameObject.Destroy(player.gameObject);
        BuildPlayer(originDressIds);
    }
    public static void OnSaveClick()
    {
        // Does nothing when nothing changed; coin is checked before diamond, and the bubble opens
        // only when both are covered.
        if (HasCloseChanged())
        {
            if (Manager.coin < goldCost)
            {
                Bubble.Show(null, Language.GetStr(LanguageLabel.Common__ShortCoin), null, null, null, null, true);
                return;
            }
            if (Manager.diamond < diamondCost)
            {
                Bubble.Show(null, Language.GetStr(LanguageLabel.Common__ShortDiamond), null, null, null, null, true);
                return;
            }

            ChangeMouseBubble.Open(SaveDressIds, null);
        }
    }
    public static void SaveDressIds()
    {
        // Only slots 5 and 6 are applied: the live player takes their armature names, and
        // DressDatas stores the resulting Eye and Mouse values.
        PlayerManager.Player.ChangeClose(BodyPart.Eye, PlayerManager.CloseItemDictionary[currentDressIds[5]].ArmatureName, true);
        PlayerManager.Player.ChangeClose(BodyPart.Mouse, PlayerManager.CloseItemDictionary[currentDressIds[6]].ArmatureName, true);
        PlayerManager.DressDatas[5] = PlayerManager.Player.Eye;
        PlayerManager.DressDatas[6] = PlayerManager.Player.Mouse;
        // Syncing originDressIds makes HasCloseChanged false for these slots, so later saves or
        // closes charge nothing until another edit.
        originDressIds[5] = currentDressIds[5];
        originDressIds[6] = currentDressIds[6];
        // Charges the costs computed for this selection, coin first, then diamond.
        Manager.Pay(string.Empty, goldCost, Current.Coin, null, StaticsManager.ItemID.解锁服装, StaticsManager.ConsumeModule.Charge, true, true);
        Manager.Pay(string.Empty, diamondCost, Current.Diamond, null, StaticsManager.ItemID.解锁服装, StaticsManager.ConsumeModule.Charge, true, true);
    }
    public static bool HasCloseChanged()
    {
        // The first slot that differs returns true; an unchanged selection gives false and zero
        // costs.
        for (int i = 0; i < originDressIds.Count; i++)
        {
            if (originDressIds[i] != currentDressIds[i]) return true;
        }
        return false;
    }
}
/// <summary>
/// One eye-tab button for a single eye CloseItem; a click puts its id into slot 5 and refreshes the
/// preview and cost.
/// </summary>
public class EyeCloseItem
{
    public Button button;
    public Image icon;
    public Transform trans;
    public Player player;
    public CloseItem closeItem;

    public EyeCloseItem(CloseItem closeItem)
    {
        this.closeItem = closeItem;
        // Built from the ResourceLabel.MouseCloseItem UI resource, parented under AL_EyeTab.
        trans = ResourceManager.Get(ResourceLabel.MouseCloseItem, Folder.UI, false, ResourceManager.Get(CanvasLabel.AL_EyeTab));
        button = trans.GetComponent<Button>();
        icon = trans.GetChild(0).GetComponent<Image>();
        icon.sprite = closeItem.Sprites[0];
        icon.SetNativeSize();
        // Native sprite size first, then SetSizeDeltaByRatio with 0.25 on both axes.
        icon.rectTransform.SetSizeDeltaByRatio(0.25f, 0.25f);
        button.onClick.AddListener(OnButtonClick);
    }
    public void OnButtonClick()
    {
        // The old preview must be destroyed here, because BuildPlayer replaces
        // ChangeMousePanel.player without removing it.
        GameObject.Destroy(ChangeMousePanel.player.gameObject);
        ChangeMousePanel.currentDressIds[5] = closeItem.ID;
        ChangeMousePanel.BuildPlayer(ChangeMousePanel.currentDressIds);
        ChangeMousePanel.SetCostText();
    }
}

/*
 * Runs the panel that lets the player shorten the minigame cooldown by paying coins or diamonds.
 * RegistReference reads the cooldown amount and two cost formulas from the minigame config, then
 * grabs the panel's controls and wires them. The toggles choose the currency, and the confirm
 * button pays through Manager.Pay and then closes the panel. While the panel is open, costs are
 * recomputed about once a second from the current income and the remaining cooldown. Coins
 * subtract a fixed amount from Manager.MinigameCDTimer and diamonds set it to zero; either one
 * disables the minigame button and saves that state.
 */
using System.Xml;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
// Panel of "CDMinigame", include function-call
public class CDMinigamePanelManager : Regist
{
    #region Components
    private static Text Title;
    private static Text CoinCostText;
    private static Text DiamondCostText;
    private static Text ComfirmButtonTitle;
    private static Text CoinDescriptionText;
    private static Text DiamondDescriptionText;
    private static Button CloseButton;
    private static Button ComfirmButton;
    private static Toggle CoinToggle;
    private static Toggle DiamondToggle;
    private static Transform Mask;
    #endregion

    #region Fields
    /// <summary>
    /// Seconds between cost refreshes while the panel is open.
    /// </summary>
    private static float RefreshTime = 1;
    private static float RefreshTimer;
    /// <summary>
    /// Set by OpenPanel and cleared by ClosePanel; Update does nothing while it is false.
    /// </summary>
    private static bool IsPanelOpen;
    #endregion

    #region Module Fields
    /// <summary>
    /// Currency chosen by the toggles; it stays coin until a diamond toggle event arrives.
    /// </summary>
    private static Current CDCurrent = Current.Coin;
    #endregion

    #region Config Fields
    /// <summary>
    /// Cooldown removed by one coin payment, read from the config.
    /// </summary>
    private static float CoinCDAmount;
    private static string CoinCostFormula;
    private static string DiamondCostFormula;
    private static double CoinCost;
    private static double DiamondCost;
    #endregion

    #region Function Region
    private void Update()
    {
        if (!IsPanelOpen)
            return;

        RefreshTimer += UnityEngine.Time.deltaTime;
        // The timer resets to zero rather than subtracting RefreshTime, so leftover time is
        // dropped and refreshes come just over one second apart.
        if (RefreshTimer > RefreshTime)
        {
            RefreshTimer = 0;
            RefreshCost();
        }
    }
    private void Init()
    {
        XmlDocument document = ConfigManager.GetXmlDocument(ResourceLabel.MinigameConfig);
        XmlAttributeCollection attrs = document.SelectSingleNode(ConfigLabel.RootNode).SelectSingleNode(ConfigLabel.ChildNode).Attributes;

        // The three values sit at attribute positions 2, 3 and 4 of the child node, in that order;
        // attributes 0 and 1 are not read here.
        int index = 2;
        CoinCDAmount = float.Parse(attrs[index++].Value);
        CoinCostFormula = attrs[index++].Value;
        DiamondCostFormula = attrs[index++].Value;
    }

    public override void RegistReference()
    {
        // The config is read first because SwitchLanguage, called at the end, needs CoinCDAmount.
        Init();

        #region Grab Components from Panel
        Title = ResourceManager.Get<Text>(CanvasLabel.AD_Title);
        CoinCostText = ResourceManager.Get<Text>(CanvasLabel.AD_CoinCostText);
        DiamondCostText = ResourceManager.Get<Text>(CanvasLabel.AD_DiamondCostText);
        ComfirmButtonTitle = ResourceManager.Get<Text>(CanvasLabel.AD_ConfirmButtonTitle);
        CoinDescriptionText = ResourceManager.Get<Text>(CanvasLabel.AD_CoinDescription);
        DiamondDescriptionText = ResourceManager.Get<Text>(CanvasLabel.AD_DiamondDescription);
        Mask = ResourceManager.Get(CanvasLabel.AD_CDMinigameMask);
        CoinToggle = ResourceManager.Get<Toggle>(CanvasLabel.AD_CoinToggle);
        DiamondToggle = ResourceManager.Get<Toggle>(CanvasLabel.AD_DiamondToggle);
        CloseButton = ResourceManager.Get<Button>(CanvasLabel.AD_CloseButton);
        ComfirmButton = ResourceManager.Get<Button>(CanvasLabel.AD_ConfirmButton);
        #endregion

        ExtensionAnim.CreateTweenCG(Mask, 0, 1, 0.25f, false, true, Curve.EaseOutQuad);

        CoinToggle.onValueChanged.AddListener(OnCoinToggleSelect);
        DiamondToggle.onValueChanged.AddListener(OnDiamondToggleSelect);
        CloseButton.onClick.AddListener(() =>
        {
            AudioManager.PlayClip(ResourceLabel.CloseClip);
            ClosePanel();
        });
        ComfirmButton.onClick.AddListener(CDMinigame);

        #region Register Language
        LanguageManager.Add(Title, new MulLanStr(LanguageLabel.UI__AD_Title));
        LanguageManager.Add(ComfirmButtonTitle, new MulLanStr(LanguageLabel.UI__AD_ComfirmButtonTitle));
        LanguageManager.Add(DiamondDescriptionText, new MulLanStr(LanguageLabel.UI__AD_DiamondCDDescription));
        // Fills the coin description once now. Unlike the three texts registered above, it is
        // rebuilt here because its template needs the amount inserted.
        SwitchLanguage();
        #endregion
    }
    public override void SwitchLanguage()
    {
        #region Coin CD Language
        string coinCDDes = Language.GetStr(LanguageLabel.UI__AD_CoinCDDescription);
        // The placeholder becomes the amount rounded to a whole number, so 30.6 becomes "31".
        coinCDDes = coinCDDes.Replace(TransferLabel.Value, CoinCDAmount.ToString("0"));
        CoinDescriptionText.text = coinCDDes;
        #endregion
    }

    #region OnClick Function
    /// <summary>
    /// Both handlers ignore the toggle's new value, so any change event, on or off, sets the
    /// currency to that toggle's.
    /// </summary>
    private static void OnCoinToggleSelect(bool value)
    {
        CDCurrent = Current.Coin;
    }
    private static void OnDiamondToggleSelect(bool value)
    {
        CDCurrent = Current.Diamond;
    }
    #endregion

    #region Panel Controller function
    public static void OpenPanel()
    {
        IsPanelOpen = true;
        // Costs are computed before the panel tweens in, so it does not show values left over from
        // the last opening.
        RefreshCost();
        ExtensionAnim.TweenForCG(Mask);
    }
    public static void ClosePanel()
    {
        IsPanelOpen = false;
        ExtensionAnim.TweenBacCG(Mask);
        AudioManager.PlayClip(ResourceLabel.CloseClip);
    }
    #endregion

    #region Refresh Cost
    private static void RefreshCost()
    {
        // Coin Cost
        double tmpCoinCost = Auxiliary.FmlParse(CoinCostFormula, new[] { "i", Manager.CircleIncome.ToString() });
        // The formula's variable i is replaced by the current circle income. The stored cost and
        // the shown text both come from the same raw value.
        CoinCost = Auxiliary.ShrinkNumber(tmpCoinCost, 1);
        CoinCostText.text = TransferLabel.CoinSprite + Auxiliary.ShrinkBigNumberStr(tmpCoinCost, 1);

        // Diamond Cost
        double tmpDiamondCost = Auxiliary.FmlParse(DiamondCostFormula, new[] { "s", Manager.MinigameCDTimer.ToString() });
        // The variable s is the remaining cooldown. The diamond cost is rounded up, so 3.2 becomes
        // 4 and any fraction costs a whole diamond.
        DiamondCost = Mathf.CeilToInt((float)tmpDiamondCost);
        DiamondCostText.text = TransferLabel.DiamondSprite + DiamondCost.ToString("0");
    }
    #endregion

    #region Funtion Call
    private static void CDMinigame()
    {
        // The panel closes right after the payment request in either case.
        if (CDCurrent == Current.Coin)
        {
            CoinCDMinigame();
        }
        else if (CDCurrent == Current.Diamond)
        {
            DiamondCDMinigame();
        }
        ClosePanel();
    }
    private static void CoinCDMinigame()
    {
        Manager.Pay(null, CoinCost, Current.Coin,
            () =>
        {
            // Subtracts the fixed amount; for example, 300 left minus 60 leaves 240.
            Manager.MinigameCDTimer -= CoinCDAmount;
            AudioManager.PlayClip(ResourceLabel.CurrentClip);
            DisableCDButton();

        }, StaticsManager.ItemID.冷却小游戏, StaticsManager.ConsumeModule.Charge, false, true);
    }
    private static void DiamondCDMinigame()
    {
        Manager.Pay(null, DiamondCost, Current.Diamond,
            () =>
        {
            // Diamonds clear the cooldown entirely.
            Manager.MinigameCDTimer = 0;
            AudioManager.PlayClip(ResourceLabel.CurrentClip);
            DisableCDButton();

        }, StaticsManager.ItemID.冷却小游戏, StaticsManager.ConsumeModule.Charge, false, true);
    }
    #endregion

    public static void EnableCDButton()
    {
        ConfigManager.SaveBoolToConfig(PlayerConfigLabel.MinigameCoolFlag, false);
        ResourceManager.Get<Button>(CanvasLabel.C_MiniGame).enabled = true;
    }
    /// <summary>
    /// Saves the cooling flag as true and disables the minigame button; EnableCDButton reverses
    /// both.
    /// </summary>
    public static void DisableCDButton()
    {
        ConfigManager.SaveBoolToConfig(PlayerConfigLabel.MinigameCoolFlag, true);
        ResourceManager.Get<Button>(CanvasLabel.C_MiniGame).enabled = false;
    }
    #endregion
}

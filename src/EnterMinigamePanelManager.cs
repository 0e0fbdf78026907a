/*
 * Picks which minigame to start. When more than one type is available, it shows a panel where the
 * player sees the current type, can pay coins to spin for a new one, or can enter the game. During
 * a spin, two labels cycle through the anchors ScrollPos0, ScrollPos1 and ScrollPos2, and one-shot
 * tween events chain each leg to the next, while Update stretches every leg so the spin slows
 * down. RegistReference must run before the panel opens, because it fills the static UI references
 * and loads the cost formula. All state is static and shared.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class EnterMinigamePanelManager : Regist
{
    /// <summary>
    /// A spin stops once the next leg would end at or past 3 seconds of ScrollTimer.
    /// </summary>
    private static float ScrollTime = 3f;
    /// <summary>
    /// The slowdown ratio eases toward this upper bound during a spin.
    /// </summary>
    private static float MaxScrollDecreaseRatio = 0.05f;

    public static MiniGameType CurrentMiniGameType;
    private static List<MiniGameType> AvailableGameTypes = new List<MiniGameType>();

    // UI
    private static Text Title;
    private static Text CostText;
    private static Text ChangeButtonTitle;
    private static Text ConfirmButtonTitle;
    private static Text MinigameTypeText0;
    private static Text MinigameTypeText1;
    private static Button ChangeButton;
    private static Button CloseButton;
    private static Button ConfirmButton;
    private static Transform PanelMask;
    private static Transform ScrollPos0;
    private static Transform ScrollPos1;
    private static Transform ScrollPos2;
    private static string ChangeGameTypeCostFormula;

    private static double ChangeGameTypeCost;
    private static bool IsChangingGameType;

    private static float ScrollTimer;
    private static float CurrentScrollDuration;
    private static float CurrentScrollDecreaseRatio;

    private static TweenVec MinigameTypeTextTween0;
    private static TweenVec MinigameTypeTextTween1;
    private static MiniGameType ScrollMiniGameType;

    private void Init()
    {
        XmlDocument config = ConfigManager.GetXmlDocument(ResourceLabel.MinigameConfig);
        // The cost formula is read from attribute index 1 of the child node, so the order of
        // attributes in the config decides which value is used.
        ChangeGameTypeCostFormula = config.SelectSingleNode(ConfigLabel.RootNode).SelectSingleNode(ConfigLabel.ChildNode).Attributes[1].Value;
    }

    public override void RegistReference()
    {
        Title = ResourceManager.Get<Text>(CanvasLabel.AC_Title);
        CostText = ResourceManager.Get<Text>(CanvasLabel.AC_CostText);
        ChangeButtonTitle = ResourceManager.Get<Text>(CanvasLabel.AC_ChangeButtonTitle);
        ConfirmButtonTitle = ResourceManager.Get<Text>(CanvasLabel.AC_ConfirmButtonTitle);
        MinigameTypeText0 = ResourceManager.Get<Text>(CanvasLabel.AC_GamaTypeText0);
        MinigameTypeText1 = ResourceManager.Get<Text>(CanvasLabel.AC_GamaTypeText1);
        ChangeButton = ResourceManager.Get<Button>(CanvasLabel.AC_ChangeButton);
        CloseButton = ResourceManager.Get<Button>(CanvasLabel.AC_CloseButton);
        ConfirmButton = ResourceManager.Get<Button>(CanvasLabel.AC_ConfirmButton);
        PanelMask = ResourceManager.Get(CanvasLabel.AC_EnterMinigamePanelMask);
        ScrollPos0 = ResourceManager.Get(CanvasLabel.AC_ScrollPos0);
        ScrollPos1 = ResourceManager.Get(CanvasLabel.AC_ScrollPos1);
        ScrollPos2 = ResourceManager.Get(CanvasLabel.AC_ScrollPos2);

        LanguageManager.Add(Title, new MulLanStr(LanguageLabel.UI__AC_Title));
        LanguageManager.Add(ChangeButtonTitle, new MulLanStr(LanguageLabel.UI__AC_ChangeButtonTitle));
        LanguageManager.Add(ConfirmButtonTitle, new MulLanStr(LanguageLabel.UI__AC_ConfirmButtonTitle));

        // Mask tween from 0 to 1 over 0.25 s; OpenPanel and ClosePanel drive it.
        PanelMask.CreateTweenCG(0, 1, .25f, curve: Curve.EaseOutQuad);
        CloseButton.onClick.AddListener(ClosePanel);
        ChangeButton.onClick.AddListener(() =>
        {
            // The current cost and ChangeGameType are handed to Manager.Pay, so a spin starts from
            // there rather than directly from the click.
            Manager.Pay(string.Empty, ChangeGameTypeCost, Current.Coin, ChangeGameType, StaticsManager.ItemID.更换小游戏类型, StaticsManager.ConsumeModule.Charge);
        });
        ConfirmButton.onClick.AddListener(EnterGame);

        // Init runs last, and OpenPanel later needs the formula it reads.
        Init();
    }

    void Update()
    {
        if (IsChangingGameType)
        {
            ScrollTimer += Time.deltaTime;
            // The ratio starts at 0 and eases toward 0.05, and each frame the leg duration grows
            // by deltaTime times the ratio. Once the ratio is near 0.05, each second of spinning
            // adds about 0.05 s, so a leg grows from 0.1 s to roughly 0.23 s by the end of a
            // three-second spin. Both tweens get the same duration, which keeps the labels in
            // step.
            CurrentScrollDecreaseRatio = Mathf.Lerp(CurrentScrollDecreaseRatio, MaxScrollDecreaseRatio, Time.deltaTime * 3.5f);
            CurrentScrollDuration += Time.deltaTime * CurrentScrollDecreaseRatio;
            MinigameTypeTextTween0.Duration = CurrentScrollDuration;
            MinigameTypeTextTween1.Duration = CurrentScrollDuration;
        }
    }

    public static void TryOpenPanel()
    {
        // Each pending tutorial forces a fixed type and skips the panel, and the first matching
        // flag in this order wins.
        if (TutorialManager.NewplayerTutorial)
        {
            MinigameAward.UnlockFlowerID = 1;
            MinigameAward.HaveNewFlowerFlag = true;
            CurrentMiniGameType = MiniGameType.Punch;
            MiniGameManager.GameEnter(CurrentMiniGameType);
        }
        else if (TutorialManager.MemoryMinigameTutorial)
        {
            CurrentMiniGameType = MiniGameType.Memory;
            MiniGameManager.GameEnter(CurrentMiniGameType);
        }
        else if (TutorialManager.FindSoloMinigameTutorial)
        {
            CurrentMiniGameType = MiniGameType.FindSolo;
            MiniGameManager.GameEnter(CurrentMiniGameType);
        }
        else if (TutorialManager.FindMissingMinigameTutorial)
        {
            CurrentMiniGameType = MiniGameType.FindMissing;
            MiniGameManager.GameEnter(CurrentMiniGameType);
        }
        else
        {
            AvailableGameTypes = new List<MiniGameType>();
            // A saved value of 0 means no type has been chosen yet.
            CurrentMiniGameType = (MiniGameType)ConfigManager.GetIntFormConfig(PlayerConfigLabel.CurrentMinigameType);

            if (CurrentMiniGameType == 0)
            {
                // SelectMinigameType is called in both branches because the count check below and
                // the spin's random picks read AvailableGameTypes afterwards; only this branch
                // uses its return value and saves it.
                CurrentMiniGameType = MiniGameManager.SelectMinigameType(AvailableGameTypes);
                ConfigManager.SaveIntToConfig(PlayerConfigLabel.CurrentMinigameType, CurrentMiniGameType.GetHashCode());
            }
            else
            {
                MiniGameManager.SelectMinigameType(AvailableGameTypes);
            }
            // With only one type there is nothing to change, so the game starts without the panel.
            if (AvailableGameTypes.Count == 1)
            {
                MiniGameManager.GameEnter(CurrentMiniGameType);
            }
            else
            {
                OpenPanel();
            }
        }
    }

    public static void OpenPanel()
    {
        string label = LanguageLabel.CombineLanguageLabel(LanguageLabel.MinigameName, CurrentMiniGameType.ToString());
        MinigameTypeText0.text = Language.GetStr(label);
        MinigameTypeText1.text = Language.GetStr(label);

        // The formula's i is bound to Manager.CircleIncome, so the price is worked out again each
        // time the panel opens.
        ChangeGameTypeCost = Auxiliary.FmlParse(ChangeGameTypeCostFormula, new string[] { "i", Manager.CircleIncome.ToString() });
        CostText.text = string.Format("{0}{1}", TransferLabel.CoinSprite, Auxiliary.ShrinkBigNumberStr(ChangeGameTypeCost, 1));
        PanelMask.TweenForCG();
    }

    public static void ClosePanel()
    {
        AudioManager.PlayClip(ResourceLabel.CloseClip);
        PanelMask.TweenBacCG();
    }

    public static void ChangeGameType()
    {
        AudioManager.PlayClip(ResourceLabel.BtnClip);
        ResetScrollStatus();
        // The tweens are built on the first spin and then reused; later spins restart them from
        // wherever their last legs left them.
        if (MinigameTypeTextTween0 == null || MinigameTypeTextTween1 == null)
        {
            MinigameTypeText0.transform.position = ScrollPos0.position;
            MinigameTypeTextTween0 = MinigameTypeText0.CreateTweenVec2D(ScrollPos1.position, CurrentScrollDuration, curve: Curve.Linear);
            // Text0 starts at ScrollPos0 heading to ScrollPos1, and Text1 starts at ScrollPos1
            // heading to ScrollPos2, so the two labels are one leg apart.
            MinigameTypeTextTween0.AddEventOnetime(EventType.ForwardFinish, () => { OnArriveScrollPos1(MinigameTypeTextTween0); });

            MinigameTypeText1.transform.position = ScrollPos1.position;
            MinigameTypeTextTween1 = MinigameTypeText1.CreateTweenVec2D(ScrollPos2.position, CurrentScrollDuration, curve: Curve.Linear);
            MinigameTypeTextTween1.AddEventOnetime(EventType.ForwardFinish, () => { OnArriveScrollPos2(MinigameTypeTextTween1); });
        }
        MinigameTypeTextTween0.StartForward();
        MinigameTypeTextTween1.StartForward();
    }

    private static void ResetScrollStatus()
    {
        ScrollTimer = 0f;
        CurrentScrollDuration = .1f;
        CurrentScrollDecreaseRatio = 0f;
        ChangeButton.interactable = false;
        ConfirmButton.interactable = false;
        IsChangingGameType = true;
    }

    /// <summary>
    /// Turns a label that has reached ScrollPos1 into a leg from ScrollPos1 to ScrollPos2.
    /// </summary>
    private static void OnArriveScrollPos1(TweenVec tween)
    {
        tween.Origin = ScrollPos1.position;
        tween.Destination = ScrollPos2.position;
        tween.InOrigin = true;
        // The next handler is registered before the stop check, so a later ChangeGameType, which
        // only calls StartForward, continues the chain.
        tween.AddEventOnetime(EventType.ForwardFinish, () => { OnArriveScrollPos2(tween); });
        // On stopping, this label rests at ScrollPos1, and the label reaching ScrollPos2 on the
        // same leg ends the spin.
        if (ScrollTimer + CurrentScrollDuration >= ScrollTime)
        {
            return;
        }
        tween.StartForward();
    }

    private static void OnArriveScrollPos2(TweenVec tween)
    {
        // A label that has reached ScrollPos2 wraps back to ScrollPos0 and gets a new name before
        // its next leg toward ScrollPos1.
        tween.Origin = ScrollPos0.position;
        tween.Destination = ScrollPos1.position;
        tween.InOrigin = true;
        tween.AddEventOnetime(EventType.ForwardFinish, () => { OnArriveScrollPos1(tween); });
        if (ScrollTimer + CurrentScrollDuration >= ScrollTime)
        {
            FinishScroll();
        }
        else
        {
            // ScrollMiniGameType changes only while the spin goes on, so at the stop it still
            // names the label resting at ScrollPos1.
            ScrollMiniGameType = AvailableGameTypes.Random(1)[0];
            string label = LanguageLabel.CombineLanguageLabel(LanguageLabel.MinigameName, ScrollMiniGameType.ToString());
            tween.Target.GetComponent<Text>().text = Language.GetStr(label);
            tween.StartForward();
        }
    }

    private static void FinishScroll()
    {
        ChangeButton.interactable = true;
        ConfirmButton.interactable = true;
        IsChangingGameType = false;
        // The spun type becomes current and is saved, so TryOpenPanel reads it the next time.
        CurrentMiniGameType = ScrollMiniGameType;
        ConfigManager.SaveIntToConfig(PlayerConfigLabel.CurrentMinigameType, ScrollMiniGameType.GetHashCode());
    }

    public static void EnterGame()
    {
        // ClosePanel plays the close clip and runs the mask tween before the game starts.
        ClosePanel();
        MiniGameManager.GameEnter(CurrentMiniGameType);
    }
}

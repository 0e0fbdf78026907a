/*
 * A static Unity page that shows one fashion show: a dressed copy of the player, a title and a
 * text, five category rating sliders and a grid of the worn clothing items with a Buy All option.
 * RegistReference must run first, because it looks up every widget this page uses and wires the
 * listeners. ShowEditPanel and ShowRatePanel then store the show in FashionShowData and its item
 * ids in CloseIDs, ShowPanel builds the display from them, and EnterEditMode or EnterRateMode sets
 * which controls are visible. Edit mode saves, resets or deletes the owner's show; rate mode
 * praises, comments, rates and buys. HidePanel reads the LeaveToRateMode and LeaveToHomePage flags
 * to choose where the page goes next.
 */
#pragma warning disable 649

using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

public class FashionShowEditPage : Regist
{
	private static Text CoinText;
	private static Text DiamondText;
	private static Text RecommendTitle;
	private static Text PraiseText;
	private static Text FashionTitlePlaceHolder;
	private static Text FashionContentPlaceHolder;
	private static Text CuteTitle;
	private static Text CuteValue;
	private static Text CuteRateText;
	private static Text GraceTitle;
	private static Text GraceValue;
	private static Text GraceRateText;
	private static Text VividTitle;
	private static Text VividValue;
	private static Text VividRateText;
	private static Text SimpleTitle;
	private static Text SimpleValue;
	private static Text SimpleRateText;
	private static Text GloryTitle;
	private static Text GloryValue;
	private static Text GloryRateText;
	private static Text FashionShowClosesTitle;
	private static Text CloseTotalCoinText;
	private static Text CloseTotalDiamondText;

	private static Button Return;
	private static Button DisplayEditButton;
	private static Button DeleteButton;
	private static Button ResetButton;
	private static Button SaveButton;
	private static Button PraiseButton;
	private static Button CommentButton;
	private static Button ShareButton;
	private static Button FashionTitleEditButton;
	private static Button FashionContentEditButton;
	private static Button RateButton;
	private static Button SubmitRateButton;
	private static Button ResetRateButton;
	private static TweenOutline rateButtonAnim;
	private static Button DressroomFashionShowButton;
	private static Transform GardenFashionShowButtonParent;
	private static Text BuyAllButtonText;
	private static Button BuyAllButton;

	public static Transform Panel;
	private static Transform ChangeDressPanel;
	private static Transform DisplayBackground;
	private static Transform CuteRateBackground;
	private static Transform GraceRateBackground;
	private static Transform VividRateBackground;
	private static Transform SimpleRateBackground;
	private static Transform GloryRateBackground;
	private static Transform FashionShowCloseGrid;

	private static InputField FashionTitleInputField;
	private static InputField FashionContentInputField;
	/// <summary>
	/// Ids of the clothing items in the current show, replaced on each ShowEditPanel or
	/// ShowRatePanel call. ShowPanel dresses the player from it and UpdateTotalCost prices it.
	/// </summary>
	private static List<int> CloseIDs = new List<int>();
	/// <summary>
	/// Grid rows built by ShowPanel for the current show. The next ShowPanel call hands their
	/// transforms back to ResourceManager.Save before it creates new rows.
	/// </summary>
	private static List<FashionShowCloseItem> CloseItems = new List<FashionShowCloseItem>();

	private static CustomSlider CuteSlider;
	private static CustomSlider GraceSlider;
	private static CustomSlider VividSlider;
	private static CustomSlider SimpleSlider;
	private static CustomSlider GlorySlider;
	private static Transform CuteSliderBg;
	private static Transform GraceSliderBg;
	private static Transform VividSliderBg;
	private static Transform SimpleSliderBg;
	private static Transform GlorySliderBg;

	/// <summary>
	/// Set outside this class; OnPraiseButtonClick calls RefreshPraiseButton on it without a null
	/// check.
	/// </summary>
	public static FashionShowCloseCell closeCell;
	/// <summary>
	/// Whether the shown show belongs to the local player; in rate mode it decides whether
	/// DisplayEditButton is visible.
	/// </summary>
	private static bool BelongSelf;
	/// <summary>
	/// Set when edit mode is entered from rate mode, so the next HidePanel returns to rate mode
	/// instead of closing the page.
	/// </summary>
	private static bool LeaveToRateMode;
	/// <summary>
	/// When true, HidePanel slides the page out to the fashion show home side panel instead of the
	/// dressing room, then clears the flag.
	/// </summary>
	public static bool LeaveToHomePage;
	public static Player DisplayPlayer;

	/// <summary>
	/// The Value of each pair is the amount charged in that currency and the Key is passed as the
	/// last argument to Manager.Pay. UpdateTotalCost fills both pairs, and a currency missing from
	/// its cost list keeps the value from the previous call.
	/// </summary>
	private static KV<int, double> TotalCoin;
	private static KV<int, double> TotalDiamond;
	private static GetFashionShowData FashionShowData;
	/// <summary>
	/// Time of the last successful add. It starts at DateTime.MinValue, so the 300-second create
	/// cooldown in OnDressroomFashionShowButtonClick does not block the first show.
	/// </summary>
	private static DateTime lastCreateDateTime;

	/// <summary>
	/// Every static method below uses the references cached here. Each call also adds listeners and
	/// event handlers again, so calling it twice would make every handler run twice.
	/// </summary>
	public override void RegistReference()
	{

		CoinText = ResourceManager.Get<Text>(CanvasLabel.Pg_CoinText);
		DiamondText = ResourceManager.Get<Text>(CanvasLabel.Pg_DiamondText);
		RecommendTitle = ResourceManager.Get<Text>(CanvasLabel.Pg_RecommendTitle);
		PraiseText = ResourceManager.Get<Text>(CanvasLabel.Pg_PraiseText);
		FashionTitlePlaceHolder = ResourceManager.Get<Text>(CanvasLabel.Pg_FashionTitlePlaceHolder);
		FashionContentPlaceHolder = ResourceManager.Get<Text>(CanvasLabel.Pg_FashionContentPlaceHolder);
		CuteTitle = ResourceManager.Get<Text>(CanvasLabel.Pg_CuteTitle);
		CuteValue = ResourceManager.Get<Text>(CanvasLabel.Pg_CuteValue);
		CuteRateText = ResourceManager.Get<Text>(CanvasLabel.Pg_CuteRateText);
		GraceTitle = ResourceManager.Get<Text>(CanvasLabel.Pg_GraceTitle);
		GraceValue = ResourceManager.Get<Text>(CanvasLabel.Pg_GraceValue);
		GraceRateText = ResourceManager.Get<Text>(CanvasLabel.Pg_GraceRateText);
		VividTitle = ResourceManager.Get<Text>(CanvasLabel.Pg_VividTitle);
		VividValue = ResourceManager.Get<Text>(CanvasLabel.Pg_VividValue);
		VividRateText = ResourceManager.Get<Text>(CanvasLabel.Pg_VividRateText);
		SimpleTitle = ResourceManager.Get<Text>(CanvasLabel.Pg_SimpleTitle);
		SimpleValue = ResourceManager.Get<Text>(CanvasLabel.Pg_SimpleValue);
		SimpleRateText = ResourceManager.Get<Text>(CanvasLabel.Pg_SimpleRateText);
		GloryTitle = ResourceManager.Get<Text>(CanvasLabel.Pg_GloryTitle);
		GloryValue = ResourceManager.Get<Text>(CanvasLabel.Pg_GloryValue);
		GloryRateText = ResourceManager.Get<Text>(CanvasLabel.Pg_GloryRateText);
		FashionShowClosesTitle = ResourceManager.Get<Text>(CanvasLabel.Pg_FashionShowClosesTitle);
		CloseTotalCoinText = ResourceManager.Get<Text>(CanvasLabel.Pg_CloseTotalCoinText);
		CloseTotalDiamondText = ResourceManager.Get<Text>(CanvasLabel.Pg_CloseTotalDiamondText);

		CuteSlider = ResourceManager.Get<CustomSlider>(CanvasLabel.Pg_CuteSlider);
		GraceSlider = ResourceManager.Get<CustomSlider>(CanvasLabel.Pg_GraceSlider);
		VividSlider = ResourceManager.Get<CustomSlider>(CanvasLabel.Pg_VividSlider);
		SimpleSlider = ResourceManager.Get<CustomSlider>(CanvasLabel.Pg_SimpleSlider);
		GlorySlider = ResourceManager.Get<CustomSlider>(CanvasLabel.Pg_GlorySlider);
		CuteSliderBg = ResourceManager.Get(CanvasLabel.Pg_CuteBackground);
		GraceSliderBg = ResourceManager.Get(CanvasLabel.Pg_GraceBackground);
		VividSliderBg = ResourceManager.Get(CanvasLabel.Pg_VividBackground);
		SimpleSliderBg = ResourceManager.Get(CanvasLabel.Pg_SimpleBackground);
		GlorySliderBg = ResourceManager.Get(CanvasLabel.Pg_GloryBackground);

		Return = ResourceManager.Get<Button>(CanvasLabel.Pg_Return);
		DisplayEditButton = ResourceManager.Get<Button>(CanvasLabel.Pg_DisplayEditButton);
		DeleteButton = ResourceManager.Get<Button>(CanvasLabel.Pg_DeleteButton);
		ResetButton = ResourceManager.Get<Button>(CanvasLabel.Pg_ResetButton);
		SaveButton = ResourceManager.Get<Button>(CanvasLabel.Pg_SaveButton);
		PraiseButton = ResourceManager.Get<Button>(CanvasLabel.Pg_PraiseButton);
		CommentButton = ResourceManager.Get<Button>(CanvasLabel.Pg_CommentButton);
		ShareButton = ResourceManager.Get<Button>(CanvasLabel.Pg_ShareButton);
		FashionTitleEditButton = ResourceManager.Get<Button>(CanvasLabel.Pg_FashionTitleEditButton);
		FashionContentEditButton = ResourceManager.Get<Button>(CanvasLabel.Pg_FashionContentEditButton);
		RateButton = ResourceManager.Get<Button>(CanvasLabel.Pg_RateButton);
		SubmitRateButton = ResourceManager.Get<Button>(CanvasLabel.Pg_SubmitRateButton);
		ResetRateButton = ResourceManager.Get<Button>(CanvasLabel.Pg_ResetRateButton);
		DressroomFashionShowButton = ResourceManager.Get<Button>(CanvasLabel.P_FashionShowButton);
		GardenFashionShowButtonParent = ResourceManager.Get(CanvasLabel.C_FashionShowButtonParent);
		BuyAllButtonText = ResourceManager.Get<Text>(CanvasLabel.Pg_BuyAllButtonText);
		BuyAllButton = ResourceManager.Get<Button>(CanvasLabel.Pg_BuyAllButton);

		Panel = ResourceManager.Get(CanvasLabel.Pg_FashionShowEditPanel);
		ChangeDressPanel = ResourceManager.Get(CanvasLabel.P_ChangeDressPanel);
		DisplayBackground = ResourceManager.Get(CanvasLabel.Pg_DisplayBackground);
		CuteRateBackground = ResourceManager.Get(CanvasLabel.Pg_CuteRateBackground);
		GraceRateBackground = ResourceManager.Get(CanvasLabel.Pg_GraceRateBackground);
		VividRateBackground = ResourceManager.Get(CanvasLabel.Pg_VividRateBackground);
		SimpleRateBackground = ResourceManager.Get(CanvasLabel.Pg_SimpleRateBackground);
		GloryRateBackground = ResourceManager.Get(CanvasLabel.Pg_GloryRateBackground);
		FashionShowCloseGrid = ResourceManager.Get(CanvasLabel.Pg_FashionShowCloseGrid);

		FashionTitleInputField = ResourceManager.Get<InputField>(CanvasLabel.Pg_FashionTitleBackground);
		FashionContentInputField = ResourceManager.Get<InputField>(CanvasLabel.Pg_FashionContentBackground);

		LanguageManager.Add(FashionTitlePlaceHolder, new MulLanStr(LanguageLabel.UI__Pi_TitleTip));
		LanguageManager.Add(FashionContentPlaceHolder, new MulLanStr(LanguageLabel.UI__Pi_ContentTip));
		LanguageManager.Add(BuyAllButtonText, new MulLanStr(LanguageLabel.UI__Pg_BuyAll));
		LanguageManager.Add(CuteTitle, new MulLanStr(LanguageLabel.UI__Pg_Cute));
		LanguageManager.Add(GraceTitle, new MulLanStr(LanguageLabel.UI__Pg_Grace));
		LanguageManager.Add(SimpleTitle, new MulLanStr(LanguageLabel.UI__Pg_Simple));
		LanguageManager.Add(VividTitle, new MulLanStr(LanguageLabel.UI__Pg_Vivid));
		LanguageManager.Add(GloryTitle, new MulLanStr(LanguageLabel.UI__Pg_Glory));
		LanguageManager.Add(FashionShowClosesTitle, new MulLanStr(LanguageLabel.UI__Pg_CloseGridTitle));

		// The page slides to the position of the separate marker object over 0.5 seconds, and the
		// dressing room panel gets an alpha tween from 0 to 1 over 0.25 seconds.
		// TweenForVec/TweenBacVec and TweenForCG/TweenBacCG run these tweens forward and backward.
		Panel.CreateTweenVec2D(ResourceManager.Get(CanvasLabel.Pg_FashionShowEditPanelPosition).position, 0.5f, false, false, true, Curve.EaseOutQuad);
		ChangeDressPanel.CreateTweenCG(0, 1, 0.25f, false, true, Curve.EaseOutQuad);

		CuteSlider.onValueChanged.AddListener(OnCuteSliderValueChange);
		CuteSlider.onPointerDown += OnCuteSliderSelect;
		CuteSlider.onPointerUp += OnCuteSliderDeselect;
		GraceSlider.onValueChanged.AddListener(OnGraceSliderValueChange);
		GraceSlider.onPointerDown += OnGraceSliderSelect;
		GraceSlider.onPointerUp += OnGraceSliderDeselect;
		SimpleSlider.onValueChanged.AddListener(OnSimpleSliderValueChange);
		SimpleSlider.onPointerDown += OnSimpleSliderSelect;
		SimpleSlider.onPointerUp += OnSimpleSliderDeselect;
		GlorySlider.onValueChanged.AddListener(OnGlorySliderValueChange);
		GlorySlider.onPointerDown += OnGlorySliderSelect;
		GlorySlider.onPointerUp += OnGlorySliderDeselect;
		VividSlider.onValueChanged.AddListener(OnVividSliderValueChange);
		VividSlider.onPointerDown += OnVividSliderSelect;
		VividSlider.onPointerUp += OnVividSliderDeselect;

		Return.onClick.AddListener(OnReturnButtonClick);
		CommentButton.onClick.AddListener(OnCommentButtonClick);
		PraiseButton.onClick.AddListener(OnPraiseButtonClick);
		ShareButton.onClick.AddListener(OnShareButtonClick);
		DisplayEditButton.onClick.AddListener(OnDisplayEditButtonClick);
		RateButton.onClick.AddListener(OnRateButtonClick);
		SubmitRateButton.onClick.AddListener(OnSubmitRateClick);
		ResetRateButton.onClick.AddListener(OnResetRateClick);
		SaveButton.onClick.AddListener(OnSaveButtonClick);
		ResetButton.onClick.AddListener(OnResetButtonClick);
		DeleteButton.onClick.AddListener(OnDeleteButtonClick);
		BuyAllButton.onClick.AddListener(OnBuyAllButtonClick);
		DressroomFashionShowButton.onClick.AddListener(OnDressroomFashionShowButtonClick);

		Manager.OnLevelChange += OnLevelChange;
		// Coin and diamond labels copy the text of the main HUD labels rather than formatting the
		// passed amount, so both show the same formatting.
		Manager.OnCoinChange += (double amt) =>
		{
			CoinText.text = ResourceManager.Get<Text>(CanvasLabel.F_CoinLab).text;
		};
		Manager.OnDiamondChange += (double amt) =>
		{
			DiamondText.text = ResourceManager.Get<Text>(CanvasLabel.F_DiamondLab).text;
		};

		// Pulse for the rate button outline: alpha goes from its current value to 0 over 0.5
		// seconds and back. Each finish handler starts the opposite direction, so the pulse loops
		// until paused.
		Outline outline = RateButton.GetComponent<Outline>();
		Color from = outline.effectColor;
		Color to = outline.effectColor;
		to.a = 0;
		rateButtonAnim = new TweenOutline(outline, from, to, 0.5f, true, true, Curve.EaseOutQuad, false);
		rateButtonAnim.OnForwardFinish += () =>
		{
			rateButtonAnim.StartBackward();
		};
		rateButtonAnim.OnBackwardFinish += () =>
		{
			rateButtonAnim.StartForward();
		};
		// Started and then paused at once, so ShowRateButton and HideRateButton only need Resume
		// and Pause.
		rateButtonAnim.StartForward();
		rateButtonAnim.Pause();
	}

	/// <summary>
	/// Data and CloseIDs must be set before ShowPanel reads them, and EnterEditMode runs last
	/// because it loops over the CloseItems that ShowPanel rebuilds. TransitPanel fades out the
	/// dressing room before the page slides in.
	/// </summary>
	public static void ShowEditPanel(GetFashionShowData data)
	{
		BelongSelf = true;
		FashionShowData = data;
		CloseIDs = data.GetCloseIds();
		TransitPanel();
		ShowPanel();
		EnterEditMode();
	}

	/// <summary>
	/// Unlike ShowEditPanel, this slides the page in directly without fading out the dressing room
	/// panel or the main player.
	/// </summary>
	public static void ShowRatePanel(bool belongSelf, GetFashionShowData data)
	{
		BelongSelf = belongSelf;
		FashionShowData = data;
		CloseIDs = data.GetCloseIds();
		Panel.TweenForVec(); ShowPanel();
		EnterRateMode();
	}

	/// <summary>
	/// Takes a fresh player from PlayerManager and puts it as the second child of
	/// DisplayBackground, so it draws above the first child. It then dresses the player in each
	/// item of CloseIDs, and the dictionary indexer throws for any id it does not contain.
	/// </summary>
	private static void ShowPanel()
	{
		DisplayPlayer = PlayerManager.Instance.GetRawPlayer();
		DisplayPlayer.transform.SetParent(DisplayBackground);
		DisplayPlayer.transform.SetSiblingIndex(1);
		DisplayPlayer.transform.localPosition = Vector3.zero;
		foreach (int closeID in CloseIDs)
		{
			CloseItem closeItem = PlayerManager.CloseItemDictionary[closeID];
			closeItem.ChangeDress(DisplayPlayer, false);
		}
		// The UI display call is deferred through DelayCall instead of running right after the
		// dressing calls.
		DelayCall.Call(1, delegate
		{
			DisplayPlayer.DisplayInUI(30, true);
		});
		float cuteRate = FashionShowData.GetCuteRate();
		float gloryRate = FashionShowData.GetGloryRate();
		float graceRate = FashionShowData.GetGraceRate();
		float simpleRate = FashionShowData.GetSimpleRate();
		float vividRate = FashionShowData.GetVividRate();
		CuteSlider.value = cuteRate == 0 ? 1 : cuteRate;
		GlorySlider.value = cuteRate == 0 ? 1 : gloryRate;
		GraceSlider.value = cuteRate == 0 ? 1 : graceRate;
		SimpleSlider.value = cuteRate == 0 ? 1 : simpleRate;
		VividSlider.value = cuteRate == 0 ? 1 : vividRate;
		// ShowRateValue then moves every slider to 3 and fills the value labels.
		ShowRateValue();

		FashionTitleInputField.text = FashionShowData.title;
		FashionContentInputField.text = FashionShowData.content;
		// The localized heading has its TransferLabel.Value placeholder replaced with the author's
		// nickname.
		RecommendTitle.text = Language.GetStr(LanguageLabel.UI__Pg_RecommendTitle).Replace(TransferLabel.Value, FashionShowData.playerNickName);
		// The page always starts with the rate button hidden and the sliders locked; EnterRateMode
		// may show the rate button again.
		HideRateButton();
		DisableRatePanel();

		// Old rows go back to ResourceManager before the list is replaced, so grid objects are
		// reused instead of piling up.
		for (int i = 0; i < CloseItems.Count; i++)
		{
			ResourceManager.Save(CloseItems[i].Transform);
		}
		CloseItems = new List<FashionShowCloseItem>();
		// Items that are Unavailable, have null Sprites or use the "Empty" armature get no row, so
		// the buy-all loops never touch them. UpdateTotalCost still receives the full CloseIDs
		// list.
		foreach (int closeID in CloseIDs)
		{
			if (PlayerManager.CloseItemDictionary[closeID].Unavailable)
			{
				continue;
			}
			if(PlayerManager.CloseItemDictionary[closeID].Sprites == null)
			{
				continue;
			}
			if(PlayerManager.CloseItemDictionary[closeID].ArmatureName == "Empty")
			{
				continue;
			}
			Transform FashionShowCloseItemTs = ResourceManager.Get(ResourceLabel.FashionShowCloseItem, Folder.UI, false, FashionShowCloseGrid, false, ObjType.FashionShowCloseItem);
			FashionShowCloseItem FashionShowCloseItem = new FashionShowCloseItem();
			FashionShowCloseItem.Init(closeID, FashionShowCloseItemTs);
			CloseItems.Add(FashionShowCloseItem);
		}
	}

	/// <summary>
	/// Puts every slider at 3 and shows each category's average to one decimal, or "--" while its
	/// summed score is 0. For example, a rate of 3.76 shows as "3.8". If setting value raises
	/// onValueChanged, as Unity's Slider does, the handler writes the slider number into the same
	/// label, so the label lines must come after the slider lines.
	/// </summary>
	private static void ShowRateValue()
	{
		CuteSlider.value = 3;
		GlorySlider.value = 3;
		GraceSlider.value = 3;
		SimpleSlider.value = 3;
		VividSlider.value = 3;
		CuteValue.text = FashionShowData.cuteScore == 0 ? "--" : FashionShowData.GetCuteRate().ToString("0.0");
		GloryValue.text = FashionShowData.gloryScore == 0 ? "--" : FashionShowData.GetGloryRate().ToString("0.0");
		GraceValue.text = FashionShowData.graceScore == 0 ? "--" : FashionShowData.GetGraceRate().ToString("0.0");
		SimpleValue.text = FashionShowData.simpleScore == 0 ? "--" : FashionShowData.GetSimpleRate().ToString("0.0");
		VividValue.text = FashionShowData.vividScore == 0 ? "--" : FashionShowData.GetVividRate().ToString("0.0");
	}

	/// <summary>
	/// The one-time handler is registered before the fade starts, so the page slides in only once
	/// the dressing room panel has finished fading out.
	/// </summary>
	private static void TransitPanel()
	{
		PlayerManager.Player.PlayFadeOutAnim();
		ChangeDressPanel.GetTweenCG().AddEventOnetime(EventType.BackwardFinish, delegate
		{
			Panel.TweenForVec();
		});
		ChangeDressPanel.TweenBacCG();
	}

	/// <summary>
	/// Owner view with editable title and text. A showId of -1 marks a show that is not yet saved
	/// on the server, so it has nothing to delete. Rows cannot be clicked, and the cost total
	/// includes items already bought.
	/// </summary>
	private static void EnterEditMode()
	{
		FashionTitleInputField.interactable = true;
		FashionContentInputField.interactable = true;
		if (FashionShowData.showId == -1)
		{
			DeleteButton.SetActive(false);
		}
		else
		{
			DeleteButton.SetActive(true);
		}
		SaveButton.SetActive(true);
		ResetButton.SetActive(true);
		PraiseButton.SetActive(false);
		ShareButton.SetActive(false);
		CommentButton.SetActive(false);
		DisplayEditButton.SetActive(false);
		FashionTitleEditButton.SetActive(true);
		FashionContentEditButton.SetActive(true);
		FashionTitleInputField.SetActive(true);
		FashionContentInputField.SetActive(true);
		BuyAllButton.SetActive(false);
		foreach (FashionShowCloseItem FashionShowCloseItem in CloseItems)
		{
			FashionShowCloseItem.BoxButton.interactable = false;
            FashionShowCloseItem.Text.SetActive(false);
		}
		UpdateTotalCost(false);
	}

	/// <summary>
	/// Viewer view. The rate button shows only when this player has not rated the show and does not
	/// own it.
	/// </summary>
	private static void EnterRateMode()
	{
		FashionTitleInputField.interactable = false;
		FashionContentInputField.interactable = false;
		DeleteButton.SetActive(false);
		SaveButton.SetActive(false);
		ResetButton.SetActive(false);
		PraiseButton.SetActive(true);
		RefreshPraiseButton();
		ShareButton.SetActive(true);
		CommentButton.SetActive(true);
		DisplayEditButton.SetActive(BelongSelf);
		FashionTitleEditButton.SetActive(false);
		FashionContentEditButton.SetActive(false);
		FashionTitleInputField.SetActive(false);
		FashionContentInputField.SetActive(false);

		if (!FashionShowData.rated && FashionShowData.playerId != HttpManager.GetPlayerId())
		{
			ShowRateButton();
		}
		// Despite its name, this becomes true when at least one row's item is not yet bought, so
		// Buy All shows only when something is left to buy. Unbought rows become clickable and
		// bought rows show their label.
		bool isAnyBought = false;
		foreach (FashionShowCloseItem FashionShowCloseItem in CloseItems)
		{
			if (FashionShowCloseItem.CloseItem.IsBought)
			{
				FashionShowCloseItem.Text.SetActive(true);
			}
			else
			{
				FashionShowCloseItem.Text.SetActive(false);
				FashionShowCloseItem.BoxButton.interactable = true;
				isAnyBought = true;
			}
		}
		if (isAnyBought)
		{
			BuyAllButton.SetActive(true);
		}
		else
		{
			BuyAllButton.SetActive(false);
		}
		// The cost total here leaves out items already bought, matching what Buy All would charge.
		UpdateTotalCost(true);
	}

	/// <summary>
	/// Three exits. In edit mode entered from rate mode, the page stays open and switches back to
	/// rate mode. In the home page case, the display player is moved back to scene display and
	/// destroyed, and the home side panel opens after the slide-out. Otherwise the main player
	/// fades back in and the dressing room panel fades in after the slide-out.
	/// </summary>
	public static void HidePanel()
	{
		if (LeaveToRateMode)
		{
			EnterRateMode();
			LeaveToRateMode = false;
		}
		else
		{
			if (LeaveToHomePage)
			{
				DisplayPlayer.DisplayInScene();
				GameObject.DestroyImmediate(DisplayPlayer.gameObject);
				Panel.GetTweenVec().AddEventOnetime(EventType.BackwardFinish, delegate
				{
					FashionShowHomePage.ShowSidePanel();
				});
				Panel.TweenBacVec();
				LeaveToHomePage = false;
			}
			else
			{
				GameObject.DestroyImmediate(DisplayPlayer.gameObject);
				PlayerManager.Player.PlayFadeInAnim();
				Panel.GetTweenVec().AddEventOnetime(EventType.BackwardFinish, delegate
				{
					ChangeDressPanel.TweenForCG();
				});
				Panel.TweenBacVec();
			}
		}
	}

	/// <summary>
	/// CloseItem.GetTotalBuyCost returns one entry per currency. Only the Coin and Diamond entries
	/// are used; each is stored for OnBuyAllButtonClick and ShowBuyTip and shown in short form.
	/// </summary>
	public static void UpdateTotalCost(bool excludeBought)
	{
		List<KV<Current, KV<int, double>>> totalBuyCost = CloseItem.GetTotalBuyCost(excludeBought, CloseIDs);
		foreach (KV<Current, KV<int, double>> kv in totalBuyCost)
		{
			if (kv.Key == Current.Coin)
			{
				TotalCoin = kv.Value;
			}
			if (kv.Key == Current.Diamond)
			{
				TotalDiamond = kv.Value;
			}
		}
		CloseTotalCoinText.text = TotalCoin.Value.ShrinkBigNumberStr();
		CloseTotalDiamondText.text = TotalDiamond.Value.ShrinkBigNumberStr();
	}

	private static void OnReturnButtonClick()
	{
		AudioManager.PlayClip(ResourceLabel.BtnClip);
		HidePanel();
	}

	/// <summary>
	/// Toggles the praise locally first: for example, praised false with count 5 becomes true with
	/// 6, and a second click goes back to false with 5. The page button and closeCell are refreshed
	/// before the request is sent, and the request has null callbacks, so the local count is never
	/// checked against the server.
	/// </summary>
	private static void OnPraiseButtonClick()
	{
		AudioManager.PlayClip(ResourceLabel.BtnClip);
		FashionShowData.praised = !FashionShowData.praised;
		if (FashionShowData.praised)
		{
			FashionShowData.praiseCnt += 1;
		}
		else
		{
			FashionShowData.praiseCnt -= 1;
		}
		RefreshPraiseButton();
		closeCell.RefreshPraiseButton();
		PraiseShowHttp.Praise(HttpManager.GetPlayerId(), FashionShowData.showId, null, null);
	}

	/// <summary>
	/// A praised show gets a pink button with white text; an unpraised show gets a white button
	/// with blue text.
	/// </summary>
	private static void RefreshPraiseButton()
	{
		if (FashionShowData.praised)
		{
			PraiseButton.image.color = Lib.Pink;
			PraiseText.color = Color.white;
		}
		else
		{
			PraiseButton.image.color = Color.white;
			PraiseText.color = Lib.PraiseTextBlue;
		}
		PraiseText.text = FashionShowData.praiseCnt.ToString();
	}

	private static void OnCommentButtonClick()
	{
		AudioManager.PlayClip(ResourceLabel.BtnClip);
		FashionShowCommentPanel.ShowPanel(FashionShowData);
	}

	private static void OnShareButtonClick()
	{
		AudioManager.PlayClip(ResourceLabel.BtnClip);
	}

	/// <summary>
	/// Setting LeaveToRateMode makes Return, through HidePanel, go back to rate mode instead of
	/// closing.
	/// </summary>
	private static void OnDisplayEditButtonClick()
	{
		AudioManager.PlayClip(ResourceLabel.BtnClip);
		LeaveToRateMode = true;
		EnterEditMode();
	}

	/// <summary>
	/// Checks run in order: empty title, empty text, sensitive word in the title, sensitive word in
	/// the text, then no change from the saved values. The first check that fails shows its bubble
	/// and stops. The save is built on a copy, so FashionShowData changes only in the success
	/// callbacks.
	/// </summary>
	private static void OnSaveButtonClick()
	{
		AudioManager.PlayClip(ResourceLabel.BtnClip);
		if (string.IsNullOrEmpty(FashionTitleInputField.text))
		{
			Bubble.Show(null, Language.GetStr(LanguageLabel.UI__Pg_EmptyTitle));
			return;
		}
		if (string.IsNullOrEmpty(FashionContentInputField.text))
		{
			Bubble.Show(null, Language.GetStr(LanguageLabel.UI__Pg_EmptyContent));
			return;
		}
		if (StringFilter.ContainSensitiveWord(FashionTitleInputField.text))
		{
			Bubble.Show(null, Language.GetStr(LanguageLabel.UI__Pg_BadTitle));
			return;
		}
		if (StringFilter.ContainSensitiveWord(FashionContentInputField.text))
		{
			Bubble.Show(null, Language.GetStr(LanguageLabel.UI__Pg_BadContent));
			return;
		}
		if (FashionShowData.title == FashionTitleInputField.text && FashionShowData.content == FashionContentInputField.text)
		{
			Bubble.Show(null, Language.GetStr(LanguageLabel.UI__Pg_RepeatData));
			return;
		}
		// Stays disabled until one of the four callbacks runs, which blocks a second save while a
		// request is pending.
		SaveButton.interactable = false;
		GetFashionShowData newData = new GetFashionShowData(FashionShowData);
		newData.title = FashionTitleInputField.text;
		newData.content = FashionContentInputField.text;
		// A show with showId -1 has never been saved, so it is added; any other show is modified.
		if (newData.showId == -1)
		{
			AddShowHttp.Add(newData, OnAddSucceedCallback, OnAddFailedCallback);
		}
		else
		{
			ModifyShowHttp.Modify(newData, OnModifySucceedCallback, OnModifyFailedCallback);
		}
	}

	private static void OnAddFailedCallback()
	{
		SaveButton.interactable = true;
		Bubble.Show(null, Language.GetStr(LanguageLabel.UI__Pg_SaveFailed));
	}

	/// <summary>
	/// Taking the server showId means later saves on this page go through Modify, and Delete
	/// becomes available. Recording the time starts the create cooldown.
	/// </summary>
	private static void OnAddSucceedCallback(object obj)
	{
		GetFashionShowData response = (GetFashionShowData)obj;
		FashionShowData.showId = response.showId;
		FashionShowData.title = response.title;
		FashionShowData.content = response.content;
		SaveButton.interactable = true;
		Bubble.Show(null, Language.GetStr(LanguageLabel.UI__Pg_SaveSucceed));
		DeleteButton.SetActive(true);
		lastCreateDateTime = DateTime.Now;
	}

	private static void OnModifyFailedCallback()
	{
		SaveButton.interactable = true;
		Bubble.Show(null, Language.GetStr(LanguageLabel.UI__Pg_SaveFailed));
	}

	private static void OnModifySucceedCallback(object obj)
	{
		GetFashionShowData response = (GetFashionShowData)obj;
		FashionShowData.title = response.title;
		FashionShowData.content = response.content;
		SaveButton.interactable = true;
		Bubble.Show(null, Language.GetStr(LanguageLabel.UI__Pg_SaveSucceed));
	}

	/// <summary>
	/// Puts back the last saved title and text, dropping unsaved edits.
	/// </summary>
	private static void OnResetButtonClick()
	{
		AudioManager.PlayClip(ResourceLabel.BtnClip);
		FashionTitleInputField.text = FashionShowData.title;
		FashionContentInputField.text = FashionShowData.content;
	}

	private static void OnDeleteButtonClick()
	{
		Bubble.Show(null, Language.GetStr(LanguageLabel.UI__Pg_DeleteWarning), null, null, delegate
		{
			// When edit mode was entered from rate mode, the first call returns to rate mode and the
			// second closes the panel.
			if (LeaveToRateMode) { HidePanel(); } HidePanel();
			// FashionShowData is not changed by HidePanel, so the delete request still carries the
			// showId of the show that was on screen.
			long playerId = HttpManager.GetPlayerId();
			DeleteShowHttp.Delete(playerId, FashionShowData.showId, null, null);
		});
	}

	/// <summary>
	/// Recomputes the totals without bought items, then checks coin and diamond against the balance
	/// in that order before asking for confirmation.
	/// </summary>
	private static void OnBuyAllButtonClick()
	{
		UpdateTotalCost(true);
		if(TotalCoin.Value > Manager.Coin)
		{
			Bubble.Show(null, Language.GetStr(LanguageLabel.Common__ShortCoin));
			return;
		}
		if(TotalDiamond.Value > Manager.Diamond)
		{
			Bubble.Show(null, Language.GetStr(LanguageLabel.Common__ShortDiamond));
			return;
		}
		ShowBuyTip();
	}

	/// <summary>
	/// After confirmation, coin and diamond are charged by two separate Pay calls, and both calls
	/// use the same success callback.
	/// </summary>
	private static void ShowBuyTip()
	{
		Bubble.Show(null, Language.GetStr(LanguageLabel.UI__Pi_BuyAllTip), null, null, delegate
		{
			Manager.Pay(string.Empty, TotalCoin.Value, Current.Coin, OnBuyAllSucceedCallback, StaticsManager.ItemID.解锁服装, StaticsManager.ConsumeModule.Charge, false, false, null, TotalCoin.Key);
			Manager.Pay(string.Empty, TotalDiamond.Value, Current.Diamond, OnBuyAllSucceedCallback, StaticsManager.ItemID.解锁服装, StaticsManager.ConsumeModule.Charge, false, false, null, TotalDiamond.Key);
		});
	}

	/// <summary>
	/// Only the first unbought item in a run gets pop = true; later ones get false. Each item
	/// bought shows its label.
	/// </summary>
	private static void OnBuyAllSucceedCallback()
	{
		bool pop = true;
		foreach (FashionShowCloseItem FashionShowCloseItem in CloseItems)
		{
			if(!FashionShowCloseItem.CloseItem.IsBought)
			{
				FashionShowCloseItem.CloseItem.OnBuySucceed(pop);
				pop = false;
			    FashionShowCloseItem.Text.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Opens rating: the rate button hides, and EnableRatePanel resets and unlocks the sliders.
	/// </summary>
	private static void OnRateButtonClick()
	{
		HideRateButton();
		AudioManager.PlayClip(ResourceLabel.BtnClip);
		EnableRatePanel();
	}

	/// <summary>
	/// A rate is submitted only after every category has been moved from its "--" state. It is then
	/// sent, the sliders lock, and the labels show the new local averages. The rate button is not
	/// shown again.
	/// </summary>
	private static void OnSubmitRateClick()
	{
		if (!IsRateChanged())
		{
			Bubble.Show(null, Language.GetStr(LanguageLabel.UI__Pg_RateDidntChange));
			return;
		}
		SubmitRate();
		AudioManager.PlayClip(ResourceLabel.BtnClip);
		DisableRatePanel();
		ShowRateValue();
	}

	/// <summary>
	/// Slider values are cast to int, which truncates: a value of 3.7 is sent as 3. The same
	/// numbers are added to the local score sums and scoreCnt grows by one, so ShowRateValue can
	/// show new averages without waiting for the server.
	/// </summary>
	private static void SubmitRate()
	{
		ShowRateData showRateData = new ShowRateData();
		showRateData.showId = FashionShowData.showId;
		showRateData.playerId = HttpManager.GetPlayerId();
		showRateData.cuteRate = (int)CuteSlider.value;
		showRateData.vividRate = (int)VividSlider.value;
		showRateData.simpleRate = (int)SimpleSlider.value;
		showRateData.graceRate = (int)GraceSlider.value;
		showRateData.gloryRate = (int)GlorySlider.value;
		RateShowHttp.Rate(showRateData, null, null);
		FashionShowData.cuteScore += showRateData.cuteRate;
		FashionShowData.vividScore += showRateData.vividRate;
		FashionShowData.simpleScore += showRateData.simpleRate;
		FashionShowData.graceScore += showRateData.graceRate;
		FashionShowData.gloryScore += showRateData.gloryRate;
		FashionShowData.scoreCnt++;
	}

	/// <summary>
	/// EnableRatePanel puts "--" in every value label, and a slider change replaces its label with
	/// a number. So this is true only once every category has been moved, even if a slider is moved
	/// back to 0, which then reads "0".
	/// </summary>
	private static bool IsRateChanged()
	{
		if (CuteValue.text == "--") { return false; }
		if (VividValue.text == "--") { return false; }
		if (GloryValue.text == "--") { return false; }
		if (GraceValue.text == "--") { return false; }
		if (SimpleValue.text == "--") { return false; }
		return true;
	}

	/// <summary>
	/// Cancels a rate in progress: the rate button and its pulse return, the sliders lock, and the
	/// stored averages are shown again.
	/// </summary>
	private static void OnResetRateClick()
	{
		ShowRateButton();
		AudioManager.PlayClip(ResourceLabel.BtnClip);
		DisableRatePanel();
		ShowRateValue();
	}

	private static void ShowRateButton()
	{
		RateButton.SetActive(true);
		rateButtonAnim.Resume();
	}

	private static void HideRateButton()
	{
		RateButton.SetActive(false);
		rateButtonAnim.Pause();
	}

	/// <summary>
	/// Sliders start at 0 with "--" labels so IsRateChanged can tell which categories are still
	/// unset. If setting value raises onValueChanged, the "--" lines must follow the value lines,
	/// or the handlers would overwrite them with "0".
	/// </summary>
	private static void EnableRatePanel()
	{
		SubmitRateButton.SetActive(true);
		ResetRateButton.SetActive(true);
		CuteSliderBg.SetActive(true);
		GlorySliderBg.SetActive(true);
		GraceSliderBg.SetActive(true);
		SimpleSliderBg.SetActive(true);
		VividSliderBg.SetActive(true);

		CuteSlider.interactable = true;
		GlorySlider.interactable = true;
		GraceSlider.interactable = true;
		SimpleSlider.interactable = true;
		VividSlider.interactable = true;

		CuteSlider.value = 0;
		GlorySlider.value = 0;
		SimpleSlider.value = 0;
		VividSlider.value = 0;
		GraceSlider.value = 0;

		CuteValue.text = "--";
		GloryValue.text = "--";
		GraceValue.text = "--";
		SimpleValue.text = "--";
		VividValue.text = "--";
	}

	/// <summary>
	/// Only hides and locks the controls; slider values and labels are left for ShowRateValue to
	/// set.
	/// </summary>
	private static void DisableRatePanel()
	{
		SubmitRateButton.SetActive(false);
		ResetRateButton.SetActive(false);
		CuteSliderBg.SetActive(false);
		GlorySliderBg.SetActive(false);
		GraceSliderBg.SetActive(false);
		SimpleSliderBg.SetActive(false);
		VividSliderBg.SetActive(false);

		CuteSlider.interactable = false;
		GlorySlider.interactable = false;
		GraceSlider.interactable = false;
		SimpleSlider.interactable = false;
		VividSlider.interactable = false;
	}

	/// <summary>
	/// Writes the value with no decimals to both the floating rate text and the category label; for
	/// example, 4.0 becomes "4".
	/// </summary>
	private static void OnCuteSliderValueChange(float value)
	{
		CuteRateText.text = value.ToString("0");
		CuteValue.text = value.ToString("0");
	}

	/// <summary>
	/// The floating rate background is visible only while the pointer is held on the slider.
	/// </summary>
	private static void OnCuteSliderSelect()
	{
		CuteRateBackground.SetActive(true);
	}

	private static void OnCuteSliderDeselect()
	{
		CuteRateBackground.SetActive(false);
	}

	private static void OnGraceSliderValueChange(float value)
	{
		GraceRateText.text = value.ToString("0");
		GraceValue.text = value.ToString("0");
	}

	private static void OnGraceSliderSelect()
	{
		GraceRateBackground.SetActive(true);
	}

	private static void OnGraceSliderDeselect()
	{
		GraceRateBackground.SetActive(false);
	}

	private static void OnVividSliderValueChange(float value)
	{
		VividRateText.text = value.ToString("0");
		VividValue.text = value.ToString("0");
	}

	private static void OnVividSliderSelect()
	{
		VividRateBackground.SetActive(true);
	}

	private static void OnVividSliderDeselect()
	{
		VividRateBackground.SetActive(false);
	}

	private static void OnSimpleSliderValueChange(float value)
	{
		SimpleRateText.text = value.ToString("0");
		SimpleValue.text = value.ToString("0");
	}

	private static void OnSimpleSliderSelect()
	{
		SimpleRateBackground.SetActive(true);
	}

	private static void OnSimpleSliderDeselect()
	{
		SimpleRateBackground.SetActive(false);
	}

	private static void OnGlorySliderValueChange(float value)
	{
		GloryRateText.text = value.ToString("0");
		GloryValue.text = value.ToString("0");
	}

	private static void OnGlorySliderSelect()
	{
		GloryRateBackground.SetActive(true);
	}

	private static void OnGlorySliderDeselect()
	{
		GloryRateBackground.SetActive(false);
	}

	/// <summary>
	/// Both fashion show entry buttons are shown only from TutorialManager.FashionShowTutorialLevel
	/// upward.
	/// </summary>
	private static void OnLevelChange(int level)
	{
		if (level >= TutorialManager.FashionShowTutorialLevel)
		{
			GardenFashionShowButtonParent.SetActive(true);
			DressroomFashionShowButton.SetActive(true);
		}
		else
		{
			GardenFashionShowButtonParent.SetActive(false);
			DressroomFashionShowButton.SetActive(false);
		}
	}

	/// <summary>
	/// Creation is limited to once every 300 seconds after a successful add. For example, with 120
	/// seconds elapsed, the warning's %NUM% becomes "180" and nothing opens. Otherwise a new
	/// unsaved show with showId -1, zero scores and empty text is built from the items the player
	/// wears now and opened in edit mode.
	/// </summary>
	private static void OnDressroomFashionShowButtonClick()
	{
        double createFashionShowCD = 300;
        double timeElapsedBetweenLastCreate = DateTime.Now.Subtract(lastCreateDateTime).TotalSeconds;
        if (timeElapsedBetweenLastCreate < createFashionShowCD)
        {
            Bubble.Show(null, Language.GetStr(LanguageLabel.UI__Pg_CrateTimeLimitWarning).Replace("%NUM%", (createFashionShowCD - timeElapsedBetweenLastCreate).ToString("0")));
            return;
        }
        AudioManager.PlayClip(ResourceLabel.BtnClip);
		GetFashionShowData data = new GetFashionShowData();
		data.showId = -1;
		data.cuteScore = 0;
		data.gloryScore = 0;
		data.graceScore = 0;
		data.simpleScore = 0;
		data.vividScore = 0;
		data.title = string.Empty;
		data.content = string.Empty;
		data.playerId = HttpManager.GetPlayerId();
		data.playerNickName = NickNameManager.NickName;
		List<int> currentChangableDressIDs = PlayerManager.Player.GetCurrentChangableDressIDs();
		data.SetCloseIds(currentChangableDressIDs);
		ShowEditPanel(data);
	}
}

/*
 * Drives the game's spending, store packs, ad chest, sharing, minigames and onboarding tutorial
 * end to end by clicking buttons and advancing time, rather than by calling internals. Each test
 * first writes a save through PlayWorld.Boot's XML callback. It then calls PlayWorld.Economy, and
 * for minigame tests also PlayWorld.Init on the two panel managers, before it touches any UI.
 * Host.RunFor, Host.Run, Host.RunUntil and PlayWorld.Wait advance time so tweens, timers and
 * server replies can settle before each assertion. All three classes derive from PlayPayTest,
 * which supplies the Level, Click and Serve helpers used here.
 */
using System;
using System.Xml;
using cn.sharesdk.unity3d;
using EngineHost;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class PlayPayTests : PlayPayTest
{
	[Fact]
	public void PayTakesCoinsOrDiamondsOnlyWhenThereAreEnoughAndAShortfallLeadsToTheShop()
	{
		// The save starts with 100 coins and 5 diamonds.
		PlayWorld.Boot(save =>
		{
			PlayWorld.Node(save, PlayerConfigLabel.Coin, "100");
			PlayWorld.Node(save, PlayerConfigLabel.Diamond, "5");
			Level(save, 1);
		});
		PlayWorld.Economy();
		// A shortfall sends the player to the shop, so the ScrollRect gets its grid as content
		// before any pay call.
		ResourceManager.Get<ScrollRect>(CanvasLabel.Fc_Scrr).content = (RectTransform)ResourceManager.Get(CanvasLabel.Fc_Grid);
		int paid = 0;
		// Paying 60 from 100 succeeds, calls the callback once and leaves 40 coins. The second
		// call, with the trailing false, finds only 40 coins, so it neither pays nor calls back.
		Manager.Pay("", 60, Current.Coin, () => paid++, StaticsManager.ItemID.None, StaticsManager.ConsumeModule.None);
		Manager.Pay("", 60, Current.Coin, () => paid++, StaticsManager.ItemID.None, StaticsManager.ConsumeModule.None, false);
		Assert.Equal(new[] { 1d, 40d }, new[] { paid, Manager.Coin });
		// The failed coin payment leaves the short-coin message in the bubble.
		Assert.Equal(Language.GetStr(LanguageLabel.Common__ShortCoin), Bubble.Lab3.text);
		// Asking for 6 diamonds against 5 fails, and the bubble then offers to navigate for
		// diamonds instead.
		Manager.Pay("", 6, Current.Diamond, () => paid++, StaticsManager.ItemID.None, StaticsManager.ConsumeModule.None);
		Assert.Equal(Language.GetStr(LanguageLabel.Common__NavigateDiamond), Bubble.Lab3.text);
		Host.RunFor(1);
		Assert.True(ResourceManager.Get<Button>(CanvasLabel.F_Store).interactable);
		// Confirming that bubble goes to the store, which leaves the F_Store button
		// non-interactable once the one-second transition has run.
		Bubble.Confirm.onClick.Invoke();
		Host.RunFor(1);
		Assert.False(ResourceManager.Get<Button>(CanvasLabel.F_Store).interactable);
		double coin = Manager.Coin;
		// Exactly 5 diamonds is enough: paid becomes 2, diamonds drop to 0 and TotalSpendDiamond
		// grows by 5. The Free payment of 500 then counts as paid 3 without touching coins.
		Manager.Pay("", 5, Current.Diamond, () => paid++, StaticsManager.ItemID.None, StaticsManager.ConsumeModule.None);
		Manager.Pay("", 500, Current.Free, () => paid++, StaticsManager.ItemID.None, StaticsManager.ConsumeModule.None);
		Assert.Equal(new[] { 3d, coin, 0d, 5d }, new[] { paid, Manager.Coin, Manager.Diamond, Manager.TotalSpendDiamond });
	}

	[Fact]
	public void CashPackIsGrantedOnlyOnceTheStorePaysThenItsRechargeGiftIsHandedOutOnePerConfirm()
	{
		PlayWorld.Boot(save => PlayWorld.Node(save, PlayerConfigLabel.Diamond, "0"));
		Serve();
		// Pack 3 has a gift window that is still open, carrying 100|200, a 4 and a 1. Pack 1's
		// window closed long ago, so buying Pack1 later must show no gift text.
		GameServer.Files.GiftsJson = "[" + Gift(3, "100|200", "0", "4", "1", "2000-01-01", "2099-12-31") + "," + Gift(1, "50", "0", "0", "0", "2000-01-01", "2001-01-01") + "]";
		PlayWorld.Economy();
		// What InitIAP does outside the editor, where the Setting asset names the channel; the editor sets up no store.
		IAPManager.PayChannel = ResourceManager.Load<TextAsset>(ResourceLabel.Setting, Folder.Config).text.ToEnum<PayChannel>();
		IAPManager.InitUnityIAP();
		Pack bag = (Pack)Manager.SkillDictionary["Pack3"];
		double coin = Manager.Coin;

		// No test payment is enabled yet, so the store reports failure: the pack stays at level 0
		// and no diamonds arrive, while the gift manager still finishes initialising.
		bag.button.onClick.Invoke();
		ResourceManager.Get<Button>(CanvasLabel.Fe_Btn).onClick.Invoke();
		Host.Run(2);
		Assert.True(RechargeGiftManager.Inited);
		Assert.Equal(Language.GetStr(LanguageLabel.IAP__PurchaseFail), Bubble.Lab.text);
		Assert.Equal(0, bag.Level);
		Assert.Equal(0, Manager.Diamond);

		// From here on the test store answers every purchase with success.
		StandardPurchasingModule.TestPays = true;
		bag.button.onClick.Invoke();
		ResourceManager.Get<Button>(CanvasLabel.Fe_Btn).onClick.Invoke();
		Assert.Equal(Language.GetStr(LanguageLabel.IAP__PurchaseSuccess), Bubble.Lab.text);
		Assert.Equal(1, bag.Level);
		Assert.Equal(60, Manager.Diamond);
		Text desc = ResourceManager.Get<Text>(CanvasLabel.AB_Description);
		// The gift panel shows the first value of "100|200".
		Assert.Equal("x100", desc.text);
		Host.RunFor(1);
		// The first 100 coins land only after a second has run, not at purchase time.
		Assert.Equal(coin + 100, Manager.Coin);
		Button confirm = ResourceManager.Get<Button>(CanvasLabel.AB_Confirm);
		// Each confirm hands out the next part of the gift, in order: 200 more coins (300 in
		// total), then flower 4 is unlocked, then one extra slot is added and saved as ExtraSlot,
		// and the last confirm fades the panel out.
		confirm.onClick.Invoke();
		Assert.Equal(coin + 300, Manager.Coin);
		confirm.onClick.Invoke();
		Assert.True(GardenManager.GetFlowerInfo(4).Unlock);
		int slots = GardenManager.TotalSlot;
		confirm.onClick.Invoke();
		Assert.Equal(slots + 1, GardenManager.TotalSlot);
		Assert.Equal(1, ConfigManager.GetIntFormConfig(PlayerConfigLabel.ExtraSlot));
		confirm.onClick.Invoke();
		Host.RunFor(1);
		Assert.Equal(0, ResourceManager.Get<CanvasGroup>(CanvasLabel.AB_PanelBK).alpha);

		// Clearing the text lets the final assertion show that Pack1's expired gift writes
		// nothing.
		desc.text = "";
		Pack starter = (Pack)Manager.SkillDictionary["Pack1"];
		starter.button.onClick.Invoke();
		ResourceManager.Get<Button>(CanvasLabel.Fe_Btn).onClick.Invoke();
		Assert.Equal(1, starter.Level);
		Assert.Equal(60 - 30 + 10, Manager.Diamond);
		Assert.Equal("", desc.text);
	}

	[Fact]
	public void AlipayChosenOnThePayCardOrdersFromTheServerAndAFailedAnswerReopensTheCard()
	{
		PlayWorld.Boot();
		Serve();
		PlayWorld.Economy();
		// Ordering goes through the server, so the test waits up to 11 seconds for the connection
		// first.
		Assert.True(PlayWorld.Wait(11, () => HttpManager.IsConnect));
		// InitIAP's branch outside the editor for a Setting of AliPay.
		IAPManager.InitAlipay();
		Pack bag = (Pack)Manager.SkillDictionary["Pack3"];
		bag.button.onClick.Invoke();
		ResourceManager.Get<Button>(CanvasLabel.Fe_Btn).onClick.Invoke();
		Host.RunFor(1);
		CanvasGroup card = ResourceManager.Get<CanvasGroup>(CanvasLabel.AK_PayCard);
		// Convert.ToSingle turns interactable into 1f, so the alpha and the flag can be checked in
		// one array.
		Assert.Equal(new[] { 1f, 1f }, new[] { card.alpha, Convert.ToSingle(card.interactable) });
		ResourceManager.Get<Button>(CanvasLabel.AK_Alipay).onClick.Invoke();
		// After AliPay is chosen, the card is locked while the order is pending, and the pack is
		// not granted yet.
		Host.Run(3);
		Assert.False(card.interactable);
		Assert.Equal(PayChannel.AliPay, IAPManager.PayChannel);
		Assert.Equal(0, bag.Level);
		// The result string passed here is handled as a failure: the fail message shows and the
		// card becomes usable again.
		UnitySingleton<AliplayManager>.Instance.OnPayResult("6001|");
		Assert.Equal(Language.GetStr(LanguageLabel.IAP__PurchaseFail), Bubble.Lab.text);
		Assert.True(card.interactable);
		Assert.Equal(0, bag.Level);
		bag.button.onClick.Invoke();
		ResourceManager.Get<Button>(CanvasLabel.Fe_Btn).onClick.Invoke();
		// A second purchase must not add another handler, so onPayChannelSelect still has exactly
		// one subscriber.
		Assert.Single(PayCard.onPayChannelSelect.GetInvocationList());
	}

	[Fact]
	public void AdChestComesTwentyMinutesAfterTheLastAdAndOpensTheLotteryOnlyWhenTheAdIsWatched()
	{
		// The last ad was 1300 seconds ago, past the twenty minutes in the test name, so a chest
		// is expected within the 21-second wait.
		PlayWorld.Boot(save => PlayWorld.Node(save, PlayerConfigLabel.ADPlayTime, DateTime.Now.AddSeconds(-1300).ToString()));
		Serve();
		// The chest prefab needs a Rigidbody2D and a Chest child before IAPManager can spawn it.
		PlayWorld.Prefab(PlayWorld.Sc(ResourceLabel.ADChest, typeof(Rigidbody2D), PlayWorld.Sc("Chest")));
		PlayWorld.Economy();
		IAPManager.Init();
		Assert.True(PlayWorld.Wait(21, () => IAPManager.ADChests.Count == 1));
		Assert.True(HttpManager.IsConnect);
		ADChest chest = (ADChest)IAPManager.ADChests[0];

		// With no ad result set, watching the ad counts as incomplete: the chest stays and no
		// lottery entries are made.
		chest.OnPointerClick(null);
		Bubble.Confirm.onClick.Invoke();
		Assert.Equal(Language.GetStr(LanguageLabel.IAP__IncompleteAd), Bubble.Lab.text);
		Assert.Single(IAPManager.ADChests);
		Assert.Empty(Lottery.TempLotteryList);

		UnityEngine.Advertisements.Advertisement.TestResult = UnityEngine.Advertisements.ShowResult.Finished;
		chest.OnPointerClick(null);
		Bubble.Confirm.onClick.Invoke();
		// A finished ad removes the chest, queues three lottery entries, counts one ad, and stamps
		// ADPlayTime with the server's current time.
		Assert.Empty(IAPManager.ADChests);
		Assert.Equal(3, Lottery.TempLotteryList.Count);
		Assert.Equal(1, Manager.PlayADsAmt);
		Assert.Equal(HttpManager.CurrentDateTime.ToString(), ConfigManager.GetStringFormConfig(PlayerConfigLabel.ADPlayTime));
		// Because ADPlayTime was just reset, another 21 seconds must not bring a new chest.
		PlayWorld.Wait(21);
		Assert.Empty(IAPManager.ADChests);
	}

	[Fact]
	public void ShareCountsOnlyWhenTheSdkAnswersSuccessAndTheEditorHasNoSdk()
	{
		PlayWorld.Boot();
		PlayWorld.Economy();
		// Without an SDK, the share button is disabled, and invoking it anyway counts no share.
		Assert.False(ResourceManager.Get<Button>(CanvasLabel.L_ShareBtn).interactable);
		ResourceManager.Get<Button>(CanvasLabel.L_ShareBtn).onClick.Invoke();
		Assert.Equal(0, Manager.ShareAmt);

		// What InitShareSDK does on a phone; the editor sets up no SDK.
		IAPManager.ShareSdk = PlayWorld.Game.AddComponent<ShareSDK>();
		// SDK responses are routed to ShareCallback, the same way InitShareSDK wires it.
		IAPManager.ShareSdk.shareHandler = IAPManager.ShareCallback;
		// Before TestState is set, the SDK's answer is treated as a failure.
		ResourceManager.Get<Button>(CanvasLabel.L_ShareBtn).onClick.Invoke();
		Assert.Equal(0, Manager.ShareAmt);
		Assert.Equal(Language.GetStr(LanguageLabel.Common__ShareFail), Bubble.Lab.text);
		ShareSDK.TestState = ResponseState.Success;
		// P_Share is hidden first, so the later check proves that a successful share shows it
		// again.
		ResourceManager.SetActive(CanvasLabel.P_Share, false);
		IAPManager.Share("shot.png", "look");
		Assert.Equal(1, Manager.ShareAmt);
		Assert.Equal(Language.GetStr(LanguageLabel.Common__ShareSuccess), Bubble.Lab.text);
		Assert.True(ResourceManager.Get(CanvasLabel.P_Share).gameObject.activeSelf);
		// After the share, ImagePath ends up null.
		Assert.Null(IAPManager.ImagePath);
	}

	static string Gift(int pack, string coin, string diamond, string flower, string slot, string start, string end)
	{
		// Builds one gift record: coin goes into g, diamond into d, flower into f and slot into s,
		// while p, c and a are fixed at "0". Arguments are concatenated without escaping, so they
		// must not contain quotes.
		return "{\"packid\":" + pack + ",\"g\":\"" + coin + "\",\"d\":\"" + diamond + "\",\"p\":\"0\",\"f\":\"" + flower + "\",\"c\":\"0\",\"s\":\"" + slot + "\",\"a\":\"0\",\"starttime\":\"" + start + "\",\"endtime\":\"" + end + "\"}";
	}
}

/// <summary>
/// Covers how each minigame type starts, scores, pays its award and cools down, including the
/// panels for a respin and for skipping the cooldown.
/// </summary>
public class PlayMinigameTests : PlayPayTest
{
	static void Garden(string flowers = "0 1 2 3", string newFlower = "0", Action<XmlElement> save = null)
	{
		PlayWorld.Boot(root =>
		{
			PlayWorld.Node(root, PlayerConfigLabel.FlowerList, flowers);
			// Gives every listed flower an amount of 1, so the default "0 1 2 3" produces "1 1 1
			// 1".
			PlayWorld.Node(root, PlayerConfigLabel.FlowerAmtList, string.Join(" ", Array.ConvertAll(flowers.Split(' '), f => "1")));
			PlayWorld.Node(root, PlayerConfigLabel.NewFlowerFlag, newFlower);
			save?.Invoke(root);
		});
		PlayWorld.Economy();
		PlayWorld.Init(PlayWorld.Add<CDMinigamePanelManager>(), PlayWorld.Add<EnterMinigamePanelManager>());
	}

	[Fact]
	public void PunchGameScoresTheRightToolOnTheFirstFlowerThenPaysTheAwardAndCools()
	{
		Garden();
		Click(CanvasLabel.C_MiniGame);
		Assert.Equal(MiniGameType.Punch, MiniGameManager.miniGameType);
		// The first game is Punch, and it starts with 9 idle flowers.
		Assert.Equal(9, MiniGameManager.MinigameIdleFlowerList.Count);
		Click(CanvasLabel.D_Begin);
		Assert.True(PlayWorld.Wait(5, () => MiniGameManager.PunchGameOperateList.Count > 0));
		Assert.True(MiniGameManager.Game);
		Flower first = MiniGameManager.PunchGameOperateList[0];
		// Whichever of Rip and Water the first flower wants, the other one is the wrong tool.
		OpType wrong = first.PunchGameOperateType == OpType.Rip ? OpType.Water : OpType.Rip;
		MiniGameManager.OnPunchGameClick(wrong);
		Assert.True(MiniGameManager.Panalty);
		// While the penalty lasts, even the right tool scores nothing; after 1.2 seconds it lifts,
		// and the same tool then scores 15.
		MiniGameManager.OnPunchGameClick(first.PunchGameOperateType);
		Assert.Equal(0, MiniGameManager.Score);
		PlayWorld.Wait(1.2f);
		Assert.False(MiniGameManager.Panalty);
		MiniGameManager.OnPunchGameClick(first.PunchGameOperateType);
		Assert.Equal(15, MiniGameManager.Score);
		// A flower that has been served goes back to the idle list.
		Assert.Contains(first, MiniGameManager.MinigameIdleFlowerList);

		double coin = Manager.Coin;
		Assert.True(PlayWorld.Wait(45, () => !MiniGameManager.Game));
		Assert.Equal(0.4f, Manager.IncomeBuff, 3);
		// With 15 points, integer math gives 15 * 5 / 10 = 7, and 7 * 1.4 = 9.8 truncates to 9.
		// This matches the 1 + IncomeBuff factor and the coin gain of 9.
		Assert.Equal((int)(15 * 5 / 10 * 1.4f), MiniGameManager.MinigameAward.CoinAward);
		Assert.Equal(coin + 9, Manager.Coin);
		// A rate of 0 means no second star, which the award panel also shows by leaving Da_Star2
		// inactive.
		Assert.Equal(0, MiniGameManager.MinigameAward.Rate);
		Assert.Equal(1, Manager.PlayMinigameAmt);
		// Finishing a game starts a cooldown of between 170 and 300 seconds.
		Assert.InRange(Manager.MinigameCDTimer, 170, 300);
		Host.RunFor(5);
		Assert.Equal("9", ResourceManager.Get<Text>(CanvasLabel.Da_CoinLab).text);
		Assert.False(ResourceManager.Get(CanvasLabel.Da_Star2).gameObject.activeSelf);
		Assert.True(ResourceManager.Get<Button>(CanvasLabel.Da_GetAward).gameObject.activeInHierarchy);
		Click(CanvasLabel.Da_GetAward);
		Host.RunFor(1);
		Assert.Equal(1f, ResourceManager.Get<CanvasGroup>(CanvasLabel.C_Main).alpha);
		// Collecting the award returns to the main canvas and clears the saved minigame type to
		// None.
		Assert.Equal(MiniGameType.None, (MiniGameType)ConfigManager.GetIntFormConfig(PlayerConfigLabel.CurrentMinigameType));
	}

	[Fact]
	public void PanelOffersTheSavedGameAndARespinOnlyForTheIncomeBasedPrice()
	{
		Garden(save: root => Level(root, 1));
		// Builds AC_ScrollPos0 to AC_ScrollPos2 by trimming the trailing 0, and stacks them at y
		// 100, 0 and -100.
		for (int i = 0; i < 3; i++) ResourceManager.Get(CanvasLabel.AC_ScrollPos0.TrimEnd('0') + i).position = new Vector3(0, 100 - 100 * i, 0);
		// At the memory tutorial level, the saved choice may be Punch or Memory.
		Manager.GardenLevel = TutorialManager.MemoryMinigameTutorialLevel;
		Click(CanvasLabel.C_MiniGame);
		Host.RunFor(1);
		Assert.Equal(1f, ResourceManager.Get<CanvasGroup>(CanvasLabel.AC_EnterMinigamePanelMask).alpha);
		MiniGameType saved = (MiniGameType)ConfigManager.GetIntFormConfig(PlayerConfigLabel.CurrentMinigameType);
		Assert.Contains(saved, new[] { MiniGameType.Punch, MiniGameType.Memory });
		Button change = ResourceManager.Get<Button>(CanvasLabel.AC_ChangeButton);
		// 30 coins cannot pay for a respin, so coins stay the same and the button stays enabled.
		Manager.Coin = 30;
		change.onClick.Invoke();
		Assert.Equal(30, Manager.Coin);
		Assert.True(change.interactable);

		Manager.Coin = 100;
		// With 100 coins, the respin costs 42 (leaving 58) and disables the button until the spin
		// settles, within 300 seconds.
		change.onClick.Invoke();
		Assert.Equal(58, Manager.Coin);
		Assert.False(change.interactable);
		Assert.True(Host.RunUntil(() => change.interactable, 300));
		MiniGameType spun = (MiniGameType)ConfigManager.GetIntFormConfig(PlayerConfigLabel.CurrentMinigameType);
		Assert.Contains(spun, new[] { MiniGameType.Punch, MiniGameType.Memory });
		Click(CanvasLabel.AC_ConfirmButton);
		Assert.Equal(spun, MiniGameManager.miniGameType);
	}

	/// <summary>
	/// Each game type scores 20, 40 or 60 per right answer.
	/// </summary>
	[Theory]
	[InlineData(MiniGameType.Memory, 20)]
	[InlineData(MiniGameType.FindSolo, 40)]
	[InlineData(MiniGameType.FindMissing, 60)]
	public void EachGameScoresOnlyTheRightAnswerAndAWrongOnePausesScoring(MiniGameType type, int score)
	{
		Garden(save: root => PlayWorld.Node(root, PlayerConfigLabel.CurrentMinigameType, ((int)type).ToString()));
		// This level makes all three types available, so the saved type can be started.
		Manager.GardenLevel = TutorialManager.FindMissingMinigameTutorialLevel;
		Click(CanvasLabel.C_MiniGame);
		Click(CanvasLabel.AC_ConfirmButton);
		Assert.Equal(type, MiniGameManager.miniGameType);
		Click(CanvasLabel.D_Begin);
		// Each type signals readiness differently: Memory when six flowers have faded, FindSolo
		// when the game flag is set, FindMissing when a correct flower has been picked.
		Func<bool> ready = type == MiniGameType.Memory ? () => MiniGameManager.MemoryGameFadeList.Count == 6
			: type == MiniGameType.FindSolo ? () => MiniGameManager.Game
			: () => MiniGameManager.FindMissingCorrectFlower != null;
		Assert.True(PlayWorld.Wait(15, ready));
		Host.RunFor(0.5f);
		string right, wrong;
		if (type == MiniGameType.Memory)
		{
			// Button names count from 1, so the index is shifted by one. The first entry of the
			// index list is the right answer and the second is a wrong one.
			right = "D_FlowerBtn" + (MiniGameManager.GetMemoryGameButtonIndex(MiniGameManager.FindSoloGameIndexList[0]) + 1);
			wrong = "D_FlowerBtn" + (MiniGameManager.GetMemoryGameButtonIndex(MiniGameManager.FindSoloGameIndexList[1]) + 1);
		}
		else
		{
			string button = type == MiniGameType.FindSolo ? "D_FlowerBtn" : "D_FindMissingGameButton", icon = type == MiniGameType.FindSolo ? "D_FlowerIcon" : "D_FindMissingGameIcon";
			// FindSolo uses buttons 7 to 9 and FindMissing uses buttons 0 to 2.
			int from = type == MiniGameType.FindSolo ? 7 : 0;
			Sprite answer = type == MiniGameType.FindSolo ? GardenManager.GetFlowerInfo(MiniGameManager.FindSoloGameFlowerIDs[0]).Icon : MiniGameManager.FindMissingCorrectFlower.FlowerInfo.Icon;
			// Finds which of the three icons shows the answer sprite.
			int at = Array.FindIndex(new[] { 0, 1, 2 }, i => ResourceManager.Get<Image>(icon + (from + i)).sprite == answer);
			right = button + (from + at);
			// The wrong button is the next one around, so for example an answer at position 2
			// makes position 0 the wrong one.
			wrong = button + (from + (at + 1) % 3);
		}
		// Same penalty pattern as Punch: a wrong answer, then a right answer scores nothing until
		// 1.2 seconds have passed.
		Click(wrong);
		Assert.True(MiniGameManager.Panalty);
		Click(right);
		Assert.Equal(0, MiniGameManager.Score);
		PlayWorld.Wait(1.2f);
		Click(right);
		Assert.Equal(score, MiniGameManager.Score);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void CooldownOpensTheSkipPanelWhereCoinsCutAMinuteAndDiamondsClearIt(bool diamond)
	{
		Garden(save: root =>
		{
			Level(root, 1);
			// A saved MiniTimer of 200 means the game is still cooling down, so the button opens
			// the skip panel instead of a game.
			PlayWorld.Node(root, PlayerConfigLabel.MiniTimer, "200");
		});
		Click(CanvasLabel.C_MiniGame);
		Host.RunFor(0.5f);
		Assert.Equal(MiniGameType.None, MiniGameManager.miniGameType);
		Assert.Equal(1f, ResourceManager.Get<CanvasGroup>(CanvasLabel.AD_CDMinigameMask).alpha);
		// Skipping costs 84 coins to cut one minute, or 5 diamonds to clear the cooldown.
		Assert.EndsWith("84", ResourceManager.Get<Text>(CanvasLabel.AD_CoinCostText).text);
		Assert.EndsWith("5", ResourceManager.Get<Text>(CanvasLabel.AD_DiamondCostText).text);
		ResourceManager.Get<Toggle>(diamond ? CanvasLabel.AD_DiamondToggle : CanvasLabel.AD_CoinToggle).isOn = true;
		// 80 coins and 4 diamonds both fall short, so the timer stays as it was and the minigame
		// button stays enabled.
		Manager.Coin = 80;
		Manager.Diamond = 4;
		float cd = Manager.MinigameCDTimer;
		Click(CanvasLabel.AD_ConfirmButton);
		Assert.Equal(cd, Manager.MinigameCDTimer);
		Assert.True(ResourceManager.Get<Button>(CanvasLabel.C_MiniGame).enabled);

		Manager.Coin = 100;
		Manager.Diamond = 10;
		Click(CanvasLabel.C_MiniGame);
		Click(CanvasLabel.AD_ConfirmButton);
		// Coins take 60 seconds off for 84 (100 to 16), while diamonds set the timer to 0 for 5
		// (10 to 5).
		Assert.Equal(diamond ? 0 : cd - 60, Manager.MinigameCDTimer);
		Assert.Equal(diamond ? new[] { 100d, 5d } : new[] { 16d, 10d }, new[] { Manager.Coin, Manager.Diamond });
		Assert.False(ResourceManager.Get<Button>(CanvasLabel.C_MiniGame).enabled);
		Assert.True(ConfigManager.GetBoolFormConfig(PlayerConfigLabel.MinigameCoolFlag));
		// Waits out the remaining cd - 60 seconds plus one second of margin. The timer may
		// overshoot zero by up to half a second.
		Assert.True(PlayWorld.Wait(cd - 59, () => ResourceManager.Get<Button>(CanvasLabel.C_MiniGame).enabled));
		Assert.InRange(Manager.MinigameCDTimer, -0.5f, 0);
		Click(CanvasLabel.C_MiniGame);
		Assert.Equal(MiniGameType.Punch, MiniGameManager.miniGameType);
	}

	[Fact]
	public void HighScoreEarnsThreeStarsTheBuffedCoinsPlusDropsAndTheOfferedFlower()
	{
		Garden(newFlower: "1");
		Click(CanvasLabel.C_MiniGame);
		// Opening the game clears HaveNewFlowerFlag. A flower that is still locked counts from an
		// amount of 0.
		Assert.False(MinigameAward.HaveNewFlowerFlag);
		FlowerInfo offered = GardenManager.GetFlowerInfo(MinigameAward.UnlockFlowerID);
		int amount = offered.Unlock ? offered.Amount : 0;
		Click(CanvasLabel.D_Begin);
		Assert.True(PlayWorld.Wait(5, () => MiniGameManager.Game));
		Assert.False(ConfigManager.GetBoolFormConfig(PlayerConfigLabel.NewFlowerFlag));
		// Forcing 600 points and drops ahead of the end decides the award: 600 * 5 / 10 = 300,
		// times 1.4 is 420, plus 12 drop coins gives 432.
		MiniGameManager.Score = 600;
		MinigameAward.DropCoin = 12;
		MinigameAward.DropDiamond = 2;
		double coin = Manager.Coin, diamond = Manager.Diamond;
		Assert.True(PlayWorld.Wait(46, () => !MiniGameManager.Game));
		MinigameAward award = MiniGameManager.MinigameAward;
		// A rate of 2 is the three-star result.
		Assert.Equal(2, award.Rate);
		Assert.Equal((int)(600 * 5 / 10 * 1.4f + 12), award.CoinAward);
		Assert.Equal(coin + award.CoinAward, Manager.Coin);
		Assert.InRange(award.DiamondAward, 2, 5);
		Assert.Equal(diamond + award.DiamondAward, Manager.Diamond);
		Assert.Equal(amount + 1, offered.Amount);
		// Paying out the award resets both drop counters to zero.
		Assert.Equal(new[] { 0, 0 }, new[] { MinigameAward.DropCoin, MinigameAward.DropDiamond });
	}
}

/// <summary>
/// Covers onboarding steps, the payment waivers they grant, and the memory minigame tutorial.
/// </summary>
public class PlayTutorialTests : PlayPayTest
{
	static void Tutorials(int onboardingStep)
	{
		PlayWorld.Boot(save =>
		{
			// Any step above 0 also marks onboarding as active. The save holds only flower 1.
			PlayWorld.Node(save, PlayerConfigLabel.NewplayerTutorial, onboardingStep > 0 ? "1" : "0");
			PlayWorld.Node(save, PlayerConfigLabel.NewplayerTutorialIndex, onboardingStep.ToString());
			PlayWorld.Node(save, PlayerConfigLabel.FlowerList, "1");
			PlayWorld.Node(save, PlayerConfigLabel.FlowerAmtList, "1");
		});
		// The static index is set as well, not only the saved node.
		TutorialManager.NewplayerTutorialIndex = onboardingStep;
		GameObject mask = PlayWorld.Sc(TutorialLabel.TutorialMask);
		// The mask's renderer gets a default sprite material before the tutorial prefab is built
		// from it.
		mask.GetComponent<Renderer>().sharedMaterial = new Material(Shader.Find("Sprites/Default"));
		PlayWorld.Prefab(PlayWorld.Sc(ResourceLabel.Tutorial, PlayWorld.Sc(TutorialLabel.PlayerBk1), PlayWorld.Sc(TutorialLabel.PlayerBk2), PlayWorld.Sc(TutorialLabel.PlayerBk3),
			mask, PlayWorld.Sc(TutorialLabel.TutorialCollider), PlayWorld.Sc("ArrowParent")));
		ResourceManager.Get(CanvasLabel.F_PosTra).position = new Vector3(0, 100, 0);
		PlayWorld.Add<TutorialManager>();
		PlayWorld.Economy();
		PlayWorld.Init(PlayWorld.Add<CDMinigamePanelManager>(), PlayWorld.Add<EnterMinigamePanelManager>());
		// Puts H_UIFlashLight under H_UIFlash.
		PlayWorld.Nest(CanvasLabel.H_UIFlashLight, CanvasLabel.H_UIFlash);
	}

	[Fact]
	public void OnboardingLeadsFromTheFirstMinigameToPlantingTheFirstFlower()
	{
		Tutorials(2);
		Host.RunFor(1);
		Assert.Contains(ResourceManager.Get(CanvasLabel.C_MiniGame), Tutorial.HighLightList);
		Click(CanvasLabel.C_MiniGame);
		Assert.Equal(MiniGameType.Punch, MiniGameManager.miniGameType);
		Host.RunFor(1);
		Assert.Contains(ResourceManager.Get(CanvasLabel.D_Begin), Tutorial.HighLightList);
		// During onboarding the Quit button is hidden until the award has been collected.
		Assert.False(ResourceManager.Get(CanvasLabel.D_Quit).gameObject.activeSelf);
		Click(CanvasLabel.D_Begin);
		Assert.Empty(Tutorial.HighLightList);
		// The tutorial pauses on the first operation, which is Water on the centre flower. While
		// paused, the game timer does not move.
		Assert.True(PlayWorld.Wait(5, () => MiniGameManager.Pause));
		Flower centre = MiniGameManager.PunchGameOperateList[0];
		Assert.Equal(OpType.Water, centre.PunchGameOperateType);
		float timer = MiniGameManager.GameTimer;
		PlayWorld.Wait(5);
		Assert.Equal(timer, MiniGameManager.GameTimer);
		Click(CanvasLabel.D_Water2);
		Assert.Equal(15, MiniGameManager.Score);
		Assert.False(MiniGameManager.Pause);
		Assert.True(PlayWorld.Wait(46, () => !MiniGameManager.Game));
		Host.RunFor(6);
		Assert.Contains(ResourceManager.Get(CanvasLabel.Da_GetAward), Tutorial.HighLightList);
		Click(CanvasLabel.Da_GetAward);
		// Collecting the award moves the onboarding to step 4.
		Assert.Equal(4, TutorialManager.NewplayerTutorialIndex);
		Host.RunFor(2);
		Assert.True(ResourceManager.Get(CanvasLabel.D_Quit).gameObject.activeSelf);
		Transform collider = ResourceManager.Get(TutorialLabel.TutorialCollider);
		Assert.True(collider.gameObject.activeSelf);
		// Clicking the tutorial with its collider as the pressed object moves on to the flower
		// list.
		ResourceManager.Get(TutorialLabel.Tutorial).GetComponent<Tutorial>().OnPointerClick(new UnityEngine.EventSystems.PointerEventData(null) { rawPointerPress = collider.gameObject });
		Host.RunFor(1);
		FlowerInfo daisy = GardenManager.GetFlowerInfo(1);
		Assert.Contains(daisy.FlowerItem, Tutorial.HighLightList);
		daisy.Button.onClick.Invoke();
		Host.RunFor(1);
		// Planting is guided one button at a time: H_Icon2, then G_Close, which brings the
		// onboarding to step 6 and highlights Manage.
		Assert.Equal(new[] { ResourceManager.Get(CanvasLabel.H_Icon2) }, Tutorial.HighLightList);
		Click(CanvasLabel.H_Icon2);
		Assert.Equal(1, daisy.PlantAmt);
		Host.RunFor(1);
		Assert.Equal(new[] { ResourceManager.Get(CanvasLabel.G_Close) }, Tutorial.HighLightList);
		Click(CanvasLabel.G_Close);
		Host.RunFor(1);
		Assert.Equal(6, TutorialManager.NewplayerTutorialIndex);
		Assert.Contains(ResourceManager.Get(CanvasLabel.C_Manage), Tutorial.HighLightList);
	}

	[Fact]
	public void ResumedOnboardingWaivesOnePaymentPerGuidedUnlockAndTheConnectionUntilItEnds()
	{
		Tutorials(6);
		Host.RunFor(1);
		Assert.Contains(ResourceManager.Get(CanvasLabel.C_Manage), Tutorial.HighLightList);
		Click(CanvasLabel.C_Manage);
		Host.RunFor(1);
		SkillRoot garden = Manager.SkillDictionary["Ability1"];
		Assert.Contains(garden.SkillItem.Find(SkillItemLabel.Button), Tutorial.HighLightList);
		// A guided unlock grants one payment exemption. The confirm uses it up, so the garden
		// reaches level 1 without costing coins.
		garden.button.onClick.Invoke();
		Assert.Equal(1, TutorialManager.PayExemptAmt);
		Host.RunFor(1);
		Assert.Contains(ResourceManager.Get(CanvasLabel.Fe_Btn), Tutorial.HighLightList);
		double coin = Manager.Coin;
		Click(CanvasLabel.Fe_Btn);
		Assert.Equal(1, Manager.GardenLevel);
		Assert.Equal(coin, Manager.Coin);
		Assert.Equal(0, TutorialManager.PayExemptAmt);

		Host.RunFor(1);
		SkillRoot guide = Manager.SkillDictionary["Skill1"];
		Assert.Contains(guide.SkillItem.Find(SkillItemLabel.Button), Tutorial.HighLightList);
		// The guided skill purchase is waived too, so coins still match the earlier amount.
		guide.button.onClick.Invoke();
		Host.RunFor(1);
		Click(CanvasLabel.Fe_Btn);
		Assert.Equal(SkillStatus.Use, guide.ItemStatus);
		Assert.Equal(coin, Manager.Coin);
		Host.RunFor(1);
		// The connection is held while onboarding runs. Finishing at the tip ends the tutorial and
		// drops the connection.
		Assert.True(HttpManager.IsConnect);
		Click(CanvasLabel.F_SkillBk11);
		Assert.True(ResourceManager.Get(CanvasLabel.F_TipBtn).gameObject.activeSelf);
		Click(CanvasLabel.F_TipBtn);
		Assert.False(TutorialManager.NewplayerTutorial);
		Assert.False(HttpManager.IsConnect);
		// Once onboarding has ended, payments charge again: 20 coins are taken.
		Manager.Pay("", 20, Current.Coin, null, StaticsManager.ItemID.None, StaticsManager.ConsumeModule.None);
		Assert.Equal(coin - 20, Manager.Coin);
	}

	[Fact]
	public void MemoryTutorialAtItsLevelForcesTheGameAndGuidesSixCorrectPressesWhilePaused()
	{
		Tutorials(0);
		// Setting the field makes the tutorial active at its level, so the game is forced to be
		// Memory.
		TutorialManager.memoryMinigameTutorial = true;
		Manager.GardenLevel = TutorialManager.MemoryMinigameTutorialLevel;
		Assert.True(TutorialManager.MemoryMinigameTutorial);
		Click(CanvasLabel.C_MiniGame);
		Assert.Equal(MiniGameType.Memory, MiniGameManager.miniGameType);
		Click(CanvasLabel.D_Begin);
		Assert.True(PlayWorld.Wait(15, () => MiniGameManager.Pause));
		float timer = MiniGameManager.GameTimer;
		// On each of the six presses exactly one button is highlighted, and it is always the
		// correct memory button.
		for (int i = 0; i < 6; i++)
		{
			Transform button = Assert.Single(Tutorial.HighLightList);
			Assert.Equal(MiniGameManager.GetMemoryGameButtonIndex(MiniGameManager.FindSoloGameIndexList[0]), MiniGameManager.D_MemoryGameBtns.IndexOf(button));
			button.GetComponent<Button>().onClick.Invoke();
		}
		// Six correct presses at 20 points each make 120. Because the game stays paused, the timer
		// never moves.
		Assert.Equal(120, MiniGameManager.Score);
		Assert.Equal(timer, MiniGameManager.GameTimer);
		Assert.False(TutorialManager.MemoryMinigameTutorial);
		Assert.False(MiniGameManager.Pause);
		// After saving, the tutorial flag is also false in the stored config.
		ConfigManager.SaveConfigDocument();
		Assert.False(ConfigManager.GetBoolFormConfig(PlayerConfigLabel.MemoryMinigameTutorial));
	}
}

/*
 * Drives whole game scenes end to end through the PlayWorld harness: each test boots a save
 * document, lets a callback edit it first, starts the managers it needs and then acts through UI
 * button clicks, pointer events and simulated time (Host.Run, Host.RunFor, PlayWorld.Wait). The
 * four fixtures cover the dress room and eye editor, the garden's slots, flowers, drops and
 * paging, the daily sign-in and lottery with achievements, and the skill, boost, pack and elf
 * economy. Assertions read shared static state (Manager, GardenManager, PlayerManager,
 * SignManager, ConfigManager) and the rewritten save, so expected prices and rates appear as plain
 * before-and-after numbers.
 */
using System.Xml;
using EngineHost;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayDressTests : PlayTest
{
	/// <summary>
	/// Boots the save, builds the wardrobe, starts the UI, garden and player managers, opens the
	/// dress room and then sets Manager.Coin from the saved Coin node, so a balance the callback
	/// writes (350 in the save test) becomes the starting coin count.
	/// </summary>
	static Player Dress(System.Action<XmlElement> save = null)
	{
		PlayWorld.Boot(save);
		PlayWorld.Wardrobe();
		PlayWorld.Init(PlayWorld.Add<UIManager>(), PlayWorld.Add<GardenManager>(), PlayWorld.Add<PlayerManager>());
		PlayerManager.InitDressRoom();
		Manager.Coin = ConfigManager.GetDoubleFormConfig(PlayerConfigLabel.Coin);
		return PlayerManager.Player;
	}

	[Fact]
	public void AvatarIsBuiltFromTheSavedOutfitWithUnknownPartsMissing()
	{
		Player player = Dress(save =>
		{
			// The DressData element carries one attribute per clothing part; setting a name that
			// has no matching item checks the missing-part fallback.
			XmlElement dress = (XmlElement)save.SelectSingleNode(PlayerConfigLabel.DressData);
			dress.SetAttribute("Head", "脑壳2");
			dress.SetAttribute("Top", "上衣1");
			dress.SetAttribute("LeftShortSleeveSlot", "短袖1左");
			dress.SetAttribute("Dress", "no such dress");
			// Marks item 3 as bought, which the test later expects as IsBought with a disabled buy
			// button and a CloseAmt of 1.
			PlayWorld.Node(save, PlayerConfigLabel.DressList, "3");
		});
		Host.Run(3);
		// Unknown or unset parts resolve to a "-缺失" name: the bad Dress value gives "裙子-缺失" and
		// the untouched Wing gives "翅膀-缺失", while known names are kept.
		Assert.Equal(new[] { "脑壳2", "裙子-缺失", "上衣1", "短袖1左", "翅膀-缺失" }, new[] { player.Head, player.Dress, player.Top, player.LeftShortSleeve, player.Wing });
		Assert.Equal("脑壳2", player.HeadSlot.childArmature.UnityTransform.name);
		Assert.Equal("短袖1左", player.LeftShortSleeveSlot.childArmature.UnityTransform.name);
		// Outside the dress room the avatar is parented to the garden pivot.
		Assert.Same(player.transform.parent, ResourceManager.Get(GardenLabel.GardenPivot));
		Assert.True(PlayerManager.CloseItemDictionary[3].IsBought);
		Assert.False(PlayerManager.CloseItemDictionary[3].BuyBtn.interactable);
		// Item 4 is not in DressList, yet its buy button is also disabled in this state.
		Assert.False(PlayerManager.CloseItemDictionary[4].BuyBtn.interactable);
		Assert.Equal(1, Manager.CloseAmt);
	}

	[Fact]
	public void SavingAnUnboughtPartBuysItThenResetAndLeaveRestoreTheSavedOutfit()
	{
		Player player = Dress(save =>
		{
			PlayWorld.Node(save, PlayerConfigLabel.Coin, "350");
			PlayWorld.Node(save, PlayerConfigLabel.DressList, "2 201 401 601 801 999");
			// Written by position into the DressData attributes, so index 0 is the head and index
			// 5 the eye, matching DressDatas[0] and DressDatas[5] used later.
			string[] outfit = { "脑壳1", "裙子1", "鞋子1", "头饰品1", "上衣1", "眼睛1", "嘴巴1", "Empty", "Empty", "短袖1左", "Empty", "短袖1右" };
			XmlAttributeCollection dress = save.SelectSingleNode(PlayerConfigLabel.DressData).Attributes;
			for (int i = 0; i < outfit.Length; i++) dress[i].Value = outfit[i];
		});
		// Sets the garden level to the dress-room tutorial level before the C_DressRoom button is
		// pressed.
		Manager.GardenLevel = TutorialManager.DressroomTutorialLevel;
		ResourceManager.Get<Button>(CanvasLabel.C_DressRoom).onClick.Invoke();
		Host.RunFor(2);
		Assert.True(Player.InDressRoom);
		Assert.Same(ResourceManager.Get(DressroomLabel.DressRoom), player.transform.parent);
		// Entering plays the jump animation with the "眼睛表情1" eye, then returns to idle with the
		// saved "眼睛1" eye; the 30-second wait checks that the jump comes back.
		Assert.True(PlayWorld.Wait(10, () => player.PlayAnimFlag1));
		Assert.Equal(Player.JumpAnimationName, player.UAC.anim.lastAnimationName);
		Assert.Equal("眼睛表情1", player.Eye);
		Assert.True(PlayWorld.Wait(2, () => !player.PlayAnimFlag1));
		Assert.Equal((Player.IdleAnimationName, "眼睛1"), (player.UAC.anim.lastAnimationName, player.Eye));
		Assert.True(PlayWorld.Wait(30, () => player.PlayAnimFlag1));

		CloseItem head = PlayerManager.CloseItemDictionary[3];
		head.DressBtn.onClick.Invoke();
		// Pressing a dress button only tries the item on; the head shows 脑壳2 while DressDatas
		// keeps 脑壳1 until the purchase is confirmed.
		Assert.Equal("脑壳2", player.Head);
		ResourceManager.Get<Button>(CanvasLabel.P_Save).onClick.Invoke();
		Assert.Equal("脑壳1", PlayerManager.DressDatas[0]);
		// Confirming the save buys the unbought head: coin goes from 350 to 50 (a price of 300),
		// id 3 is appended to DressList, the DressData head attribute is rewritten and the config
		// file is written to disk.
		ResourceManager.Get<Button>(CanvasLabel.Pa_Btn).onClick.Invoke();
		Host.RunFor(1);
		Assert.Equal(50, Manager.Coin);
		Assert.True(head.IsBought);
		Assert.Equal("脑壳2", PlayerManager.DressDatas[0]);
		Assert.Equal("2 201 401 601 801 999 3", ConfigManager.GetStringFormConfig(PlayerConfigLabel.DressList));
		Assert.Equal("脑壳2", ConfigManager.ConfigRootNode.SelectSingleNode(PlayerConfigLabel.DressData).Attributes[0].Value);
		Assert.True(System.IO.File.Exists(ConfigManager.ConfigPath));

		// Item 802 changes three parts at once: the top and both short sleeves.
		PlayerManager.CloseItemDictionary[802].DressBtn.onClick.Invoke();
		Assert.Equal(new[] { "上衣2", "短袖2左", "短袖2右" }, new[] { player.Top, player.LeftShortSleeve, player.RightShortSleeve });
		ResourceManager.Get<Button>(CanvasLabel.P_Reset).onClick.Invoke();
		// Reset goes back to the saved outfit, which now holds the purchased 脑壳2 head rather than
		// the original 脑壳1.
		Assert.Equal(new[] { "上衣1", "短袖1左", "脑壳2" }, new[] { player.Top, player.LeftShortSleeve, player.Head });
		ResourceManager.Get<Button>(CanvasLabel.P_Return).onClick.Invoke();
		Host.RunFor(3);
		Assert.False(Player.InDressRoom);
		Assert.Same(ResourceManager.Get(GardenLabel.GardenPivot), player.transform.parent);
		Assert.Equal(Player.IdleAnimationName, player.UAC.anim.lastAnimationName);
	}

	[Fact]
	public void EyeEditorChargesTheFormulaPriceOnlyWhenAffordable()
	{
		// The saved diamond count of 40 is lower than the 44-diamond eye price asserted below.
		Player player = Dress(save => PlayWorld.Node(save, PlayerConfigLabel.Diamond, "40"));
		PlayWorld.Init(PlayWorld.Add<ChangeMouseBubble>(), PlayWorld.Add<ChangeMousePanel>());
		Manager.Coin = 300;
		Manager.Diamond = 40;
		Manager.Person = 1;
		Manager.CoinPerson = 2;
		Manager.GardenLevel = TutorialManager.ChangeMouseTutorialLevel;
		// Clicking the avatar with ChangeMouseTutorialLevel set opens the eye editor, which works
		// on its own Player instance rather than the live one.
		player.OnPointerClick(null);
		Host.Run(2);
		Assert.NotSame(player, ChangeMousePanel.player);
		ChangeMousePanel.eyeCloseItemDict[1202].OnButtonClick();
		Host.Run(2);
		Assert.Equal("眼睛2", ChangeMousePanel.player.Eye);
		// Choosing eye 1202 prices the change at 264 coins and 44 diamonds.
		Assert.Equal(new[] { 264d, 44d }, new[] { ChangeMousePanel.goldCost, ChangeMousePanel.diamondCost });
		// With 40 diamonds the save fails: a short-diamond bubble appears and neither the live eye
		// nor the coin balance changes.
		ResourceManager.Get<Button>(CanvasLabel.AL_Save).onClick.Invoke();
		Assert.Equal(Language.GetStr(LanguageLabel.Common__ShortDiamond), Bubble.Lab.text);
		Assert.Equal("眼睛1", player.Eye);
		Assert.Equal(300, Manager.Coin);

		Manager.Diamond = 50;
		ResourceManager.Get<Button>(CanvasLabel.AL_Save).onClick.Invoke();
		// With 50 diamonds, save and confirm apply the eye to the live player and to DressDatas[5]
		// and charge both costs: 300 - 264 = 36 coins and 50 - 44 = 6 diamonds.
		ResourceManager.Get<Button>(CanvasLabel.AM_Confirm).onClick.Invoke();
		Assert.Equal(new[] { "眼睛2", "眼睛2" }, new[] { player.Eye, PlayerManager.DressDatas[5] });
		Assert.Equal(new[] { 36d, 6d }, new[] { Manager.Coin, Manager.Diamond });
	}
}

public class PlayGardenTests : PlayTest
{
	/// <summary>
	/// Boots a garden save with flowers 0 and 2 owned (amounts 1 and 3), one tulip planted from the
	/// PlantList entry "2,1" and a configurable coin balance and extra-slot count.
	/// </summary>
	static void Garden(string coin = "600", string extraSlot = "2")
	{
		PlayWorld.Boot(save =>
		{
			PlayWorld.Node(save, PlayerConfigLabel.Coin, coin);
			PlayWorld.Node(save, PlayerConfigLabel.ExtraSlot, extraSlot);
			PlayWorld.Node(save, PlayerConfigLabel.FlowerList, "0 2");
			PlayWorld.Node(save, PlayerConfigLabel.FlowerAmtList, "1 3");
			PlayWorld.Node(save, PlayerConfigLabel.PlantList, "2,1");
		});
		PlayWorld.Wardrobe();
		PlayWorld.Init(PlayWorld.Add<UIManager>(), PlayWorld.Add<GardenManager>(), PlayWorld.Add<PlayerManager>(), PlayWorld.Add<MiniGameManager>());
		Manager.Coin = ConfigManager.GetDoubleFormConfig(PlayerConfigLabel.Coin);
	}

	[Fact]
	public void RestoresSlotsFlowersAndPlantsThenPlantsRetrievesAndBuys()
	{
		Garden();
		// With ExtraSlot 2 there are 3 open slots across 2 pages; the fourth slot in SlotList
		// stays locked.
		Assert.Equal(2, GardenManager.TotalSlotPage);
		Assert.Equal(3, GardenManager.TotalSlot);
		Assert.Equal(new[] { true, true, true, false }, GardenManager.SlotList.GetRange(0, 4).ConvertAll(s => s.Lock));
		FlowerInfo tulip = GardenManager.GetFlowerInfo(2);
		Assert.Equal(2, GardenManager.SlotList[1].PlantFlower.ID);
		Assert.Equal(3, tulip.Amount);
		// Three tulips are owned and one is planted in slot 1, leaving 2 to plant.
		Assert.Equal(2, tulip.RemainAmount);
		Assert.Equal(2, GardenManager.TotalUnlockFlower);
		// Two unlocked flowers give a FlowerPlus bonus of 0.2.
		Assert.Equal(0.2f, Manager.FlowerPlus, 3);

		tulip.Button.onClick.Invoke();
		// Selecting the tulip then H_Icon2 plants it in slot 0 and lowers its remaining amount to
		// 1; H_Btn takes it back, restoring 2 and leaving one planted slot.
		ResourceManager.Get<Button>(CanvasLabel.H_Icon2).onClick.Invoke();
		Assert.Same(tulip, GardenManager.SlotList[0].PlantFlowerInfo);
		Assert.Equal(1, tulip.RemainAmount);
		ResourceManager.Get<Button>(CanvasLabel.H_Btn).onClick.Invoke();
		Assert.Equal(2, tulip.RemainAmount);
		Assert.Single(GardenManager.PlantSlotList);

		FlowerInfo rose = GardenManager.GetFlowerInfo(3);
		rose.Button.onClick.Invoke();
		ResourceManager.Get<Button>(CanvasLabel.H_Btn1).onClick.Invoke();
		// Flower 3 is locked and unaffordable at 600 coins, so the first buy changes nothing; at
		// 2500 it unlocks for 2000 coins and is appended to FlowerList.
		Assert.False(rose.Unlock);
		Assert.Equal(600, Manager.Coin);
		Manager.Coin = 2500;
		ResourceManager.Get<Button>(CanvasLabel.H_Btn1).onClick.Invoke();
		Assert.True(rose.Unlock);
		Assert.Equal(500, Manager.Coin);
		Assert.Equal("0 2 3", ConfigManager.GetStringFormConfig(PlayerConfigLabel.FlowerList));
	}

	[Fact]
	public void FlowersOfferCoinBubblesAndStarsSpawnWhileTheMinigameCools()
	{
		Garden();
		Flower flower = GardenManager.SlotList[1].PlantFlower;
		// A planted flower raises a coin award within 16 seconds and shows its gold bubble.
		Assert.True(PlayWorld.Wait(16, () => flower.HaveAward));
		Assert.True(flower.AwardGoldBk.gameObject.activeInHierarchy);
		// The click only collects when rawPointerPress is the award bubble; the 12 coins and the
		// award count are credited half a second later.
		flower.OnPointerClick(new UnityEngine.EventSystems.PointerEventData(null) { rawPointerPress = flower.AwardGoldBk.gameObject });
		Host.RunFor(0.5f);
		Assert.Equal(600 + 12, Manager.Coin);
		Assert.Equal(1, Manager.TotalFlowerAwardCoin);
		Host.RunFor(0.5f);
		flower.HaveAward = false;
		Host.RunFor(1f);
		// After the fly-gold effect finishes, its object sits in the FlyGold pool.
		Assert.Single(ResourceManager.ObjectPool[ObjType.FlyGold]);
		// Stars keep spawning while the mini game is on cooldown; one appears within 125 seconds.
		Assert.True(PlayWorld.Wait(125, () => GardenManager.StarList.Count > 0));
	}

	[Fact]
	public void SwipesToTheNextPageOnceASeventhSlotOpensOneAheadAndRubberBandsAtTheLast()
	{
		// ExtraSlot 6 gives 3 pages instead of the 2 seen with the default of 2.
		Garden(extraSlot: "6");
		Assert.Equal(3, GardenManager.TotalSlotPage);
		global::Garden garden = global::Garden.Instance;
		Transform page = global::Garden.GardenPage;
		// One event is reused throughout: a 20-pixel leftward move whose press position is 500.
		var drag = new UnityEngine.EventSystems.PointerEventData(null) { pressPosition = new Vector2(500, 0), position = new Vector2(480, 0), delta = new Vector2(-20, 0) };
		garden.OnBeginDrag(drag);
		garden.OnDrag(drag);
		// While dragging, the page follows the finger to the left of the first page position.
		Assert.True(page.position.x < global::Garden.PagePos[0].x);
		drag.position = new Vector2(150, 0);
		garden.OnDrag(drag);
		// Ending a drag 350 pixels from the press point snaps to page 1 once a second has run.
		garden.OnEndDrag(drag);
		Host.RunFor(1);
		Assert.Equal(1, global::Garden.CurrentPage);
		Assert.Equal(global::Garden.PagePos[1], page.position);

		garden.OnBeginDrag(drag);
		garden.OnDrag(drag);
		// From page 1 the same drag moves the page by only 0.2 and it springs back to PagePos[1]
		// on release, so the swipe stops at page 1 even though TotalSlotPage is 3.
		Assert.Equal(global::Garden.PagePos[1].x - 0.2f, page.position.x, 3);
		garden.OnEndDrag(drag);
		Host.RunFor(1);
		Assert.Equal(global::Garden.PagePos[1], page.position);
	}

	[Fact]
	public void GoldDropPaysTheFormulaOnceTappedAndReturnsToThePool()
	{
		Garden();
		Drop drop = ResourceManager.GetDrop(ObjType.DropGold);
		// DropCoin is cleared so the range check measures only this tap.
		MinigameAward.DropCoin = 0;
		drop.OnPointerClick(null);
		// One tap pays between 10 and 20 coins.
		Assert.InRange(MinigameAward.DropCoin, 10, 20);
		Host.RunFor(0.5f);
		Assert.False(drop.gameObject.activeSelf);
		// Half a second later the drop is deactivated and back in the DropGold pool, so Get
		// returns the same transform.
		Assert.Same(drop.transform, ResourceManager.Get(ObjType.DropGold));
	}
}

public class PlaySignTests : PlayTest
{
	/// <summary>
	/// Boots a sign-in save at a given cell index, round and last sign time, with the QuitFlag set,
	/// flowers 0 and 2 owned, achievement 1 already claimed, the network marked connected with the
	/// current time, and SignAmt set to 2.
	/// </summary>
	static void Sign(int index, int round, System.DateTime last)
	{
		PlayWorld.Boot(save =>
		{
			PlayWorld.Node(save, PlayerConfigLabel.SignIndex, index.ToString());
			PlayWorld.Node(save, PlayerConfigLabel.SignRound, round.ToString());
			PlayWorld.Node(save, PlayerConfigLabel.SignTime, last.ToString());
			PlayWorld.Node(save, PlayerConfigLabel.QuitFlag, "1");
			PlayWorld.Node(save, PlayerConfigLabel.FlowerList, "0 2");
			PlayWorld.Node(save, PlayerConfigLabel.FlowerAmtList, "1 1");
			PlayWorld.Node(save, PlayerConfigLabel.AchieveList, "1");
		});
		PlayWorld.Wardrobe();
		PlayWorld.SignPrefabs();
		HttpManager.IsConnect = true;
		HttpManager.CurrentDateTime = System.DateTime.Now;
		Manager.SignAmt = 2;
		PlayWorld.Init(PlayWorld.Add<AchieveManager>(), PlayWorld.Add<UIManager>(), PlayWorld.Add<SignManager>(), PlayWorld.Add<GardenManager>(), PlayWorld.Add<PlayerManager>(), PlayWorld.Add<MiniGameManager>());
	}

	[Fact]
	public void DailyCheckInGivesTheCellsRewardOncePerDayAndCompletesTheAchievement()
	{
		// A last sign-in one day ago makes the panel due; cell 3's reward is flower 3.
		Sign(3, 1, System.DateTime.Now.AddDays(-1));
		AchieveItem early = AchieveManager.AchieveItemDictionary[3];
		Assert.False(early.complete);
		// Achievement 1 is already in AchieveList, so it has no item, while achievement 2 still
		// shows.
		Assert.Null(AchieveManager.AchieveItemDictionary[1].Item);
		Assert.NotNull(AchieveManager.AchieveItemDictionary[2].Item);
		Assert.True(SignManager.ShowSignPanel());
		// Collecting unlocks flower 3, moves the index to 4 and ticks cell 3; the panel is then no
		// longer due the same day.
		ResourceManager.Get<Button>(CanvasLabel.Bb_Get).onClick.Invoke();
		Assert.True(GardenManager.GetFlowerInfo(3).Unlock);
		Assert.Equal(4, SignManager.SignIndex);
		Assert.True(SignManager.SignItemDictionary[3].Tick.gameObject.activeSelf);
		Assert.False(SignManager.ShowSignPanel());

		Assert.True(early.complete);
		Assert.True(early.Button.interactable);
		double diamond = Manager.Diamond;
		early.Button.onClick.Invoke();
		// Claiming the completed achievement adds 5 diamonds.
		Assert.Equal(diamond + 5, Manager.Diamond);
		AchieveItem regular = AchieveManager.AchieveItemDictionary[4];
		Assert.NotNull(regular.Item);
		// Achievement 4 shows progress of 3 out of 7.
		Assert.Equal(3 / 7f, regular.Slider.value, 3);
		ConfigManager.SaveConfigDocument();
		// After saving, the claimed achievement 3 is appended to the AchieveList of "1".
		Assert.Equal("1 3", ConfigManager.GetStringFormConfig(PlayerConfigLabel.AchieveList));
	}

	[Theory]
	[InlineData(0)]
	[InlineData(1)]
	[InlineData(2)]
	[InlineData(3)]
	public void LotteryCellDealsThreeDifferentPrizesGrantsTheFirstWhereverClickedAndStartsTheNextRound(int seed)
	{
		// Seeding Unity's random generator makes each case deal a fixed prize set; four seeds
		// cover different prize types.
		UnityEngine.Random.InitState(seed);
		// Cell 21 is the lottery cell; a last sign-in two days ago still makes it due.
		Sign(21, 1, System.DateTime.Now.AddDays(-2));
		ResourceManager.Get<Button>(CanvasLabel.Bb_Get).onClick.Invoke();
		Assert.Equal(3, System.Linq.Enumerable.Count(System.Linq.Enumerable.Distinct(Lottery.TempTypeList)));
		Button back = ResourceManager.Get<Button>(CanvasLabel.Bc_LotteryBack2);
		// The back button stays disabled for the reveal and becomes clickable by 2.5 seconds.
		Assert.False(back.interactable);
		Host.RunFor(2.5f);
		Assert.True(back.interactable);
		Lottery prize = Lottery.TempLotteryList[0];
		double coin = Manager.Coin, diamond = Manager.Diamond;
		back.onClick.Invoke();
		// Whichever card is clicked, the first dealt prize is granted and moved to PosList[1].
		Assert.Equal(Lottery.PosList[1], prize.Item.position);
		// Type 1 pays 50 to 100 coins, type 2 pays 2 to 5 diamonds, type 3 unlocks the flower with
		// that id, and any other type adds the clothing id to BoughtCloseIDs.
		if (prize.Type == 1) Assert.InRange(Manager.Coin - coin, 50, 100);
		else if (prize.Type == 2) Assert.InRange(Manager.Diamond - diamond, 2, 5);
		else if (prize.Type == 3) Assert.True(GardenManager.GetFlowerInfo(prize.Value).Unlock);
		else Assert.Contains(prize.Value, PlayerManager.BoughtCloseIDs);
		Assert.False(back.interactable);
		// After the lottery the index wraps to 1 and the round becomes 2, and cell 1 of the new
		// round pays 200 coins.
		Assert.Equal(1, SignManager.SignIndex);
		Assert.Equal(2, SignManager.SignRound);
		Assert.Equal(200, SignManager.SignItemDictionary[1].Coin);
	}
}

public class PlaySkillTests : PlayTest
{
	[Fact]
	public void AbilityUnlockAndUpgradeRaiseTheGardenLevelAndIncomeByTheTable()
	{
		PlayWorld.Boot(save => PlayWorld.Node(save, PlayerConfigLabel.Coin, "100"));
		PlayWorld.Economy();
		Ability garden = (Ability)Manager.SkillDictionary["Ability1"];
		garden.button.onClick.Invoke();
		// Unlocking Ability1 costs 10 (100 to 90), sets the garden level to 1 and rates of 0.5 and
		// 2.
		ResourceManager.Get<Button>(CanvasLabel.Fe_Btn).onClick.Invoke();
		Assert.Equal(1, Manager.GardenLevel);
		Assert.Equal(90, Manager.Coin);
		Assert.Equal(new[] { 0.5f, 2f }, new[] { Manager.Person, Manager.CoinPerson });
		Assert.Equal(SkillStatus.Lock, Manager.SkillDictionary["Ability2"].ItemStatus);

		garden.button.onClick.Invoke();
		// The first upgrade costs 50 (90 to 40) and gives level 2, rates of 0.6 and 2.5, a next
		// price of 60 and unlocks Ability2.
		ResourceManager.Get<Button>(CanvasLabel.Fe_Btn).onClick.Invoke();
		Assert.Equal(2, Manager.GardenLevel);
		Assert.Equal(40, Manager.Coin);
		Assert.Equal(new[] { 0.6f, 2.5f }, new[] { Manager.Person, Manager.CoinPerson });
		Assert.Equal(60, garden.NewUpgradeAmt, 3);
		Assert.Equal(SkillStatus.UnLock, Manager.SkillDictionary["Ability2"].ItemStatus);
		// With 40 coins the next upgrade, priced at 60, is refused and nothing changes.
		ResourceManager.Get<Button>(CanvasLabel.Fe_Btn).onClick.Invoke();
		Assert.Equal(2, Manager.GardenLevel);
		Assert.Equal(40, Manager.Coin);

		XmlNode skills = ConfigManager.ConfigRootNode.SelectSingleNode(PlayerConfigLabel.SkillList);
		// Rebooting with a copy of the saved SkillList checks that the level, rates, next price
		// and Ability2 status are rebuilt from the save.
		PlayWorld.Boot(save => save.ReplaceChild(save.OwnerDocument.ImportNode(skills, true), save.SelectSingleNode(PlayerConfigLabel.SkillList)));
		PlayWorld.Economy();
		garden = (Ability)Manager.SkillDictionary["Ability1"];
		Assert.Equal(2, Manager.GardenLevel);
		Assert.Equal(new[] { 0.6f, 2.5f }, new[] { Manager.Person, Manager.CoinPerson });
		Assert.Equal(60, garden.NewUpgradeAmt, 3);
		Assert.Equal(SkillStatus.UnLock, Manager.SkillDictionary["Ability2"].ItemStatus);
	}

	/// <summary>
	/// Each spec is "ID key=value ...": it selects the Skill node with that ID under SkillList and
	/// sets each pair as an attribute; an ID with no node makes node null and SetAttribute throws,
	/// and a pair without '=' throws on index 1.
	/// </summary>
	static void Skills(string coin, params string[] skills)
	{
		PlayWorld.Boot(save =>
		{
			PlayWorld.Node(save, PlayerConfigLabel.Coin, coin);
			foreach (string skill in skills)
			{
				string[] parts = skill.Split(' ');
				XmlElement node = (XmlElement)save.SelectSingleNode(PlayerConfigLabel.SkillList + "/" + PlayerConfigLabel.Skill + "[@ID='" + parts[0] + "']");
				for (int i = 1; i < parts.Length; i++) node.SetAttribute(parts[i].Split('=')[0], parts[i].Split('=')[1]);
			}
		});
	}

	[Fact]
	public void TimedBoostBuffsForItsDurationThenCoolsBeforeItCanBeBoughtAgain()
	{
		Skills("100", "Ability1 ItemStatus=Upgrade Level=1", "Skill1 ItemStatus=Buy");
		PlayWorld.Economy();
		Skill guide = (Skill)Manager.SkillDictionary["Skill1"];
		guide.button.onClick.Invoke();
		ResourceManager.Get<Button>(CanvasLabel.Fe_Btn).onClick.Invoke();
		// Buying the boost costs 20 coins and raises the current rate from 0.5 to 1.5 while it
		// runs.
		Assert.Equal(80, Manager.Coin);
		Assert.Equal(SkillStatus.Use, guide.ItemStatus);
		Assert.Equal(0.5f + 1f, Manager.CurrentPerson);
		Assert.Equal(1, Manager.UseSkillAmt);
		float bought = Time.time;
		PlayWorld.Wait(58.5f);
		Assert.Equal(SkillStatus.Use, guide.ItemStatus);
		PlayWorld.Wait(1);
		// The boost lasts about 59 seconds: still in use at 58.5 and cooling at 59.5, with the
		// rate back to 0.5.
		Assert.Equal(SkillStatus.Cool, guide.ItemStatus);
		Assert.Equal(0.5f, Manager.CurrentPerson);
		Assert.False(guide.button.interactable);
		double coin = Manager.Coin;
		guide.button.onClick.Invoke();
		Assert.Equal(SkillStatus.Cool, guide.ItemStatus);
		// Clicking during cooldown neither buys nor charges.
		Assert.Equal(coin, Manager.Coin);
		PlayWorld.Wait(180, () => guide.ItemStatus == SkillStatus.Buy);
		// Cooldown lasts about 179 seconds, so it can be bought again about 238 seconds after
		// purchase.
		Assert.InRange(Time.time - bought, 59f + 179f - 0.1f, 59f + 179f + 0.5f);
		Assert.True(guide.button.interactable);
	}

	[Fact]
	public void BoostEndingInTheLastUnfinishedOfflineCycleIsReplayedAtLogin()
	{
		System.DateTime now = System.DateTime.Now;
		Skills("100", "Ability1 ItemStatus=Upgrade Level=1", "Skill1 ItemStatus=Use UseTimer=124");
		// These nodes go straight into the loaded ConfigRootNode after booting and before Economy
		// starts, marking a quit 125 seconds ago by a registered player.
		PlayWorld.Node(ConfigManager.ConfigRootNode, PlayerConfigLabel.QuitFlag, "1");
		PlayWorld.Node(ConfigManager.ConfigRootNode, PlayerConfigLabel.QuitTime, now.AddSeconds(-125).ToString());
		PlayWorld.Node(ConfigManager.ConfigRootNode, PlayerConfigLabel.ID, "1001");
		PlayWorld.Node(ConfigManager.ConfigRootNode, PlayerConfigLabel.SerialNumber, "S1001");
		PlayWorld.Economy(connected: true, now: now);
		Skill guide = (Skill)Manager.SkillDictionary["Skill1"];
		Assert.True(Manager.OfflineFlag);
		// The offline time is split into 12 cycles, and the boost with 124 seconds left ends in
		// the last one, index 11.
		Assert.Equal(12, Manager.OfflineUsingSkillList.Count);
		Assert.Contains(guide, Manager.OfflineUsingSkillList[11]);
		Assert.Equal(SkillStatus.Cool, guide.ItemStatus);
		Assert.Equal(0.5f, Manager.CurrentPerson);
		// Expected coin is 100 + (11 * 30 + 10) / 2 * 1.1 = 100 + 170 * 1.1 = 287.
		Assert.Equal(100 + (11 * 30 + 10) / 2 * 1.1, Manager.Coin, 6);
		// At login the boost is already cooling, with between 173 and 174 seconds left.
		Assert.InRange(guide.CoolTimer, 173f, 174f);
	}

	[Fact]
	public void BigSkillUnlocksFreeAtItsLevelAndBuffsOnlyWhenConnectedAndTheAdIsWatched()
	{
		Skills("100", "Ability1 ItemStatus=Upgrade Level=3");
		PlayWorld.Economy();
		BigSkill fairy = (BigSkill)Manager.SkillDictionary["Skill7"];
		// Ability1 level 3 unlocks Skill7 at no cost; its bar starts in Buy.
		Assert.Equal(SkillStatus.Buy, fairy.BarStatus);
		Assert.Equal(SkillStatus.Upgrade, fairy.ItemStatus);
		Button bar = ResourceManager.Get<Button>(CanvasLabel.F_SkillBk11);
		Assert.Same(bar, fairy.Button);
		bar.onClick.Invoke();
		Assert.Equal(SkillStatus.Buy, fairy.BarStatus);
		HttpManager.IsConnect = true;
		// The bar stays in Buy when offline, and also when connected while the ad does not finish,
		// which shows the incomplete-ad bubble.
		bar.onClick.Invoke();
		Assert.Equal(SkillStatus.Buy, fairy.BarStatus);
		Assert.Equal(Language.GetStr(LanguageLabel.IAP__IncompleteAd), Bubble.Lab.text);
		UnityEngine.Advertisements.Advertisement.TestResult = UnityEngine.Advertisements.ShowResult.Finished;
		// A finished ad starts the buff (0.7 times 1.5), counts one ad play and records the ad
		// time in the save.
		bar.onClick.Invoke();
		Assert.Equal(SkillStatus.Use, fairy.BarStatus);
		Assert.Equal(0.7f * 1.5f, Manager.CurrentPerson, 4);
		Assert.Equal(1, Manager.PlayADsAmt);
		Assert.Equal(HttpManager.CurrentDateTime.ToString(), ConfigManager.GetStringFormConfig(PlayerConfigLabel.ADPlayTime));
		// The buff ends after 60 seconds and the rate returns to 0.7.
		PlayWorld.Wait(60);
		Assert.Equal(SkillStatus.Cool, fairy.BarStatus);
		Assert.Equal(0.7f, Manager.CurrentPerson, 4);
	}

	[Fact]
	public void PackGrantsItsContentsAndBuffOnceLocksWhenBuyOnceAndCashNeedsThePurchase()
	{
		Skills("100", "Ability1 ItemStatus=Upgrade Level=1");
		PlayWorld.Node(ConfigManager.ConfigRootNode, PlayerConfigLabel.Diamond, "50");
		PlayWorld.Economy();
		Pack starter = (Pack)Manager.SkillDictionary["Pack1"];
		starter.button.onClick.Invoke();
		// Pack1 costs 20 diamonds, gives 600 coins and unlocks flowers 2 and 3, and adds a
		// coin-rate bonus of 10 percent at level 1.
		ResourceManager.Get<Button>(CanvasLabel.Fe_Btn).onClick.Invoke();
		Assert.Equal(new[] { 30d, 700d }, new[] { Manager.Diamond, Manager.Coin });
		Assert.True(GardenManager.GetFlowerInfo(2).Unlock && GardenManager.GetFlowerInfo(3).Unlock);
		Assert.Equal(2f * 1.1f, Manager.CurrentCoinPerson, 4);
		Assert.Equal(1, starter.Level);
		starter.button.onClick.Invoke();
		ResourceManager.Get<Button>(CanvasLabel.Fe_Btn).onClick.Invoke();
		Assert.Equal(new[] { 10d, 1300d }, new[] { Manager.Diamond, Manager.Coin });
		starter.button.onClick.Invoke();
		// At 10 diamonds the third purchase fails with a short-diamond title, so the level stays
		// 2; setting BuyPackLimitFlag then disables the pack button.
		ResourceManager.Get<Button>(CanvasLabel.Fe_Btn).onClick.Invoke();
		Assert.Equal(2, starter.Level);
		Assert.Equal(Language.GetStr(LanguageLabel.Common__ShortDiamond), Bubble.Tit.text);
		HttpManager.BuyPackLimitFlag = true;
		Assert.False(starter.button.interactable);

		Pack bag = (Pack)Manager.SkillDictionary["Pack3"];
		bag.button.onClick.Invoke();
		// Pack3 is a cash pack; without a completed purchase it stays at level 0, charges nothing
		// and shows the purchase-failed bubble.
		ResourceManager.Get<Button>(CanvasLabel.Fe_Btn).onClick.Invoke();
		Assert.Equal(0, bag.Level);
		Assert.Equal(10, Manager.Diamond);
		Assert.Equal(Language.GetStr(LanguageLabel.IAP__PurchaseFail), Bubble.Lab.text);

		XmlNode skills = ConfigManager.ConfigRootNode.SelectSingleNode(PlayerConfigLabel.SkillList);
		PlayWorld.Boot(save => save.ReplaceChild(save.OwnerDocument.ImportNode(skills, true), save.SelectSingleNode(PlayerConfigLabel.SkillList)));
		PlayWorld.Economy();
		// After rebooting from the saved SkillList, the level-2 pack gives a 20 percent bonus.
		Assert.Equal(2f * 1.2f, Manager.CurrentCoinPerson, 4);
	}

	[Fact]
	public void ElfAbilitiesAddSlotsAndSendTheirElvesToPlantedFlowers()
	{
		Skills("1000", "Ability1 ItemStatus=Upgrade Level=5", "Ability5 ItemStatus=Upgrade Level=1", "Ability6 ItemStatus=UnLock");
		PlayWorld.Node(ConfigManager.ConfigRootNode, PlayerConfigLabel.FlowerList, "2");
		PlayWorld.Node(ConfigManager.ConfigRootNode, PlayerConfigLabel.FlowerAmtList, "1");
		PlayWorld.Node(ConfigManager.ConfigRootNode, PlayerConfigLabel.PlantList, "2,0");
		PlayWorld.Economy();
		// The planted flower 2 and one open slot give a single yellow bee.
		Assert.Equal(new[] { ElfType.Bee_Yellow }, GardenManager.ElfList);
		Assert.Equal(1, GardenManager.TotalSlot);
		Ability purple = (Ability)Manager.SkillDictionary["Ability6"];
		purple.button.onClick.Invoke();
		// Unlocking Ability6 costs 800 (1000 to 200), adds a purple bee and a second slot, and
		// sets AllElfLevel to 1.
		ResourceManager.Get<Button>(CanvasLabel.Fe_Btn).onClick.Invoke();
		Assert.Equal(200, Manager.Coin);
		Assert.Equal(new[] { ElfType.Bee_Yellow, ElfType.Bee_Purple }, GardenManager.ElfList);
		Assert.Equal(2, GardenManager.TotalSlot);
		Assert.Equal(1, Manager.AllElfLevel);
		Flower flower = GardenManager.SlotList[0].PlantFlower;
		// The flower starts with one elf, which has that flower as its parent; a second elf
		// arrives within 31 seconds.
		Transform zoomed = Assert.Single(flower.ElfList);
		Assert.Same(flower, zoomed.GetComponentInChildren<Elf>().ParentFlower);
		Assert.True(PlayWorld.Wait(31, () => flower.ElfList.Count == 2));
	}
}

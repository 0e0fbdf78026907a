/*
 * Exercises the multiplayer plaza client against an in-process game server, with scripted Peer
 * clients standing in for other players. PlazaStage boots the client, enters and leaves rooms and
 * waits for asynchronous replies. Server.AdvanceClock moves server time so room expiry and chest
 * timers can be reached without waiting. The tests cover room listing and creation, movement and
 * chat relay, chests paid for in diamonds, robots, and the refunds settled at the next start.
 * Because connection, robots and animation tables are static, Dispose resets them after every
 * test.
 */
using System;
using System.Linq;
using System.Xml;
using EngineHost;
using GameServer;
using Sfs2X.Entities.Data;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlazaTests : IDisposable
{
	/// <summary>Later tests start from a client that is in no room, no robots and no curve tables (AnimManager fills them once).</summary>
	public void Dispose()
	{
		// A new connection object means the next test starts disconnected.
		SFSManager.GardenSmartFox = new GardenSmartFox();
		RobotManager.Robots.Clear();
		PlazaStage.ClearAnimTables();
	}

	/// <summary>The close item ids of the default outfit, as another player's client sends them.</summary>
	static readonly int[] Dress = { 1, 200, 400, 600, 800, 1201, 1401, 1000 };

	static string Str(string label)
	{
		return Language.GetStr(label);
	}

	[Fact]
	public void SessionConnectsOnFirstUseLogsInAndChecksRefundsAndExpiryAtStart()
	{
		// Two refund room ids and two received-chest records are added to the saved document
		// before ChestManager starts.
		PlazaStage.Boot();
		XmlNode root = ConfigManager.ConfigRootNode;
		foreach (string text in new[] { "1", "99" })
		{
			root.AppendChild(root.OwnerDocument.CreateElement(PlayerConfigLabel.RefundNode)).InnerText = text;
		}
		foreach (string text in new[] { "1|1|1|0", "42|5|1" })
		{
			root.AppendChild(root.OwnerDocument.CreateElement(PlayerConfigLabel.ReceivedNode)).InnerText = text;
		}
		// No connection exists until ChestManager's first initialisation needs one.
		Assert.False(PlazaStage.Fox.SmartFox.IsConnected);

		PlazaStage.Game.AddScript<ChestManager>().FirstInit();
		// At start the entries for chest 42 and room 99 are dropped, while the entries for 1
		// remain.
		PlazaStage.Until(() => !ChestManager.OperateDataDictionary.ContainsKey(42) && !ChestManager.RefundRoomIDs.Contains(99));

		Assert.True(PlazaStage.Fox.SmartFox.IsConnected);
		Assert.True(PlazaStage.Fox.User.Id > 0);
		Assert.Equal(new[] { 1 }, ChestManager.RefundRoomIDs);
		Assert.Equal(new long[] { 1 }, ChestManager.OperateDataDictionary.Keys.ToArray());
	}

	[Fact]
	public void RoomListPagesThroughTheServerAndShowsFullAndClosingRooms()
	{
		PlazaStage.Plaza();
		Peer peer = Peer.Login();
		// Room "closing" is created 55 minutes in the past with a one-hour duration, so it is near
		// its end once the clock returns.
		Server.AdvanceClock(TimeSpan.FromMinutes(-55));
		int closing = peer.CreateRoom("closing", 1, 8);
		Server.AdvanceClock(TimeSpan.FromMinutes(55));
		int full = peer.CreateRoom("full", 2, 1);
		// The peer joins the one-player room "full", which fills it.
		peer.Send(PlazaRoomReq.JoinRoom, SFSLabel.DatabaseRoomID, full);
		for (int i = 0; i < 9; i++)
		{
			peer.CreateRoom("room" + i, 2, 8);
		}

		PlazaRoomManager.OpenJoinRoomPanel();
		// With the pre-existing room 1 there are twelve rooms, and the first page shows ten in
		// creation order.
		PlazaStage.Until(() => PlazaRoomManager.NormalPlazaRoomItems.Count == 10);
		Assert.Equal(new[] { 1, closing, full }, PlazaRoomManager.NormalPlazaRoomItems.Take(3).Select(x => x.RoomData.ID));
		Assert.Equal(Str(LanguageLabel.UI__Z_Closing), PlazaRoomManager.NormalPlazaRoomItems[1].Status.text);
		Assert.Equal(Str(LanguageLabel.UI__Z_Running), PlazaRoomManager.NormalPlazaRoomItems[3].Status.text);
		// The people labels change only after a periodic refresh, which comes within 10.5 seconds.
		Host.RunFor(10.5f);
		Assert.Equal(Str(LanguageLabel.UI__Z_Full), PlazaRoomManager.NormalPlazaRoomItems[2].People.text);
		Assert.Equal(Str(LanguageLabel.UI__Z_Available), PlazaRoomManager.NormalPlazaRoomItems[3].People.text);

		VirtualScrollRect scroll = ResourceManager.Get<VirtualScrollRect>(CanvasLabel.Z_ScrollRect);
		// Scrolling to the bottom fetches the remaining two rooms. A second scroll then shifts the
		// ten reused items by two, so the last one shows "room8".
		scroll.OnVerticalLessEqual0();
		PlazaStage.Until(() => PlazaRoomManager.NormalRoomDatas.Count == 12);
		scroll.OnVerticalLessEqual0();
		Assert.Equal(2, PlazaRoomManager.NormalFirstDisplayIndex);
		Assert.Equal(10, PlazaRoomManager.NormalPlazaRoomItems.Count);
		Transform grid = ResourceManager.Get(CanvasLabel.Z_Grid);
		Assert.Equal("room8", grid.GetChild(9).GetComponent<PlazaRoomItem>().RoomData.Name);
		scroll.OnVerticalGreaterEqual1();
		Assert.Equal(0, PlazaRoomManager.NormalFirstDisplayIndex);
		Assert.Equal(1, grid.GetChild(0).GetComponent<PlazaRoomItem>().RoomData.ID);

		// A room created after the list was loaded appears only after the panel is reopened and
		// scrolled to the end.
		int late = peer.CreateRoom("late", 2, 8);
		PlazaRoomManager.OpenJoinRoomPanel();
		PlazaStage.Until(() => PlazaRoomManager.NormalRoomDatas.Count == 13);
		scroll.OnVerticalLessEqual0();
		Assert.Equal(late, grid.GetChild(9).GetComponent<PlazaRoomItem>().RoomData.ID);
	}

	[Fact]
	public void CreatingARoomChargesTheConfiguredCostEntersItAndLeavingReturnsToTheList()
	{
		PlazaStage.Plaza(diamonds: 20);
		PlazaRoomManager.OpenJoinRoomPanel();
		PlazaRoomManager.OpenCreateRoomPanel();
		Slider hours = ResourceManager.Get<Slider>(CanvasLabel.AAa_Slider), players = ResourceManager.Get<Slider>(CanvasLabel.AAb_Slider);
		// Ten hours for one player costs 21 diamonds, which is more than the 20 held, so Create is
		// disabled; five hours costs 11.
		hours.maxValue = players.maxValue = 30;
		hours.value = 10;
		players.value = 1;
		Assert.Equal(21, PlazaRoomManager.CreateRoom_Cost);
		Assert.False(ResourceManager.Get<Button>(CanvasLabel.AA_Btn).interactable);
		hours.value = 5;
		Assert.Equal(11, PlazaRoomManager.CreateRoom_Cost);
		Assert.True(ResourceManager.Get<Button>(CanvasLabel.AA_Btn).interactable);
		ResourceManager.Get<InputField>(CanvasLabel.AA_InputField).text = "";
		// An empty name is refused with the whitespace bubble before any request is sent.
		PlazaRoomManager.CreateRoom();
		Assert.Equal(Str(LanguageLabel.UI__AA_AllWhiteSpace), Bubble.Lab.text);

		ResourceManager.Get<InputField>(CanvasLabel.AA_InputField).text = "My party";
		PlazaRoomManager.CreateRoom();
		PlazaStage.Until(() => PlazaStage.Room.InPlazaRoom);
		// 20 − 11 = 9 diamonds remain, and the room keeps the chosen name, duration and player
		// count.
		Assert.Equal(9, Manager.Diamond);
		Assert.Equal(1, Manager.CreateRoomAmt);
		RoomData room = PlazaStage.Room.CurrentRoomData;
		Assert.Equal(new object[] { "My party", 5, 1 }, new object[] { room.Name, room.Duration, room.MaxPlayer });
		Assert.Equal(room.ID, PlazaStage.Room.CurrentPlazaRoom.Id);
		Assert.True(ResourceManager.Get(PlazaRoomLabel.PlazaRoom).gameObject.activeSelf);
		Assert.False(ResourceManager.Get(CanvasLabel.C_Main2).gameObject.activeSelf);
		// The cached room list keeps contiguous keys from 0, and the new room appears in it once.
		Assert.Equal(Enumerable.Range(0, PlazaRoomManager.NormalRoomDatas.Count), PlazaRoomManager.NormalRoomDatas.Keys.OrderBy(k => k));
		Assert.Single(PlazaRoomManager.NormalRoomDatas.Values, x => x.ID == room.ID);

		// Leaving clears the room, its chests and its avatars, and swaps the plaza view back to
		// the main canvas.
		PlazaStage.Leave();
		Assert.Null(PlazaStage.Room.CurrentPlazaRoom);
		Assert.Empty(ChestManager.PlazaRoomChests);
		Assert.Empty(PlazaStage.Room.UserInstanceDictionary);
		Assert.False(ResourceManager.Get(PlazaRoomLabel.PlazaRoom).gameObject.activeSelf);
		Assert.True(ResourceManager.Get(CanvasLabel.C_Main2).gameObject.activeSelf);

		// A second peer fills the one-player room, and the created-by-me filter shows only this
		// room.
		Peer.Login().Send(PlazaRoomReq.JoinRoom, SFSLabel.DatabaseRoomID, room.ID);
		PlazaRoomManager.EnableCreateByMeFilter();
		PlazaRoomItem mine = PlazaRoomManager.NormalPlazaRoomItems.Single();
		Assert.Equal(room.ID, mine.RoomData.ID);
		Host.RunFor(10.5f);
		Assert.Equal(Str(LanguageLabel.UI__Z_Full), mine.People.text);
	}

	[Fact]
	public void WalksExpressionsAndChatReachTheRoomAndOthersComeAndGo()
	{
		PlazaStage.Plaza();
		Peer peer = Peer.Login();
		int room = peer.CreateRoom("party", 2, 3);
		PlazaStage.Enter(room);
		Assert.Empty(RobotManager.Robots);
		// The peer enters the three-player room with a nickname, a user id string and the default
		// outfit ids.
		peer.Enter(room, "Pal", "200002", Dress);
		PlazaStage.Until(() => PlazaStage.Avatar(peer.Id) != null && peer.Infos(InfoID.Instantiate).Count == 1);
		ISFSObject me = peer.Infos(InfoID.Instantiate)[0];
		// The instantiate info this client sends carries its nickname, its id and its outfit under
		// the keys "6", "8" and "3".
		Assert.Equal(new[] { "Me", "100001" }, new[] { me.GetUtfString("6"), me.GetUtfString("8") });
		Assert.Equal(Dress, me.GetIntArray("3"));
		Assert.Equal("Pal", PlazaStage.Avatar(peer.Id).NickName);
		PlazaroomMemberItem row = PlazaroomMemberPanel.MemberItemDictionary["200002"];
		Assert.Equal("Pal", row.NicknameTitle.text);
		Assert.Equal(Str(LanguageLabel.UI__AE_JoinedTime1), row.ContentTitle.text);
		ResourceManager.Get<Button>(CanvasLabel.X_MemberButton).onClick.Invoke();
		PlazaStage.Until(() => ResourceManager.Get<CanvasGroup>(CanvasLabel.AE_PlazaroomMemberPanelMask).alpha == 1);
		// The friend filter hides the row of a member who is not a friend.
		PlazaroomMemberPanel.EnableFriendFilter();
		Assert.False(row.gameObject.activeSelf);
		PlazaroomMemberPanel.DisableFriendFilter();
		Assert.True(row.gameObject.activeSelf);

		// With the batch timer cleared, the first click's destination is sent at once and the
		// second follows about three seconds later.
		PlazaStage.Fox.BatchTimer = 0;
		float sent = Time.time;
		foreach (float x in new[] { 3f, -3f })
		{
			PlazaStage.Click(ResourceManager.Get<PlazaRoom>(PlazaRoomLabel.PlazaRoom), new Vector3(x, -1, 4));
		}
		Host.Run(5);
		Assert.Equal(new[] { "3 -1 1" }, peer.Infos(InfoID.Synchronize).Select(x => x.GetUtfString("2")));
		PlazaStage.Until(() => peer.Infos(InfoID.Synchronize).Count == 2);
		Assert.InRange(Time.time - sent, 2.95f, 3.2f);
		Assert.Equal("-3 -1 1", peer.Infos(InfoID.Synchronize)[1].GetUtfString("2"));
		PlazaStage.Until(() => PlazaStage.Room.SelfInstance.Player.transform.position.x == -3);
		peer.Info(room, InfoID.Synchronize, InfoLabel.Destination, "4 -1 1");
		PlazaStage.Until(() => PlazaStage.Avatar(peer.Id).Player.transform.position.x == 4);

		Text info = ResourceManager.Get<Text>(CanvasLabel.X_CurrentInfoLab);
		// The expression is sent as value 3 under key "7" and shown locally with the self prefix;
		// an incoming expression 1 is shown under the peer's nickname.
		PlazaStage.Room.SendExpression(ExpressionID.开心);
		PlazaStage.Until(() => peer.Infos(InfoID.ReceiveExpression).Count == 1 && info.text.Contains("开心"));
		Assert.Equal(3, peer.Infos(InfoID.ReceiveExpression)[0].GetInt("7"));
		Assert.StartsWith(Str(LanguageLabel.UI__X_Self), info.text);
		peer.Info(room, InfoID.ReceiveExpression, InfoLabel.Expression, 1);
		PlazaStage.Until(() => info.text == "Pal:　<(汗颜按钮)>");

		// An empty message is refused with the cannot-be-empty bubble, and nothing is sent.
		Assert.False(PlazaStage.Room.SendPublicMessage(""));
		Assert.Equal(Str(LanguageLabel.UI__CannotEmpty), Bubble.Lab.text);
		Assert.True(PlazaStage.Room.SendPublicMessage("hello"));
		PlazaStage.Until(() => peer.Infos(InfoID.ReceivePublicMessage).Count == 1);
		Assert.Equal("hello", peer.Infos(InfoID.ReceivePublicMessage)[0].GetUtfString("1"));
		peer.Info(room, InfoID.ReceivePublicMessage, InfoLabel.Message, "hi");
		PlazaStage.Until(() => info.text == "Pal:　hi");
		Assert.Equal("hi", PlazaStage.Avatar(peer.Id).MessageLab.text);

		// When the peer leaves, its avatar and member row go and only this client's instance
		// remains.
		peer.Send(PlazaRoomReq.LeaveRoom, SFSLabel.RoomID, room);
		PlazaStage.Until(() => PlazaStage.Avatar(peer.Id) == null);
		Assert.Empty(PlazaroomMemberPanel.MemberItemDictionary);
		Assert.Single(PlazaStage.Room.UserInstanceDictionary);
	}

	[Fact]
	public void JoiningAFullOrExpiredRoomSaysWhyAndStaysOut()
	{
		PlazaStage.Plaza();
		Peer peer = Peer.Login();
		int full = peer.CreateRoom("full", 2, 1);
		int old = peer.CreateRoom("old", 1, 8);
		peer.Send(PlazaRoomReq.JoinRoom, SFSLabel.DatabaseRoomID, full);

		// Joining the full room fails with RoomFullError and the room-full bubble.
		PlazaStage.Join(full);
		PlazaStage.Until(() => Bubble.Lab.text == Str(LanguageLabel.UI__Z_RoomFull));
		Assert.Equal(JoinRoomResult.RoomFullError, PlazaStage.Room.JoinRoomResult);
		Bubble.Confirm.onClick.Invoke();
		PlazaStage.Until(() => ResourceManager.Get<CanvasGroup>(CanvasLabel.V_BlackMask).alpha == 1);
		// Two hours on, the one-hour room has expired, so joining it fails with RoomExpireError
		// and the client stays out.
		Server.AdvanceClock(TimeSpan.FromHours(2));
		PlazaStage.Join(old);
		PlazaStage.Until(() => Bubble.Lab.text == Str(LanguageLabel.UI__Z_RoomExpire));
		Assert.Equal(JoinRoomResult.RoomExpireError, PlazaStage.Room.JoinRoomResult);
		Host.RunFor(1);
		Assert.False(PlazaStage.Room.InPlazaRoom);
		Assert.Null(PlazaStage.Room.CurrentPlazaRoom);
		Assert.Null(PlazaStage.Room.SelfInstance);
	}

	[Fact]
	public void ChestsCostTheirCreatorAndPayClaimersUntilSoldOut()
	{
		PlazaStage.Plaza(diamonds: 100);
		Peer peer = Peer.Login();
		int room = peer.CreateRoom("party", 2, 3);
		peer.Enter(room, "Pal", "200002", Dress);
		// The peer places a two-round chest worth 20 in the room before this client enters, so the
		// chest is loaded on entry.
		peer.Send(PlazaRoomReq.CreateChest, gd_chest.Round, 2, gd_chest.Value, 20, gd_chest.Type, 1, SFSLabel.DatabaseRoomID, room, SFSLabel.UserID, 200002L, gd_chest.Position, "0 -1 2");
		PlazaStage.Enter(room);
		Assert.Contains(ChestManager.PlazaRoomChests, x => x.ChestData.Owner == 200002 && x.ChestData.RemainRound == 2);
		ChestManager.OpenCreateChestPanel();
		// With 100 diamonds, chest values 19 and 101 both keep the create button disabled.
		ChestManager.OnInputValueChange("19");
		Assert.False(ResourceManager.Get<Button>(CanvasLabel.Yb_Btn).interactable);
		ChestManager.OnInputValueChange("101");
		Assert.False(ResourceManager.Get<Button>(CanvasLabel.Yb_Btn).interactable);

		// A one-round lucky chest worth 30 takes 30 diamonds (100 → 70) and records the room for a
		// possible refund.
		PlazaRoomChest single = PlazaStage.CreateChest(ChestType.Lucky, 1, 30);
		Assert.Equal(70, Manager.Diamond);
		Assert.Equal(new object[] { ChestType.Lucky, 30, 1, room }, new object[] { single.ChestData.ChestType, single.ChestData.Value, single.ChestData.Round, single.ChestData.DatabaseRoomID });
		Assert.Equal(new[] { room }, ChestManager.RefundRoomIDs);
		Assert.Equal(1, Manager.CreateLuckyChestAmt);
		PlazaStage.Until(() => peer.Last(PlazaRoomRep.ReceiveNewChest) != null);
		long id = single.ChestData.ID;
		// The peer claims the only round first, so this client's click finds the chest sold out
		// and gains nothing, and the chest is marked received.
		peer.Send(PlazaRoomReq.GetChestAward, gd_chest.ID, id);
		PlazaStage.Until(() => peer.Last(PlazaRoomRep.ReceiveChestAward) != null);
		Assert.Equal(30, peer.Last(PlazaRoomRep.ReceiveChestAward).GetInt(SFSLabel.Data));
		single.OnPointerClick(null);
		PlazaStage.Until(() => !ChestManager.PlazaRoomChests.Contains(single));
		Assert.Equal(Str(LanguageLabel.UI__Y_SoldOut), Bubble.Lab.text);
		Assert.Equal(70, Manager.Diamond);
		Assert.True(ChestManager.OperateDataDictionary[id].Received);

		// A two-round chest worth 40 takes 40 (70 → 30); one claim pays 40 / 2 = 20, leaving 50.
		PlazaRoomChest shared = PlazaStage.CreateChest(ChestType.Lucky, 2, 40);
		Assert.Equal(30, Manager.Diamond);
		shared.OnPointerClick(null);
		PlazaStage.Until(() => !ChestManager.PlazaRoomChests.Contains(shared));
		Assert.Equal(50, Manager.Diamond);
		Assert.Equal("x20", ResourceManager.Get<Text>(CanvasLabel.Ya_Desc).text);
		Assert.Equal(1, Manager.GetChestAwardAmt);

		PlazaStage.Leave();
		PlazaStage.Enter(room);
		// On re-entry only the system chest and the peer's remaining lucky chest are listed.
		Assert.Equal(new[] { ChestType.System, ChestType.Lucky }, ChestManager.PlazaRoomChests.Select(x => x.ChestData.ChestType));
		Assert.Equal(200002, ChestManager.PlazaRoomChests[1].ChestData.Owner);
	}

	[Fact]
	public void GuessChestsAllowThreeWrongAnswersAndPayTheRightOne()
	{
		PlazaStage.Plaza(diamonds: 100);
		int room = Peer.Login().CreateRoom("party", 2, 3);
		PlazaStage.Enter(room);
		// The number chest takes 37 diamonds (100 → 63), and its guess field accepts a single
		// character.
		PlazaRoomChest number = PlazaStage.CreateChest(ChestType.GuessNumber, 1, 37);
		number.OnPointerClick(null);
		Assert.True(ResourceManager.Get(CanvasLabel.Y_Guess).gameObject.activeSelf);
		Assert.Equal(1, ResourceManager.Get<InputField>(CanvasLabel.Y_InputField).characterLimit);
		// The empty guess also uses up a chance, so three wrong guesses leave none and the chest
		// deactivates.
		foreach (string guess in new[] { "5", "", "8" })
		{
			PlazaRoomChest.SelectedChest.GetAward(guess);
		}
		Assert.Equal(Str(LanguageLabel.UI__Y_GuessWrong).Replace(TransferLabel.Value, "0"), Bubble.Lab.text);
		Assert.False(number.IsActive);
		Assert.Equal(0, ChestManager.OperateDataDictionary[number.ChestData.ID].RemainGuessAmt);
		number.OnPointerClick(null);
		Assert.Equal(Str(LanguageLabel.UI__Y_OutOfChance), Bubble.Lab.text);

		// The colour chest takes 25 (63 → 38). The answer is found from the reward icon, and
		// padding and upper case are still accepted, paying 25 (38 → 63).
		PlazaRoomChest colour = PlazaStage.CreateChest(ChestType.GuessColor, 1, 25);
		Assert.Equal(38, Manager.Diamond);
		colour.OnPointerClick(null);
		Sprite icon = ResourceManager.Get<Image>(CanvasLabel.Y_RewardIcon).sprite;
		FlowerInfo answer = GardenManager.GetFlowerInfoDict().Values.First(x => x.Icon == icon);
		PlazaRoomChest.SelectedChest.GetAward(" " + Language.GetStr(LanguageLabel.FlowerColor, answer.FullID).ToUpper());
		PlazaStage.Until(() => !ChestManager.PlazaRoomChests.Contains(colour));
		Assert.Equal(63, Manager.Diamond);
	}

	[Fact]
	public void TheSystemChestActivatesCoolsDownAndReactivates()
	{
		PlazaStage.Plaza(diamonds: 0);
		int room = Peer.Login().CreateRoom("party", 2, 3);
		PlazaStage.Enter(room);
		PlazaRoomChest chest = PlazaRoomChest.SystemChest;
		PlazaStage.Until(() => chest.IsActive);
		// Each claim of the system chest pays 3 diamonds; after a claim it counts down, showing
		// 597 three seconds later.
		chest.OnPointerClick(null);
		PlazaStage.Until(() => Manager.Diamond == 3);
		Assert.False(chest.IsActive);
		Host.RunFor(3);
		Assert.Equal("597", chest.ChestTimerLab.text);
		chest.OnPointerClick(null);
		Assert.Equal(Str(LanguageLabel.UI__Y_Unactive), Bubble.Lab.text);

		// Pausing and resuming the host resynchronises the chest timer with the advanced server
		// clock: five minutes on it reads about 300, and after six more it is active again.
		Server.AdvanceClock(TimeSpan.FromMinutes(5));
		Host.Pause(true);
		Host.Pause(false);
		PlazaStage.Until(() => chest.ChestRefreshTimer < 400);
		Assert.InRange(chest.ChestRefreshTimer, 300, 302);
		Assert.False(chest.IsActive);
		Server.AdvanceClock(TimeSpan.FromMinutes(6));
		Host.Pause(true);
		Host.Pause(false);
		PlazaStage.Until(() => chest.IsActive);
		chest.OnPointerClick(null);
		PlazaStage.Until(() => Manager.Diamond == 6);
	}

	[Fact]
	public void ChestsLeftInAnExpiredRoomAreRefundedAndForgottenAtTheNextStart()
	{
		PlazaStage.Plaza(diamonds: 100);
		Peer peer = Peer.Login();
		// The room lasts one hour. The peer claims one of the two rounds of this client's
		// 30-diamond chest, and this client claims the peer's 20, leaving 100 − 30 + 20 = 90.
		int room = peer.CreateRoom("party", 1, 3);
		PlazaStage.Enter(room);
		peer.Enter(room, "Pal", "200002", Dress);
		PlazaRoomChest mine = PlazaStage.CreateChest(ChestType.Lucky, 2, 30);
		peer.Send(PlazaRoomReq.GetChestAward, gd_chest.ID, mine.ChestData.ID);
		peer.Send(PlazaRoomReq.CreateChest, gd_chest.Round, 1, gd_chest.Value, 20, gd_chest.Type, 1, SFSLabel.DatabaseRoomID, room, SFSLabel.UserID, 200002L, gd_chest.Position, "0 -1 2");
		PlazaStage.Until(() => ChestManager.PlazaRoomChests.Any(x => x.ChestData.Owner == 200002));
		ChestManager.PlazaRoomChests.First(x => x.ChestData.Owner == 200002).OnPointerClick(null);
		PlazaStage.Until(() => Manager.Diamond == 90);
		PlazaStage.Leave();
		// Saving writes one refund node and one received node.
		ChestManager.SaveToConfig();
		Assert.Equal(2, ConfigManager.ConfigRootNode.SelectNodes(PlayerConfigLabel.RefundNode + "|" + PlayerConfigLabel.ReceivedNode).Count);

		ChestManager.RefundRoomIDs.Clear();
		ChestManager.OperateDataDictionary.Clear();
		// Two hours later the room has expired, so the next start refunds the unclaimed round of
		// 15 (90 → 105), forgets both records and reports the refund in the garden info box.
		Server.AdvanceClock(TimeSpan.FromHours(2));
		PlazaStage.Game.GetComponent<ChestManager>().FirstInit();
		PlazaStage.Until(() => Manager.Diamond == 105);
		PlazaStage.Until(() => ChestManager.OperateDataDictionary.Count == 0);
		Assert.Empty(ChestManager.RefundRoomIDs);
		Assert.Equal(Str(LanguageLabel.UI__Y_Refund) + 15, InfoBoxManager.GardenInfoBox.TextList[0].Text.text);
	}

	[Fact]
	public void ARobotJoinsOnItsOwnConnectionWandersClaimsAndLeavesWhenItsTimeIsUp()
	{
		PlazaStage.Plaza(diamonds: 100);
		// The robot configuration replaces the loaded one before the room is entered, so the robot
		// joins with these settings.
		ResourceManager.ObjectDictionary[ResourceLabel.RobotConfig] = new TextAsset("<data><item ID=\"1\" MaxRobotFml=\"p/2\" DigitChestRate=\"1\" ColorChestRate=\"1\" MoveTime=\"1,2\" CreateChestRate=\"1\" ChestValue=\"20,30\" Lifetime=\"30,31\"/></data>");
		int room = Peer.Login().CreateRoom("party", 2, 4);
		PlazaStage.Enter(room);
		// The robot joins as a second user on its own connection and moves within four seconds.
		PlazaStage.Until(() => RobotManager.Robots.Count == 1 && PlazaStage.Room.UserInstanceDictionary.Count == 2);
		int robot = PlazaStage.Room.UserInstanceDictionary.Keys.Single(x => x != PlazaStage.Fox.User.Id);
		Assert.Equal("Robot", PlazaStage.Avatar(robot).NickName);
		Vector3 start = PlazaStage.Avatar(robot).Player.transform.position;
		PlazaRoomChest chest = PlazaStage.CreateChest(ChestType.Lucky, 1, 30);
		Host.RunFor(4);
		Assert.NotEqual(start, PlazaStage.Avatar(robot).Player.transform.position);
		// The robot claims the only round of this client's chest before the click, so the chest is
		// sold out.
		chest.OnPointerClick(null);
		PlazaStage.Until(() => !ChestManager.PlazaRoomChests.Contains(chest));
		Assert.Equal(Str(LanguageLabel.UI__Y_SoldOut), Bubble.Lab.text);
		// Before its lifetime ends the robot places a chest owned by −2, then leaves, removing its
		// avatar.
		PlazaStage.Until(() => ChestManager.PlazaRoomChests.Any(x => x.ChestData.Owner == -2) || RobotManager.Robots.Count == 0, 2000);
		Assert.Contains(ChestManager.PlazaRoomChests, x => x.ChestData.Owner == -2);
		PlazaStage.Until(() => RobotManager.Robots.Count == 0 && PlazaStage.Avatar(robot) == null, 2000);
		Assert.Single(PlazaStage.Room.UserInstanceDictionary);
	}
}

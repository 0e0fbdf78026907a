/*
 * Integration checks for the game's online features, each driving the real managers against a
 * local game server through a frame-stepping host. Each test rebuilds static world state, points
 * the `GARDEN_SERVER` variable at the live server or at a refusing or silent port, and then steps
 * frames or waits for answers. Every test uses static managers and the environment, so they depend
 * on `Dispose` resetting that shared state. Two tests share a helper that leaves a connected game
 * paused ten minutes in the past, to check offline income on resume.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using EngineHost;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class OnlineTests : IDisposable
{
	/// <summary>
	/// xUnit makes a new instance per test and calls `Dispose` after each one, so this resets the
	/// static host flag, the world and the server that the next test would otherwise inherit.
	/// `WaitForIO` is put back to true here because one test turns it off.
	/// </summary>
	public void Dispose()
	{
		Host.WaitForIO = true;
		CoreWorld.Fresh();
		GameServer.Server.Stop();
	}

	[Fact]
	public void ARefusedLoginStartsOfflineAtOnceThenTheHeartbeatConnectsTakesTheServerIdentityAndMarksTheConnectionLostWhenTheServerGoes()
	{
		Online.World();
		string live = Environment.GetEnvironmentVariable("GARDEN_SERVER");
		// Nothing listens on port 1 of the loopback address, so every request is refused at once
		// rather than timing out.
		Environment.SetEnvironmentVariable("GARDEN_SERVER", "http://127.0.0.1:1");
		int connects = 0, losses = 0;
		new GameObject("Http").AddScript<HttpManager>();
		HttpManager.OnConnect += () => connects++;
		HttpManager.OnConnectionLost += () => losses++;
		// Stepping 1.9 seconds leaves `HttpManager` still uninitialised. The wait that follows
		// shows it then initialises in offline mode, firing one loss and no connect event.
		Host.RunFor(1.9f);
		Assert.False(HttpManager.Inited);
		Assert.True(Online.Wait(() => HttpManager.Inited));
		Assert.Equal((0, 1), (connects, losses));
		Assert.False(HttpManager.IsConnect);
		Assert.Equal(PlayerConfigLabel.DefaultSerialNumber, HttpManager.SerialNumber);

		// With the live address restored, the heartbeat that the `Manager` object drives is what
		// reconnects. It has not done so after 9 seconds, but it connects soon after, with one
		// reconnect counted.
		Environment.SetEnvironmentVariable("GARDEN_SERVER", live);
		TutorialManager.NewplayerTutorial = true;
		new GameObject("Manager").AddComponent<Manager>();
		Host.RunFor(9f);
		Assert.False(HttpManager.IsConnect);
		Assert.True(Online.Wait(() => HttpManager.IsConnect));
		Assert.Equal((1, 1), (connects, HttpManager.ReconnectCounter));
		// Once connected, the identity comes from the server and replaces the default serial. The
		// server's clock must be within five seconds of local time.
		Assert.Equal("100001", HttpManager.SerialNumber);
		Assert.Equal("GD100001", HttpManager.ID);
		Assert.Equal(50, HttpManager.MaxFriend);
		Assert.InRange((HttpManager.CurrentDateTime - DateTime.Now).TotalSeconds, -5, 5);

		// Breaking the address again makes the heartbeat notice within 700 steps, and that raises
		// the second loss event.
		Environment.SetEnvironmentVariable("GARDEN_SERVER", "http://127.0.0.1:1");
		Assert.True(Host.RunUntil(() => !HttpManager.IsConnect, 700));
		Assert.Equal(2, losses);
	}

	[Fact]
	public void ALoginWithNoAnswerIsRetriedEveryTwoSecondsAndLogsInBeforeTenSecondsOnceTheServerAnswers()
	{
		Online.World();
		// Binding port 0 lets the OS pick a free port. The listener accepts connections but never
		// answers, so login requests hang instead of failing.
		TcpListener silent = new TcpListener(IPAddress.Loopback, 0);
		silent.Start();
		string live = Environment.GetEnvironmentVariable("GARDEN_SERVER");
		Environment.SetEnvironmentVariable("GARDEN_SERVER", "http://127.0.0.1:" + ((IPEndPoint)silent.LocalEndpoint).Port);
		// Turned off so frames keep advancing while requests to the silent listener stay open.
		// `Dispose` sets it back.
		Host.WaitForIO = false;
		new GameObject("Http").AddScript<HttpManager>();
		Host.RunFor(6.5f);
		// After 6.5 seconds, retries at two-second intervals give three attempts and still no
		// login.
		Assert.Equal((3, false), (HttpManager.ReconnectCounter, HttpManager.Inited));
		Environment.SetEnvironmentVariable("GARDEN_SERVER", live);
		// Each step sleeps for one frame's length, so game time keeps pace with real time and the
		// 10-second cap on `Time.time` is close to wall-clock time. The fourth attempt, against
		// the live server, must log in before that cap.
		Assert.True(Host.RunUntil(() => { Thread.Sleep((int)(Host.FrameDelta * 1000)); return HttpManager.IsConnect || Time.time >= 10f; }));
		Assert.Equal((true, 4), (HttpManager.IsConnect, HttpManager.ReconnectCounter));
		Assert.Equal("100001", HttpManager.SerialNumber);
		silent.Stop();
	}

	[Fact]
	public void AddressBookGivesTheSmartFoxHostTheBundleUrlAndThePackLimitItSaves()
	{
		Online.World();
		// The server's pack-limit flag is set first, so the client both reports it and stores it
		// in the `PackLock` config entry.
		GameServer.Files.PackLimit = true;
		HttpManager.GetBuyPackLimitFlag();
		Assert.True(Online.Wait(() => HttpManager.AssetbundleUrl != null));
		Assert.Equal(("127.0.0.1", GameWorld.Ports.SfsPort), (HttpManager.sfsIp, HttpManager.sfsPort));
		Assert.Equal(GameWorld.Ports.BaseUrl + "/bundle/", HttpManager.AssetbundleUrl);
		Assert.True(HttpManager.BuyPackLimitFlag);
		Assert.True(ConfigManager.GetBoolFormConfig(PlayerConfigLabel.PackLock));
	}

	[Fact]
	public void MailRewardsForThisPlayerAndForAllAreGrantedOnceAndRecorded()
	{
		Online.World();
		// Four mails: one for this player that has not expired, one for everyone that has expired,
		// one for another player, and one for everyone that has not expired. Only the first and
		// the last should pay out.
		GameServer.Files.MailXml = "<mail>" + Mail(7, "GD100001", "2099-01-01", "<coin>250</coin><diamond>5</diamond>") + Mail(8, "AllPlayersR", "2001-01-01", "<coin>999</coin>")
			+ Mail(9, "GD999999", "2099-01-01", "<coin>999</coin>") + Mail(10, "AllPlayersR", "2099-01-01", "<diamond>3</diamond>") + "</mail>";
		Online.Ui("F_CoinLab:Text C_CoinLab:Text P_CoinLab:Text F_DiamondLab:Text C_DiamondLab:Text P_DiamondLab:Text Bd_Text:Text Bd_Grid C_Info X_Info C_Group:CanvasGroup B_SignIn:CanvasGroup Bd_Mail0:CanvasGroup");
		Online.Prefab(ResourceLabel.MailItem, "Title:Text Icon1:Image Icon2:Image Icon3:Image");
		Online.Prefab(ResourceLabel.GardenInfoItem, ResourceLabel.GardenInfoItem + ":TextPlus");
		new GameObject("Info").AddScript<InfoBoxManager>().FirstInit();
		Online.Login();
		HttpManager.GetMailAwardData();
		Assert.True(Online.Wait(() => HttpManager.MailXmlStr != null));

		// The player mail and the broadcast mail each open their panel once. A second broadcast
		// call finds nothing new to show.
		Assert.True(SignManager.ShowMailRewardPanel());
		Assert.True(SignManager.ShowBroadcastMailRewardPanel());
		Assert.False(SignManager.ShowBroadcastMailRewardPanel());
		// 250 coins come from the player mail. Diamonds are 5 from the player mail plus 3 from the
		// broadcast mail, giving 8, so the expired mail and the other player's mail were ignored.
		Assert.Equal((250d, 8d), (Manager.Coin, Manager.Diamond));
		// The granted ids are stored space-separated in config. Distinct tolerates an id written
		// more than once, but both granted ids must appear, in this order.
		Assert.Equal(new[] { "7", "10" }, ConfigManager.GetStringFormConfig(PlayerConfigLabel.OneTimeReward).Split(' ').Distinct());
		Assert.Equal(3, ResourceManager.Get(CanvasLabel.Bd_Grid).childCount);
		Assert.Equal("Welcome", ResourceManager.Get<Text>(CanvasLabel.Bd_Text).text);

		// Fetching the same mail again must not reopen either panel or pay again, because the
		// stored ids mark those rewards as already taken.
		HttpManager.GetMailAwardData();
		Assert.True(Online.Wait(() => HttpManager.MailXmlStr != null));
		Assert.False(SignManager.ShowMailRewardPanel());
		Assert.False(SignManager.ShowBroadcastMailRewardPanel());
		Assert.Equal((250d, 8d), (Manager.Coin, Manager.Diamond));
	}

	static string Mail(int id, string target, string end, string reward)
	{
		// Builds one reward entry with a fixed start date. Only id 10 gets a text body, which is
		// the text the broadcast panel is expected to show.
		return "<OneTimeReward><id>" + id + "</id><start>2000-01-01</start><end>" + end + "</end><targets><id>" + target + "</id></targets><reward>" + reward + "</reward><text>" + (id == 10 ? "Welcome" : "") + "</text></OneTimeReward>";
	}

	[Fact]
	public void AnnouncementsAreFetchedWithTheirImagesAndShownOnceInThePlayersLanguage()
	{
		Online.World();
		string dir = System.IO.Path.Combine(Application.persistentDataPath, "files");
		System.IO.Directory.CreateDirectory(dir);
		// A 1160 by 400 PNG stands in for the banner, and the download directory is pointed at it,
		// so the image URL in the announcement resolves to this file.
		System.IO.File.WriteAllBytes(System.IO.Path.Combine(dir, "banner.png"), new Texture2D(1160, 400).EncodeToPNG());
		Environment.SetEnvironmentVariable("GARDEN_BUNDLE_DIR", dir);
		// Version 3, two items. The first item has titles in two languages and content in any
		// language, with text and an image. The second item has a title only and empty content.
		GameServer.Files.AnnounceXml = "<announce><version>3</version><item><title L=\"English\">News</title><title L=\"Chinese\">新闻</title><date>2018-05-01</date><content><text L=\"null\">Hello</text><image L=\"null\">"
			+ GameWorld.Ports.BaseUrl + "/bundle/banner.png</image></content></item><item><title L=\"null\">More</title><date>2018-06-01</date><content/></item></announce>";
		Online.Ui("R_Grid R_Notify:CanvasGroup B_SignIn:CanvasGroup");
		foreach (string item in new[] { "NotifyTitle", "NotifyDate", "NotifyContent" })
		{
			Online.Prefab(item, item + ":Text");
		}
		Online.Prefab("NotifyImage", "NotifyImage:Image");
		Online.Prefab("NotifySplit", "");
		HttpManager.GetAnnounceData();
		Assert.True(Online.Wait(() => HttpManager.IsAnnounceReady));
		// The image is downloaded and stored under its file name without the extension, at full
		// texture size.
		Assert.Equal(1160, HttpManager.AnnounceSpiteDict["banner"].texture.width);

		Assert.True(SignManager.ShowAnnouncePanel());
		// Showing the panel records the announcement version, so the second `ShowAnnouncePanel`
		// call returns false.
		Assert.Equal(3, ConfigManager.GetIntFormConfig(PlayerConfigLabel.NotificationIndex));
		Transform grid = ResourceManager.Get(CanvasLabel.R_Grid);
		// Rows follow the items in order: title, date, content text, image, then a split, and then
		// the second item's title and date. The empty content adds no rows, and no split follows
		// the last item.
		Assert.Equal(new[] { "NotifyTitle", "NotifyDate", "NotifyContent", "NotifyImage", "NotifySplit", "NotifyTitle", "NotifyDate" }, Enumerable.Range(0, grid.childCount).Select(i => grid.GetChild(i).name));
		Assert.Equal(new[] { "News", "2018-05-01", "Hello" }, Enumerable.Range(0, 3).Select(i => grid.GetChild(i).GetComponent<Text>().text));
		// The 1160-pixel texture is laid out at 580 wide, half its width.
		Assert.Equal(580f, grid.GetChild(3).GetComponent<RectTransform>().sizeDelta.x);
		Assert.False(SignManager.ShowAnnouncePanel());
	}

	[Fact]
	public void RankListOrdersGardensByPraiseOnceTheGameIsUp()
	{
		Online.World();
		string a = Online.Player("device-a"), b = Online.Player("device-b");
		// The second player praises the first one's garden, so the first garden leads the ranking
		// with one praise.
		Online.Api("/praise/click", "u", b, "t", a);
		Online.Login();
		Online.Social();
		Online.Ui("S_Grid");
		Online.Prefab(ResourceLabel.RankItem, "Title:Text TitleBK:Image VisitText:Text PraiseText:Text VisitBtn:Image,Button ContentText:Text");
		Initializer.Inited = true;
		// At 4.9 seconds after `Initializer.Inited` the rank data has not been requested or has
		// not arrived yet. The wait then sees it become ready.
		Host.RunFor(4.9f);
		Assert.False(HttpManager.IsRankDataReady);
		Assert.True(Online.Wait(() => HttpManager.IsRankDataReady));
		Transform grid = ResourceManager.Get(CanvasLabel.S_Grid);
		Ranktem[] rows = Enumerable.Range(0, grid.childCount).Select(i => grid.GetChild(i).GetComponent<Ranktem>()).ToArray();
		// Rows run by praise, highest first: the praised garden (1), then the other player and the
		// local player (both 0).
		Assert.Equal(new[] { a, b, HttpManager.SerialNumber }, rows.Select(r => r.SerialNumber));
		Assert.Equal(new[] { "1", "0", "0" }, rows.Select(r => r.PraiseText.text));
		// The first row's content shows the serial with all but its last four digits replaced by
		// asterisks.
		Assert.Equal("******0001", rows[0].ContentText.text);
		// The visit button is hidden only on the local player's own row.
		Assert.Equal(new[] { true, true, false }, rows.Select(r => r.VisitBtn.gameObject.activeSelf));
	}

	[Fact]
	public void GardenCommentsPageInAndPostingOneRefreshesThePanelAndPaysTheRewardAfterItsChance()
	{
		Online.World();
		string a = Online.Player("device-a", "Ann"), b = Online.Player("device-b", "Bob");
		// Eleven comments from the second player on the first player's garden, so the newest, "hi
		// 11", heads the first page of ten, and "hi 1" only arrives with the second page.
		for (int i = 1; i <= 11; i++)
		{
			Online.Api("/comment/comment", "c", b, "u", a, "i", "hi " + i, "t", "0");
		}
		Online.Login();
		Online.Social();
		Online.Bubble();
		Online.Ui("F_CoinLab:Text C_CoinLab:Text P_CoinLab:Text F_PersonLab:Text F_CoinPersonLab:Text C_Coin A_HudParent UIFlyGoldPos");
		Online.Prefab("UIFlyGold", "UIFlyGold:Image");
		Online.Prefab(ResourceLabel.HudText, ResourceLabel.HudText + ":Text,CanvasGroup");
		new GameObject("Main Camera", typeof(Camera)).tag = "MainCamera";
		// `Person` 2 and `CoinPerson` 3 feed the reward asserted after posting: 2 × 3 = 6, times
		// 10, times 6, gives 360 coins.
		Manager.Person = 2;
		Manager.CoinPerson = 3;
		CommentRewardManager reward = new GameObject("Reward").AddScript<CommentRewardManager>();
		reward.ThirdInit();
		reward.enabled = true;
		// The local player is placed in a visit to the first player's garden, so comments are read
		// from and posted to that garden.
		VisitManager.VisiteeSerialNumber = a;
		VisitManager.InVisit = true;

		SocialManager.OpenCommentPanel();
		Assert.True(Online.Wait(() => SocialManager.CommentItems.Count == 10));
		Assert.Equal(("Bob", "hi 11"), (SocialManager.CommentItems[0].Title.text, SocialManager.CommentItems[0].VisitButtonTitle.text));
		Host.RunFor(1.1f);
		// The scroll event after the wait pulls the next page, which adds the single remaining
		// comment as the eleventh item.
		SocialManager.OnScroll(Vector2.zero);
		Assert.True(Online.Wait(() => SocialManager.CommentItems.Count == 11));
		Assert.Equal("hi 1", SocialManager.CommentItems[10].Content);

		// Tries seeds 1, 2, and so on until the first `Random.Range(0f, 1f)` draw is within
		// `rewardChance`, then reseeds with that seed. The comment's reward roll, expected to be
		// the next draw, therefore pays out.
		int seed = 0;
		do
		{
			UnityEngine.Random.InitState(++seed);
		}
		while (UnityEngine.Random.Range(0f, 1f) > CommentRewardManager.rewardChance);
		UnityEngine.Random.InitState(seed);
		SocialManager.CommentInputField.text = "lovely shit garden";
		SocialManager.Comment();
		// Posting reloads the first page, so the list is ten items again, newest first. The
		// offensive word is masked with two asterisks by the server's or client's filter.
		Assert.True(Online.Wait(() => SocialManager.CommentItems.Count == 10 && SocialManager.CommentItems[0].Content == "lovely ** garden"));
		Assert.Equal(Language.GetStr(LanguageLabel.UI__Q_CommentDone), global::Bubble.Lab.text);
		// A comment by the local player shows no visit button on its row.
		Assert.False(SocialManager.CommentItems[0].VisitButton.gameObject.activeSelf);
		// Half a second lets the reward animation finish and credit the coins.
		Host.RunFor(0.5f);
		Assert.Equal(2 * 3 * 10 * 6, Manager.Coin);

		// A second comment straight after the first one is refused with the tip bubble, and the
		// typed text stays in the input field.
		SocialManager.CommentInputField.text = "again";
		SocialManager.Comment();
		Assert.Equal(Language.GetStr(LanguageLabel.UI__Q_CommentTip), global::Bubble.Lab.text);
		Assert.Equal("again", SocialManager.CommentInputField.text);
	}

	[Fact]
	public void NicknameIsPickedFromTheDefaultsSetOnTheServerAndLaterRenamesArePaid()
	{
		Online.World();
		// Creating a player already named "RoseBloom" makes that name a duplicate for the later
		// check.
		Online.Player("device-a", "RoseBloom");
		Online.Login();
		Online.Bubble();
		Online.Ui("T_CostTxt:Text T_InputField:Image,InputField C_NickNameLab:Text T_Close T_Tit:Text C_Main:CanvasGroup T_NickNameBK:CanvasGroup Fe_Info:CanvasGroup F_CoinLab:Text C_CoinLab:Text P_CoinLab:Text F_CoinPersonLab:Text");
		new GameObject("Nick").AddScript<NickNameManager>().FirstInit();
		int named = 0;
		NickNameManager.OnSetNickNameSucceed = () => named++;

		// The first-time panel hides its close button, so a name must be set before leaving.
		Assert.True(NickNameManager.ShowNickNameSettingPanelFirstTime());
		Assert.False(ResourceManager.Get(CanvasLabel.T_Close).gameObject.activeSelf);
		NickNameManager.SetRandomName();
		string first = NickNameManager.NicknameInputField.text;
		Assert.Matches("^(Lily|Rose|Daisy|Poppy|Ivy|Fern)(Bloom|Petal|Meadow|Sunny|Dew|Breeze)$", first);
		NickNameManager.NicknameInputField.text = " RoseBloom ";
		// Surrounding spaces are trimmed before the duplicate check, so " RoseBloom " clashes. The
		// panel is made non-interactive while the request runs, and the success callback never
		// fires.
		NickNameManager.ResetNickName();
		Assert.False(ResourceManager.Get<CanvasGroup>(CanvasLabel.T_NickNameBK).interactable);
		Assert.True(Online.Wait(() => ResourceManager.Get<CanvasGroup>(CanvasLabel.T_NickNameBK).interactable));
		Assert.Equal(Language.GetStr(LanguageLabel.UI__T_RepeatName), global::Bubble.Lab.text);
		Assert.Equal(0, named);

		NickNameManager.NicknameInputField.text = first;
		NickNameManager.ResetNickName();
		Assert.True(Online.Wait(() => named == 1));
		// A successful set saves the name in config, shows it on the label and makes it findable
		// through the server's name search.
		Assert.Equal(first, ConfigManager.GetStringFormConfig(PlayerConfigLabel.NickName));
		Assert.Equal(first, ResourceManager.Get<Text>(CanvasLabel.C_NickNameLab).text);
		Assert.Contains("\"" + first + "\"", Online.Api("/buddy/like", "u", "100001", "n", first));

		Manager.CoinPerson = 3;
		Manager.Coin = 1000;
		NickNameManager.ShowNickNameSettingPanel();
		// Later renames cost coins; with `CoinPerson` 3 the cost is 1500. At 1000 coins the bubble
		// reports a shortage, and at 2000 the rename goes through, leaving 500.
		Assert.Equal(1500, NickNameManager.cost);
		NickNameManager.NicknameInputField.text = "Fern";
		NickNameManager.ResetNickName();
		Assert.Equal(Language.GetStr(LanguageLabel.Common__ShortCoin), global::Bubble.Lab3.text);
		Manager.Coin = 2000;
		NickNameManager.ResetNickName();
		Assert.True(Online.Wait(() => named == 2));
		Assert.Equal(("Fern", 500d), (NickNameManager.NickName, Manager.Coin));
	}

	[Fact]
	public void FriendApplicationsAreAcceptedRefusedOrAllTakenAndFriendsAreFoundAppliedToAndDeleted()
	{
		Online.World();
		string ann = Online.Player("device-a", "Ann"), bob = Online.Player("device-b", "Bob");
		Online.Player("device-c", "Cat");
		Online.Login();
		string me = HttpManager.SerialNumber;
		// Two applications to the local player, the second one later, so the list shows the later
		// applicant first.
		Online.Api("/buddy/apply", "u", ann, "b", me);
		Online.Api("/buddy/apply", "u", bob, "b", me);
		Online.Bubble();
		Online.Friends();
		FriendPanel.OnConnect();
		Assert.True(Online.Wait(() => FriendPanel.ApplicantItems.Count == 2));
		Assert.True(FriendPanel.HaveNewApplicant);
		Assert.Equal(new[] { bob, ann }, FriendPanel.ApplicantItems.Select(i => i.AccountData.SerialNumber));
		Assert.Equal("Bob", FriendPanel.ApplicantItems[0].NicknameTitle.text);
		// Fifteen seconds of refreshes leave the new-applicant flag set. Only opening the
		// applicant tab clears it and saves the applicant's serial as seen.
		Host.RunFor(15f);
		Assert.True(FriendPanel.HaveNewApplicant);
		FriendPanel.ApplicantButton.isOn = true;
		Assert.False(FriendPanel.HaveNewApplicant);
		Assert.Equal(ann, ConfigManager.GetStringFormConfig(PlayerConfigLabel.LastApplicantSerialNumber));

		// Accepts the earlier applicant at index 1, then refuses the later one at index 0. The
		// accept runs first, so index 0 still points at the later applicant when the refuse is
		// clicked.
		FriendPanel.ApplicantItems[1].AcceptButton.onClick.Invoke();
		FriendPanel.ApplicantItems[0].RefuseButton.onClick.Invoke();
		Assert.True(Online.Wait(() => FriendPanel.ApplicantItems.Count == 0));
		Assert.Equal(new[] { "Ann" }, FriendPanel.FriendItems.Select(i => i.NicknameTitle.text));
		// The friend count is shown against the server's limit of 50.
		Assert.Equal("1/50", FriendPanel.FriendAmountText.text);
		Assert.Contains(me, Online.Api("/buddy/index", "u", ann));
		Assert.DoesNotContain(me, Online.Api("/buddy/index", "u", bob));

		string dan = Online.Player("device-d", "Dan"), eve = Online.Player("device-e", "Eve"), full = Online.Player("device-f", "Fay"), gus = Online.Player("device-g", "Gus");
		foreach (string a in new[] { dan, eve, full })
		{
			Online.Api("/buddy/apply", "u", a, "b", me);
		}
		// Fifty crowd players become the sixth player's friends, filling that player's list to the
		// 50 limit. Accepting that player's application must then fail.
		for (int i = 0; i < 50; i++)
		{
			string other = Online.Player("crowd-" + i);
			Online.Api("/buddy/apply", "u", other, "b", full);
			Online.Api("/buddy/agree", "u", full, "b", other);
		}
		Host.RunFor(15f);
		Assert.True(Online.Wait(() => FriendPanel.ApplicantItems.Count == 3));
		// Accept-all takes the two applicants who have room, newest first after the existing
		// friend. The applicant whose friend list is full stays in the list.
		FriendPanel.AcceptAllButton.onClick.Invoke();
		Assert.True(Online.Wait(() => FriendPanel.ApplicantItems.Count == 1));
		Assert.Equal(new[] { "Ann", "Eve", "Dan" }, FriendPanel.FriendItems.Select(i => i.NicknameTitle.text));
		Assert.Equal("Fay", FriendPanel.ApplicantItems[0].NicknameTitle.text);
		FriendPanel.ApplicantItems[0].AcceptButton.onClick.Invoke();
		// Accepting the full player on their own shows the bubble saying the other side's list is
		// full, and the application remains.
		Assert.True(Online.Wait(() => global::Bubble.Lab.text == Language.GetStr(LanguageLabel.ApplicantItem__FriendFullOther)));
		Assert.Single(FriendPanel.ApplicantItems);

		AddFriendPanel.OpenPanel();
		// Opening the add panel fills in a player who is neither a friend nor an applicant, so the
		// only remaining candidate is shown.
		Assert.Equal("Cat", AddFriendPanel.NicknameText.text);
		AddFriendPanel.InputField.text = "gu";
		// A partial name is enough for the search to find the matching player.
		AddFriendPanel.SearchButton.onClick.Invoke();
		Assert.True(Online.Wait(() => AddFriendPanel.NicknameText.text == "Gus"));
		AddFriendPanel.ApplyButton.onClick.Invoke();
		Assert.True(Online.Wait(() => global::Bubble.Lab.text == Language.GetStr(LanguageLabel.UI__AG_SendApplySucceed)));
		Assert.Contains(me, Online.Api("/buddy/blist", "u", gus));

		// Deleting asks for confirmation first. Only after the confirm click is the friendship
		// removed on the server.
		FriendPanel.FriendItems[0].DeleteButton.onClick.Invoke();
		global::Bubble.Confirm.onClick.Invoke();
		Assert.True(Online.Wait(() => FriendPanel.FriendItems.Count == 2));
		Assert.DoesNotContain(me, Online.Api("/buddy/index", "u", ann));
		Host.RunFor(15f);
		// After a refresh the friend data holds just the two players accepted through accept-all,
		// compared in sorted order.
		Assert.Equal(new[] { dan, eve }, FriendPanel.FriendAccountDatas.Select(d => d.SerialNumber).OrderBy(s => s));
	}

	[Fact]
	public void PrivateMessagesPageInMarkNewOnesUntilReadAndSendingShowsTheServerCopy()
	{
		Online.World();
		string ann = Online.Player("device-a", "Ann");
		Online.Login();
		string me = HttpManager.SerialNumber;
		Online.Api("/buddy/apply", "u", ann, "b", me);
		// The two players are made friends directly through the server before the client starts.
		Online.Api("/buddy/agree", "u", me, "b", ann);
		for (int i = 1; i <= 25; i++)
		{
			// Odd-numbered notes go from the other player to the local player and even-numbered
			// notes go the other way, so "note 25", the newest, is incoming.
			Online.Api("/comment/comment", "c", i % 2 == 0 ? me : ann, "u", i % 2 == 0 ? ann : me, "i", "note " + i, "t", "1");
		}
		Online.Bubble();
		Online.Friends();
		Assert.True(Online.Wait(() => FriendPanel.HaveNewPrivateMessage));
		FriendItem row = FriendPanel.FriendItems[0];
		Assert.True(row.NewMessageFlagImage.gameObject.activeSelf);
		List<PrivateMessageData> page0 = MessagePanel.PrivateMessageDataDictionary[ann].PrivateMessageDatas;
		// The first page holds 20 messages, newest first, mixing both directions.
		Assert.Equal(20, page0.Count);
		Assert.Equal((ann, "note 25"), (page0[0].SerialNumber, page0[0].Content));
		Assert.Equal(me, page0[1].SerialNumber);

		// Opening the conversation clears both new-message marks and saves a read date per friend,
		// keyed by serial followed by a bar.
		row.SendMessageButton.onClick.Invoke();
		Assert.False(FriendPanel.HaveNewPrivateMessage);
		Assert.False(row.NewMessageFlagImage.gameObject.activeSelf);
		Assert.Contains(ann + "|", ConfigManager.ConfigRootNode.SelectSingleNode(PlayerConfigLabel.LastPrivateMessageDate).InnerXml);
		Assert.Equal(new[] { "note 25", "note 24" }, MessagePanel.PrivateMessageItems.Take(2).Select(i => i.ContentTitle.text));
		// The local player's own messages are titled with the localized "me" label, not a
		// nickname.
		Assert.Equal(("Ann", Language.GetStr(LanguageLabel.CommentItem__Me)), (MessagePanel.PrivateMessageItems[0].NicknameTitle.text, MessagePanel.PrivateMessageItems[1].NicknameTitle.text));
		Assert.NotEqual("Ann", page0[1].Nickname);
		MessagePanel.InputField.text = "see you";
		MessagePanel.SendMessageButton.onClick.Invoke();
		// The send button is disabled until the server answers. The list then shows the server's
		// copy of the sent message at its head.
		Assert.False(MessagePanel.SendMessageButton.interactable);
		Assert.True(Online.Wait(() => MessagePanel.PrivateMessageDataDictionary[ann].PrivateMessageDatas[0].Content == "see you"));
		Assert.True(MessagePanel.SendMessageButton.interactable);
		Assert.Equal("see you", ((PrivateMessageItem)MessagePanel.ScrollRect.Children[0]).ContentTitle.text);
		Assert.Contains("see you", Online.Api("/comment/find", "u", ann, "c", me, "t", "1", "p", "0"));
		// Four page-downs load the rest of the history: 25 notes plus the one just sent makes 26,
		// oldest last.
		for (int i = 0; i < 4; i++)
		{
			MessagePanel.ScrollRect.NextVerticalPage();
		}
		Assert.True(Online.Wait(() => MessagePanel.PrivateMessageDataDictionary[ann].PrivateMessageDatas.Count == 26));
		Assert.Equal("note 1", MessagePanel.PrivateMessageDataDictionary[ann].PrivateMessageDatas[25].Content);
		Assert.False(FriendPanel.HaveNewPrivateMessage);

		MessagePanel.CloseButton.onClick.Invoke();
		// Real time is let pass for over a second, so the next message is dated after the read
		// date saved when the panel was opened.
		Thread.Sleep(1100);
		Online.Api("/comment/comment", "c", ann, "u", me, "i", "note 26", "t", "1");
		// The periodic refresh within 16 seconds must flag the new message, and reopening the
		// panel shows it first.
		Host.RunFor(16f);
		Assert.True(FriendPanel.HaveNewPrivateMessage);
		FriendPanel.FriendItems[0].SendMessageButton.onClick.Invoke();
		Assert.Equal("note 26", MessagePanel.PrivateMessageItems[0].ContentTitle.text);
	}

	[Fact]
	public void VisitsStashOnlyOthersPlayedGardensUpToTheCapFetchBySerialAndRefundAFailedVisit()
	{
		Online.World();
		string ann = Online.Player("device-a"), bob = Online.Player("device-b");
		// The first player's save is level 12 and the second player's is level 0, so only the
		// first garden counts as played. The local player's own save must never be stashed.
		Online.Save(ann, 12, "Ann");
		Online.Save(bob, 0, "Bob");
		Online.Login();
		Online.Save(HttpManager.SerialNumber, 3, "Me");
		Online.Social();
		Online.Bubble();
		Online.Ui("C_VisitLab:Text C_OpenCloseRightSidePanelButtons C_OpenSidePanelButton:Button C_OpenLeftSidePanelButton:Button C_OpenCloseLeftSidePanelButtons C_NotifyParent C_FashionShowButton C_EnterPlazaRoom0"
			+ " I_BlackMask:CanvasGroup C_Return C_Visit:Image,Button Fe_Info:CanvasGroup F_CoinLab:Text C_CoinLab:Text P_CoinLab:Text");
		Manager.GardenLevel = 4;
		Manager.Coin = 500;
		VisitManager.Init();
		new GameObject("Visit").AddComponent<VisitManager>();
		// With garden level 4 the visit cost is 100.
		Assert.Equal(100, VisitManager.VisitCost);
		// Stepping runs until more than eight gardens are stashed. Two more seconds adding none
		// shows the cap has been reached.
		Assert.True(Host.RunUntil(() => VisitManager.UnusedDataList.Count > 8, 6000));
		Assert.All(VisitManager.UnusedDataList, d => Assert.Equal(ann, d.JsonData["i"].ToString()));
		int stashed = VisitManager.UnusedDataList.Count;
		Host.RunFor(2f);
		Assert.Equal(stashed, VisitManager.UnusedDataList.Count);
		Online.Api("/praise/click", "u", bob, "t", ann);
		// Pulling by serial loads the praise count, which the preceding server call raised to 1.
		VisitManager.PullConfig(ConfigSource.SerialNumber, ann);
		Assert.True(Online.Wait(() => VisitManager.VisiteePraiseAmt == 1));
		Assert.Equal(ann, VisitManager.VisiteeSerialNumber);
		Assert.False(ResourceManager.Get(CanvasLabel.C_NotifyParent).gameObject.activeSelf);

		// With 50 coins the visit does not start, so the garden's own fashion-show button stays
		// visible.
		Manager.Coin = 50;
		VisitManager.Visit(ConfigSource.SerialNumber, ann);
		Assert.True(ResourceManager.Get(CanvasLabel.C_FashionShowButton).gameObject.activeSelf);
		Manager.Coin = 500;
		// The unknown serial is charged the 100-coin cost up front, from 500 to 400. It is
		// refunded when the fetch fails, and the failure bubble is shown.
		VisitManager.Visit(ConfigSource.SerialNumber, "999999");
		Assert.Equal(400, Manager.Coin);
		Assert.True(Online.Wait(() => Manager.Coin == 500));
		Assert.Equal(Language.GetStr(LanguageLabel.UI__C_VisitFail), global::Bubble.Lab.text);
		Host.RunFor(1f);
	}

	[Fact]
	public void AnalyticsEventsReachTheServerWithTheServerTimeAndTheirOwnFields()
	{
		Online.World();
		// Login sends one registration-or-activity event, and the two calls below add a task event
		// and a custom event, three in total.
		DataEyeGA.Init("app", DataEyeGA.PlatformType.WP, "Official", "Windows");
		Online.Login();
		StaticsManager.GetInstance().FailLevel(3, "lost");
		DataEyeGA.CustomEvent("shop", 0, new List<KeyValuePair<string, string>> { new KeyValuePair<string, string>("a", "1"), new KeyValuePair<string, string>("b", "2") });
		Assert.True(Online.Wait(() => GameServer.Files.Analytics.Count == 3));
		string act = GameServer.Files.Analytics.Single(a => a.StartsWith("actOrReg?"));
		Assert.Contains("accountId=GD100001", act);
		// `actTime` is taken from the query string and must be within a minute of current UTC in
		// Unix seconds, so it comes from the server clock, not a stale value.
		long actTime = long.Parse(act.Split("actTime=")[1].Split('&')[0]);
		Assert.InRange(actTime - DateTimeOffset.UtcNow.ToUnixTimeSeconds(), -60, 60);
		Assert.Contains("&isSucc=0&reason=lost", GameServer.Files.Analytics.Single(a => a.StartsWith("task?")));
		// The custom event's pairs are sent as one `labelMap` with keys and values separated by
		// colons.
		Assert.Contains("labelMap={a:1,b:2}", GameServer.Files.Analytics.Single(a => a.StartsWith("event?")));
	}

	[Fact]
	public void CloudSaveUploadsWhenTheServerHasNoneAndRestoresBySerialThenByID()
	{
		Online.World();
		Online.Login();
		Online.Bubble();
		Online.Ui("La_Info:CanvasGroup La_Lab:Text L_UserLab:Text La_Mask");
		// Serial, ID and 777 coins are written to config. Because the server holds no save yet,
		// `GetSelfConfig` uploads this one.
		ConfigManager.SaveStringToConfig(PlayerConfigLabel.SerialNumber, HttpManager.SerialNumber);
		ConfigManager.SaveStringToConfig(PlayerConfigLabel.ID, HttpManager.ID);
		ConfigManager.SaveDoubleToConfig(PlayerConfigLabel.Coin, 777);
		HttpManager.GetSelfConfig();
		Assert.True(Online.Wait(() => Online.Api("/user/load", "u", HttpManager.SerialNumber).Contains("777")));

		// Restore is tried first with the correct serial and then with an unknown one. Both paths
		// must bring back the 777 save and the correct serial, the second by falling back to the
		// ID.
		foreach (string serial in new[] { HttpManager.SerialNumber, "999999" })
		{
			// Coins are lowered to 5 before each pass, so a restored 777 proves the server copy
			// was loaded. The cleared flag must be set again by the restore.
			ConfigManager.SaveDoubleToConfig(PlayerConfigLabel.Coin, 5);
			HttpManager.SerialNumber = serial;
			PlayerPrefManager.SaveBool("Interact_Config", false);
			HttpManager.GetSelfConfig();
			// The recover prompt shows the local coin value, rendered as "0" here, in place of the
			// template's value marker.
			Assert.True(Online.Wait(() => global::Bubble.Lab.text == Language.GetStr(LanguageLabel.Common__RecoverConfig).Replace(TransferLabel.Value, "0")));
			global::Bubble.Confirm.onClick.Invoke();
			Host.Run(3);
			Assert.Equal(777, ConfigManager.GetDoubleFormConfig(PlayerConfigLabel.Coin));
			Assert.Equal("100001", HttpManager.SerialNumber);
			Assert.True(PlayerPrefManager.GetBool("Interact_Config", false));
			Assert.Equal(Language.GetStr(LanguageLabel.UI__La_Lab0), global::Bubble.Lab.text);
		}
	}

	[Fact]
	public void BugReportsAndIdBackupsAreMailedToTheSmtpHostSetting()
	{
		Online.World();
		SmtpSink sink = new SmtpSink();
		HttpManager.SmtpHost = "127.0.0.1";
		HttpManager.SmtpPort = sink.Port;
		Online.Login();
		Online.Bubble();
		Online.Ui("Lb_Info:CanvasGroup Lb_InputLab0:Text Lb_InputLab:Text Ld_Tit:Text Ld_Info:CanvasGroup L_BackupLab:Text L_BackupBtn:Button Ld_CancelLab:Text Ld_Cancel:Button Ld_ConfirmLab:Text Ld_Confirm:Button"
			+ " Ld_Placeholder0:Text Ld_InputField0:Image,InputField Ld_Placeholder:Text Ld_InputField:Image,InputField");
		ResourceManager.Get<Text>(CanvasLabel.Lb_InputLab0).text = "me at home";
		ResourceManager.Get<Text>(CanvasLabel.Lb_InputLab).text = "Crash on visit";
		// The first contact text is not an email address, so the report is refused with the
		// `Send3` message and no mail is sent.
		HttpManager.ReportIssue();
		Assert.Equal(Language.GetStr(LanguageLabel.UI__Lb_Send3), global::Bubble.Lab.text);
		ResourceManager.Get<Text>(CanvasLabel.Lb_InputLab0).text = "me@home.example";
		HttpManager.ReportIssue();
		Assert.Equal(Language.GetStr(LanguageLabel.UI__Lb_Send0), global::Bubble.Lab.text);
		Assert.True(sink.Wait(1));
		Assert.Contains("Subject: GD100001 MyLovelyGargen Issue", sink.Messages[0]);
		Assert.Contains("To: bug@support.example", sink.Messages[0]);
		Assert.Contains("Crash on visit", sink.Messages[0]);
		// A report repeated right after a sent one gets the `Send1` message and sends nothing. The
		// later wait for two messages is met by the backup mail alone.
		HttpManager.ReportIssue();
		Assert.Equal(Language.GetStr(LanguageLabel.UI__Lb_Send1), global::Bubble.Lab.text);

		Online.Init(Online.Add<BackupIDPanel>());
		ResourceManager.Get<Button>(CanvasLabel.L_BackupBtn).onClick.Invoke();
		BackupIDPanel.mailInput.text = "me@home.example";
		ResourceManager.Get<Button>(CanvasLabel.Ld_Confirm).onClick.Invoke();
		Assert.True(sink.Wait(2));
		// The backup goes to the address typed into the panel and carries the player's ID.
		Assert.Single(sink.Messages, m => m.Contains("To: me@home.example") && m.Contains("Subject: MyLovelyGargen backup") && m.Contains("GD100001"));
		sink.Stop();
	}

	[Fact]
	public void FashionShowTabsListShowsThatAreLikedRatedCommentedBoughtAndTheDressRoomPostsEditsAndDeletesOne()
	{
		Online.FashionWorld();
		Online.Login();
		string ann = Online.Player("device-a", "Ann"), bob = Online.Player("device-b", "Bob");
		List<int> worn = PlayerManager.Player.GetCurrentChangableDressIDs();
		// Each show is built from the current outfit. The first also includes item 2, which is
		// later bought, and the second repeats the first worn item.
		Online.Show(ann, "Spring", "Light", worn, 2);
		Online.Show(bob, "Night", "Dark", worn, worn[0]);
		// The second player scores the first show with cute 5, and the first player scores the
		// second show with cute 2. The cute tab therefore puts "Spring" first.
		Online.Api("/show/score", "u", bob, "s", "1", "s1", "5", "s2", "1", "s3", "1", "s4", "1", "s5", "1");
		Online.Api("/show/score", "u", ann, "s", "2", "s1", "2", "s2", "1", "s3", "1", "s4", "1", "s5", "1");

		ResourceManager.Get<Button>(CanvasLabel.C_FashionShowButton).onClick.Invoke();
		Assert.True(Online.Wait(() => Online.Cells().Count == 2));
		// The default tab lists "Night" before "Spring". Switching through the cute tab and back
		// to home must restore that order.
		Assert.Equal(new[] { "Night", "Spring" }, Online.Cells().Select(c => c.FashionShowData.title));
		Host.RunFor(1f);
		foreach (string tab in new[] { CanvasLabel.Pi_CuteTabButton, CanvasLabel.Pi_HomeTabButton })
		{
			ResourceManager.Get<Button>(tab).onClick.Invoke();
			Assert.True(Online.Wait(() => Online.Cells().Count == 2));
			Host.RunFor(1f);
		}
		Assert.Equal(new[] { "Night", "Spring" }, Online.Cells().Select(c => c.FashionShowData.title));
		ResourceManager.Get<Button>(CanvasLabel.Pi_CuteTabButton).onClick.Invoke();
		Assert.True(Online.Wait(() => Online.Cells().Count == 2));
		FashionShowCloseCell spring = Online.Cells()[0];
		Assert.Equal(("Spring", 5f), (spring.FashionShowData.title, spring.FashionShowData.GetCuteRate()));
		spring.PraiseButton.onClick.Invoke();
		// Praise updates the count locally at once. A few frames later the server reports one like
		// and that the local player liked it.
		Assert.Equal("1", spring.PraiseText.text);
		Host.Run(3);
		Assert.Contains("\"likes\":1,\"liked\":1", Online.Api("/show/show_list", "u", HttpManager.SerialNumber, "p", "0", "s", "1"));

		spring.DisplayButton.onClick.Invoke();
		Host.RunFor(1f);
		ResourceManager.Get<Button>(CanvasLabel.Pg_RateButton).onClick.Invoke();
		foreach (string slider in new[] { "Pg_CuteSlider", "Pg_GraceSlider", "Pg_VividSlider", "Pg_SimpleSlider", "Pg_GlorySlider" })
		{
			ResourceManager.Get<CustomSlider>(slider).value = 3;
		}
		ResourceManager.Get<Button>(CanvasLabel.Pg_SubmitRateButton).onClick.Invoke();
		Host.Run(3);
		// Rating every slider 3 adds to the earlier cute score: 5 + 3 = 8.
		Assert.Contains("\"score1\":8", Online.Api("/show/show_list", "u", HttpManager.SerialNumber, "p", "0", "s", "1"));

		ResourceManager.Get<Button>(CanvasLabel.Pg_CommentButton).onClick.Invoke();
		Host.RunFor(1f);
		// Reads the private static page counter by reflection, so renaming `currentCommentPage`
		// breaks this line. Opening the comment panel must leave it at page 1.
		Assert.Equal(1, typeof(FashionShowCommentPanel).GetField("currentCommentPage", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null));
		ResourceManager.Get<InputField>(CanvasLabel.Ph_InputField).text = "so pretty";
		ResourceManager.Get<Button>(CanvasLabel.Ph_SendCommentButton).onClick.Invoke();
		Assert.True(Online.Wait(() => UnityEngine.Object.FindObjectsOfType<ShowComment>().Any(c => c.Content == "so pretty")));
		Assert.Contains("so pretty", Online.Api("/show/comment_list", "p", "0", "s", "1"));

		Manager.Coin = 300;
		// Buy-all asks for confirmation and then charges 100 of the 300 coins, marking item 2 as
		// bought.
		ResourceManager.Get<Button>(CanvasLabel.Pg_BuyAllButton).onClick.Invoke();
		global::Bubble.Confirm.onClick.Invoke();
		Assert.Equal(200, Manager.Coin);
		Assert.True(PlayerManager.CloseItemDictionary[2].IsBought);
		ResourceManager.Get<Button>(CanvasLabel.Pg_Return).onClick.Invoke();
		Host.RunFor(1f);

		ResourceManager.Get<Button>(CanvasLabel.P_FashionShowButton).onClick.Invoke();
		Host.RunFor(1f);
		ResourceManager.Get<InputField>(CanvasLabel.Pg_FashionTitleBackground).text = "Mine";
		ResourceManager.Get<InputField>(CanvasLabel.Pg_FashionContentBackground).text = "Garden party";
		ResourceManager.Get<Button>(CanvasLabel.Pg_SaveButton).onClick.Invoke();
		// Saving a new show reveals the delete button. A second save edits the same show, and the
		// mine tab then lists just one entry with the edited title.
		Assert.True(Online.Wait(() => ResourceManager.Get(CanvasLabel.Pg_DeleteButton).gameObject.activeSelf));
		ResourceManager.Get<InputField>(CanvasLabel.Pg_FashionTitleBackground).text = "Mine2";
		ResourceManager.Get<Button>(CanvasLabel.Pg_SaveButton).onClick.Invoke();
		Assert.True(Online.Wait(() => global::Bubble.Lab.text == Language.GetStr(LanguageLabel.UI__Pg_SaveSucceed) && ResourceManager.Get<Button>(CanvasLabel.Pg_SaveButton).interactable));
		ResourceManager.Get<Button>(CanvasLabel.Pi_MineTabButton).onClick.Invoke();
		Assert.True(Online.Wait(() => Online.Cells().Count == 1));
		Assert.Equal(("Mine2", "Garden party"), (Online.Cells()[0].FashionShowData.title, Online.Cells()[0].FashionShowData.content));
		Host.RunFor(1f);

		ResourceManager.Get<Button>(CanvasLabel.Pg_DeleteButton).onClick.Invoke();
		global::Bubble.Confirm.onClick.Invoke();
		Host.RunFor(1f);
		// After a confirmed delete the show is gone from the server. Opening the editor again
		// shows the time-limit warning, compared only up to its number placeholder.
		Assert.DoesNotContain("Mine2", Online.Api("/show/show_list", "u", HttpManager.SerialNumber, "p", "0", "s", "0"));
		ResourceManager.Get<Button>(CanvasLabel.P_FashionShowButton).onClick.Invoke();
		Assert.StartsWith(Language.GetStr(LanguageLabel.UI__Pg_CrateTimeLimitWarning).Split("%NUM%")[0], global::Bubble.Lab.text);
	}

	[Fact]
	public void AVisitRebuildsTheOtherGardenWithItsOwnerAndPraiseAndReturnRestoresOurs()
	{
		// Builds a playable world with 500 coins and one plant, then adds the UI, garden, player
		// and social managers. A visit must swap the whole garden and not just data.
		CoreWorld.Fresh(true);
		PlayWorld.Boot(save =>
		{
			PlayWorld.Node(save, PlayerConfigLabel.Coin, "500");
			PlayWorld.Node(save, PlayerConfigLabel.PlantList, "2,1");
		});
		PlayWorld.Wardrobe();
		ResourceManager.Get(CanvasLabel.Q_ScrollRect).AddComponent<ScrollRectPlus>().content = ResourceManager.Get<RectTransform>(CanvasLabel.Q_Grid);
		PlayWorld.Init(PlayWorld.Add<UIManager>(), PlayWorld.Add<GardenManager>(), PlayWorld.Add<PlayerManager>(), PlayWorld.Add<SocialManager>());
		Online.Prefab(ResourceLabel.RankItem, "Title:Text TitleBK:Image VisitText:Text PraiseText:Text VisitBtn:Image,Button ContentText:Text");
		Garden garden = UnityEngine.Object.FindObjectOfType<Garden>();
		garden.RegistReference();
		garden.FirstInit();
		Manager.Coin = 500;
		Manager.GardenLevel = 4;
		StringFilter.Init();
		VisitManager.Init();
		PlayWorld.Game.AddComponent<VisitManager>();
		Online.Login();
		string ann = Online.Player("device-a", "Ann");
		// The visited save is level 12, has 3 extra slots and two plants. Another player's praise
		// gives it a count of 1.
		Online.Save(ann, 12, "Ann", "3", "2,0 2,2");
		Online.Api("/praise/click", "u", Online.Player("device-b"), "t", ann);
		Assert.True(Host.RunUntil(() => VisitManager.UnusedDataList.Count > 0, 3000));

		ResourceManager.Get<Button>(CanvasLabel.C_Visit).onClick.Invoke();
		Assert.True(Online.Wait(() => VisitManager.InVisit));
		// Visiting charges 100 coins. The garden is rebuilt with the owner's slot total (default
		// plus 3) and both plants, and the local player is parented under the visitee.
		Assert.Equal(400, Manager.Coin);
		Assert.Equal(ann, VisitManager.VisiteeSerialNumber);
		Assert.Equal(12, VisitManager.VisiteeLevel);
		Assert.Equal(GardenManager.DefaultUnlockSlot + 3, VisitManager.VisiteeTotalSlot);
		Assert.Equal(2, GardenManager.PlantSlotList.Count);
		Assert.Same(VisitManager.VisiteePlayer.transform, VisitManager.selfPlayer.transform.parent);
		Assert.Equal("Ann", ResourceManager.Get<Text>(CanvasLabel.C_NickNameLab).text);
		Assert.True(ResourceManager.Get(CanvasLabel.C_Return).gameObject.activeSelf);
		Assert.True(Online.Wait(() => SocialManager.PraiseButton.interactable));
		Assert.Equal("1", SocialManager.PraiseText.text);
		// Praising raises the shown count from 1 to 2 straight away.
		ResourceManager.Get<Button>(CanvasLabel.C_Praise).onClick.Invoke();
		Assert.Equal("2", SocialManager.PraiseText.text);
		Host.RunFor(1f);

		ResourceManager.Get<Button>(CanvasLabel.C_Return).onClick.Invoke();
		Assert.True(Online.Wait(() => !VisitManager.InVisit));
		// Returning restores the own garden with its one plant and its own zero praise. The server
		// has recorded the praise, now 2.
		Assert.Equal("0", SocialManager.PraiseText.text);
		Assert.Single(GardenManager.PlantSlotList);
		Assert.Contains("\"p\":2", Online.Api("/user/other", "u", ann));
	}

	/// <summary>A connected game with Ability1 earning, sent to the background ten minutes ago.</summary>
	static void PausedTenMinutesAgo()
	{
		CoreWorld.Fresh(true);
		PlayWorld.Boot(save =>
		{
			System.Xml.XmlElement ability = (System.Xml.XmlElement)save.SelectSingleNode("SkillList/Skill[@ID='Ability1']");
			ability.SetAttribute("ItemStatus", "Upgrade");
			ability.SetAttribute("Level", "1");
		});
		Online.Login();
		PlayWorld.Economy(connected: true);
		PlayWorld.Init(PlayWorld.Add<HttpManager>());
		Initializer.IsGameActivated = true;
		Manager.IsFirstFrame = false;
		Host.Pause(true);
		Assert.True(ConfigManager.GetBoolFormConfig(PlayerConfigLabel.QuitFlag));
		ConfigManager.SaveStringToConfig(PlayerConfigLabel.QuitTime, DateTime.Now.AddSeconds(-600).ToString());
	}

	[Fact]
	public void ResumingOfflineIsPaidTheTimeAwayOnceTheHeartbeatReconnects()
	{
		// The helper leaves the game paused with `QuitTime` stored 600 seconds back.
		PausedTenMinutesAgo();
		Ability ability = (Ability)Manager.SkillDictionary["Ability1"];
		// Per-second income is Ability1's `NewPerson` × `NewCoinPerson` × 0.5.
		double perSecond = ability.NewPerson * ability.NewCoinPerson * 0.5;
		string live = Environment.GetEnvironmentVariable("GARDEN_SERVER");
		Environment.SetEnvironmentVariable("GARDEN_SERVER", "http://127.0.0.1:1");
		// Resuming with the server refusing leaves the game offline with no login pending and no
		// income paid yet.
		Host.Pause(false);
		Assert.True(Online.Wait(() => !HttpManager.IsConnect && !Manager.LoginFlag));
		Assert.False(Manager.AlreadyGetOfflineIncome);
		Environment.SetEnvironmentVariable("GARDEN_SERVER", live);
		Assert.True(Host.RunUntil(() => HttpManager.IsConnect, 1200));
		Assert.True(Manager.AlreadyGetOfflineIncome);
		// Once the heartbeat reconnects, the income label must cover between 585 and 600 seconds
		// at that rate, allowing for time lost while reconnecting.
		Assert.InRange(double.Parse(ResourceManager.Get<Text>(CanvasLabel.Ba_IconLab).text), 585 * perSecond, 600 * perSecond);
	}

	[Fact]
	public void ResumingIsPaidTheTimeAwayByTheServerClockOnceTheResumeLoginAnswers()
	{
		PausedTenMinutesAgo();
		Host.Pause(false);
		// Resuming sets `LoginFlag` at once, and it clears when the resume login answers. The
		// offline time, taken from the server clock, must be about 600 seconds.
		Assert.True(Manager.LoginFlag);
		Assert.True(Online.Wait(() => !Manager.LoginFlag));
		Assert.True(Manager.OfflineFlag);
		Assert.InRange(Manager.OfflineTime, 595f, 605f);
		Assert.True(double.Parse(ResourceManager.Get<Text>(CanvasLabel.Ba_IconLab).text) > 0);
		string live = Environment.GetEnvironmentVariable("GARDEN_SERVER");
		Environment.SetEnvironmentVariable("GARDEN_SERVER", "http://127.0.0.1:1");
		// With the server gone, an immediate pause and resume must pay at most one `CircleIncome`,
		// since almost no time has passed.
		Assert.True(Host.RunUntil(() => !HttpManager.IsConnect, 700));
		double coin = Manager.Coin;
		Host.Pause(true);
		Host.Pause(false);
		Assert.True(Online.Wait(() => !Manager.LoginFlag));
		Environment.SetEnvironmentVariable("GARDEN_SERVER", live);
		Assert.InRange(Manager.Coin - coin, 0, Manager.CircleIncome);
	}
}

/*
 * Drives the game's core scripts without an engine and checks what they produce. The areas covered
 * are boot, hot update of asset bundles against the local server, the encrypted save with its
 * PlayerPrefs backup, server recovery, upgrade and reset of the save, language switching and
 * number shrinking, audio, formulas, word filtering, idle and offline income, and the custom text,
 * scroll list and rich-text components. Each test starts from CoreWorld.Fresh, with the server
 * only when login or downloads are involved, then adds just the scripts and labelled UI nodes its
 * code path looks up. Time moves only through Host.Run, RunFor or RunUntil, and their frame or
 * second limits bound how long each asynchronous step may take. Between CoreWorld.Restart calls
 * the save file and PlayerPrefs carry over, as a relaunch would, which the save tests rely on to
 * read values back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using assetBundleUtility;
using EngineHost;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class CoreTests : CoreTest
{
	[Fact]
	public void BootRegistersTheModulesLoadsBundlesLogsInAndLoadsTheSaveThenStopsAtTheCanvas()
	{
		// The server is needed here because boot logs in and asks it for the bundle URL and
		// SmartFox port.
		CoreWorld.Fresh(server: true);
		// Set before the scene is built, so the logo's AudioSource comes up at volume 0 and
		// AudioManager.MusicOn later reads false.
		PlayerPrefs.SetInt("MusicOn", 0);
		GameObject camera = Program.BuildScene0();
		Assert.Equal(0f, GameObject.Find("LOGO0005").GetComponent<AudioSource>().volume);
		// The 500 frames must cover the whole boot: all bundles, the config document and the
		// server's URL reply.
		Assert.True(Host.RunUntil(() => Bundle.Complete && ConfigManager.configDocument != null && HttpManager.AssetbundleUrl != null, 500));

		// The registration order is compared, not just membership, so inserting or reordering a
		// module makes this fail.
		Assert.Equal(new[] { "Auxiliary", "ConfigManager", "ResourceManager", "TutorialManager", "LanguageManager", "AnimManager", "AudioManager", "AchieveManager", "UIManager", "SignManager", "Manager", "GardenManager", "PlayerManager", "HttpManager", "MiniGameManager", "InfoBoxManager", "SocialManager", "NickNameManager", "SFSManager", "PlazaRoomManager", "ChestManager", "RobotManager", "CDMinigamePanelManager", "EnterMinigamePanelManager", "PlazaroomMemberPanel", "FriendPanel", "AddFriendPanel", "MessagePanel", "FashionShowEditPage", "FashionShowCommentPanel", "CommentRewardManager", "ChangeMousePanel", "ChangeMouseBubble", "FashionShowHomePage", "BackupIDPanel" }, Initializer.RegistList.Select(r => r.GetType().Name));
		Assert.True(HttpManager.IsConnect);
		Assert.Equal("GD" + HttpManager.SerialNumber, HttpManager.ID);
		// Both the bundle URL and the SmartFox port come from the server's reply, so they match
		// the ports the local server was started on.
		Assert.Equal(GameWorld.Ports.BaseUrl + "/bundle/", HttpManager.AssetbundleUrl);
		Assert.Equal(GameWorld.Ports.SfsPort, HttpManager.sfsPort);
		Assert.All(new[] { Bundle.Defaul, Bundle.UI, Bundle.Scene, Bundle.Audio, Bundle.Atlas2, Bundle.Atlas, Bundle.Effect }, b => Assert.NotNull(b));
		Assert.False(ConfigManager.PlayerDocumentDamageFlag);
		// 45 is the version of the bundled default save, so a fresh boot leaves it as it is.
		Assert.Equal(45, ConfigManager.GetIntFormConfig(PlayerConfigLabel.Version));
		Assert.False(AudioManager.MusicOn);

		// After Finish, five frames still leave both Logo and Initializer unfinished: boot waits
		// at the canvas stage.
		camera.SendMessage("Finish");
		Host.Run(5);
		Assert.False(Logo.Complete);
		Assert.False(Initializer.Inited);
	}

	/// <summary>Publishes on the game server stand-in the shipped HotUpdate bundles with `changed` ones, their MD5 files, and (if `serve`) the changed files for download.</summary>
	static void Publish(Dictionary<string, string> changed, bool serve)
	{
		// The server reads from this folder once GARDEN_BUNDLE_DIR points at it, and that variable
		// is set last.
		string dir = Path.Combine(Application.persistentDataPath, "server");
		string set = Path.Combine(dir, "set");
		Directory.CreateDirectory(set);
		Directory.CreateDirectory(Path.Combine(dir, "windows"));
		// Shipped bundles are copied first and changed entries then overwrite them, so the MD5
		// below covers the full set the client has to end up with.
		foreach (string file in Directory.GetFiles(Path.Combine(CoreWorld.BundleDir, "HotUpdate")))
			File.Copy(file, Path.Combine(set, Path.GetFileName(file)));
		foreach (KeyValuePair<string, string> pair in changed)
		{
			File.WriteAllText(Path.Combine(set, pair.Key), pair.Value);
			// Download copies carry Bundle.version as a suffix. With serve false the MD5 still
			// lists the change but there is no file to fetch, so that download fails.
			if (serve)
				File.WriteAllText(Path.Combine(dir, "windows", pair.Key + Bundle.version), pair.Value);
		}
		List<AssetBundleSet> sets = AssetBundleUtility.GetAssetBundleSetsFromFolders(set);
		// The set's MD5 and the per-bundle dictionary are versioned by file name, like the
		// downloads.
		File.WriteAllText(Path.Combine(dir, "WindowsMD5" + Bundle.version), AssetBundleUtility.GetMD5OfAssetBundleSets(sets));
		File.WriteAllText(Path.Combine(dir, "WindowsMD5Dictionary" + Bundle.version), AssetBundleUtility.CreateMD5Dictionary(sets, false));
		Environment.SetEnvironmentVariable("GARDEN_BUNDLE_DIR", dir);
	}

	/// <summary>WaitToInit's steps from the copy to the end of the update, with the update panel's nodes.</summary>
	static string RunHotUpdate()
	{
		// The update panel and AnimManager are added as the update needs them, and languages are
		// loaded from the default bundle so the panel can show text before config arrives.
		Initializer host = CoreWorld.Host();
		host.gameObject.AddScript<AnimManager>();
		CoreWorld.Languages(Bundle.Defaul = CoreWorld.Bundle("default"), "default_");
		CoreWorld.Node<CanvasGroup>(CanvasLabel.AJ_UpdatePanel);
		CoreWorld.Node<Text>(CanvasLabel.AJ_Title);
		Text content = CoreWorld.Node<Text>(CanvasLabel.AJ_Content);
		CoreWorld.Node<Text>(CanvasLabel.AJ_Progress);
		CoreWorld.Node<Transform>(CanvasLabel.AJ_bg);
		// Three requests go out: MD5, MD5 dictionary, then URL. Three frames let their replies
		// land before the copy starts.
		HttpManager.LoadMd5();
		HttpManager.LoadMd5Dictionary();
		HttpManager.GetUrlAddress(data => { });
		Host.Run(3);
		// The shipped bundles have to be fully copied before the update compares them with the
		// server's MD5.
		Bundle.CopyAssetBundles();
		Assert.True(Host.RunUntil(() => Bundle.CopyComplete, 10));
		ResourceManager.Get(CanvasLabel.AJ_UpdatePanel, true).AddComponent<UpdatePanel>().Init();
		// False is expected on every path these tests drive, so completion is read from
		// UpdateComplete instead.
		Assert.False(Bundle.UpdateAssetBundles());
		Assert.True(Host.RunUntil(() => Bundle.UpdateComplete, 50));
		// The content label keeps the last progress text written, which holds the final download
		// count.
		return content.text;
	}

	[Fact]
	public void HotUpdateCopiesTheShippedBundlesDownloadsWhatTheServerChangedAndEndsOnTheServersMd5()
	{
		CoreWorld.Fresh(server: true);
		string config = File.ReadAllText(Path.Combine(CoreWorld.BundleDir, "HotUpdate", "config"));
		// Replace hits every <lan>, so each language gains a Hot/Fix entry. new_dress is a new
		// text asset, and both changes are served for download.
		Publish(new Dictionary<string, string> { { "config", config.Replace("<lan>", "<lan><Hot><Fix>patched</Fix></Hot>") }, { "new_dress", "@@asset Extra text\nx" } }, true);

		string content = RunHotUpdate();

		string hot = Path.Combine(Application.persistentDataPath, "HotUpdate");
		// Ordinal sort keeps the expected order independent of culture. The two changed files come
		// from the download and the other three from the shipped copy.
		Assert.Equal(new[] { "config", "new_dress", "new_dress_ske", "new_dress_tex", "new_flower_tex" }, Directory.GetFiles(hot).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal));
		// Only the two changed bundles count, which matches the "2/2" progress text.
		Assert.Equal(2, Bundle.UpdateAmt);
		Assert.Equal("Downloading updates: 2/2", content);
		// Traditional Chinese finds the entry because the Replace put it under every language.
		Assert.Equal("patched", Language.GetStr("Hot", "Fix", CurrentLanguage.ChineseTraditional));
		// The MD5 recomputed from the local folder equals the server's, so the update ended on
		// exactly the server's set.
		Assert.Equal(HttpManager.Md5, AssetBundleUtility.GetMD5OfAssetBundleSets(AssetBundleUtility.GetAssetBundleSetsFromFolders(hot)));
	}

	[Fact]
	public void HotUpdateWithoutTheServerOrWithAFailedDownloadLoadsTheLocalCopies()
	{
		CoreWorld.Fresh(server: true);
		// With nothing published the server lists no change: UpdateAmt stays 0 and the local
		// config bundle loads.
		RunHotUpdate();
		Assert.Equal(0, Bundle.UpdateAmt);
		Assert.NotNull(Bundle.Config.LoadAsset<TextAsset>("offline_config"));

		CoreWorld.Fresh(server: true);
		// With serve false the MD5 names a changed config that cannot be downloaded. The failed
		// download still counts in UpdateAmt, and the local copy still loads.
		Publish(new Dictionary<string, string> { { "config", "@@asset English text\n<lan/>" } }, false);
		RunHotUpdate();
		Assert.Equal(1, Bundle.UpdateAmt);
		Assert.NotNull(Bundle.Config.LoadAsset<TextAsset>("offline_config"));
	}

	[Fact]
	public void InDebugModeTheInspectorListsStandInForTheUpdatedBundles()
	{
		// No server is started: in debug mode the bundles come from the lists set below, not from
		// any download.
		CoreWorld.Fresh();
		Initializer host = CoreWorld.Host();
		host.DebugMode = true;
		Bundle.Instance = host.gameObject.AddComponent<Bundle>();
		AssetBundle config = CoreWorld.Bundle("HotUpdate/config"), defaults = CoreWorld.Bundle("default");
		// The three language texts are picked by name from the config bundle to fill the list the
		// inspector would hold.
		Bundle.Instance.ConfigList = new List<UnityEngine.Object>(new[] { "English", "ChineseSimplified", "ChineseTraditional" }.Select(n => config.LoadAsset<TextAsset>(n)));
		Bundle.Instance.DefaultList = new List<UnityEngine.Object>(defaults.LoadAllAssets<TextAsset>());
		Bundle.Instance.NewDressSkeList = Bundle.Instance.NewDressTexList = Bundle.Instance.NewDressTexConfigList = Bundle.Instance.NewDressSpriteList = Bundle.Instance.NewFlowerSpriteList = new List<UnityEngine.Object>();
		// In debug mode the update is complete at once, without any frame being run.
		Assert.False(Bundle.UpdateAssetBundles());
		Assert.True(Bundle.UpdateComplete);
		Assert.Equal("我的花园\n感谢游玩！", Language.GetStr("UI", "Lc_CreditsContent", CurrentLanguage.ChineseSimplified));
	}
}

public class CoreSaveTests : CoreTest
{
	/// <summary>
	/// The encrypted save file. PlayerPrefs key Player_Config holds a plain-XML backup and key
	/// config holds the file's MD5.
	/// </summary>
	static string SaveFile { get { return Path.Combine(Application.persistentDataPath, "PlayerConfig.xml"); } }

	/// <summary>A start as far as the save: the default bundle, and ConfigManager registered (its Update drives recovery).</summary>
	static void Start()
	{
		CoreWorld.Host().gameObject.AddScript<ConfigManager>();
		// The default bundle supplies PlayerConfig whenever neither the file nor the backup can be
		// used.
		Bundle.Defaul = CoreWorld.Bundle("default");
	}

	static string Coin { get { return ConfigManager.GetStringFormConfig(PlayerConfigLabel.Coin); } }

	/// <summary>A first start online (the server has no save yet, so the bundled default), then the save uploaded with `coin`; returns the account's ID.</summary>
	static string FirstStartAndUpload(double coin, int version = 45)
	{
		Start();
		// Nothing is loaded before login answers. The first launch then gets the bundled default,
		// since the server has no save yet.
		Assert.Null(ConfigManager.ConfigDocument);
		HttpManager.Login();
		Assert.True(Host.RunUntil(() => ConfigManager.configDocument != null, 20));
		// Set as the boot would set it before gameplay values are written into the save.
		Initializer.Inited = true;
		Manager.coin = coin;
		// The version is written after the coin. The theory passes 46 to check that a version
		// above the bundled 45 comes back unchanged.
		ConfigManager.SaveIntToConfig(PlayerConfigLabel.Version, version);
		HttpManager.UploadConfig();
		// One frame lets the upload request go out before the caller changes anything.
		Host.Frame();
		return HttpManager.ID;
	}

	[Fact]
	public void SaveIsWrittenEncryptedWithItsMd5AndLoadsBackWhileAnEditedOrBrokenFileFallsBackToTheBackup()
	{
		CoreWorld.Fresh();
		Start();
		Assert.Null(ConfigManager.ConfigDocument);
		// Offline, with no file and no backup, the default save has loaded within 10.1 seconds of
		// frames, and its coin is 100.
		Host.RunFor(10.1f);
		Assert.Equal("100", Coin);

		Initializer.Inited = true;
		Manager.coin = 1234;
		ConfigManager.SaveConfigDocument();
		// Document first, then disk, so the file holds the 1234 that was just set.
		ConfigManager.SaveConfigDocumentToDisk();
		string file = File.ReadAllText(SaveFile);
		Assert.Contains("EncryptedData", file);
		Assert.DoesNotContain("1234", file);
		// The pref stores the file's MD5 bytes as decimal numbers joined by spaces, for example
		// "12 250 7 ...".
		Assert.Equal(string.Join(" ", System.Security.Cryptography.MD5.HashData(File.ReadAllBytes(SaveFile))), PlayerPrefs.GetString("config"));
		CoreWorld.Restart();
		Start();
		Assert.Equal("1234", Coin);

		System.Xml.XmlDocument edited = new System.Xml.XmlDocument();
		// Because the backup is plain XML, 1234 can be swapped for 9999 and the result
		// re-encrypted: the file decrypts, but its MD5 no longer matches the pref.
		edited.LoadXml(PlayerPrefs.GetString("Player_Config").Replace("\"1234\"", "\"9999\""));
		Auxiliary.EncryptXml(edited);
		// Both a re-encrypted edit and unreadable text must fall back to the backup's 1234, not
		// 9999 and not the default 100.
		foreach (string damaged in new[] { edited.OuterXml, "not a save" })
		{
			File.WriteAllText(SaveFile, damaged);
			CoreWorld.Restart();
			Start();
			Assert.Equal("1234", Coin);
		}
	}

	[Theory]
	[InlineData(45)]
	[InlineData(46)]
	public void ASaveLostWithItsBackupComesBackFromTheServerAsUploaded(int version)
	{
		CoreWorld.Fresh(server: true);
		FirstStartAndUpload(777, version);

		// Both local copies are destroyed: the file is garbled and the backup is the string null.
		File.WriteAllText(SaveFile, "not a save");
		PlayerPrefs.SetString("Player_Config", "null");
		CoreWorld.Restart();
		Start();
		// Nothing local is usable, so the save stays empty until login brings the server copy.
		Assert.Null(ConfigManager.ConfigDocument);
		HttpManager.Login();
		Assert.True(Host.RunUntil(() => ConfigManager.configDocument != null, 20));
		Assert.Equal("777", Coin);
		// The version comes back as uploaded, 45 or 46, so a server copy is neither upgraded nor
		// lowered.
		Assert.Equal(version, ConfigManager.GetIntFormConfig(PlayerConfigLabel.Version));
		Assert.False(ConfigManager.PlayerDocumentDamageFlag);
	}

	[Fact]
	public void AnOldBackupIsUpgradedStepByStepToTheBundledVersion()
	{
		CoreWorld.Fresh();
		System.Xml.XmlDocument old = new System.Xml.XmlDocument();
		old.LoadXml(CoreWorld.Bundle("default").LoadAsset<TextAsset>("PlayerConfig").text);
		System.Xml.XmlNode root = old.DocumentElement;
		// Removing the nodes that later versions added makes the backup look like an old save.
		foreach (string added in new[] { "NewFlowerFlag", "FlowerAmtList", "TutorialPlazaRoom", "TutorialIndexPlazaRoom", "ReplayVersion", "ExtraSlot", "CurrentMinigameType", "LastPrivateMessageDate", "LastApplicantSerialNumber", "FindMissingMinigameTutorial", "FindMissingMinigameTutorialIndex", "MinigameCoolFlag", "FashionShowTutorial", "FashionShowTutorialIndex", "ChangeMouseTutorial" })
			root.RemoveChild(root.SelectSingleNode(added));
		// Version 3 makes the load run every upgrade step from 3 up to 45.
		root.SelectSingleNode("Version").Attributes[0].Value = "3";
		root.SelectSingleNode("FlowerList").Attributes[0].Value = "2 3";
		System.Xml.XmlAttributeCollection dress = root.SelectSingleNode("DressData").Attributes, achieve = root.SelectSingleNode("AchieveData").Attributes;
		// Slot 4 gets an old item name, and the dress and achievement attributes are cut back to 8
		// and 9 as in an old save.
		dress[4].Value = "上衣2";
		while (dress.Count > 8)
			dress.RemoveAt(8);
		while (achieve.Count > 9)
			achieve.RemoveAt(9);
		PlayerPrefs.SetString("Player_Config", old.OuterXml);
		// The folder is created so the assertion can check that the upgrade removes it.
		Directory.CreateDirectory(Path.Combine(Application.persistentDataPath, "HotUpdate"));

		Start();
		Assert.Equal(45, ConfigManager.GetIntFormConfig(PlayerConfigLabel.Version));
		// Twelve slots afterwards: the eight old ones, with slot 4's 上衣2 kept, and four new ones
		// at the end.
		Assert.Equal(new[] { "脑壳-缺失", "裙子-缺失", "鞋子-缺失", "头饰-缺失", "上衣2", "眼睛1", "嘴巴1", "翅膀-缺失", "Empty", "短袖2左", "Empty", "短袖2右" }, ConfigManager.GetDressData());
		// Achievements grow from 9 to 15.
		Assert.Equal(15, ConfigManager.GetAchieveValues().Count);
		// Derived from FlowerList "2 3": one entry per flower, each 1.
		Assert.Equal("1 1", ConfigManager.GetStringFormConfig(PlayerConfigLabel.FlowerAmtList));
		Assert.Equal(0, ConfigManager.GetIntFormConfig(PlayerConfigLabel.ReplayVersion));
		Assert.False(Directory.Exists(Path.Combine(Application.persistentDataPath, "HotUpdate")));
	}

	[Fact]
	public void SwitchingAccountByIdReplacesTheSaveWithThatAccountsAndQuits()
	{
		CoreWorld.Fresh(server: true);
		string other = FirstStartAndUpload(4242);

		// A second device gets a new persistent folder and empty PlayerPrefs, so login there
		// creates a different account.
		Environment.SetEnvironmentVariable("GARDEN_PERSISTENT_DATA", Path.Combine(Application.persistentDataPath, "second-device"));
		PlayerPrefs.ResetForTests();
		PlayerPrefs.SetString("Player_Config", CoreWorld.Bundle("default").LoadAsset<TextAsset>("PlayerConfig").text);
		PlayerPrefs.SetInt("AudioOn", 0);
		CoreWorld.Restart();
		Start();
		HttpManager.Login();
		Host.RunUntil(() => HttpManager.Inited, 20);
		Assert.NotEqual(other, HttpManager.ID);
		Initializer.Inited = true;
		// These objects and labelled nodes are created first because the switch and its
		// confirmation bubble write to them.
		new GameObject("AnimManager").AddScript<AnimManager>();
		CoreWorld.Languages(CoreWorld.Bundle("HotUpdate/config"));
		LanguageManager.CurrentLanguage = CurrentLanguage.English;
		AudioManager.LoadPrefs();
		CoreWorld.Bubble();
		Text user = CoreWorld.Node<Text>(CanvasLabel.L_UserLab);
		CoreWorld.Node<Text>(CanvasLabel.La_Lab);
		CoreWorld.Node<Transform>(CanvasLabel.La_Mask);
		CoreWorld.Node<CanvasGroup>(CanvasLabel.La_Info).transform.CreateTweenCG(0, 1, 0.25f);

		// Switching to the first account's ID takes two frames to fetch that account. The user
		// label shows the ID and DownloadConfigFlag is raised.
		Manager.SwitchConfig(other);
		Host.Run(2);
		Assert.Equal(other, user.text);
		Assert.Equal(other, HttpManager.ID);
		Assert.True(Manager.DownloadConfigFlag);
		// Confirming the bubble requests a quit. The flag is then cleared because the host ends
		// its frame loop while it is set.
		Bubble.Confirm.onClick.Invoke();
		Assert.True(Application.QuitRequested);
		Application.QuitRequested = false;

		// The next launch on this device loads the downloaded save: the first account's 4242 coins
		// and its ID.
		CoreWorld.Restart();
		Start();
		Assert.Equal("4242", Coin);
		Assert.Equal(other, ConfigManager.GetStringFormConfig(PlayerConfigLabel.ID));
	}

	[Fact]
	public void ResetStartsTheNextLaunchFromTheDefaultWithTheReplayCountRaised()
	{
		CoreWorld.Fresh();
		// The backup starts at 5000 coins, so a reset that worked is seen as a return to 100.
		PlayerPrefs.SetString("Player_Config", CoreWorld.Bundle("default").LoadAsset<TextAsset>("PlayerConfig").text.Replace("\"100\"", "\"5000\""));
		Start();
		Assert.Equal("5000", Coin);
		Initializer.Inited = true;
		Manager.coin = 5000;
		// Besides resetting, the call raises UploadConfigFlag.
		ConfigManager.ResetConfigDocument();
		Assert.True(Manager.UploadConfigFlag);

		CoreWorld.Restart();
		Start();
		// The next launch starts from the default's 100 coins, with ReplayVersion raised from 0 to
		// 1.
		Assert.Equal("100", Coin);
		Assert.Equal(1, ConfigManager.GetIntFormConfig(PlayerConfigLabel.ReplayVersion));
	}
}

public class CoreGameTests : CoreTest
{
	/// <summary>A start with the save from a backup (the default one unless given), the default and config bundles, languages (English), and AnimManager.</summary>
	static void Start(string save = null)
	{
		PlayerPrefs.SetString("Player_Config", save ?? CoreWorld.Bundle("default").LoadAsset<TextAsset>("PlayerConfig").text);
		CoreWorld.Host().gameObject.AddScript<AnimManager>();
		Bundle.Defaul = CoreWorld.Bundle("default");
		Bundle.Config = CoreWorld.Bundle("HotUpdate/config");
		CoreWorld.Languages(Bundle.Config);
		LanguageManager.CurrentLanguage = CurrentLanguage.English;
	}

	/// <summary>
	/// Creates one Text node per label and returns them in the order given.
	/// </summary>
	static Text[] Labels(params string[] names)
	{
		return names.Select(n => CoreWorld.Node<Text>(n)).ToArray();
	}

	[Fact]
	public void LanguageFollowsTheSaveAndSwitchingItRedrawsEveryTrackedTextAndNumber()
	{
		CoreWorld.Fresh();
		Start();
		Button[] buttons = new[] { CanvasLabel.L_English, CanvasLabel.L_SimChi, CanvasLabel.L_TraChi }.Select(n => { Button b = CoreWorld.Node<Button>(n); b.gameObject.AddComponent<Image>(); return b; }).ToArray();
		// [1] is C_CoinLab. The other labels are created too, because a redraw writes to all of
		// them.
		Text coin = Labels(CanvasLabel.F_CoinLab, CanvasLabel.C_CoinLab, CanvasLabel.P_CoinLab, CanvasLabel.F_DiamondLab, CanvasLabel.P_DiamondLab)[1];
		ConfigManager.SaveStringToConfig(PlayerConfigLabel.Language, "ChineseTraditional");
		Language.Initialize();
		Assert.Equal(CurrentLanguage.ChineseTraditional, LanguageManager.CurrentLanguage);
		// The button for the current language (Traditional, the third) is disabled and the other
		// two stay clickable.
		Assert.Equal(new[] { true, true, false }, buttons.Select(b => b.interactable));

		Text credits = new GameObject("Credits").AddComponent<Text>();
		// A tracked text is a label string, a separator and a number, rebuilt on every switch as
		// label + " " + 2.
		LanguageManager.Add(credits, new MulLanStr(LanguageLabel.UI__Lc_CreditsContent), " ", 2);
		Assert.Equal("我的花園\n感謝遊玩！ 2", credits.text);
		Manager.coin = 123456;
		LanguageManager.SwitchLanguage(CurrentLanguage.English);
		Assert.Equal("My Garden\nThanks for playing! 2", credits.text);
		// 123456 in English gives 123.4K: 123.456 is truncated, not rounded. Simplified Chinese
		// gives 12.3万, from 12.3456.
		Assert.Equal("123.4K", coin.text);
		LanguageManager.SwitchLanguage(CurrentLanguage.ChineseSimplified);
		Assert.Equal("12.3万", coin.text);
		// An unknown label gives a message naming its page and id, split at "__", instead of
		// throwing.
		Assert.Equal("Topic missing page[UI] id[NoSuchLabel]", Language.GetStr("UI__NoSuchLabel"));
	}

	[Fact]
	public void MusicFadesInAndTheSoundAndMusicSwitchesAreKeptInPlayerPrefs()
	{
		CoreWorld.Fresh();
		Start();
		Bundle.Audio = CoreWorld.Bundle("audio");
		GameObject music = new GameObject(ResourceLabel.Music);
		// Four sources on the music object: [0] becomes the garden theme and [2] the clip source.
		for (int i = 0; i < 4; i++)
			music.AddComponent<AudioSource>().volume = 0f;
		ResourceManager.ObjectDictionary[ResourceLabel.Music] = music;
		Transform[] toggles = new[] { CanvasLabel.L_MusicOn, CanvasLabel.L_MusicOff, CanvasLabel.L_AudioOn, CanvasLabel.L_AudioOff }.Select(n => CoreWorld.Node<Transform>(n)).ToArray();
		toggles[1].gameObject.SetActive(false);
		toggles[3].gameObject.SetActive(false);
		PlayerPrefs.SetInt("AudioOn", 0);
		AudioManager.LoadPrefs();
		AudioManager audio = Initializer.Instance.gameObject.AddScript<AudioManager>();
		AudioManager.Init();
		audio.FirstInit();
		// The order is MusicOn, MusicOff, AudioOn, AudioOff. With AudioOn 0 in the prefs, music
		// shows on and audio shows off.
		Assert.Equal(new[] { true, false, false, true }, toggles.Select(t => t.gameObject.activeSelf));
		AudioSource[] sources = audio.transform.Find(ResourceLabel.Music).GetComponents<AudioSource>();
		Assert.Same(sources[0], AudioManager.GardenThemeAudio);
		Assert.Same(sources[2], AudioManager.ClipAudioSource);

		// The fade-in takes about two seconds: between 0.5 and 0.99 after one second, and exactly
		// 1 after 2.1.
		AudioManager.GardenThemeAudio.TweenForAudio();
		Host.RunFor(1f);
		Assert.InRange(AudioManager.GardenThemeAudio.volume, 0.5f, 0.99f);
		Host.RunFor(1.1f);
		Assert.Equal(1f, AudioManager.GardenThemeAudio.volume);

		// With sound off the click clip is never loaded into ObjectDictionary. After both switches
		// it is loaded on play.
		AudioManager.PlayClip(AudioLabel.ClickButton);
		Assert.False(ResourceManager.ObjectDictionary.ContainsKey(AudioLabel.ClickButton));
		audio.AudioSwitch();
		audio.MusicSwitch();
		AudioManager.PlayClip(AudioLabel.ClickButton);
		Assert.True(ResourceManager.ObjectDictionary.ContainsKey(AudioLabel.ClickButton));
		Assert.Equal(new[] { false, true, true, false }, toggles.Select(t => t.gameObject.activeSelf));
		// Both switches are written to PlayerPrefs immediately.
		Assert.Equal(1, PlayerPrefs.GetInt("AudioOn", -1));
		Assert.Equal(0, PlayerPrefs.GetInt("MusicOn", -1));
	}

	[Theory]
	[InlineData("c*0.5", "c", "1234", 617)]
	[InlineData("(l+1)*(r+1)*5", "l", "2", 60)]
	[InlineData("s*(l+4)/10", "s", "150", 90)]
	[InlineData("1/(f+1)+0.1*2", "f", "3", 0.45)]
	[InlineData("10-2*3+l/4", "l", "8", 6)]
	[InlineData("c-3+2", "c", "1", 0)]
	public void FormulasFromTheTablesAreWorkedOutWithTheirVariables(string formula, string name, string value, double expected)
	{
		// r=3 and l=2 always follow the named pair. When a name repeats, the named value wins: row
		// 5 gives 10-6+8/4=6, not 4.5. Other rows: 1234*0.5=617, (2+1)*(3+1)*5=60,
		// 150*(2+4)/10=90, 1/(3+1)+0.2=0.45.
		Assert.Equal(expected, Auxiliary.FmlParse(formula, name, value, "r", "3", "l", "2"), 6);
	}

	[Theory]
	[InlineData(CurrentLanguage.English, 999, "999", "999.0", 999)]
	[InlineData(CurrentLanguage.English, 1000, "1K", "1K", 1000)]
	[InlineData(CurrentLanguage.English, 1234567, "1.2M", "1.2M", 1200000)]
	[InlineData(CurrentLanguage.English, 5.6e9, "5.6B", "5.6B", 5.6e9)]
	[InlineData(CurrentLanguage.ChineseSimplified, 12345, "1.2万", "1.2万", 12000)]
	[InlineData(CurrentLanguage.ChineseSimplified, 123456789, "1.2亿", "1.2亿", 120000000)]
	[InlineData(CurrentLanguage.ChineseTraditional, 98765432, "9.8千萬", "9.8千萬", 98000000)]
	public void NumbersShrinkToTheUnitsOfTheLanguage(CurrentLanguage language, double value, string big, string all, double shrunk)
	{
		// Under 1000 the big form stays plain ("999") while the all form adds a decimal ("999.0").
		// Values are truncated to one decimal, as with 98765432 → 9.8千萬 rather than 9.9, and
		// ShrinkNumber returns that truncated value (1234567 → 1200000).
		LanguageManager.CurrentLanguage = language;
		Assert.Equal(big, Auxiliary.ShrinkBigNumberStr(value));
		Assert.Equal(all, Auxiliary.ShrinkAllNumberStr(value));
		Assert.Equal(shrunk, Auxiliary.ShrinkNumber(value), 3);
	}

	[Fact]
	public void TheSensitiveWordListFromTheConfigBundleMasksWords()
	{
		CoreWorld.Fresh();
		Start();
		// Init reads the word list from Bundle.Config, which Start has set. A masked word becomes
		// ** whatever its length: four-letter "shit" and two-character 傻逼 alike.
		StringFilter.Init();
		Assert.Equal("what a ** day, 你个**", StringFilter.GetFilteredString("what a shit day, 你个傻逼"));
		Assert.True(StringFilter.ContainSensitiveWord("操你"));
		Assert.False(StringFilter.ContainSensitiveWord("a lovely garden"));
	}

	/// <summary>The labels the economy writes, Manager registered and set up from the save (SecondInit), 0.5 visitors/s spending 2 each.</summary>
	static Manager Economy()
	{
		Labels(CanvasLabel.F_CoinLab, CanvasLabel.C_CoinLab, CanvasLabel.P_CoinLab, CanvasLabel.F_DiamondLab, CanvasLabel.P_DiamondLab, CanvasLabel.F_PersonLab, CanvasLabel.F_CoinPersonLab, CanvasLabel.Ba_IconLab, CanvasLabel.Ba_Lab2);
		Manager manager = Initializer.Instance.gameObject.AddScript<Manager>();
		manager.SecondInit();
		// Set after SecondInit, which sets up from the save, so these are the rates in effect.
		Manager.Person = 0.5f;
		Manager.CoinPerson = 2f;
		return manager;
	}

	[Fact]
	public void IdleIncomeAddsOneCycleOfVisitorSpendingEveryTenSeconds()
	{
		CoreWorld.Fresh();
		Start();
		Text income = Labels(CanvasLabel.C_IncomeLab)[0];
		income.transform.CreateTweenGra(1, 0, 2, true, false);
		income.transform.CreateTweenVec2D(Vector3.up, 2, false, true, false);
		Manager manager = Economy();
		manager.enabled = true;
		// 25 seconds hold two 10-second cycles. Each cycle brings 0.5×10 = 5 visitors spending 2,
		// so +10 per cycle: 100 + 20 = 120 coins and 10 visitors.
		Host.RunFor(25f);
		Assert.Equal(120, Manager.Coin);
		Assert.Equal(10, Manager.TotalVisitPerson);
		Assert.Equal("+10", income.text);
		Assert.Equal("120", ResourceManager.Get<Text>(CanvasLabel.C_CoinLab).text);
	}

	[Theory]
	[InlineData(60, 0, false)]
	[InlineData(1005, 500, false)]
	[InlineData(36000, 14400, true)]
	public void OfflineIncomeAtLoginReplaysTheCyclesMissedUpToTheCapsThroughTheOfflineFormula(int secondsAway, double coins, bool capped)
	{
		CoreWorld.Fresh(server: true);
		// The save is marked with QuitFlag 1 before login.
		Start(CoreWorld.Bundle("default").LoadAsset<TextAsset>("PlayerConfig").text.Replace("<QuitFlag value=\"0\"/>", "<QuitFlag value=\"1\"/>"));
		HttpManager.Login();
		Host.RunUntil(() => HttpManager.Inited, 20);
		Assert.True(HttpManager.IsConnect);
		// QuitTime is set from the server's current time, so the time away is exactly secondsAway.
		ConfigManager.SaveStringToConfig(PlayerConfigLabel.QuitTime, HttpManager.CurrentDateTime.AddSeconds(-secondsAway).ToString());
		ConfigManager.ConfigRootNode.SelectSingleNode(PlayerConfigLabel.SkillList).RemoveAll();
		Economy();

		Manager.InitAllSkill(true);
		// 60 seconds away gives nothing and 1005 seconds gives 500. 36000 seconds reaches the
		// 14400 cap, which shows Ba_Lab2.
		Manager.GetOfflineIncome();
		Assert.Equal(100 + coins, Manager.Coin);
		Assert.Equal(capped, ResourceManager.Get(CanvasLabel.Ba_Lab2).gameObject.activeSelf);
	}
}

public class CoreTextTests : CoreTest
{
	[Fact]
	public void InlineIconCodesInTextPlusBecomeAtlasQuadsAndTheTextAfterThemClosesUp()
	{
		CoreWorld.Fresh();
		CoreWorld.Host().gameObject.AddScript<Auxiliary>();
		Bundle.Atlas = CoreWorld.Bundle("atlas");
		Bundle.Scene = CoreWorld.Bundle("scene");
		SpriteAsset.AddAllBundleSpriteInfo();
		TextPlus text = new GameObject("Price", typeof(RectTransform)).AddComponent<TextPlus>();
		text.rectTransform.sizeDelta = new Vector2(400, 40);
		text.fontSize = 20;
		// "<(金币)>" is 6 characters (indices 0-5), so "+5 coins" fills indices 6-13. The icon
		// becomes one square quad a line-height wide, and the text after it is moved to start at
		// the quad's right edge.
		text.text = "<(金币)>+5 coins";
		Host.Run(3);

		Assert.True(text.ImagePlus.Draw);
		UIVertex[] quad = Assert.Single(text.ImagePlus.VerticesList);
		Assert.Equal(text.LineHeight, quad[1].position.x - quad[0].position.x, 3);
		Assert.Equal(text.LineHeight, quad[0].position.y - quad[3].position.y, 3);
		Assert.Equal(SpriteAsset.SpriteInfoDic["金币"].UvList, quad.Select(v => v.uv0));
		Assert.Equal(new[] { 6, 7, 8, 9, 10, 11, 12, 13 }, text.NewTextIndex);
		Assert.Equal(quad[1].position.x, text.NewTextPos[0].x, 3);
		Assert.NotNull(text.ImagePlus.sprite);

		// A lone "<" is left as text. The icon code starts after "1 < 2 ", at index 6.
		text.text = "1 < 2 <(金币)>5";
		Host.Run(3);
		Assert.Equal(new[] { 6 }, text.ImageIndex);

		// An unknown sprite name leaves the code as plain text, and no quad is drawn.
		text.text = "<(nothing)> stays text";
		Host.Run(3);
		Assert.False(text.ImagePlus.Draw);
	}

	[Fact]
	public void BestfitTextGrowsOrShrinksTheFontToFillItsHeight()
	{
		CoreWorld.Fresh();
		GameObject canvas = new GameObject("Canvas", typeof(RectTransform));
		canvas.AddComponent<Canvas>();
		BestfitText text = new GameObject("Comment", typeof(RectTransform)).AddComponent<BestfitText>();
		text.transform.SetParent(canvas.transform);
		text.rectTransform.sizeDelta = new Vector2(200, 60);
		text.fontSize = 10;
		text.text = "short";
		Host.Run(3);
		// Short text in a 60-high box grows from 10 to 29.
		Assert.Equal(29, text.fontSize);
		text.text = string.Concat(Enumerable.Repeat("a long comment ", 10));
		Host.Run(3);
		Assert.InRange(text.preferredHeight, 1, 60);
		// One point more overflows 60, so the fitted size is the largest that fits.
		text.fontSize++;
		Assert.True(text.preferredHeight > 60);
	}

	[Fact]
	public void HudTextWaitsRisesFadesAndGoesBackToThePoolForReuse()
	{
		CoreWorld.Fresh();
		Initializer host = CoreWorld.Host();
		host.gameObject.AddScript<AnimManager>();
		host.gameObject.AddScript<ResourceManager>();
		GameObject prefab = new GameObject(ResourceLabel.HudText, typeof(RectTransform));
		prefab.AddComponent<Text>();
		prefab.AddComponent<CanvasGroup>();
		ResourceManager.ObjectDictionary[ResourceLabel.HudText] = prefab;
		Transform parent = new GameObject("D_HudParent").transform, at = new GameObject("Flower").transform;
		at.position = new Vector3(10, 20, 0);

		// At 0.4 seconds it still sits at y 20. At 0.7 seconds it has risen and is partly faded,
		// and by 1.2 seconds it is inactive under ObjPool.
		HudText hud = ResourceManager.GetHudText("+5", Color.red, 40, at, parent, false, 10f, 0.5f, 0.5f);
		Assert.Equal("+5", hud.Text.text);
		Assert.Same(parent, hud.transform.parent);
		Host.RunFor(0.4f);
		Assert.Equal(20, hud.transform.position.y, 3);
		Host.RunFor(0.3f);
		Assert.True(hud.transform.position.y > 20);
		Assert.InRange(hud.GetComponent<CanvasGroup>().alpha, 0.01f, 0.99f);
		Host.RunFor(0.5f);
		Assert.False(hud.gameObject.activeSelf);
		Assert.Same(ResourceManager.Get(ResourceLabel.ObjPool), hud.transform.parent);

		// The pooled object is handed back, active again and with alpha reset to 1.
		Assert.Same(hud, ResourceManager.GetHudText("+7", Color.white, 40, at, parent, false));
		Assert.True(hud.gameObject.activeSelf);
		Assert.Equal(1f, hud.GetComponent<CanvasGroup>().alpha);
	}

	[Fact]
	public void ARecycledListKeepsAFewRowsAndShiftsTheDragByTheRowsItRecycles()
	{
		CoreWorld.Fresh();
		VirtualScrollRectPlus list = new GameObject("List", typeof(RectTransform)).AddComponent<VirtualScrollRectPlus>();
		list.horizontal = false;
		RectTransform content = new GameObject("Content", typeof(RectTransform)).GetComponent<RectTransform>();
		content.SetParent(list.transform);
		content.sizeDelta = new Vector2(100, 400);
		content.gameObject.AddComponent<VerticalLayoutGroup>().spacing = 10;
		list.content = content;
		List<int> saved = new List<int>();
		// Rows exist only for indices 0-9. Null marks either end of the data.
		Func<int, VirtualScrollRectItem> row = i =>
		{
			if (i < 0 || i >= 10)
				return null;
			VirtualScrollRectItem item = new GameObject("Row" + i, typeof(RectTransform)).AddComponent<VirtualScrollRectItem>();
			item.transform.SetParent(content);
			item.Init();
			item.RectTransform.sizeDelta = new Vector2(100, 50);
			return item;
		};
		list.Init(2, 4, row, row, (i, item) => saved.Add(i));
		list.NextVerticalPage();
		list.NextVerticalPage();
		Assert.Equal(new[] { 0, 1, 2, 3 }, list.Children.Select(c => list.ChildrenDataIndexDictionary[c]));

		list.OnBeginDrag(new PointerEventData(null) { position = Vector2.zero });
		list.OnDrag(new PointerEventData(null) { position = new Vector2(0, 400) });
		// A 400 drag upward recycles rows 0 and 1, which are saved in that order, and brings in
		// rows 4 and 5.
		Assert.Equal(new[] { 2, 3, 4, 5 }, list.Children.Select(c => list.ChildrenDataIndexDictionary[c]));
		Assert.Equal(new[] { 0, 1 }, saved);
		list.OnDrag(new PointerEventData(null) { position = new Vector2(0, 200) });
		// Dragged 200 from the start, less 110 for the two recycled rows (50 + 10 spacing + 50),
		// leaves 90.
		Assert.Equal(200 - 110, content.anchoredPosition.y, 3);

		// Dragging back past the start restores rows 0 and 1. Rows 5 then 4 are recycled, in that
		// order.
		list.OnDrag(new PointerEventData(null) { position = new Vector2(0, -400) });
		Assert.Equal(new[] { 0, 1, 2, 3 }, list.Children.Select(c => list.ChildrenDataIndexDictionary[c]));
		Assert.Equal(new[] { 0, 1, 5, 4 }, saved);
	}
}

public class CoreRichTextTests : CoreTest
{
	[Fact]
	public void ARichTextLinkIsParsedOutOfTheMarkupAndAClickOnItCallsItsHandler()
	{
		CoreWorld.Fresh();
		textUtility.RichText text = NewText(new Vector2(300, 100));
		text.SpriteSettings = new List<textUtility.SpriteSetting> { new textUtility.SpriteSetting() };
		text.UnderlineSettings = new List<textUtility.UnderlineSetting> { new textUtility.UnderlineSetting() };
		text.SuperlinkSettings = new List<textUtility.SuperlinkSetting> { new textUtility.SuperlinkSetting() };
		List<int> clicked = new List<int>();
		text.SuperlinkCallbackDictionary = new Dictionary<int, Action<int>> { { 0, clicked.Add } };
		// The markup and the (0) ids are stripped from text, while Content keeps the raw markup
		// that GetUnparsedText rebuilds.
		text.SetContent("Visit <[my\nfriend's(0)]> <{garden(0)}> and\\ see");
		Host.Run(4);
		Assert.Equal("Visit my\nfriend's garden andisee", text.text);
		Assert.Equal(text.Content, text.GetUnparsedText());
		text.OnPointerClick(new Vector3(-140, 40));
		text.OnPointerClick(new Vector3(-30, 20));
		// Only one of the two clicks lands on a link, so handler 0 runs once.
		Assert.Equal(new[] { 0 }, clicked);
		// A repaint with the text unchanged still reaches the drawing pass, and two links without
		// an id tag share id 0.
		text.color = Color.red;
		Host.Run(4);
		text.OnPointerClick(new Vector3(-30, 20));
		text.SetContent("<{go}> <{on}>");
		Host.Run(4);
		text.OnPointerClick(new Vector3(-110, 40));
		// A click event under a camera reaches the link through the camera's view of the canvas.
		Camera camera = new GameObject("Camera").AddComponent<Camera>();
		camera.orthographicSize = Screen.height / 2f;
		text.OnPointerClick(new PointerEventData(null) { position = new Vector2(Screen.width / 2f - 110, Screen.height / 2f + 40), pressEventCamera = camera });
		// Four calls in all: the first link click, the click after the repaint, the untagged link
		// and the click through the camera.
		Assert.Equal(new[] { 0, 0, 0, 0 }, clicked);
	}

	[Fact]
	public void LinksAreBoxedFromTheLayoutInOverflowModeAndWhenASpriteFindsNoRoomForANewLine()
	{
		CoreWorld.Fresh();
		// Registers an 8×8 sprite under the name s, so that <(s)> can be laid out.
		textUtility.SpriteInfoManager.AddSpriteInfo(Sprite.Create(new Texture2D(8, 8), new Rect(0, 0, 8, 8), Vector2.zero), "s");
		// With wrapping off the link still gets a box and answers a click near the top left.
		Assert.Equal(new[] { 0 }, LinkClicks(new Vector2(300, 100), HorizontalWrapMode.Overflow, "<{go}>", new Vector3(-140, 40)));
		// In the 0-wide box the second sprite wants a new line, and the 20-high box has no room for one.
		Assert.Equal(new[] { 0 }, LinkClicks(new Vector2(0, 20), HorizontalWrapMode.Wrap, "<(s)><(s)> <{go}>", new Vector3(60, 0)));
	}

	/// <summary>A RichText of the given size and font size 20 under a canvas.</summary>
	static textUtility.RichText NewText(Vector2 size)
	{
		textUtility.RichText text = new GameObject("Pa_Desc", typeof(RectTransform)).AddComponent<textUtility.RichText>();
		text.transform.SetParent(new GameObject("Canvas", typeof(Canvas)).transform);
		text.rectTransform.sizeDelta = size;
		text.fontSize = 20;
		text.ImageManager = new textUtility.RichTextImageManager();
		return text;
	}

	static List<int> LinkClicks(Vector2 size, HorizontalWrapMode wrap, string content, Vector3 click)
	{
		textUtility.RichText text = NewText(size);
		text.horizontalOverflow = wrap;
		text.SpriteSettings = new List<textUtility.SpriteSetting> { new textUtility.SpriteSetting() };
		text.SuperlinkSettings = new List<textUtility.SuperlinkSetting> { new textUtility.SuperlinkSetting() };
		List<int> clicked = new List<int>();
		text.SuperlinkCallbackDictionary = new Dictionary<int, Action<int>> { { 0, clicked.Add } };
		text.SetContent(content);
		Host.Run(4);
		text.OnPointerClick(click);
		return clicked;
	}

	[Fact]
	public void VerticalBestFitTakesTheBuiltInBoundsAndSettlesOnTheMinimumWhenNothingFits()
	{
		CoreWorld.Fresh();
		textUtility.RichText text = NewText(new Vector2(300, 100));
		text.resizeTextMinSize = 12;
		text.resizeTextMaxSize = 30;
		text.EnableVerticalBestfit();
		// The built-in resize bounds are copied into MinSize and MaxSize and are left as they
		// were.
		Assert.Equal(new[] { 12, 30, 12, 30 }, new[] { text.MinSize, text.MaxSize, text.resizeTextMinSize, text.resizeTextMaxSize });
		// Twenty one-letter lines cannot fit 100 high even at 12, so the size settles on the
		// minimum.
		text.SetContent(string.Join("\n", new string('a', 20).ToCharArray()));
		Host.Run(4);
		Assert.Equal(12, text.fontSize);
	}
}

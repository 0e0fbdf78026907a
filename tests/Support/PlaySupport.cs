using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using EngineHost;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

/// <summary>A play test runs without a game server and leaves the game's statics at their start values.</summary>
public abstract class PlayTest : IDisposable
{
	protected PlayTest()
	{
		Environment.SetEnvironmentVariable("GARDEN_SERVER", null);
	}

	public void Dispose()
	{
		PlayWorld.Reset();
	}
}

/// <summary>Boots the play area's managers against the bundles under Assets/StreamingAssets, with code-built stand-ins for the prefabs they instantiate.</summary>
public static class PlayWorld
{
	public static GameObject Game;
	static Transform shelf;

	/// <summary>A fresh world (the game server as GARDEN_SERVER names it), the save from the default bundle (edited by <paramref name="save"/>), the Canvas names and the base managers.</summary>
	public static void Boot(Action<XmlElement> save = null)
	{
		GameWorld.Fresh();
		Reset();
		GameObject holder = new GameObject(LogoSceneLabel.ManagerGame);
		holder.SetActive(false);
		Initializer.Instance = holder.AddComponent<Initializer>();
		Initializer.DebugText = new GameObject(LogoSceneLabel.DebugText).AddComponent<Text>();
		shelf = new GameObject("Prefabs").transform;
		shelf.gameObject.SetActive(false);
		Game = new GameObject("Game");
		Bundle.Defaul = Load("default");
		Bundle.UI = Load("ui");
		Bundle.Scene = Load("scene");
		Bundle.Audio = Load("audio");
		Bundle.Atlas = Load("atlas");
		Bundle.Atlas2 = Load("atlas2");
		Bundle.Effect = Load("effect");
		Bundle.Config = Load("HotUpdate/config");
		Bundle.NewDressSke = Load("HotUpdate/new_dress_ske");
		Bundle.NewDressTex = Load("HotUpdate/new_dress_tex");
		Bundle.NewFlowerTex = Load("HotUpdate/new_flower_tex");
		Game.AddScript<Auxiliary>();
		Game.AddScript<ConfigManager>();
		Game.AddScript<ResourceManager>();
		Game.AddScript<AnimManager>();
		Game.AddScript<AudioManager>();
		Canvas();
		ResourceManager.Get(CanvasLabel.AJ_UpdatePanel, true).AddComponent<UpdatePanel>().Init();
		typeof(Bundle).GetMethod("FinishDownloadAndLoad", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);

		XmlDocument doc = new XmlDocument();
		doc.LoadXml(ResourceManager.Load<TextAsset>(ResourceLabel.PlayerConfig, Folder.Default).text);
		Node(doc, PlayerConfigLabel.NewplayerTutorial, "0");
		Node(doc, PlayerConfigLabel.NewplayerTutorialIndex, "0");
		save?.Invoke(doc.DocumentElement);
		ConfigManager.ConfigDocument = doc;

		Prefab(Ui(ResourceLabel.Music, Ui("GardenAudio", typeof(AudioSource)), Ui("MinigameAudio", typeof(AudioSource)), Ui("ClipAudio", typeof(AudioSource)), Ui("PartyAudio", typeof(AudioSource))));
		AudioManager.Init();
		GameObject camera = Sc(ResourceLabel.MainCamera, typeof(Camera));
		camera.tag = "MainCamera";
		Auxiliary.CompileDic(camera.transform, ResourceManager.TransformDictionary, true);
		ResourceManager.Get(CanvasLabel.K_Bubble, true).AddScript<Bubble>();
		Game.AddScript<SFSManager>();
		Host.Frame();
		Language.Initialize();
		Bundle.LoadAtlasSprites();
		TutorialManager.NewplayerTutorial = ConfigManager.GetBoolFormConfig(PlayerConfigLabel.NewplayerTutorial);
	}

	/// <summary>Sets a save node's value.</summary>
	public static void Node(XmlNode root, string name, string value)
	{
		XmlNode node = root.SelectSingleNode("//" + name);
		node.Attributes[0].Value = value;
	}

	static int initialized;

	/// <summary>Runs Initializer.InitGame's passes over the managers added since the last call (the given ones, added in Initializer.InitScript's order, and those they add).</summary>
	public static void Init(params Regist[] regists)
	{
		var list = Initializer.RegistList;
		int from = initialized;
		for (int i = from; i < list.Count; i++) list[i].InstantiatePrefabs();
		for (int i = from; i < list.Count; i++) list[i].RegistReference();
		for (int i = from; i < list.Count; i++) list[i].FirstInit();
		for (int i = from; i < list.Count; i++) list[i].SecondInit();
		for (int i = from; i < list.Count; i++)
		{
			list[i].ThirdInit();
			list[i].enabled = true;
		}
		initialized = list.Count;
		Initializer.Inited = true;
	}

	/// <summary>Runs the game at a coarse frame rate until <paramref name="until"/> holds or <paramref name="seconds"/> of game time pass.</summary>
	public static bool Wait(float seconds, Func<bool> until = null)
	{
		int rate = Application.targetFrameRate;
		Application.targetFrameRate = 5;
		bool done = Host.RunUntil(until ?? (() => false), (int)(seconds * 5));
		Application.targetFrameRate = rate;
		return done;
	}

	public static T Add<T>() where T : Component { return Game.AddScript<T>(); }

	static AssetBundle Load(string name)
	{
		return AssetBundle.LoadFromFile(Path.Combine(Application.streamingAssetsPath, "Bundle", "Windows", name));
	}

	/// <summary>The game's statics back at their start values (CoreWorld.Restart) and the engine's test switches off.</summary>
	public static void Reset()
	{
		CoreWorld.Restart();
		initialized = 0;
		StandardPurchasingModule.TestPays = false;
		UnityEngine.Advertisements.Advertisement.TestResult = UnityEngine.Advertisements.ShowResult.Skipped;
		cn.sharesdk.unity3d.ShareSDK.TestState = cn.sharesdk.unity3d.ResponseState.Fail;
	}

	/// <summary>A UI node: CanvasGroup, Text, Image and Button, plus the given components and children.</summary>
	public static GameObject Ui(string name, params object[] parts)
	{
		return Make(name, new[] { typeof(CanvasGroup), typeof(Text), typeof(Image), typeof(Button) }, parts);
	}

	/// <summary>A scene node: SpriteRenderer, BoxCollider2D and Animator, plus the given components and children.</summary>
	public static GameObject Sc(string name, params object[] parts)
	{
		return Make(name, new[] { typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(Animator) }, parts);
	}

	static GameObject Make(string name, Type[] kit, object[] parts)
	{
		GameObject go = new GameObject(name);
		foreach (Type t in kit.Concat(parts.OfType<Type>())) go.AddComponent(t);
		foreach (GameObject child in parts.OfType<GameObject>()) child.transform.SetParent(go.transform, false);
		return go;
	}

	/// <summary>Makes <paramref name="go"/> the prefab that ResourceManager.Load finds under its name.</summary>
	public static GameObject Prefab(GameObject go)
	{
		go.transform.SetParent(shelf, false);
		ResourceManager.ObjectDictionary[go.name] = go;
		return go;
	}

	/// <summary>Components the code asks of particular Canvas nodes beyond the Ui kit.</summary>
	static readonly Dictionary<Type, string[]> Extras = new Dictionary<Type, string[]>
	{
		{ typeof(TextPlus), new[] { "Fe_BtnLab", "AL_CostLab", "K_Lab1" } },
		{ typeof(textUtility.RichText), new[] { "Pa_Desc" } },
		{ typeof(ScrollRect), new[] { "Fa_Scrr", "Fb_Scrr", "Fc_Scrr", "Fd_Scrr", "M_Scrr" } },
		{ typeof(InputField), new[] { "AA_InputField", "AG_InputField", "AH_InputField", "La_InputField", "Ld_InputField", "Ld_InputField0", "Pg_FashionContentBackground", "Pg_FashionTitleBackground", "Ph_InputField", "Q_InputField", "T_InputField", "X_InputField", "Y_InputField", "Yb_InputField" } },
		{ typeof(Toggle), new[] { "AD_CoinToggle", "AD_DiamondToggle", "AF_ApplicantButton", "Q_FriendFilterButton", "Yb_Toggle0", "Yb_Toggle1", "Yb_Toggle2" } },
		{ typeof(ContentSizeFitter), new[] { "Da_CoinGroup", "Da_DiamondGroup", "F_TipBK" } },
		{ typeof(HorizontalLayoutGroup), new[] { "C_Group4" } },
		{ typeof(VerticalLayoutGroup), new[] { "Da_VGroup" } },
		{ typeof(ImagePlus), new[] { "X_CurrentInfoImagePlus" } },
		{ typeof(ParticleSystem), new[] { "H_UIParticleSystem" } },
		{ typeof(Outline), new[] { "C_Achieve", "C_Manage", "C_MiniGame", "F_CoinPersonLab", "F_PersonLab" } },
		{ typeof(Slider), new[] { "AAa_Slider", "AAb_Slider", "Yb_Slider" } },
		{ typeof(UIPartical), new[] { "H_UIParticleSystem" } },
	};

	/// <summary>The Canvas prefab: every CanvasLabel name as a UI node, its panels faded out, registered as UIManager.Init registers the instance.</summary>
	static void Canvas()
	{
		GameObject canvas = Ui(CanvasLabel.Canvas, typeof(Canvas));
		foreach (string name in typeof(CanvasLabel).GetFields(BindingFlags.Static | BindingFlags.Public).Select(f => (string)f.GetValue(null)).Distinct())
		{
			if (name != CanvasLabel.Canvas) Ui(name, Extras.Where(e => e.Value.Contains(name)).Select(e => (object)e.Key).ToArray()).transform.SetParent(canvas.transform, false);
		}
		foreach (CanvasGroup group in canvas.GetComponentsInChildren<CanvasGroup>(true)) group.alpha = 0f;
		Auxiliary.CompileDic(canvas.transform, ResourceManager.TransformDictionary, true);
		ResourceManager.Get<textUtility.RichText>(CanvasLabel.Pa_Desc).enabled = false;
	}

	/// <summary>The avatar's, the (faded out) dress room's, the wardrobe's and the garden's prefabs, and the wardrobe built as Initializer.InstantiatePrefabs builds it.</summary>
	public static void Wardrobe()
	{
		Prefab(Sc(ResourceLabel.Player, Sc(PlayerLabel.Shadow, typeof(MeshFilter), typeof(MeshRenderer)), Sc(PlayerLabel.ShadowParent),
			Sc(PlayerLabel.ExpressionMeshFilter, typeof(MeshFilter), typeof(MeshRenderer)), Sc(PlayerLabel.RightPos), Sc(PlayerLabel.LeftPos), Sc(PlayerLabel.EnterGameTra)));
		Prefab(Sc(ResourceLabel.DressRoom, Sc(DressroomLabel.DressRoomPos))).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
		Prefab(Ui(ResourceLabel.CloseItem, Ui(CloseItemLabel.Icon1), Ui(CloseItemLabel.Icon2), Ui(CloseItemLabel.Icon3), Ui(CloseItemLabel.BuyBtn), Ui(CloseItemLabel.BuyBtnLab, typeof(TextPlus))));
		Prefab(Ui(ResourceLabel.MouseCloseItem, Ui("Icon")));
		GardenPrefabs();
		List<XmlAttributeCollection> attrs = ConfigManager.GetDressRoomConfig();
		attrs.RemoveAt(0);
		PlayerManager.CreateCloseItems(attrs);
	}

	/// <summary>The garden's prefabs: the garden scene, slot pages, flowers, flower cards, coins, hud text, stars, elves and drops.</summary>
	public static void GardenPrefabs()
	{
		Prefab(Sc(ResourceLabel.Garden, typeof(GardenLabel).GetFields(BindingFlags.Static | BindingFlags.Public).Select(f => (object)Sc((string)f.GetValue(null))).ToArray()));
		Prefab(Sc(ResourceLabel.Page, Enumerable.Range(1, GardenManager.TotalSlotInOnePage).Select(i => (object)Sc(SlotLabel.Slot + i, Sc("Icon", Sc("Status", typeof(TextMesh))), Sc(SlotLabel.SlotArrow))).ToArray()));
		GameObject flower = Prefab(Sc(ResourceLabel.Flower, Sc(FlowerLabel.AwardGoldBk), Sc(FlowerLabel.AwardGoldIcon), Sc(FlowerLabel.AwardGoldPos), Sc(FlowerLabel.FlashLight, Sc("Light0"), Sc("Light1")),
			Sc(FlowerLabel.FlowerIcon), Sc(FlowerLabel.OperatePanelBk), Sc(FlowerLabel.OperateIcon), Sc(FlowerLabel.OperateOutlineParent), Sc(FlowerLabel.NewFlowerEffect, typeof(ParticleSystem)),
			Sc(FlowerLabel.FlowerShadow), Sc(FlowerLabel.ScorePos), Sc(FlowerLabel.MiniGamePanel), Sc(FlowerLabel.Flash), Sc(FlowerLabel.ParticleSystem), Sc(FlowerLabel.AwardGoldBkLeftPos)));
		flower.transform.Find(FlowerLabel.NewFlowerEffect).GetComponent<Renderer>().sharedMaterial = new Material(Shader.Find("Sprites/Default"));
		Prefab(Ui(ResourceLabel.FlowerItem, Ui("Effects", Ui(FlowerItemLabel.UIFlash), Ui(FlowerItemLabel.UIParticleSystem, typeof(ParticleSystem), typeof(UIPartical))),
			Ui(FlowerItemLabel.Status), Ui(FlowerItemLabel.Icon), Ui(FlowerItemLabel.Amount), Ui(FlowerItemLabel.ArrowPos)));
		Prefab(Sc(ResourceLabel.FlyGold));
		Prefab(Ui(ResourceLabel.HudText));
		Prefab(Sc(ResourceLabel.Star, typeof(Rigidbody2D)));
		foreach (string elf in new[] { "Bee", "Beetle", "Butterfly", "Dragonfly" }) Prefab(Sc(elf, Sc(elf + "Body")));
		Prefab(Sc(ResourceLabel.DropGold));
		Prefab(Sc(ResourceLabel.DropDiamond));
		Transform icon = ResourceManager.Get(CanvasLabel.H_Icon1);
		Transform flash = ResourceManager.Get(CanvasLabel.H_UIFlashLight);
		flash.SetParent(icon, false);
		ResourceManager.Get(CanvasLabel.H_UIParticleSystem).SetParent(flash, false);
	}

	/// <summary>Moves Canvas nodes under another, as the Canvas prefab nests them.</summary>
	public static void Nest(string parent, params string[] children)
	{
		foreach (string child in children) ResourceManager.Get(child).SetParent(ResourceManager.Get(parent), false);
	}

	/// <summary>The check-in cell and achievement row prefabs and the lottery cards' nesting.</summary>
	public static void SignPrefabs()
	{
		GameObject tick = Ui(SignItemLabel.Tick);
		tick.SetActive(false);
		Prefab(Ui(ResourceLabel.SignItem, Ui(SignItemLabel.Amount), Ui(SignItemLabel.Index), Ui(SignItemLabel.Award), tick));
		Prefab(Ui(ResourceLabel.AchieveItem, Ui(AchieveItemLabel.Tit), Ui(AchieveItemLabel.Lab), Ui(AchieveItemLabel.Slider, typeof(Slider)), Ui(AchieveItemLabel.Icon), Ui(AchieveItemLabel.Btn), Ui(AchieveItemLabel.BtnLab)));
		for (int i = 1; i <= 3; i++)
		{
			Nest("Bc_LotteryItem" + i, "Bc_LotteryBK" + i + "1", "Bc_LotteryBtn" + i);
			ResourceManager.Get("Bc_LotteryItem" + i).localPosition = new Vector3(200f * i, 0f, 0f);
			Nest("Bc_LotteryBK" + i + "1", "Bc_LotteryBK" + i + "2");
			Nest("Bc_LotteryBtn" + i, "Bc_LotteryIcon" + i + "1", "Bc_LotteryIcon" + i + "2", "Bc_LotteryIcon" + i + "3", "Bc_LotteryLab" + i, "Bc_LotteryBack" + i);
		}
	}

	/// <summary>The skill panel's item and the info box lines, then the managers through the boot's passes and the first login.</summary>
	public static void Economy(bool connected = false, DateTime? now = null)
	{
		Wardrobe();
		SignPrefabs();
		Prefab(Ui(ResourceLabel.SkillItem, typeof(SkillItemLabel).GetFields(BindingFlags.Static | BindingFlags.Public).Select(f => (object)Ui((string)f.GetValue(null))).ToArray()));
		Prefab(Ui(ResourceLabel.GardenInfoItem, typeof(TextPlus)));
		Prefab(Ui(ResourceLabel.PlazaInfoItem, typeof(TextPlus)));
		Prefab(Ui(ResourceLabel.LightwallUI, typeof(ParticleSystem)));
		Game.AddComponent<IAPManager>();
		HttpManager.IsConnect = connected;
		HttpManager.CurrentDateTime = now ?? DateTime.Now;
		Init(Add<AchieveManager>(), Add<UIManager>(), Add<SignManager>(), Add<Manager>(), Add<GardenManager>(), Add<PlayerManager>(), Add<MiniGameManager>(), Add<InfoBoxManager>(), Add<NickNameManager>());
		HttpManager.Inited = true;
		Manager.FirstTimeLoginCallback(null);
	}
}

/// <summary>A play test that also stops the game server and puts the ShareSDK stand-in back to answering Fail; with the pay, minigame and tutorial tests' steps.</summary>
public abstract class PlayPayTest : PlayTest, IDisposable
{
	void IDisposable.Dispose()
	{
		cn.sharesdk.unity3d.ShareSDK.TestState = cn.sharesdk.unity3d.ResponseState.Fail;
		GameServer.Server.Stop();
		Environment.SetEnvironmentVariable("GARDEN_SERVER", null);
		Dispose();
	}

	/// <summary>Starts the game server stand-in and points GARDEN_SERVER at it.</summary>
	protected static void Serve()
	{
		GameWorld.Ports = GameServer.Server.Start(0, 0);
		Environment.SetEnvironmentVariable("GARDEN_SERVER", GameWorld.Ports.BaseUrl);
	}

	/// <summary>A save whose garden (Ability1) is at the given level.</summary>
	protected static void Level(XmlElement save, int level)
	{
		XmlElement garden = (XmlElement)save.SelectSingleNode(PlayerConfigLabel.SkillList + "/" + PlayerConfigLabel.Skill + "[@ID='Ability1']");
		garden.SetAttribute("ItemStatus", "Upgrade");
		garden.SetAttribute("Level", level.ToString());
	}

	protected static void Click(string name)
	{
		ResourceManager.Get<Button>(name).onClick.Invoke();
	}
}

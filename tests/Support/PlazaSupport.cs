/*
 * Builds a plaza scene in a test process and drives it the way a player would. PlazaStage.Boot
 * clears the static tables the game keeps between runs, loads the bundles, English text and player
 * config, adds the core managers and waits for the SmartFox port from the index call. Plaza then
 * adds named Canvas nodes, shelved prefab templates, the avatar and the plaza managers. Join,
 * Enter, CreateChest and Leave act through the game's own panels and use Until to pump frames
 * through Host until the expected state appears, throwing on timeout. Peer is a second Sfs2X
 * client that sends commands in the same envelope and records every extension response for
 * assertions.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using EngineHost;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using Sfs2X.Util;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The plaza's world without the Canvas prefab: the bundles and language the jobs read, the managers the
/// Initializer would add, and (built by name, as the Canvas and scene prefabs would hold them) only the
/// objects the plaza jobs look up.
/// </summary>
public static class PlazaStage
{
	/// <summary>
	/// Holds the managers added by Boot and Plaza; each Boot replaces it with a new object.
	/// </summary>
	public static GameObject Game;
	/// <summary>
	/// Inactive parent for the prefab templates, so they never run or render while ObjectDictionary
	/// points at them.
	/// </summary>
	static Transform shelf;

	/// <summary>
	/// Read from SFSManager on every access, so after a new Boot these return the current session's
	/// objects.
	/// </summary>
	public static GardenSmartFox Fox { get { return SFSManager.GardenSmartFox; } }

	public static PlazaRoomController Room { get { return SFSManager.GardenSmartFox.PlazaRoomController; } }

	/// <summary>The session's part: bundles, language, save, the SmartFox manager and the address book from /index/index.</summary>
	public static void Boot()
	{
		// Fresh comes before ResetStatics, and both come before anything is loaded, so
		// dictionaries filled by an earlier test cannot leak into this one.
		GameWorld.Fresh(server: true);
		ResetStatics();
		GameObject holder = new GameObject("ManagerGame");
		// The holder is inactive before the component is added, so Unity does not call
		// Initializer's Awake; only Instance is set.
		holder.SetActive(false);
		Initializer.Instance = holder.AddComponent<Initializer>();
		Bundle.Defaul = Load("default");
		Bundle.UI = Load("ui");
		Bundle.Scene = Load("scene");
		Bundle.Audio = Load("audio");
		Bundle.Atlas = Load("atlas");
		Bundle.Atlas2 = Load("atlas2");
		Bundle.Config = Load("HotUpdate/config");
		Bundle.NewDressSke = Load("HotUpdate/new_dress_ske");
		Bundle.NewDressTex = Load("HotUpdate/new_dress_tex");
		XmlDocument english = new XmlDocument();
		// The English document is registered before it is chosen as the current language.
		english.LoadXml(Bundle.Config.LoadAsset<TextAsset>(ResourceLabel.English).text);
		Language.AddLanguageDocument(CurrentLanguage.English, english);
		LanguageManager.CurrentLanguage = CurrentLanguage.English;
		XmlDocument save = new XmlDocument();
		save.LoadXml(Bundle.Defaul.LoadAsset<TextAsset>(ResourceLabel.PlayerConfig).text);
		ConfigManager.ConfigDocument = save;
		ConfigManager.ConfigRootNode = null;
		// CreateChest compares chest owners with long.Parse of this serial, so it has to stay a
		// numeric string.
		HttpManager.SerialNumber = "100001";
		NickNameManager.NickName = "Me";

		shelf = new GameObject("Prefabs").transform;
		shelf.gameObject.SetActive(false);
		Game = new GameObject("Game");
		Game.AddScript<Auxiliary>();
		Game.AddScript<ResourceManager>();
		Game.AddScript<AnimManager>();
		Game.AddScript<SFSManager>();
		// Zeroing the port lets the loop tell when the GetAlipayFlag response has filled it in: at
		// most three requests, each followed by at most 20 frames.
		HttpManager.sfsPort = 0;
		for (int i = 0; i < 3 && HttpManager.sfsPort == 0; i++)
		{
			HttpManager.GetAlipayFlag();
			Host.RunUntil(() => HttpManager.sfsPort != 0, 20);
		}
		// A port that is still zero after three tries, or one that differs from GameWorld's
		// SfsPort, fails the boot here rather than at connect time.
		if (HttpManager.sfsPort != GameWorld.Ports.SfsPort)
		{
			throw new InvalidOperationException("no SmartFox address from /index/index");
		}
	}

	/// <summary>Boot, then the Canvas names, scene prefabs, the player's avatar and the plaza managers as InitGame runs them.</summary>
	public static void Plaza(double diamonds = 1000)
	{
		Boot();
		foreach (TextAsset ske in Bundle.NewDressSke.LoadAllAssets<TextAsset>())
		{
			// All skeleton data is loaded before any texture atlas.
			DragonBones.UnityFactory.factory.LoadDragonBonesData(ske);
		}
		TextAsset[] atlases = Bundle.NewDressTex.LoadAllAssets<TextAsset>();
		Texture2D[] textures = Bundle.NewDressTex.LoadAllAssets<Texture2D>();
		for (int i = 0; i < atlases.Length; i++)
		{
			// Pairs the i-th atlas text with the name of the i-th texture, so both arrays must
			// come back in matching order and the texture array must be at least as long.
			DragonBones.UnityFactory.factory.LoadTextureAtlasData(atlases[i], textures[i].name);
		}
		foreach (Sprite sprite in Bundle.NewDressTex.LoadAllAssets<Sprite>())
		{
			// Keyed by sprite name; a later sprite with the same name replaces an earlier one.
			PlayerManager.CloseSpriteDictionary[sprite.name] = sprite;
		}
		Bundle.LoadAtlasSprites();
		// Canvas nodes and prefab templates are registered before dress items, flowers and the
		// avatar are built, so those steps find them by name.
		Canvas();
		Prefabs();
		List<XmlAttributeCollection> dress = ConfigManager.GetDressRoomConfig();
		// The first row of the dress room config is dropped before the items are created.
		dress.RemoveAt(0);
		PlayerManager.CreateCloseItems(dress);
		foreach (XmlAttributeCollection row in ConfigManager.GetFlowerConfig())
		{
			FlowerInfo flower = new FlowerInfo(row);
			// Dictionary.Add throws on a repeated flower ID; ResetStatics empties this dictionary,
			// so Plaza can run again in the same process.
			GardenManager.GetFlowerInfoDict().Add(flower.ID, flower);
		}
		Camera camera = N(ResourceLabel.MainCamera, typeof(Camera)).GetComponent<Camera>();
		// The tag lets Camera.main find it, and z = -10 keeps it in front of the scene at z = 0.
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0, 0, -10);
		Register(camera.gameObject);
		Register(N(ResourceLabel.Garden));
		AudioManager.ClipAudioSource = N("Clip", typeof(AudioSource)).GetComponent<AudioSource>();
		AudioManager.GardenThemeAudio = N("GardenTheme", typeof(AudioSource)).GetComponent<AudioSource>();
		AudioManager.PartyThemeAudio = N("PartyTheme", typeof(AudioSource)).GetComponent<AudioSource>();
		AudioManager.GardenThemeAudio.CreateTweenAudio(1, 2);
		AudioManager.PartyThemeAudio.CreateTweenAudio(1, 2);

		// Instantiates the shelved Player template under the registered Garden node.
		Transform rig = ResourceManager.Get(ResourceLabel.Player, Folder.Scene, false, ResourceManager.Get(ResourceLabel.Garden));
		PlayerManager.Player = rig.AddScript<Player>();
		PlayerManager.Player.Build();
		PlayerManager.BuildPlayer(ConfigManager.GetDressData(), PlayerManager.Player);

		ResourceManager.Get(CanvasLabel.K_Bubble).AddScript<Bubble>().FirstInit();
		// Each phase runs over all five managers before the next phase starts: every
		// RegistReference, then every FirstInit, then ThirdInit. So a manager's FirstInit can rely
		// on every reference already being set. Enabling comes last, so Update only runs on fully
		// initialised managers.
		Regist[] regists = { Game.AddScript<InfoBoxManager>(), Game.AddScript<PlazaRoomManager>(), Game.AddScript<ChestManager>(), Game.AddScript<RobotManager>(), Game.AddScript<PlazaroomMemberPanel>() };
		foreach (Regist r in regists) r.RegistReference();
		foreach (Regist r in regists) r.FirstInit();
		foreach (Regist r in regists)
		{
			r.ThirdInit();
			r.enabled = true;
		}
		StringFilter.Init();
		// Goes through the Diamond property; ResetStatics writes the diamond field directly.
		Manager.Diamond = diamonds;
		// One frame so Start and the first Update of the new components run before the test
		// continues.
		Host.Frame();
	}

	static AssetBundle Load(string name)
	{
		// Reads StreamingAssets/Bundle/Windows/<name>; AssetBundle.LoadFromFile returns null when
		// the file can't be loaded, which then surfaces at the first LoadAsset call.
		return AssetBundle.LoadFromFile(Path.Combine(Application.streamingAssetsPath, "Bundle", "Windows", name));
	}

	/// <summary>A node with the given components (Types) and children (GameObjects).</summary>
	static GameObject N(string name, params object[] parts)
	{
		// Each Type in parts is added as a component and each GameObject becomes a child; anything
		// else is ignored. For example, N("A", typeof(Text), N("B")) gives A with a Text and a
		// child B.
		GameObject go = new GameObject(name);
		foreach (Type t in parts.OfType<Type>()) go.AddComponent(t);
		// worldPositionStays is false, so children keep the local position they had.
		foreach (GameObject child in parts.OfType<GameObject>()) child.transform.SetParent(go.transform, false);
		return go;
	}

	static void Register(GameObject go)
	{
		// Walks the node's transform hierarchy into ResourceManager.TransformDictionary, so nodes
		// registered here can be fetched by name with ResourceManager.Get, as Canvas does right
		// after registering.
		Auxiliary.CompileDic(go.transform, ResourceManager.TransformDictionary, true);
	}

	static void Prefab(GameObject go)
	{
		go.transform.SetParent(shelf, false);
		// Keyed by the GameObject's name; a later template with the same name replaces the earlier
		// one.
		ResourceManager.ObjectDictionary[go.name] = go;
	}

	/// <summary>The Canvas names the plaza jobs look up, with the components and tweens the prefab and UIManager give them.</summary>
	static void Canvas()
	{
		// Short aliases for the component sets given to each group of names below.
		Type T = typeof(Text), G = typeof(CanvasGroup), B = typeof(Button), I = typeof(Image), S = typeof(Slider), F = typeof(InputField);
		string[] texts = { CanvasLabel.AAa_ValueLab, CanvasLabel.AAb_ValueLab, CanvasLabel.AA_Desc, CanvasLabel.AA_BtnLab, CanvasLabel.F_DiamondLab, CanvasLabel.P_DiamondLab, CanvasLabel.F_CoinLab,
			CanvasLabel.X_CoinText, CanvasLabel.X_DiamondText, CanvasLabel.X_CurrentInfoLab, CanvasLabel.C_CostLab, CanvasLabel.Y_Tit, CanvasLabel.Y_Desc, CanvasLabel.Ya_Desc, CanvasLabel.Yb_BtnLab,
			CanvasLabel.Yb_CostLab, CanvasLabel.Yb_Desc, CanvasLabel.Yb_SliderValueLab, CanvasLabel.Y_RewardLab, CanvasLabel.AE_PanelTitle, CanvasLabel.AE_ContentTitle, CanvasLabel.AE_FriendFilterTitle,
			CanvasLabel.AE_NicknameTitle, CanvasLabel.AE_CloseButtonTitle, CanvasLabel.K_Tit, CanvasLabel.K_Lab, CanvasLabel.K_Lab1, CanvasLabel.K_Lab2, CanvasLabel.K_Lab3, CanvasLabel.K_NotifyLab,
			CanvasLabel.K_CancelLab, CanvasLabel.K_ConfirmLab };
		// Fade nodes get a Text and a CanvasGroup, and after registration a CanvasGroup tween from
		// 0 to 1 over 0.25.
		string[] fades = { CanvasLabel.Z_BK, CanvasLabel.Z_Tip, CanvasLabel.AA_Tip, CanvasLabel.AA_CreatePlazaRoom, CanvasLabel.V_BlackMask, CanvasLabel.B_SignIn0, CanvasLabel.T_NickName, CanvasLabel.Y_Chest, CanvasLabel.Y_Tip, CanvasLabel.C_Info };
		string[] buttons = { CanvasLabel.AA_Btn, CanvasLabel.Yb_Btn, CanvasLabel.Y_Btn, CanvasLabel.AE_CloseButton, CanvasLabel.AE_FriendFilterButton, CanvasLabel.AE_FriendListButton, CanvasLabel.X_MemberButton,
			CanvasLabel.K_Cancel, CanvasLabel.K_Confirm, CanvasLabel.K_LinkButton };
		string[] plain = { CanvasLabel.W_HudParent, CanvasLabel.C_Main2, CanvasLabel.X_PlazaRoom, CanvasLabel.Ya_GetAward, CanvasLabel.Y_Guess, CanvasLabel.Yb_CreateChest,
			CanvasLabel.AE_Grid, CanvasLabel.AE_PlazaroomMemberPanelMask, CanvasLabel.K_Bubble0, CanvasLabel.Pe_WingGrid, CanvasLabel.Pa_HairGrid, CanvasLabel.Pb_TopGrid,
			CanvasLabel.Pd_DecaratorGrid, CanvasLabel.Pc_DressGrid, CanvasLabel.Pf_ShoeGrid, CanvasLabel.G_RegularGrid };
		GameObject canvas = N(CanvasLabel.Canvas, typeof(UnityEngine.Canvas));
		List<GameObject> nodes = new List<GameObject>();
		// Texts get a Text; fades a Text and CanvasGroup; buttons an Image, Button and
		// CanvasGroup; plain nodes only a CanvasGroup.
		nodes.AddRange(texts.Select(n => N(n, T)));
		nodes.AddRange(fades.Select(n => N(n, T, G)));
		nodes.AddRange(buttons.Select(n => N(n, I, B, G)));
		nodes.AddRange(plain.Select(n => N(n, G)));
		nodes.AddRange(new[] { CanvasLabel.AAa_Slider, CanvasLabel.AAb_Slider, CanvasLabel.Yb_Slider }.Select(n => N(n, S)));
		nodes.AddRange(new[] { CanvasLabel.AA_InputField, CanvasLabel.Yb_InputField, CanvasLabel.Y_InputField }.Select(n => N(n, F)));
		nodes.AddRange(new[] { CanvasLabel.AE_FriendFilterIcon, CanvasLabel.Y_RewardIcon, CanvasLabel.K_Icon, CanvasLabel.Z_InfoImg51, CanvasLabel.K_Bubble }.Select(n => N(n, I)));
		nodes.Add(N(CanvasLabel.X_Info, typeof(VerticalLayoutGroup)));
		// Z_Grid is built as the child of Z_ScrollRect.
		nodes.Add(N(CanvasLabel.Z_ScrollRect, typeof(VirtualScrollRect), N(CanvasLabel.Z_Grid, typeof(VerticalLayoutGroup))));
		// Every node is parented under the canvas before Register, so one walk from the canvas
		// records all of them.
		foreach (GameObject node in nodes) node.transform.SetParent(canvas.transform, false);
		Register(canvas);
		// Runs after Register because each fade node is looked up by name through
		// ResourceManager.Get.
		foreach (string n in fades) ResourceManager.Get(n).CreateTweenCG(0, 1, 0.25f);
	}

	/// <summary>The scene and UI prefabs the plaza jobs instantiate, with the children and components they look up.</summary>
	static void Prefabs()
	{
		Type T = typeof(Text), B = typeof(Button), I = typeof(Image), MF = typeof(MeshFilter), MR = typeof(MeshRenderer);
		GameObject plaza = N(PlazaRoomLabel.PlazaRoom, typeof(BoxCollider), N(PlazaRoomLabel.PlayerLeftDownBorder), N(PlazaRoomLabel.PlayerRightTopBorder), N(PlazaRoomLabel.PlazaRoomDefaultPosition),
			N(PlazaRoomLabel.PlazaRoomSky), N(PlazaRoomLabel.PlazaRoomCameraLeftBorder), N(PlazaRoomLabel.PlazaRoomCameraRightBorder), N(PlazaRoomLabel.PlazaRoomChestPos), N(PlazaRoomLabel.PhonoGraph),
			N(PlazaRoomLabel.PlazaRoomCloud1), N(PlazaRoomLabel.PlazaRoomCloud2), N(PlazaRoomLabel.PlazaRoomCloud3), N(PlazaRoomLabel.HeartSprite), N(PlazaRoomLabel.WelcomeSprite));
		// Centre (0,0,5) with size 8x6x1 covers x from -4 to 4 and y from -3 to 3, the same
		// rectangle as the player border markers set below.
		BoxCollider floor = plaza.GetComponent<BoxCollider>();
		floor.center = new Vector3(0, 0, 5);
		floor.size = new Vector3(8, 6, 1);
		// Transform.Find searches direct children only; N made every marker a direct child of the
		// room, so these lookups succeed.
		plaza.transform.Find(PlazaRoomLabel.PlayerLeftDownBorder).position = new Vector3(-4, -3, 0);
		plaza.transform.Find(PlazaRoomLabel.PlayerRightTopBorder).position = new Vector3(4, 3, 0);
		plaza.transform.Find(PlazaRoomLabel.PlazaRoomCameraLeftBorder).position = new Vector3(-6, 0, 0);
		plaza.transform.Find(PlazaRoomLabel.PlazaRoomCameraRightBorder).position = new Vector3(6, 0, 0);
		// The default position (-2,-1) lies inside the -4..4 by -3..3 border rectangle.
		plaza.transform.Find(PlazaRoomLabel.PlazaRoomDefaultPosition).position = new Vector3(-2, -1, 2);
		Prefab(plaza);
		Prefab(N(ResourceLabel.Player, N(PlayerLabel.Shadow, MF, MR), N(PlayerLabel.ShadowParent), N(PlayerLabel.ExpressionMeshFilter, MF, MR), N(PlayerLabel.NickName), N(PlayerLabel.MessageBox)));
		Prefab(N(ResourceLabel.PlazaRoomItem, N(PlazaRoomItemLabel.ID, T), N(PlazaRoomItemLabel.Name, T), N(PlazaRoomItemLabel.Status, T), N(PlazaRoomItemLabel.Duration, T), N(PlazaRoomItemLabel.People, T),
			N(PlazaRoomItemLabel.SystemIconBK, I), N(PlazaRoomItemLabel.Btn, I, B), N(PlazaRoomItemLabel.BtnLab, T)));
		Prefab(N(ResourceLabel.NickName, T));
		Prefab(N(ResourceLabel.MessageBox, typeof(CanvasGroup), N("Lab", typeof(BestfitText))));
		Prefab(N(ResourceLabel.PlazaroomMemberItem, N(PlazaroomMemberItemLabel.Nickname, T), N(PlazaroomMemberItemLabel.Content, T), N(PlazaroomMemberItemLabel.VisitButtonTitle, T),
			N(PlazaroomMemberItemLabel.AddFriendTitle, T), N(PlazaroomMemberItemLabel.SendMessageText, T), N(PlazaroomMemberItemLabel.NewMessageFlagImage, I),
			N(PlazaroomMemberItemLabel.VisitButton, I, B), N(PlazaroomMemberItemLabel.AddFriendButton, I, B), N(PlazaroomMemberItemLabel.SendMessageButton, I, B)));
		// Only the inner Chest child has a collider and an Animator; the template root has just a
		// MeshRenderer.
		Prefab(N(ResourceLabel.PlazaRoomChest, MR, N("Chest", MF, MR, typeof(BoxCollider), typeof(Animator)), N("Shadow", MF, MR), N(PlazaRoomChestLabel.Hud)));
		Prefab(N(ResourceLabel.ChestTimer, typeof(CanvasGroup), N("Lab", T)));
		Prefab(N(ResourceLabel.CloseItem, I, B, N(CloseItemLabel.Icon1, I), N(CloseItemLabel.Icon2, I), N(CloseItemLabel.Icon3, I), N(CloseItemLabel.BuyBtn, I, B), N(CloseItemLabel.BuyBtnLab, typeof(TextPlus))));
		Prefab(N(ResourceLabel.FlowerItem, I, B, N(FlowerItemLabel.Status, T), N(FlowerItemLabel.Icon, I), N(FlowerItemLabel.UIParticleSystem, typeof(ParticleSystem), typeof(UIPartical)), N(FlowerItemLabel.Amount, T)));
		Prefab(N(ResourceLabel.PlazaRoomStar, typeof(SpriteRenderer)));
		Prefab(N(ResourceLabel.PlazaInfoItem, typeof(TextPlus)));
		Prefab(N(ResourceLabel.GardenInfoItem, typeof(TextPlus)));
	}

	/// <summary>Empties the timer and curve tables that AnimManager fills once.</summary>
	public static void ClearAnimTables()
	{
		// Public so a test can empty these tables alone, without a full reset.
		AnimManager.TimerFunctionDic.Clear();
		AnimManager.ShakeFuncDicF.Clear();
		AnimManager.ShakeFuncDicC.Clear();
		AnimManager.ShakeFuncDicV.Clear();
		AnimManager.CurveFuncDicF.Clear();
		AnimManager.CurveFuncDicC.Clear();
		AnimManager.CurveFuncDicV.Clear();
	}

	static void ResetStatics()
	{
		// Puts every static collection, index and flag the plaza code touches back to empty, zero,
		// false or null. Without this, items, rooms, chests and callbacks from an earlier Boot
		// would still be present.
		ResourceManager.TransformDictionary.Clear();
		ResourceManager.ObjectDictionary.Clear();
		ResourceManager.ObjectPool.Clear();
		ResourceManager.ObjectPoolDictionary.Clear();
		ResourceManager.SpriteDictionary.Clear();
		ClearAnimTables();
		AnimManager.MoveForList.Clear();
		AnimManager.MoveBacList.Clear();
		AchieveManager.CallbackDictionary.Clear();
		Initializer.RegistList.Clear();
		Language.XmlDocumentDictionary.Clear();
		LanguageManager.OnLanguageChange = null;
		PlayerManager.CloseItemDictionary.Clear();
		PlayerManager.CloseIDDictionary.Clear();
		PlayerManager.CloseSpriteDictionary.Clear();
		PlayerManager.CloseTextureDictionary.Clear();
		PlazaRoomManager.NormalPlazaRoomItems = new List<PlazaRoomItem>();
		PlazaRoomManager.CustomPlazaRoomItems = new List<PlazaRoomItem>();
		PlazaRoomManager.NormalRoomDatas.Clear();
		PlazaRoomManager.CustomRoomDatas.Clear();
		PlazaRoomManager.NormalFirstDisplayIndex = PlazaRoomManager.NormalLastDisplayIndex = 0;
		PlazaRoomManager.CustomFirstDisplayIndex = PlazaRoomManager.CustomLastDisplayIndex = 0;
		PlazaRoomManager.FilterFlag = PlazaRoomManager.DownloadDataFlag = false;
		PlazaroomMemberPanel.MemberItemDictionary.Clear();
		PlazaroomMemberPanel.IsFriendFilterOn = false;
		PlazaRoom.Initialized = false;
		PlazaRoom.ControllDepthDictionary.Clear();
		PlazaRoomChest.SystemChest = PlazaRoomChest.SelectedChest = null;
		PlazaRoomChest.GuessInputField = null;
		ChestManager.PlazaRoomChests.Clear();
		ChestManager.RefundRoomIDs.Clear();
		ChestManager.OperateDataDictionary.Clear();
		RobotManager.Robots.Clear();
		GardenManager.GetFlowerInfoDict().Clear();
		// Writes the field directly, not through the Diamond property that Plaza uses.
		Manager.diamond = 0;
	}

	/// <summary>Opens the join panel and clicks the row of the room, as a player does.</summary>
	public static void Join(int roomId)
	{
		PlazaRoomManager.OpenJoinRoomPanel();
		// Waits for the room list to arrive. Only NormalPlazaRoomItems is searched, so only rooms
		// shown in the normal list can be joined this way.
		Until(() => PlazaRoomManager.NormalPlazaRoomItems.Any(x => x.RoomData.ID == roomId));
		// Invokes the row's Button onClick, the same path a real click takes.
		PlazaRoomManager.NormalPlazaRoomItems.First(x => x.RoomData.ID == roomId).Button.onClick.Invoke();
	}

	/// <summary>Joins the room and waits until the plaza is shown.</summary>
	public static void Enter(int roomId)
	{
		Join(roomId);
		// Being in the room is not enough: the wait also needs at least one chest, taken as the
		// sign that the plaza has been set up.
		Until(() => Room.InPlazaRoom && ChestManager.PlazaRoomChests.Count > 0);
	}

	/// <summary>Fills the create-chest panel as a player does (type toggle, rounds slider, cost field) and sends it.</summary>
	public static PlazaRoomChest CreateChest(ChestType type, int rounds, int cost)
	{
		// Snapshot of the chests before creating, so the new one can be told apart from chests
		// already present.
		List<PlazaRoomChest> before = ChestManager.PlazaRoomChests.ToList();
		ChestManager.OpenCreateChestPanel();
		// Only these three types touch a toggle; any other type leaves the panel's current
		// selection.
		if (type == ChestType.Lucky) ChestManager.OnLuckyToggle(true);
		if (type == ChestType.GuessNumber) ChestManager.OnNumberToggle(true);
		if (type == ChestType.GuessColor) ChestManager.OnColorToggle(true);
		ChestManager.OnSliderValueChange(rounds);
		// Both the field's text and the manager's handler get the cost, so the panel and
		// ChestManager agree on the value.
		ResourceManager.Get<InputField>(CanvasLabel.Yb_InputField).text = cost.ToString();
		ChestManager.OnInputValueChange(cost.ToString());
		ChestManager.CreateChest();
		// Returns the first chest missing from the snapshot whose owner equals the numeric serial.
		// For example, with A before and A then B after, where B's owner is 100001, it returns B.
		Func<PlazaRoomChest> made = () => ChestManager.PlazaRoomChests.FirstOrDefault(x => !before.Contains(x) && x.ChestData.Owner == long.Parse(HttpManager.SerialNumber));
		Until(() => made() != null);
		return made();
	}

	/// <summary>A click on a scene object, hitting it at the given point.</summary>
	public static void Click(UnityEngine.EventSystems.IPointerClickHandler target, Vector3 hit)
	{
		// The event has no EventSystem, and only the raycast's world position is set; handlers
		// reading other fields see defaults.
		target.OnPointerClick(new UnityEngine.EventSystems.PointerEventData(null) { pointerCurrentRaycast = new UnityEngine.EventSystems.RaycastResult { worldPosition = hit } });
	}

	/// <summary>Leaves as X_Quit does and waits until the join panel is back.</summary>
	public static void Leave()
	{
		Room.LeavePlazaRoom();
		// Z_BK's alpha has to reach exactly 1, so the wait also covers the end of the panel's
		// fade-in, not just leaving the room.
		Until(() => !Room.InPlazaRoom && ResourceManager.Get<CanvasGroup>(CanvasLabel.Z_BK).alpha == 1);
	}

	/// <summary>The avatar of a SmartFox user in the room.</summary>
	public static PlazaRoomController.PlazaRoomPlayer Avatar(int userId)
	{
		PlazaRoomController.PlazaRoomPlayer player;
		// Returns null when the user id has no avatar in the room.
		Room.UserInstanceDictionary.TryGetValue(userId, out player);
		return player;
	}

	/// <summary>Runs frames until the condition holds; fails the test if it never does.</summary>
	public static void Until(Func<bool> condition, int maxFrames = 600)
	{
		// Pumps at most maxFrames frames, 600 by default, through Host.RunUntil.
		if (!Host.RunUntil(condition, maxFrames))
		{
			throw new TimeoutException("condition not reached in " + maxFrames + " frames");
		}
	}
}

/// <summary>
/// Another player on the SmartFox stand-in (a plain Sfs2X client, not the game's): it logs in, sends command objects
/// in the game's "da" envelope and keeps the extension responses it gets.
/// </summary>
public class Peer : MonoBehaviour
{
	/// <summary>
	/// A separate connection from the game's own GardenSmartFox client.
	/// </summary>
	public readonly SmartFox Fox = new SmartFox();
	/// <summary>
	/// Each extension response as (cmd, params), in arrival order. Never cleared, so the lookups
	/// below search the whole history.
	/// </summary>
	public readonly List<KeyValuePair<string, ISFSObject>> Got = new List<KeyValuePair<string, ISFSObject>>();
	/// <summary>
	/// Stays 0 until login succeeds; Login waits on that.
	/// </summary>
	public int Id;

	public static Peer Login()
	{
		Peer peer = new GameObject("Peer").AddComponent<Peer>();
		// Logs in on connect with a unique "peer" name plus a dashless GUID and an empty password.
		peer.Fox.AddEventListener(SFSEvent.CONNECTION, e => peer.Fox.Send(new LoginRequest("peer" + Guid.NewGuid().ToString("N"), "")));
		peer.Fox.AddEventListener(SFSEvent.LOGIN, e => peer.Id = ((Sfs2X.Entities.User)e.Params["user"]).Id);
		peer.Fox.AddEventListener(SFSEvent.EXTENSION_RESPONSE, e => peer.Got.Add(new KeyValuePair<string, ISFSObject>((string)e.Params["cmd"], (ISFSObject)e.Params["params"])));
		// Uses the address and port that Boot obtained, so Boot must run before Login.
		peer.Fox.Connect(new ConfigData { Host = HttpManager.sfsIp, Port = HttpManager.sfsPort, Zone = "Garden" });
		// The event listeners above only fire from ProcessEvents in Update, so this wait needs
		// Host to run frames.
		PlazaStage.Until(() => peer.Id > 0);
		return peer;
	}

	void Update()
	{
		// Sfs2X queues incoming events; dispatching them here keeps every listener on the frame
		// loop.
		Fox.ProcessEvents();
	}

	void OnDestroy()
	{
		Fox.Disconnect();
	}

	/// <summary>One command: "c" and the key/value pairs given.</summary>
	public void Send(PlazaRoomReq c, params object[] keyValues)
	{
		// keyValues alternates a string key and its value. Values of any type other than int,
		// long, string, int[] or SFSObject are skipped, and an odd count throws when reading i +
		// 1. For example, Send(JoinRoom, DatabaseRoomID, 5) puts the command id and that key with
		// 5.
		SFSObject o = new SFSObject();
		o.PutInt(SFSLabel.CommandID, (int)c);
		for (int i = 0; i < keyValues.Length; i += 2)
		{
			string key = (string)keyValues[i];
			switch (keyValues[i + 1])
			{
				case int v: o.PutInt(key, v); break;
				case long v: o.PutLong(key, v); break;
				case string v: o.PutUtfString(key, v); break;
				case int[] v: o.PutIntArray(key, v); break;
				case SFSObject v: o.PutSFSObject(key, v); break;
			}
		}
		// Sends the object wrapped in an array by GardenSmartFox.WrapIntoArray, as an extension
		// request to the plaza handler's hashed id.
		Fox.Send(new ExtensionRequest(HandlerID.PlazaRoom.GetHashString(), GardenSmartFox.WrapIntoArray(new List<SFSObject> { o })));
	}

	/// <summary>Info to the whole room, in the shape PlazaRoomEvent sends it.</summary>
	public void Info(int roomId, InfoID id, params object[] keyValues)
	{
		SFSObject info = new SFSObject();
		info.PutInt(SFSLabel.InfoID, (int)id);
		// Every info carries this peer's Id as sender; Infos relies on that to drop the peer's own
		// messages.
		info.PutInt(InfoLabel.SenderID.GetHashString(), Id);
		for (int i = 0; i < keyValues.Length; i += 2)
		{
			// Keys here are InfoLabel values turned into hash strings, and there is no SFSObject
			// case as there is in Send.
			string key = ((InfoLabel)keyValues[i]).GetHashString();
			switch (keyValues[i + 1])
			{
				case int v: info.PutInt(key, v); break;
				case long v: info.PutLong(key, v); break;
				case string v: info.PutUtfString(key, v); break;
				case int[] v: info.PutIntArray(key, v); break;
			}
		}
		// Sent as SendInfo with TargetUserID -1 and the info nested under Data.
		Send(PlazaRoomReq.SendInfo, SFSLabel.RoomID, roomId, SFSLabel.TargetUserID, -1, SFSLabel.Data, info);
	}

	/// <summary>Enters the room and shows this player's avatar there, as the game's client would.</summary>
	public void Enter(int roomId, string nickname, string serial, int[] dress)
	{
		Send(PlazaRoomReq.JoinRoom, SFSLabel.DatabaseRoomID, roomId);
		// Waits until a JoinRoomSucceed response has been recorded, then announces its avatar.
		PlazaStage.Until(() => Got.Any(x => x.Key == ((int)PlazaRoomRep.JoinRoomSucceed).ToString()));
		// Places the avatar at "1 -1 2" with direction 0, with the current time's ticks as the
		// joined time.
		Info(roomId, InfoID.Instantiate, InfoLabel.Close, dress, InfoLabel.Position, "1 -1 2", InfoLabel.PlayerDirection, 0, InfoLabel.NickName, nickname,
			InfoLabel.SerialNumber, serial, InfoLabel.JoinedTime, DateTime.Now.Ticks);
	}

	/// <summary>The relayed info objects of one kind this player got from others.</summary>
	public List<ISFSObject> Infos(InfoID id)
	{
		// Takes the Data object of each ReceiveInfo response and keeps those of the given InfoID
		// whose sender is not this peer.
		return Got.Where(x => x.Key == ((int)PlazaRoomRep.ReceiveInfo).ToString()).Select(x => x.Value.GetSFSObject(SFSLabel.Data)).Where(x => x.GetInt(SFSLabel.InfoID) == (int)id && x.GetInt(InfoLabel.SenderID.GetHashString()) != Id).ToList();
	}

	/// <summary>The last response with this command, or null.</summary>
	public ISFSObject Last(PlazaRoomRep cmd)
	{
		// LastOrDefault on key/value pairs yields a default pair when nothing matches, whose Value
		// is null.
		return Got.LastOrDefault(x => x.Key == ((int)cmd).ToString()).Value;
	}

	/// <summary>Creates a room as its owner would (the serial goes in "ui") and returns its id.</summary>
	public int CreateRoom(string name, int hours, int maxPlayer, long owner = 1)
	{
		// Only responses arriving after this count is taken satisfy the wait below. The chest
		// value is always sent as 10.
		int before = Got.Count;
		Send(PlazaRoomReq.CreateRoom, SFSLabel.RoomName, name, SFSLabel.UserID, owner, gd_room.Duration, hours, gd_room.MaxPlayer, maxPlayer, SFSLabel.ChestValue, 10);
		PlazaStage.Until(() => Got.Skip(before).Any(x => x.Key == ((int)PlazaRoomRep.CreateRoomSucceed).ToString()));
		// Reads the id from the newest CreateCreateSucceed response, which is the one the wait
		// just saw arrive.
		return Last(PlazaRoomRep.CreateRoomSucceed).GetInt(gd_room.ID);
	}
}

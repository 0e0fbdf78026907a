using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;
using EngineHost;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>A world for the online jobs: bundles, the default save and the language documents loaded as the game loads them, the statics those jobs read reset, and named UI objects built in code where the Canvas prefab would hold them.</summary>
public static class Online
{
	public static Transform Canvas;

	public static void World(bool server = true)
	{
		CoreWorld.Fresh(server);
		CoreWorld.Host();
		LanguageManager.CurrentLanguage = CurrentLanguage.English;
		AudioManager.AudioOn = false;
		new GameObject("Auxiliary").AddScript<Auxiliary>();
		new GameObject("AnimManager").AddScript<AnimManager>();
		new GameObject("ResourceManager").AddScript<ResourceManager>();
		string dir = Application.streamingAssetsPath + "/Bundle/Windows/";
		Bundle.Defaul = AssetBundle.LoadFromFile(dir + "default");
		Bundle.Config = AssetBundle.LoadFromFile(dir + "HotUpdate/config");
		Bundle.UI = AssetBundle.LoadFromFile(dir + "ui");
		Bundle.Atlas = AssetBundle.LoadFromFile(dir + "atlas");
		Bundle.Scene = AssetBundle.LoadFromFile(dir + "scene");
		foreach (CurrentLanguage lan in new[] { CurrentLanguage.English, CurrentLanguage.ChineseSimplified, CurrentLanguage.ChineseTraditional })
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(Bundle.Config.LoadAsset<TextAsset>(lan.ToString()).text);
			Language.AddLanguageDocument(lan, doc);
		}
		ConfigManager.DefaultConfigDocument = new XmlDocument();
		ConfigManager.DefaultConfigDocument.LoadXml(ResourceManager.Load<TextAsset>(ResourceLabel.PlayerConfig, Folder.Default).text);
		ConfigManager.configDocument = new XmlDocument();
		ConfigManager.configDocument.LoadXml(ConfigManager.DefaultConfigDocument.OuterXml);
		StringFilter.Init();
		prefabs = null;
		Canvas = new GameObject(CanvasLabel.Canvas, typeof(RectTransform), typeof(Canvas)).transform;
		ResourceManager.TransformDictionary[CanvasLabel.Canvas] = Canvas;
	}

	/// <summary>Objects under the canvas from a spec of space-separated "Name:Comp,Comp" entries, registered by name as CompileDic registers the Canvas prefab's children; a CanvasGroup gets the fade tween UIManager gives its panels.</summary>
	public static void Ui(string spec)
	{
		foreach (Transform t in Build(spec, Canvas))
		{
			ResourceManager.TransformDictionary[t.name] = t;
			if (t.GetComponent<CanvasGroup>() != null)
			{
				t.CreateTweenCG(0f, 1f, 0.25f);
			}
		}
	}

	/// <summary>A UI prefab as a bundle would hand it to ResourceManager.Load: a root (its components under its own name in the spec) and named children, kept under an inactive holder.</summary>
	public static GameObject Prefab(string name, string spec)
	{
		if (prefabs == null)
		{
			prefabs = new GameObject("Prefabs").transform;
			prefabs.gameObject.SetActive(false);
		}
		GameObject root = new GameObject(name, typeof(RectTransform));
		root.transform.SetParent(prefabs);
		Build(spec, root.transform);
		ResourceManager.ObjectDictionary[name] = root;
		return root;
	}

	static Transform prefabs;

	/// <summary>The comment row prefab (garden comments and show comments).</summary>
	const string CommentRow = "Title:Text VisitButtonTitle:Text AddFriendButtonTitle:Text SendMessageButtonTitle:Text NewMessageFlagImage:Image VisitButton:Image,Button AddFriendButton:Image,Button SendMessageButton:Image,Button Content:BestfitText";

	static List<Transform> Build(string spec, Transform parent)
	{
		List<Transform> made = new List<Transform>();
		foreach (string entry in spec.Split(' ', StringSplitOptions.RemoveEmptyEntries))
		{
			string[] parts = entry.Split(':');
			GameObject go = parts[0] == parent.name ? parent.gameObject : new GameObject(parts[0], typeof(RectTransform));
			if (go.transform != parent)
			{
				go.transform.SetParent(parent);
			}
			if (parts.Length > 1)
			{
				foreach (string c in parts[1].Split(','))
				{
					go.AddComponent(Type.GetType("UnityEngine.UI." + c + ", UnityEngine") ?? Type.GetType("UnityEngine." + c + ", UnityEngine") ?? typeof(Initializer).Assembly.GetType(c));
				}
			}
			made.Add(go.transform);
		}
		return made;
	}

	/// <summary>The bubble dialog as UIManager adds it.</summary>
	public static void Bubble()
	{
		Ui("K_Bubble0:Image K_Bubble:Image K_Icon:Image K_Tit:Text K_Lab:Text K_Lab1:Text K_Lab2:Text K_Lab3:Text K_NotifyLab:Text K_CancelLab:Text K_ConfirmLab:Text K_Cancel:Image,Button K_Confirm:Image,Button K_LinkButton:Image,Button");
		new GameObject("Bubble").AddScript<global::Bubble>();
	}

	/// <summary>The praise button, the comment panel and the comment rows SocialManager uses, and SocialManager registered as the boot adds it.</summary>
	public static void Social()
	{
		Ui("C_PraiseText:Text C_Praise:Image,Button C_CostLab:Text Q_InputField:Image,InputField Q_FriendFilterButton:Toggle Q_Tip:Text,CanvasGroup Q_CommentBK:CanvasGroup Q_InputBK Q_ScrollRect:Image,ScrollRectPlus Q_Grid");
		ResourceManager.Get<ScrollRect>(CanvasLabel.Q_ScrollRect).content = ResourceManager.Get<RectTransform>(CanvasLabel.Q_Grid);
		ResourceManager.Get(CanvasLabel.Q_Grid).SetParent(ResourceManager.Get(CanvasLabel.Q_ScrollRect));
		ResourceManager.Get<Text>(CanvasLabel.C_PraiseText).text = "0";
		Prefab(ResourceLabel.CommentItem, CommentRow);
		Init(Add<SocialManager>());
	}

	/// <summary>The friend, add-friend and private-message panels with their rows, registered and set up in InitGame's passes.</summary>
	public static void Friends()
	{
		Ui("AF_NicknameTitle:Text AF_ContentTitle:Text AF_CloseButtonTitle:Text AF_ApplicantTitle:Text AF_PanelTitle:Text AF_AcceptAllButtonTitle:Text AF_AddFriendTitle:Text AF_FriendAmountText:Text C_NewMessageFlagText:Text AF_NewMessageFlagText:Text"
			+ " C_NewMessageFlag:Image AF_NewMessageFlag:Image AF_NewApplicantFlagImage:Image AF_AcceptAllButton:Image,Button AF_AddFriendButton:Image,Button AF_CloseButton:Image,Button C_FriendButton:Image,Button,CanvasGroup,Outline"
			+ " AF_ApplicantButton:Toggle C_FriendButtonParent AF_ApplicantIcon AF_FriendPanelParent:CanvasGroup AF_FriendPanelMask:CanvasGroup AF_FriendScrollRect:VirtualScrollRectPlus AF_ApplicantScrollRect:VirtualScrollRectPlus C_CostLab:Text"
			+ " AG_Title:Text AG_SearchButtonTitle:Text AG_TipText:Text AG_NicknameText:Text AG_ChangeButtonUnderline:Text AG_ApplyButtonTitle:Text AG_ApplyButton:Image,Button AG_SearchButton:Image,Button"
			+ " AG_ChangeButton:Text,Button AG_CloseButton:Image,Button AG_AddFriendPanelMask:CanvasGroup AG_InputField:Image,InputField"
			+ " AH_NicknameTitle:Text AH_ContentTitle:Text AH_TimeTitle:Text AH_PanelTitle:Text AH_PlaceholderTitle:Text AH_InputText:Text AH_SendMessageButtonTitle:Text AH_CloseButtonTitle:Text AH_LoadingTitle:Text,CanvasGroup"
			+ " AH_CloseButton:Image,Button AH_SendMessageButton:Image,Button AH_MessagePanelMask:CanvasGroup AH_InputField:Image,InputField AH_ScrollRect:VirtualScrollRectPlus");
		foreach (string[] pair in new[] { new[] { "AF_FriendScrollRect", "AF_FriendGrid" }, new[] { "AF_ApplicantScrollRect", "AF_ApplicantGrid" }, new[] { "AH_ScrollRect", "AH_Grid" } })
		{
			Ui(pair[1] + ":VerticalLayoutGroup");
			ResourceManager.Get(pair[1]).SetParent(ResourceManager.Get(pair[0]));
			ResourceManager.Get<ScrollRect>(pair[0]).content = ResourceManager.Get<RectTransform>(pair[1]);
		}
		Prefab(FriendItemLabel.FriendItem, "Nickname:Text Content:Text VisitButtonTitle:Text SendMessageButtonText:Text DeleteButtonText:Text NewMessageFlagText:Text NewMessageFlag:Image NewMessageFlagImage:Image VisitButton:Image,Button SendMessageButton:Image,Button DeleteButton:Image,Button");
		Prefab(ApplicantItemLabel.ApplicantItem, "Nickname:Text Content:Text VisitButtonTitle:Text AcceptButtonText:Text RefuseButtonText:Text VisitButton:Image,Button AcceptButton:Image,Button RefuseButton:Image,Button");
		Prefab(PrivateMessageItemLabel.MessageItem, "Nickname:Text Content:Text Time:Text");
		Init(Add<FriendPanel>(), Add<AddFriendPanel>(), Add<MessagePanel>());
	}

	public static T Add<T>() where T : Regist
	{
		return new GameObject(typeof(T).Name).AddScript<T>();
	}

	/// <summary>InitGame's passes over the given modules: references, first, second and third init, then enabled.</summary>
	public static void Init(params Regist[] regists)
	{
		foreach (Regist r in regists) r.RegistReference();
		foreach (Regist r in regists) r.FirstInit();
		foreach (Regist r in regists) r.SecondInit();
		foreach (Regist r in regists)
		{
			r.ThirdInit();
			r.enabled = true;
		}
	}

	/// <summary>The play area's garden world (PlayWorld) with the game server, plus what the fashion show pages add to it: their scroll rects, sliders, rate outline and row prefabs; the three pages registered.</summary>
	public static void FashionWorld()
	{
		CoreWorld.Fresh(true);
		PlayWorld.Boot();
		PlayWorld.Wardrobe();
		foreach (string name in new[] { "Pi_HomeScrollRect", "Pi_CuteScrollRect", "Pi_GraceScrollRect", "Pi_VividScrollRect", "Pi_SimpleScrollRect", "Pi_GloryScrollRect", "Pi_MineScrollRect", "Ph_ScrollRect" })
		{
			VirtualScrollRectPlus scroll = ResourceManager.Get(name).AddComponent<VirtualScrollRectPlus>();
			GameObject content = new GameObject(name + "Content", typeof(RectTransform), typeof(HorizontalLayoutGroup));
			content.transform.SetParent(scroll.transform);
			scroll.content = content.GetComponent<RectTransform>();
			ResourceManager.Get(name).SetParent(new GameObject(name + "Page").transform);
		}
		foreach (string name in new[] { "Pg_CuteSlider", "Pg_GraceSlider", "Pg_VividSlider", "Pg_SimpleSlider", "Pg_GlorySlider" })
		{
			ResourceManager.Get(name).AddComponent<CustomSlider>().maxValue = 5;
		}
		ResourceManager.Get(CanvasLabel.Pg_RateButton).AddComponent<Outline>();
		ResourceManager.Get(CanvasLabel.Pi_FashionShowHomePanel).position = new Vector3(2000f, 0f, 0f);
		ResourceManager.Get(CanvasLabel.Pi_FashionShowHomeSidePanel).SetParent(ResourceManager.Get(CanvasLabel.Pi_FashionShowHomePanel), false);
		ResourceManager.Get(CanvasLabel.Pg_FashionShowEditPanel).position = new Vector3(2000f, 0f, 0f);
		string cells = "";
		foreach (string c in new[] { "A", "B", "C", "D", "E" })
		{
			cells += c + "_PraiseText:Text " + c + "_Image:Image " + c + "_DisplayBackground:Image,Button " + c + "_PraiseButton:Image,Button " + c + "_ShareButton:Image,Button ";
		}
		Prefab(FashionShowCloseBoxLabel.FashionShowCloseBox, cells);
		Prefab(ResourceLabel.FashionShowCloseItem, "FashionShowCloseItem:Image,Button Icon1:Image Icon2:Image Icon3:Image BuyButton:Image,Button BuyButtonText:TextPlus Text:Text");
		Prefab(ResourceLabel.CommentItem, CommentRow);
		PlayWorld.Init(PlayWorld.Add<UIManager>(), PlayWorld.Add<GardenManager>(), PlayWorld.Add<PlayerManager>(), PlayWorld.Add<FashionShowEditPage>(), PlayWorld.Add<FashionShowCommentPanel>(), PlayWorld.Add<FashionShowHomePage>());
		PlayerManager.InitDressRoom();
		StringFilter.Init();
	}

	/// <summary>Another player's show of an outfit (ids in FashionShowData.GetCloseIds order) with its head replaced.</summary>
	public static void Show(string serial, string title, string content, List<int> ids, int head)
	{
		Api("/show/add", "u", serial, "tl", title, "ct", content, "hd", head.ToString(), "sk", ids[1].ToString(), "sh", ids[2].ToString(), "hw", ids[3].ToString(), "cl", ids[4].ToString(), "ey", ids[5].ToString(), "mo", ids[6].ToString(), "wi", ids[7].ToString());
	}

	/// <summary>The filled cells of the current fashion show tab, in box order.</summary>
	public static List<FashionShowCloseCell> Cells()
	{
		List<FashionShowCloseCell> cells = new List<FashionShowCloseCell>();
		foreach (FashionShowCloseBox box in Object.FindObjectsOfType<FashionShowCloseBox>())
		{
			if (box.transform.parent.parent.gameObject.activeInHierarchy)
			{
				cells.AddRange(box.Cells.FindAll(c => !box.UnusedCells.Contains(c)));
			}
		}
		return cells;
	}

	static readonly HttpClient client = new HttpClient();

	/// <summary>Another player's own call to the game server (name/value pairs posted as a form); the reply text.</summary>
	public static string Api(string path, params string[] fields)
	{
		List<KeyValuePair<string, string>> form = new List<KeyValuePair<string, string>>();
		for (int i = 0; i < fields.Length; i += 2)
		{
			form.Add(new KeyValuePair<string, string>(fields[i], fields[i + 1]));
		}
		return client.PostAsync(GameWorld.Ports.BaseUrl + "/index.php/newhome" + path, new FormUrlEncodedContent(form)).Result.Content.ReadAsStringAsync().Result;
	}

	/// <summary>Another player logging in from their own device (and naming themselves); their serial number.</summary>
	public static string Player(string device, string nickname = null)
	{
		string serial = JsonMapper.ToObject(Api("/user/login", "u", device))["i"].ToString();
		if (nickname != null)
		{
			Api("/user/nickname", "u", serial, "n", nickname);
		}
		return serial;
	}

	/// <summary>Another player's save uploaded from their game: the default save with their serial number, nickname, garden level, extra slots and planted flowers.</summary>
	public static void Save(string serial, int level, string nickname, string extraSlot = "0", string plants = "")
	{
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(ResourceManager.Load<TextAsset>(ResourceLabel.PlayerConfig, Folder.Default).text);
		doc.SelectSingleNode("PlayerConfig/SerialNumber").Attributes[0].Value = serial;
		doc.SelectSingleNode("PlayerConfig/NickName").Attributes[0].Value = nickname;
		doc.SelectSingleNode("PlayerConfig/SkillList/Skill[@ID='Ability1']").Attributes["Level"].Value = level.ToString();
		doc.SelectSingleNode("PlayerConfig/ExtraSlot").Attributes[0].Value = extraSlot;
		doc.SelectSingleNode("PlayerConfig/PlantList").Attributes[0].Value = plants;
		Api("/user/save", "u", serial, "v", "0", "l", doc.OuterXml);
	}

	/// <summary>This player logged in (HttpManager.Login as the boot calls it).</summary>
	public static void Login()
	{
		HttpManager.Login();
		Host.RunUntil(() => HttpManager.IsConnect, 600);
	}

	public static bool Wait(Func<bool> done)
	{
		return Host.RunUntil(done, 600);
	}
}

/// <summary>A loopback SMTP server for the mail jobs: accepts every message and keeps its raw text.</summary>
public class SmtpSink
{
	public readonly int Port;
	public readonly List<string> Messages = new List<string>();
	readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);

	public SmtpSink()
	{
		listener.Start();
		Port = ((IPEndPoint)listener.LocalEndpoint).Port;
		new Thread(Serve) { IsBackground = true }.Start();
	}

	public bool Wait(int count)
	{
		return SpinWait.SpinUntil(() => { lock (Messages) { return Messages.Count >= count; } }, 10000);
	}

	public void Stop()
	{
		listener.Stop();
	}

	void Serve()
	{
		try
		{
			while (true)
			{
				TcpClient client = listener.AcceptTcpClient();
				new Thread(() =>
				{
					try
					{
						Talk(client);
					}
					catch (Exception)
					{
					}
				}) { IsBackground = true }.Start();
			}
		}
		catch (Exception)
		{
		}
	}

	void Talk(TcpClient client)
	{
		using (client)
		using (NetworkStream stream = client.GetStream())
		{
			StreamReader reader = new StreamReader(stream, Encoding.ASCII);
			StreamWriter writer = new StreamWriter(stream, Encoding.ASCII) { AutoFlush = true, NewLine = "\r\n" };
			writer.WriteLine("220 sink");
			string line;
			while ((line = reader.ReadLine()) != null && !line.StartsWith("QUIT", StringComparison.OrdinalIgnoreCase))
			{
				if (line.StartsWith("DATA", StringComparison.OrdinalIgnoreCase))
				{
					writer.WriteLine("354 go on");
					StringBuilder message = new StringBuilder();
					while ((line = reader.ReadLine()) != null && line != ".")
					{
						message.AppendLine(line);
					}
					lock (Messages)
					{
						Messages.Add(message.ToString());
					}
				}
				writer.WriteLine("250 ok");
			}
			writer.WriteLine("221 bye");
		}
	}
}


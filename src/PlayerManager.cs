using System.Xml;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PlayerManager : Regist {

    public static List<int> BoughtCloseIDs = new List<int>();
    public static List<string> DressDatas = new List<string>();
    public static Dictionary<int, CloseItem> CloseItemDictionary = new Dictionary<int, CloseItem>();
    public static Dictionary<string, int> CloseIDDictionary = new Dictionary<string, int>();
    public static Dictionary<string, Sprite> CloseSpriteDictionary = new Dictionary<string, Sprite>();
    public static Dictionary<string, Texture2D> CloseTextureDictionary = new Dictionary<string, Texture2D>();

    public static bool Inited = false;
    public static Player Player;

    public static Transform DressRoom;
    public static Transform DefaultPinkPlayer;
    public static Transform DefaultBlondPlayer;
    public static Transform DefaultBrownPlayer;
    public static Transform SelectedPlayer;

    public static PlayerManager Instance;

    public override void InstantiatePrefabs() {

#if ALPHA0
        Initializer.DebugText.text = "error : mp0";
#endif

        if (!Inited) {
            Inited = true;
        }

#if ALPHA0
        Initializer.DebugText.text = "error : mp1";
#endif

        // 新手引导的时候不需要加载
        // 而且需要加载默认玩家
        if (TutorialManager.NewplayerTutorial && TutorialManager.NewplayerTutorialIndex == 1) {
            DefaultPinkPlayer = ResourceManager.Get(ResourceLabel.Player, Folder.Scene, false,
                ResourceManager.Get(TutorialLabel.PinkPlayerPos));
            DefaultBlondPlayer = ResourceManager.Get(ResourceLabel.Player, Folder.Scene, false,
                ResourceManager.Get(TutorialLabel.BlondPlayerPos));
            DefaultBrownPlayer = ResourceManager.Get(ResourceLabel.Player, Folder.Scene, false,
                ResourceManager.Get(TutorialLabel.BrownPlayerPos));
            if (DefaultPinkPlayer.GetComponent<Player>() == null) {
                DefaultPinkPlayer.AddScript<Player>().BuildPink();
            }
            if (DefaultBlondPlayer.GetComponent<Player>() == null) {
                DefaultBlondPlayer.AddScript<Player>().BuildBlond();
            }
            if (DefaultBrownPlayer.GetComponent<Player>() == null) {
                DefaultBrownPlayer.AddScript<Player>().BuildBrown();
            }

            var scale = new Vector3(0.8f, 0.8f, 0.8f);
            DefaultPinkPlayer.localScale = scale;
            DefaultBlondPlayer.localScale = scale;
            DefaultBrownPlayer.localScale = scale;

            SelectedPlayer = DefaultBlondPlayer;
        } else {
            GetPlayer();
            DressDatas = ConfigManager.GetDressData();
        }

#if ALPHA0
        Initializer.DebugText.text = "error : mp2";
#endif
        // 更改跳动频率
        var list = ConfigManager.GetDressRoomConfig();
        Player.InDressRoomJumpFrequency = float.Parse(list[0][1].Value);

#if ALPHA0
        Initializer.DebugText.text = "error : mp3";
#endif
        DressRoom = ResourceManager.Get(ResourceLabel.DressRoom, Folder.UI, true, null, true);
        DressRoom.SetActive(false);
        GameObject.DontDestroyOnLoad(DressRoom);

#if ALPHA0
        Initializer.DebugText.text = "error : mp4";
#endif
        var list2 = ConfigManager.GetDressList();

#if ALPHA0
        Initializer.DebugText.text = "error : mp5";
#endif
        for (int i = 0; i < list2.Count; ++i) {
            BoughtCloseIDs.Add(list2[i]);
        }

    }

    public override void FirstInit() {
        Instance = this;
        ResourceManager.Get(ResourceLabel.DressRoom).CreateTweenSr(
            0, 1, 0.25f, false);
    }

    // 获得Player，如果传入了null就用玩家的服装数据，否则用指定数据
    public Player GetPlayer(XmlNode xmlNode = null) {

        var dressData = new List<string>();
        if (xmlNode == null) {
            dressData = ConfigManager.GetDressData();
        } else {
            dressData = ConfigManager.GetDressData(xmlNode);
        }

        var trans = ResourceManager.Get(ResourceLabel.Player, Folder.Scene, false, transform);
        trans.SetParent(ResourceManager.Get(GardenLabel.GardenPivot));
        Player = trans.GetComponent<Player>();
        if (Player == null) {
            Player = trans.AddScript<Player>();
            Player.Build();
        }

        for (int i = 0; i < 8; ++i) {
            if (i == 7 && dressData[i] == "Empty") {
                continue;
            }

            string armatureName = dressData[i];
            // 如果数据无效，就用缺失的替换
            // 已解锁的close不存在于配置表
            // 新手引导的服装ID没有录入
            if (!CloseItemDictionary.Values.ToList().MyContains((item) => item.ArmatureName == armatureName)) {
                Debug.Log(armatureName);
                if (i == 0) {
                    dressData[0] = "脑壳-缺失";
                } else if (i == 1) {
                    dressData[1] = "裙子-缺失";
                } else if (i == 2) {
                    dressData[2] = "鞋子-缺失";
                } else if (i == 3) {
                    dressData[3] = "头饰-缺失";
                } else if (i == 4) {
                    dressData[4] = "上衣-缺失";
                    dressData[8] = "Empty";
                    dressData[9] = "Empty";
                    dressData[10] = "Empty";
                    dressData[11] = "Empty";
                }
                else if (i == 5) {
                    dressData[5] = "眼睛1";
                }
                else if (i == 6) {
                    dressData[6] = "嘴巴1";
                }
                else if (i == 7) {
                    dressData[7] = "翅膀-缺失";
                }
            }
        }

        BuildPlayer(dressData, resetDepth: true);

        Player.SetAllCollider(true);
        Player.Flip(PlayerDirection.Left);
        Player.transform.position = ResourceManager.Get(GardenLabel.GardenPlayerPos).position;

        trans.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        ResourceManager.TransformDictionary.Add(trans.name, trans);
        return Player;
    }

    // 获取玩家实例但是不生成
    public Player GetRawPlayer() {
        var trans = ResourceManager.Get(ResourceLabel.Player, Folder.Scene, false);
        var player = trans.GetComponent<Player>();
        if (player == null) {
            player = trans.AddScript<Player>();
            player.BuildBlond();
        }
        return player;
    }

    // 通过dressdata创建player
    // 调换部件必须调用此方法，确保数据层和视图层相同
    public static void BuildPlayer(List<string> dressData, Player player = null, bool resetDepth = true) {

        if (player == null) {
            player = Player;
        }

        player.ChangeClose(BodyPart.Head, dressData[0], resetDepth);
        player.ChangeClose(BodyPart.Dress, dressData[1], resetDepth);
        player.ChangeClose(BodyPart.Shoe, dressData[2], resetDepth);
        player.ChangeClose(BodyPart.Headwear, dressData[3], resetDepth);
        player.ChangeClose(BodyPart.Top, dressData[4], resetDepth);
        player.ChangeClose(BodyPart.Eye, dressData[5], resetDepth);
        player.ChangeClose(BodyPart.Mouse, dressData[6], resetDepth);
        player.ChangeClose(BodyPart.Wing, dressData[7], resetDepth);
        player.ChangeClose(BodyPart.LeftLongSleeve, dressData[8], resetDepth);
        player.ChangeClose(BodyPart.LeftShortSleeve, dressData[9], resetDepth);
        player.ChangeClose(BodyPart.RightLongSleeve, dressData[10], resetDepth);
        player.ChangeClose(BodyPart.RightShortSleeve, dressData[11], resetDepth);
    }

    public static void CreateCloseItems(List<XmlAttributeCollection> attributeList) {
        for (int i = 0; i < attributeList.Count; ++i) {
            new CloseItem(attributeList[i]);
        }
    }

    public static void InitDressRoom() {
        for (int i = 0; i < BoughtCloseIDs.Count; ++i) {
            CloseItemDictionary[BoughtCloseIDs[i]].Unlock();
        }
    }

    public static Texture2D GetCloseTexture(string closeName) {
        if (CloseTextureDictionary.ContainsKey(closeName)) {
            return CloseTextureDictionary[closeName];
        } else if (CloseSpriteDictionary.ContainsKey(closeName)) {
            var tex = CloseSpriteDictionary[closeName].ToTexture();
            CloseTextureDictionary.Add(closeName, tex);
            return tex;
        }
        Debug.LogError(string.Empty);
        return null;
    }
}

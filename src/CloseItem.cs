/*
 * Each instance is one clothing entry read from an XML row, and builds its dressing-room list
 * tile, buy panel, purchase flow and saved outfit slots. The constructor parses the attributes by
 * position and registers the item in the PlayerManager dictionaries, then builds the tile unless
 * the row is Unavailable. Buying goes from the tile button through OpenBuyPanel to OnBuy, whose
 * success path runs OnBuySucceed, ChangeDress and SaveDressData in that order. Unavailable items
 * never get UI objects, so the members that touch buttons return early for them.
 */
using System;
using UnityEngine.UI;
using UnityEngine;
using System.Xml;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using textUtility;

/// <summary>
/// 服装项，分为标准服装和螺旋丸服装
/// 该类用于设定服装的数据
/// </summary>
public class CloseItem
{
    #region 常量定义
    /// <summary>
    /// Prepended to the numeric ID to form FullID and the language key used by Name.
    /// </summary>
    public static string IDPrefix = "Armature";
    #endregion
    #region 主要属性定义
    public int ID;
    /// <summary>
    /// The config codes 1 to 6 in this comment are mapped by TypeParse and do not match the ordinal
    /// order of the CloseType enum.
    /// </summary>
    public CloseItem.CloseType Type;                //类型 1：帽子 2：上衣 3：下衣 4：饰品 5：翅膀 6：鞋子
    public int Index;                               //排序优先级
    public int BuyLevel;                            //购入等级
    public Current BuyCurrent;                      //金币或钻石
    public Current BuyAdvanceCurrent;               //金币或钻石
    public double BuyCost;                          //购入消耗
    public double BuyAdvanceCost;                   //提前购买消耗

    #region 中间属性-服装数据
    /// <summary>
    /// Target display size in pixels; dividing it by the first sprite's width gives the icon scale
    /// used by SetupStandardItem and OpenBuyPanel.
    /// </summary>
    public int PixelSize;                           //像素大小(兼容素材大小)
    /// <summary>
    /// Set only by Unlock. OnLevelChange and GetTotalBuyCost read it.
    /// </summary>
    public bool IsBought = false;                   //是否已经购入了服装
    public bool Unavailable = false;                //客户端专用配置，不实际购入
    public string ArmatureName;                     //骨架名
    /// <summary>
    /// Paired by index with ExtraBodyParts in ChangeDress.
    /// </summary>
    public string[] ExtraArmatureNames;
    public BodyPart[] ExtraBodyParts;
    public BodyPart BodyPart;                       //部位
    /// <summary>
    /// Filled by Auxiliary.CompileDic in CreateItem and then read by child label to find the tile's
    /// images and buttons.
    /// </summary>
    public Dictionary<string, Transform> ChildDic = new Dictionary<string, Transform>();
    /* 如果item为螺旋丸项目 */
    public float SpriteAlpha;                       //不透明度
    /// <summary>
    /// Added as a vertical shift to every icon position in SetupUI.
    /// </summary>
    public float IconOffset;                        //icon偏移量
    public TextPlus BuyBtnLab;                      //购买按钮文本
    /* 如果item为标准服装项目 */
    public Sprite[] Sprites;                        //图标
    /* 客户端表插入属性 */
    public Image Icon1;                             //图片1
    public Image Icon2;                             //图片2
    public Image Icon3;                             //图片3
    public Button BuyBtn;                           //购买按钮
    public Button DressBtn;                         //穿着按钮
    /// <summary>
    /// IconOffset0, IconOffset1 and IconOffset2 position Sprites[0], Sprites[1] and Sprites[2].
    /// They are scaled by the icon size before the shared offsets are added.
    /// </summary>
    public Vector2 IconOffset0;
    public Vector2 IconOffset1;
    public Vector2 IconOffset2;
    public Transform Transform;
    #endregion

    #region 客户端属性
    /// <summary>
    /// Localized display name, looked up under the DressRoom label combined with FullID.
    /// </summary>
    public string Name
    {
        get
        {
            return Language.GetStr(LanguageLabel.CombineLanguageLabel(LanguageLabel.DressRoom, FullID));
        }

    }

    public string FullID
    {
        get
        {
            // For example, ID 12 gives "Armature12".
            return IDPrefix + ID.ToString();
        }
    }
    public string desc;
    /// <summary>
    /// Digits taken from an ID[n] tag in the localized description by OpenBuyPanel, then used by
    /// OnSuperlinkClick as the visit target.
    /// </summary>
    private string targetSerialNumber;
    #endregion

    #endregion

    #region 主要方法
    /// <summary>
    /// Reads the XML attributes by fixed index, so the column order of the config rows must match
    /// these indices.
    /// </summary>
    public CloseItem(XmlAttributeCollection attribute)
    {
        // Read first so that the early return below can skip UI creation.
        Unavailable = Auxiliary.StringToBool(attribute[19].Value);
        ID = Auxiliary.StringToInt(attribute[0].Value, -1);
        BodyPart = BodyPartParse(attribute[4].Value);
        ArmatureName = attribute[16].Value;
        // Registration comes before the remaining fields are parsed. Dictionary.Add throws on a
        // repeated ArmatureName or ID, and a later parse exception leaves the item already
        // registered.
        PlayerManager.CloseIDDictionary.Add(ArmatureName, ID);
        PlayerManager.CloseItemDictionary.Add(ID, this);
        Type = TypeParse(attribute[2].Value);
        Index = Auxiliary.StringToInt(attribute[3].Value, -1);
        BuyLevel = Auxiliary.StringToInt(attribute[5].Value, 0);
        BuyCurrent = Auxiliary.CurrentParse(attribute[6].Value);
        BuyCost = Auxiliary.StringToDouble(attribute[7].Value);
        BuyAdvanceCurrent = Auxiliary.CurrentParse(attribute[8].Value);
        BuyAdvanceCost = Auxiliary.StringToDouble(attribute[9].Value);
        PixelSize = Auxiliary.StringToInt(attribute[10].Value, 100);
        IconOffset = Auxiliary.StringToFloat(attribute[11].Value);
        IconOffset1 = Auxiliary.StringToVector(',',attribute[12].Value);
        IconOffset2 = Auxiliary.StringToVector(',',attribute[13].Value);
        // SpriteParse runs for unavailable rows too, so their sprite names must also exist in
        // CloseSpriteDictionary.
        Sprites = SpriteParse(attribute[14].Value);
        SpriteAlpha = Auxiliary.StringToFloat(attribute[15].Value, 1);
        ExtraBodyParts = BodyPartParses(attribute[17].Value);
        // Empty or missing extra names give an empty array, which makes ChangeDress skip the extra
        // layers.
        ExtraArmatureNames = Auxiliary.StringToStrings(',', attribute[18].Value, new List<string>()).ToArray();
        IconOffset0 = Auxiliary.StringToVector(',', attribute[20].Value);
        desc = attribute[21].Value;
        // Unavailable items keep Transform, BuyBtn and the other UI fields null.
        if (Unavailable)
        {
            return;
        }
        CreateItem();
    }

    /*创建gameObject并赋值相关属性*/
    protected void CreateItem()
    {
        // Spawns the tile under the canvas first, then re-parents it below to the grid for its
        // type.
        Transform = ResourceManager.Get(ResourceLabel.CloseItem, Folder.UI, false, ResourceManager.Get(CanvasLabel.Canvas), false, ObjType.Null);
        if (Type == CloseItem.CloseType.Wing)
        {
            Transform.SetParent(ResourceManager.Get(CanvasLabel.Pe_WingGrid));
        }
        else if (Type == CloseItem.CloseType.Hair)
        {
            Transform.SetParent(ResourceManager.Get(CanvasLabel.Pa_HairGrid));
        }
        else if (Type == CloseItem.CloseType.Top)
        {
            Transform.SetParent(ResourceManager.Get(CanvasLabel.Pb_TopGrid));
        }
        else if (Type == CloseItem.CloseType.Decarator)
        {
            Transform.SetParent(ResourceManager.Get(CanvasLabel.Pd_DecaratorGrid));
        }
        else if (Type == CloseItem.CloseType.Dress)
        {
            Transform.SetParent(ResourceManager.Get(CanvasLabel.Pc_DressGrid));
        }
        else if (Type == CloseItem.CloseType.Shoe)
        {
            Transform.SetParent(ResourceManager.Get(CanvasLabel.Pf_ShoeGrid));
        }
        else
        {
            // Reached only for a CloseType without a grid. Construction then fails after the item
            // is already registered.
            throw new Exception();
        }
        // Index sets the tile's order inside its grid. A missing value parses to -1.
        Transform.SetSiblingIndex(Index);
        Auxiliary.CompileDic(Transform, ChildDic);
        Icon1 = ChildDic[CloseItemLabel.Icon1].GetComponent<Image>();
        Icon2 = ChildDic[CloseItemLabel.Icon2].GetComponent<Image>();
        Icon3 = ChildDic[CloseItemLabel.Icon3].GetComponent<Image>();
        DressBtn = ChildDic[CloseItemLabel.CloseItem].GetComponent<Button>();
        BuyBtn = ChildDic[CloseItemLabel.BuyBtn].GetComponent<Button>();
        BuyBtnLab = ChildDic[CloseItemLabel.BuyBtnLab].GetComponent<TextPlus>();
        // Needs the icons and buy label resolved from ChildDic just above.
        SetupStandardItem(Icon1, Icon2, Icon3, BuyBtn, BuyBtnLab);
        //为按钮添加事件
        BuyBtn.onClick.AddListener(() =>
        {
            AudioManager.PlayClip(AudioLabel.ClickButton);
            // The tile's buy button passes no success callback and supplies a navigate action. In
            // OnBuy this makes diamondFirst true.
            OpenBuyPanel(null, NavigateToChargeFromDressroom);
        });
        DressBtn.onClick.AddListener(() =>
        {
            AudioManager.PlayClip(AudioLabel.ClickButton);
            // Items above the current garden level show an unlock bubble and are not previewed.
            if (BuyLevel > Manager.GardenLevel)
            {
                Bubble.Show(null, Language.GetStr(LanguageLabel.UI__P_Unlock));
                return;
            }
            ChangeDress(PlayerManager.Player);
        });
    }

    /*服装sprite解析*/
    protected Sprite[] SpriteParse(string str)
    {
        // Splits a comma list of sprite names, one sprite per entry, in order. Sprites[0] becomes
        // the main icon.
        var sprites = str.Split(',');
        var result = new Sprite[sprites.Length];
        for (int i = 0; i < sprites.Length; i++)
        {
            // A missing name is logged before the indexer below throws KeyNotFoundException.
            if (!PlayerManager.CloseSpriteDictionary.ContainsKey(sprites[i]))
            {
                Debug.Log(sprites[i]);
            }
            result[i] = (PlayerManager.CloseSpriteDictionary[sprites[i]]);
        }
        return result;
    }

    /*部件解析*/
    protected BodyPart BodyPartParse(string str)
    {
        // Maps config codes 1 to 12 to BodyPart. Any other value, including the -1 returned for
        // text that cannot be parsed, falls through to the exception.
        var result = Auxiliary.StringToInt(str, -1);
        if (result == 1)
        {
            return global::BodyPart.Head;
        }
        else if (result == 2)
        {
            return global::BodyPart.Dress;
        }
        else if (result == 3)
        {
            return global::BodyPart.Shoe;
        }
        else if (result == 4)
        {
            return global::BodyPart.Headwear;
        }
        else if (result == 5)
        {
            return global::BodyPart.Top;
        }
        else if (result == 6)
        {
            return global::BodyPart.Wing;
        }
        else if (result == 7)
        {
            return global::BodyPart.LeftLongSleeve;
        }
        else if (result == 8)
        {
            return global::BodyPart.RightLongSleeve;
        }
        else if (result == 9)
        {
            return global::BodyPart.LeftShortSleeve;
        }
        else if (result == 10)
        {
            return global::BodyPart.RightShortSleeve;
        }
        else if (result == 11)
        {
            return global::BodyPart.Eye;
        }
        else if (result == 12)
        {
            return global::BodyPart.Mouse;
        }
        throw new Exception();
    }

    /*部件解析*/
    protected BodyPart[] BodyPartParses(string str)
    {
        // A comma-separated list of body-part codes. Every entry must be a valid code, or
        // BodyPartParse throws.
        var _strs = Auxiliary.StringToStrings(',', str, new List<string>());
        BodyPart[] result = new BodyPart[_strs.Count];
        for (int i = 0; i < _strs.Count; i++)
        {
            result[i] = BodyPartParse(_strs[i]);
        }
        return result;
    }

    /*类型解析*/
    protected CloseType TypeParse(string str)
    {
        // Unlike BodyPartParse, an unknown or unparsable code does not throw and falls back to
        // Shoe.
        var result = Auxiliary.StringToInt(str, -1);
        if (result == 1)
        {
            return CloseItem.CloseType.Hair;
        }
        else if (result == 2)
        {
            return CloseItem.CloseType.Top;
        }
        else if (result == 3)
        {
            return CloseItem.CloseType.Dress;
        }
        else if (result == 4)
        {
            return CloseItem.CloseType.Decarator;
        }
        else if (result == 5)
        {
            return CloseItem.CloseType.Wing;
        }
        else if (result == 6)
        {
            return CloseItem.CloseType.Shoe;
        }
        return CloseType.Shoe;
    }

    /*用于切换的基础方法*/
    public void SetupUI(float newSize, Vector2 offset, Image icon1, Image icon2, Image icon3)
    {
        // Resets to a single visible icon first, so sprites left over from a previous item do not
        // stay shown when this item has fewer sprites.
        icon1.SetActive(false);
        icon3.SetActive(false);
        icon2.SetActive(true);
        icon2.sprite = Sprites[0];
        icon2.Resize(true, new Vector2(newSize, newSize));
        icon2.SetAlpha(SpriteAlpha);
        // Worked example: IconOffset0 (10,20), newSize 0.5, offset (0,22), IconOffset 3 gives
        // (5,10)+(0,22)+(0,3) = (5,35).
        icon2.transform.localPosition = IconOffset0 * newSize + offset + new Vector2(0, IconOffset);
        // Sprites[1] goes to icon1 and Sprites[2] to icon3, so a two-sprite item leaves icon3
        // hidden.
        if (Sprites.Length >= 2)
        {
            icon1.SetActive(true);
            icon1.sprite = Sprites[1];
            icon1.Resize(true, new Vector2(newSize, newSize));
            icon1.SetAlpha(SpriteAlpha);
            icon1.transform.localPosition = IconOffset1 * newSize + offset + new Vector2(0, IconOffset);
        }
        if (Sprites.Length >= 3)
        {
            icon3.SetActive(true);
            icon3.sprite = Sprites[2];
            icon3.Resize(true, new Vector2(newSize, newSize));
            icon3.SetAlpha(SpriteAlpha);
            icon3.transform.localPosition = IconOffset2 * newSize + offset + new Vector2(0, IconOffset);
        }
    }

    /*对items下标准item的配置工作*/
    public void SetupStandardItem(Image icon1, Image icon2, Image icon3, Button buyButton, TextPlus buyButtonText)
    {
        buyButtonText.GetComponent<TextPlus>().SetY = true;
        /*数据处理*/           
        float f = PixelSize / Sprites[0].rect.width;
        SetupUI(f, Vector2.zero, icon1, icon2, icon3); 
        /*UI处理*/
        if (BuyCurrent != Current.Free)
        {
            buyButtonText.text = Auxiliary.ImageParse(BuyCurrent) + Auxiliary.ShrinkBigNumberStr(BuyCost);
            buyButton.interactable = true;
        }
        // The level lock runs last, so it overrides the interactable flag set above. OnLevelChange
        // undoes it once the level is reached.
        if (BuyLevel > Manager.GardenLevel)
        {
            buyButton.interactable = false;
            buyButton.image.material = Lib.GrayMat;
        }
    }

    /*打开购买面板*/
    public void OpenBuyPanel(Action buySucceedCallback, Action navigateAction)
    {
        // 打开面板
        var panel = ResourceManager.Get(CanvasLabel.Pa_Info);
        // The shared info panel is reused for every item, so each call rewrites its icons, text
        // and button handler.
        panel.TweenForCG();
        float f = PixelSize / Sprites[0].rect.width;
        // A fixed (0,22) offset shifts all icons up inside the panel.
        SetupUI(f, new Vector2(0, 22), ResourceManager.Get<Image>(CanvasLabel.Pa_Icon1), ResourceManager.Get<Image>(CanvasLabel.Pa_Icon3), ResourceManager.Get<Image>(CanvasLabel.Pa_Icon2));
        var desc_rt = ResourceManager.Get<RichText>(CanvasLabel.Pa_Desc);
        // Items with no description key hide the rich-text box.
        if (string.IsNullOrEmpty(desc))
        {
            desc_rt.SetActive(false);
        }
        else
        {
            desc_rt.SetActive(true);
            var str = Language.GetStr("DressRoom", desc);
            // Looks for a tag like ID[123] in the localized text. The tag is removed from the
            // displayed text and its digits are kept as the visit target.
            var match = Regex.Match(str, @"ID\[\d+\]");
            targetSerialNumber = match.Value;
            if (match.Success)
            {
                str = str.Replace(targetSerialNumber, string.Empty);
            }
            // When there is no match, Value is empty, so targetSerialNumber becomes empty as well.
            targetSerialNumber = Regex.Match(match.Value, @"\d+").Value;
            // Link index 0 is routed to OnSuperlinkClick.
            desc_rt.SuperlinkCallbackDictionary = new Dictionary<int, Action<int>> { { 0, OnSuperlinkClick } };
            desc_rt.text = str;
            desc_rt.SetContent(str);
        }
        ResourceManager.SetText(CanvasLabel.Pa_Lab, Name);
        // Unlike the tile label, this cost is shown unshortened.
        ResourceManager.SetText(CanvasLabel.Pa_BtnLab, Language.GetStr(LanguageLabel.UI__Pa_BtnLab) + Auxiliary.ImageParse(BuyCurrent) + BuyCost);
        // Replaces the panel button's handler, so the callbacks used are the ones from the latest
        // OpenBuyPanel call.
        ResourceManager.SetButtonEvent(CanvasLabel.Pa_Btn, ()=> { OnBuy(buySucceedCallback, navigateAction); });
    }

    /// <summary>
    /// 跳转跨服
    /// </summary>
    private void OnSuperlinkClick(int id)
    {
        // Needs at least VisitCost coins. Otherwise it shows a shortage bubble with the gold
        // sprite and stops.
        if (Manager.Coin < VisitManager.VisitCost)
        {
            Bubble.Show(Language.GetStr(LanguageLabel.Common__ShortCoin), null, null, Lib.GoldSprite);
            return;
        }
        // The visit runs only from the confirm action of the warning bubble.
        Bubble.Show(null, Language.GetStr(LanguageLabel.UI__Pa_VisitWarning), null, null, () =>{
            // Closes the info panel by invoking its close button, then restores the saved outfit
            // before leaving the dressing room.
            ResourceManager.Get<Button>(CanvasLabel.Pa_Close).onClick.Invoke();
            PlayerManager.Player.ResetDressDatas();
            var root = PlayerManager.Player.ExitDressRoom();
            // The visit starts only after the exit tween's forward-finish event, and only once.
            root.AddEventOnetime(EventType.ForwardFinish, () =>
            {
                VisitManager.Visit(ConfigSource.SerialNumber, targetSerialNumber);
            });
        });
    }

    /*解锁*/
    public void Unlock()
    {
        if (Unavailable)
        {
            return;
        }
        // Each call increments CloseAmt, so calling it again for the same item counts it twice.
        IsBought = true;
        BuyBtn.interactable = false;
        BuyBtn.image.material = Lib.GrayMat;
        BuyBtnLab.text = Language.GetStr(LanguageLabel.UI__P_BtnLab2);
        Manager.CloseAmt++;
    }

    /*购买服装*/
    public void OnBuy(Action buySucceedCallback, Action navigateAction)
    {
        // Supplying a navigate action is what turns diamondFirst on for Manager.Pay.
        bool diamondFirst = navigateAction != null;
        Manager.Pay(string.Empty, BuyCost, BuyCurrent, () =>
        {
            // The success steps run in order: unlock, close the panel, apply the outfit to the
            // player, and copy the player's slots into DressDatas. The caller's callback runs
            // before the config is saved and written to disk.
            OnBuySucceed();
            ResourceManager.Get(CanvasLabel.Pa_Info).TweenBacCG();
            ChangeDress(PlayerManager.Player);
            SaveDressData();
            ExAction.SafeInvoke(buySucceedCallback);

            ConfigManager.SaveConfigDocument();
            ConfigManager.SaveConfigDocumentToDisk();
        }, StaticsManager.ItemID.解锁服装, StaticsManager.ConsumeModule.Shop, diamondFirst, false, ()=>
        {
            PlayerManager.Player.ResetDressDatas();
            ExAction.SafeInvoke(navigateAction);
        });
    }

    /// <summary>
    /// Pass playAudio false to unlock without the purchase sound.
    /// </summary>
    public void OnBuySucceed(bool playAudio = true)
    {
        Unlock();
        if (playAudio)
        {
            AudioManager.PlayClip(AudioLabel.GetCurrent);
        }
        // Records the ID in the bought list kept by PlayerManager.
        PlayerManager.BoughtCloseIDs.UniqueAdd(ID);
    }
    #endregion

    #region 标签式切换服装
    public void NavigateToChargeFromDressroom()
    {
        // Registers a one-time handler, so the player leaves the dressing room only once the info
        // panel has finished closing.
        var tween1 = ResourceManager.Get(CanvasLabel.Pa_Info).TweenBacCG();
        tween1.AddEventOnetime(EventType.BackwardFinish, () =>
        {
            PlayerManager.Player.LeaveDressroom();
        });
        // When the sign-in panel's tween finishes moving forward, the manage panel tweens in.
        var cg = ResourceManager.Get(CanvasLabel.B_SignIn0).GetTweenCG();
        cg.AddEventOnetime(EventType.ForwardFinish, () =>
        {
            ResourceManager.Get(CanvasLabel.F_Manage0).TweenForVec();
        });
    }
    /// <summary>
    /// ChangeDress会起到模拟装备的效果
    /// </summary>
    public void ChangeDress(Player player, bool resetDepth = true)
    {
        // 该行的功能是修改目标图层
        player.ChangeClose(BodyPart, ArmatureName, resetDepth);
        // Unavailable items change only their main layer and skip the extra layers below.
        if (Unavailable)
        {
            return;
        }
        // 另外该行的功能是清除原来的ExtraBody图层
        if (ExtraBodyParts.Length > 0)
        {
            player.ChangeClose(BodyPart.LeftLongSleeve, "Empty", resetDepth);
            player.ChangeClose(BodyPart.LeftShortSleeve, "Empty", resetDepth);
            player.ChangeClose(BodyPart.RightLongSleeve, "Empty", resetDepth);
            player.ChangeClose(BodyPart.RightShortSleeve, "Empty", resetDepth);
        }
        // 该行修改当前图
        for (int i = 0; i < ExtraArmatureNames.Length; i++)
        {
            player.ChangeClose(ExtraBodyParts[i], ExtraArmatureNames[i], resetDepth);
        }
    }
    /// <summary>
    /// Copies the values the player currently shows, so ChangeDress must run before this, as it
    /// does in OnBuy.
    /// </summary>
    public void SaveDressData()
    {
        SaveDressData(BodyPart);
        // Only a Top resets the four sleeve slots and then saves its extra parts. Other types
        // leave the saved sleeves unchanged.
        if (BodyPart == global::BodyPart.Top)
        {
            PlayerManager.DressDatas[(int)BodyPart.LeftLongSleeve] = "Empty";
            PlayerManager.DressDatas[(int)BodyPart.LeftShortSleeve] = "Empty";
            PlayerManager.DressDatas[(int)BodyPart.RightLongSleeve] = "Empty";
            PlayerManager.DressDatas[(int)BodyPart.RightShortSleeve] = "Empty";
            foreach (var i in ExtraBodyParts)
            {
                SaveDressData(i);
            }
        }
    }

    /// <summary>
    /// Copies one slot from the current player into DressDatas at the index of that body part.
    /// </summary>
    public void SaveDressData(BodyPart bodyPart)
    {
        if (bodyPart == global::BodyPart.LeftLongSleeve)
        {
            PlayerManager.DressDatas[(int)BodyPart.LeftLongSleeve] = PlayerManager.Player.LeftLongSleeve;
        }
        else if (bodyPart == global::BodyPart.LeftShortSleeve)
        {
            PlayerManager.DressDatas[(int)BodyPart.LeftShortSleeve] = PlayerManager.Player.LeftShortSleeve;
        }
        else if (bodyPart == global::BodyPart.RightLongSleeve)
        {
            PlayerManager.DressDatas[(int)BodyPart.RightLongSleeve] = PlayerManager.Player.RightLongSleeve;
        }
        else if (bodyPart == global::BodyPart.RightShortSleeve)
        {
            PlayerManager.DressDatas[(int)BodyPart.RightShortSleeve] = PlayerManager.Player.RightShortSleeve;
        }
        else if (bodyPart == global::BodyPart.Top)
        {
            PlayerManager.DressDatas[(int)BodyPart.Top] = PlayerManager.Player.Top;
        }
        else if (bodyPart == global::BodyPart.Shoe)
        {
            PlayerManager.DressDatas[(int)BodyPart.Shoe] = PlayerManager.Player.Shoe;
        }
        else if (bodyPart == global::BodyPart.Head)
        {
            PlayerManager.DressDatas[(int)BodyPart.Head] = PlayerManager.Player.Head;
        }
        else if (bodyPart == global::BodyPart.Wing)
        {
            PlayerManager.DressDatas[(int)BodyPart.Wing] = PlayerManager.Player.Wing;
        }
        else if (bodyPart == global::BodyPart.Dress)
        {
            PlayerManager.DressDatas[(int)BodyPart.Dress] = PlayerManager.Player.Dress;
        }
        else if (bodyPart == global::BodyPart.Headwear)
        {
            PlayerManager.DressDatas[(int)BodyPart.Headwear] = PlayerManager.Player.HeadWear;
        }
        else
        {
            // Eye, Mouse and any other part not listed above throw here.
            throw new Exception();
        }
    }
    #endregion
    /// <summary>
    /// Called when the garden level changes. It re-enables the buy button and removes the gray
    /// material once an unbought item's BuyLevel is reached.
    /// </summary>
    public void OnLevelChange()
    {
        if (Unavailable)
        {
            return;
        }
        if (IsBought)
        {
            return;
        }
        if (BuyLevel <= Manager.GardenLevel)
        {
            BuyBtn.interactable = true;
            BuyBtn.image.material = null;
        }
    }

    public ExchangeInfo GetExchangeValue(float rate, StaticsManager.ConsumeModule consumeModule)
    {
        // Builds the exchange info from this item's currency, cost and rate, then fills in its
        // value for the given consume module.
        var info = ExchangeInfo.GetExchangeInfo(BuyCurrent, BuyCost, rate);
        ExchangeInfo.GetExchangeValue(info, consumeModule);
        return info;
    }

    /// <summary>
    /// Sums the count and cost per currency for the given IDs. Every ID must be in
    /// CloseItemDictionary, or the indexer throws.
    /// </summary>
    public static List<KV<Current, KV<int, double>>> GetTotalBuyCost(bool excludeBought, List<int> closeIDs)
    {
        var coinAmount = 0;
        var diamondAmount = 0;
        var coinCost = 0d;
        var diamondCost = 0d;
        foreach (int i in closeIDs)
        {
            // Items with no sprites or with the "Empty" armature are left out of both totals.
            if (PlayerManager.CloseItemDictionary[i].Sprites == null)
            {
                continue;
            }
            if (PlayerManager.CloseItemDictionary[i].ArmatureName == ("Empty"))
            {
                continue;
            }
            CloseItem item = PlayerManager.CloseItemDictionary[i];
            if (item.IsBought && excludeBought)
            {
                continue;
            }
            // Only Coin and Diamond are counted. Items in any other currency are skipped.
            if (item.BuyCurrent == Current.Coin)
            {
                coinCost += item.BuyCost;
                coinAmount += 1;
                continue;
            }
            if (item.BuyCurrent == Current.Diamond)
            {
                diamondCost += item.BuyCost;
                diamondAmount += 1;
                continue;
            }
        }
        // Always returns two entries, Coin first and then Diamond. For example, coin items costing
        // 100 and 50 plus one diamond item costing 10 give Coin (2,150) and Diamond (1,10).
        var list = new List<KV<Current, KV<int, double>>>();
        list.Add(new KV<Current, KV<int, double>>(Current.Coin, new KV<int, double>(coinAmount, coinCost)));
        list.Add(new KV<Current, KV<int, double>>(Current.Diamond, new KV<int, double>(diamondAmount, diamondCost)));
        return list;
    }
    #region 枚举与结构定义

    /// <summary>
    /// 服装的类型
    /// </summary>
    public enum CloseType
    {
        /// <summary>
        /// TypeParse maps config code 1 to Hair and 2 to Top, so the enum's ordinals do not match
        /// the config codes.
        /// </summary>
        Top,
        Hair,
        Wing,
        Dress,
        Decarator,
        Shoe,
    }
    #endregion
}

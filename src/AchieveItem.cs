/*
 * Models one achievement from the achievement config and drives its row in the achievement panel.
 * The constructor reads the XML attributes by position, registers the item in
 * AchieveManager.AchieveItemDictionary and links it as the follow-up of its parent, so items form
 * chains. Init fetches a row transform, binds its widgets, and then either subscribes to progress
 * updates through AchieveManager.CallbackDictionary or shows the finished state. Progress flows
 * through UpdateStatus into the CurrentValue setter, which switches the row between UpdateDisplay
 * and Complete. GetAward pays the reward, unsubscribes, and then either starts the next item in
 * the chain or freezes the row as finished. Init must run before any progress update, because the
 * setter writes to the bound widgets.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using UnityEngine.Events;

/// <summary>
/// Child names that Init looks up in the dictionary it builds from the row transform; Init reads
/// all six, so the row must provide an entry for each.
/// </summary>
public class AchieveItemLabel
{
    public static string Tit    = "Tit";
    public static string Lab    = "Lab";
    public static string Slider = "Slider";
    public static string Icon   = "Icon";
    public static string Btn    = "Btn";
    public static string BtnLab = "BtnLab";
}

public class AchieveItem
{
    /// <summary>
    /// Unique key in AchieveManager.AchieveItemDictionary; it also forms FullID and, through it,
    /// the language labels.
    /// </summary>
    public int        ID;
    public string     SpriteName;
    /// <summary>
    /// Backing value for CurrentValue; writing this field directly skips the slider and button
    /// refresh.
    /// </summary>
    public double     currentValue;
    public double     TargetValue;
    /// <summary>
    /// Zero-based sibling position of the row; the config value is one-based, so a 3 in the config
    /// puts the row at sibling index 2.
    /// </summary>
    public int        Index;
    /// <summary>
    /// -1 means the item starts a chain; otherwise it is the ID of the item this one follows.
    /// </summary>
    public int        ParentID;
    /// <summary>
    /// When true, the row is handed back and replaced by PostAchieveItem after the reward is taken;
    /// when false, the row stays and is shown as finished.
    /// </summary>
    public bool       Delete;
    /// <summary>
    /// True while the target is reached and the reward is waiting to be taken; AchieveManager scans
    /// this flag to drive the hint outline and the panel scroll.
    /// </summary>
    public bool       complete;
    public float      Award_Person;
    public float      Award_CoinPerson;
    public float      Award_DiamondOnce;
    /// <summary>
    /// Starts true and stays true until the reward is taken; GetAward clears it, and
    /// AchieveManager.FirstInit clears it for the IDs from ConfigManager.GetLockAchieveIDs.
    /// </summary>
    public bool       Lock = true;
    /// <summary>
    /// Next item in the chain, set by the child's constructor; if several items name the same
    /// parent, the last one constructed wins.
    /// </summary>
    public AchieveItem PostAchieveItem;
    public AchieveType AchieveType;
    public Text Title;
    public Text DescriptionText;
    public Text ButtonText;
    public Slider Slider;
    public Image Image;
    public Button Button;
    public Transform Item;

    /// <summary>
    /// Attributes are read by position, not name, so the config must keep this order: 0 ID, 1
    /// one-based index, 4 type code, 5 target, 6 parent ID, 7 delete flag, 8 diamond award, 9
    /// coin-person award, 10 person award, 11 sprite name. ID, index and target use plain Parse and
    /// throw on bad text; the other values fall back to the defaults given.
    /// </summary>
    public AchieveItem(XmlAttributeCollection attribute)
    {
        SpriteName        = attribute[11].Value;
        Delete            = Auxiliary.StringToBool(attribute[7].Value, false);
        ParentID          = Auxiliary.StringToInt (attribute[6].Value, -1);
        AchieveType            = TypeParse             (attribute[4].Value);
        ID                = int.Parse             (attribute[0].Value);
        Index             = int.Parse             (attribute[1].Value) - 1;
        TargetValue       = double.Parse          (attribute[5].Value);
        Award_Person      = Auxiliary.StringToFloat(attribute[10].Value, 0f);
        Award_CoinPerson  = Auxiliary.StringToFloat(attribute[9].Value,  0f);
        Award_DiamondOnce = Auxiliary.StringToFloat(attribute[8].Value,  0f);

        // Add throws on a duplicate ID. The parent lookup below throws KeyNotFoundException unless
        // the parent was constructed earlier, so parents must come before their children in the
        // config.
        AchieveManager.AchieveItemDictionary.Add(ID, this);

        if (ParentID != -1)
        {
            AchieveManager.AchieveItemDictionary[ParentID].PostAchieveItem = this;
        }
    }

    private static string IDPrefix = "Achieve";

    public string Name
    {
        get
        {
            return Language.GetStr(NameLanguageLabel);
        }
    }

    private string NameLanguageLabel
    {
        get
        {
            return LanguageLabel.CombineLanguageLabel(LanguageLabel.AchieveName, FullID);
        }
    }

    public string Description
    {
        get
        {
            return Language.GetStr(DescriptionLanguageLabel);
        }
    }

    private string DescriptionLanguageLabel
    {
        get
        {
            return LanguageLabel.CombineLanguageLabel(LanguageLabel.AchieveDesc, FullID);
        }
    }

    /// <summary>
    /// Prefixes the ID with IDPrefix, so ID 12 gives "Achieve12"; both the name label and the
    /// description label are built from this string.
    /// </summary>
    public string FullID
    {
        get
        {
            return IDPrefix + ID;
        }
    }

    /// <summary>
    /// Loads the sprite from the UI folder on every read; nothing is cached here.
    /// </summary>
    public Sprite Sprite
    {
        get
        {
            return ResourceManager.LoadSprite(SpriteName, Folder.UI);
        }
    }

    public double CurrentValue
    {
        get
        {
            return currentValue;
        }
        // Updates the slider fraction, then picks the button state. For example, 30 of 120 sets
        // the slider to 0.25 and calls UpdateDisplay, while 150 of 120 calls Complete. The setter
        // touches Slider and Button, so it only works after Init has bound them.
        set
        {
            currentValue = value;
            Slider.value = (float)(currentValue / TargetValue);
            if (currentValue >= TargetValue)
            {
                // 有可能瞬间达成
                Complete();
            }
            else
            {
                UpdateDisplay(currentValue);
            }
        }
    }

    // 只初始化末尾的成就
    public void Init()
    {
        // Display
        Item = ResourceManager.GetAchieveItem();
        // CompileDic fills dic from Item's hierarchy; every key read below must be present, or the
        // indexer throws.
        Dictionary<string, Transform> dic = new Dictionary<string, Transform>();
        Auxiliary.CompileDic(Item, dic, true);
        Title = dic[AchieveItemLabel.Tit].GetComponent<Text>();
        DescriptionText = dic[AchieveItemLabel.Lab].GetComponent<Text>();
        Slider = dic[AchieveItemLabel.Slider].GetComponent<Slider>();
        Image = dic[AchieveItemLabel.Icon].GetComponent<Image>();
        Button = dic[AchieveItemLabel.Btn].GetComponent<Button>();
        ButtonText = dic[AchieveItemLabel.BtnLab].GetComponent<Text>();

        // Setting Appearance
        DescriptionText.text = GetDescription(Description, TargetValue);
        Image.sprite = Sprite;

        // Location
        Item.SetSiblingIndex(Index);

        // Event
        Button.onClick.RemoveAllListeners();
        // Listeners are cleared first so that a click calls only this item's GetAward, even if the
        // row object carried handlers before.
        Button.onClick.AddListener(GetAward);

        // Language
        LanguageManager.Add(Title, new MulLanStr(LanguageLabel.CombineLanguageLabel(LanguageLabel.AchieveName, FullID)));

        // A locked item reads its current stat once, which may complete it at once, and then
        // subscribes to later updates. This Add throws if another item already holds a callback
        // for the same AchieveType. The method group binds to the UpdateStatus(double) overload
        // because the dictionary holds UnityAction<double>.
        if (Lock)
        {
            UpdateStatus();
            AchieveManager.CallbackDictionary.Add(AchieveType, UpdateStatus);
        }
        else
        {
            // An unlocked item that is still shown has had its reward taken and has no
            // replacement, so it is drawn as finished.
            AllChildAchieveFinish();
        }
    }


    /// <summary>
    /// Pulls the current value for this item's type from Manager, or from GardenManager for
    /// unlocked flowers, and feeds it through UpdateStatus(double); any type without a branch here
    /// throws.
    /// </summary>
    public void UpdateStatus()
    {
        if(AchieveType == AchieveType.TotalVisitPerson)
        {
            UpdateStatus(Manager.TotalVisitPerson);
        }
        else if (AchieveType == AchieveType.AllElfLevel)
        {
            UpdateStatus(Manager.AllElfLevel);
        }
        else if (AchieveType == AchieveType.GardenLevel)
        {
            UpdateStatus(Manager.GardenLevel);
        }
        else if (AchieveType == AchieveType.PlayADsAmt)
        {
            UpdateStatus(Manager.PlayADsAmt);
        }
        else if (AchieveType == AchieveType.UseSkillAmt)
        {
            UpdateStatus(Manager.UseSkillAmt);
        }
        else if (AchieveType == AchieveType.SignAmt)
        {
            UpdateStatus(Manager.SignAmt);
        }
        else if (AchieveType == AchieveType.ShareAmt)
        {
            UpdateStatus(Manager.ShareAmt);
        }
        else if (AchieveType == AchieveType.UnlockFlowerAmt)
        {
            UpdateStatus(GardenManager.TotalUnlockFlower);
        }
        else if (AchieveType == AchieveType.PlayMinigameAmt)
        {
            UpdateStatus(Manager.PlayMinigameAmt);
        }
        else if (AchieveType == AchieveType.TotalCoin)
        {
            UpdateStatus(Manager.TotalCoin);
        }
        else if (AchieveType == AchieveType.TotalFlowerAwardCoin)
        {
            UpdateStatus(Manager.TotalFlowerAwardCoin);
        }
        else if (AchieveType == AchieveType.CurrentCoin)
        {
            UpdateStatus(Manager.Coin);
        }
        else if (AchieveType == AchieveType.TotalSpendDiamond)
        {
            UpdateStatus(Manager.TotalSpendDiamond);
        }
        else if (AchieveType == AchieveType.CloseAmt)
        {
            UpdateStatus(Manager.CloseAmt);
        }
        else if (AchieveType == AchieveType.CreateRoomAmt)
        {
            UpdateStatus(Manager.CreateRoomAmt);
        }
        else if (AchieveType == AchieveType.CreateChestAmt)
        {
            UpdateStatus(Manager.CreateChestAmt);
        }
        else if (AchieveType == AchieveType.CreateLuckyChestAmt)
        {
            UpdateStatus(Manager.CreateLuckyChestAmt);
        }
        else if (AchieveType == AchieveType.CreateGuessColorChestAmt)
        {
            UpdateStatus(Manager.CreateGuessColorChestAmt);
        }
        else if (AchieveType == AchieveType.CreateGuessNumberChestAmt)
        {
            UpdateStatus(Manager.CreateGuessNumberChestAmt);
        }
        else if (AchieveType == AchieveType.GetChestAwardAmt)
        {
            UpdateStatus(Manager.GetChestAwardAmt);
        }
        else
        {
            throw new Exception();
        }
    }

    /// <summary>
    /// Routes the value through the CurrentValue setter so the slider and button update; this is
    /// the callback that AchieveManager.UpdateStatus invokes.
    /// </summary>
    public void UpdateStatus(double value)
    {
        CurrentValue = value;
    }

    /// <summary>
    /// Shows the in-progress state: clears complete, disables and grays the button, refreshes the
    /// hint, and rebuilds the label from BtnLab0 plus each non-zero award. For example, 5 diamonds
    /// and 2 persons give the BtnLab0 text, a line break, the diamond sprite tag with "5 ", then
    /// the person text, "+" and "2 "; the coin-person part is skipped because it is zero.
    /// </summary>
    public void UpdateDisplay(double value)
    {
        complete = false;
        Button.interactable = false;
        Button.image.material = Lib.GrayMat;
        AchieveManager.UpdateHint();
        List<object> list = new List<object>();
        list.Add(new MulLanStr(LanguageLabel.Object__AchieveItem_BtnLab0));
        list.Add("\n");
        // Awards are tested with ExtensionEqua.Equal rather than !=, and printed with format "0",
        // so no decimals show.
        if (!ExtensionEqua.Equal(Award_DiamondOnce, 0f))
        {
            list.Add(TransferLabel.DiamondSprite + Award_DiamondOnce.ToString("0") + " ");
        }
        if (!ExtensionEqua.Equal(Award_CoinPerson, 0f))
        {
            list.Add(new MulLanStr(LanguageLabel.Common__CoinPerson));
            list.Add("+");
            list.Add(Award_CoinPerson.ToString("0") + " ");
        }
        if (!ExtensionEqua.Equal(Award_Person, 0f))
        {
            list.Add(new MulLanStr(LanguageLabel.Common__Person));
            list.Add("+");
            list.Add(Award_Person.ToString("0") + " ");
        }
        LanguageManager.Add(ButtonText, list.ToArray());
    }

    // 让玩家明白成就全部达成
    public void AllChildAchieveFinish()
    {
        // Fills the slider and disables the button without the gray material, and clears complete
        // so the hint and the panel scroll ignore this row.
        Slider.value = 1f;
        complete = false;
        Button.interactable = false;
        Button.image.material = null;
        LanguageManager.Add(ButtonText, new MulLanStr(LanguageLabel.Object__AchieveItem_BtnLab2));
    }



    /// <summary>
    /// Shows the claimable state only once: the flag check turns repeated updates past the target
    /// into no-ops, so the hint and label are rebuilt only on the first crossing. The label uses
    /// BtnLab1 with the same award parts as UpdateDisplay.
    /// </summary>
    public void Complete()
    {
        if (complete)
        {
            return;
        }
        complete = true;
        Button.interactable = true;
        Button.image.material = null;
        AchieveManager.UpdateHint();
        List<object> list = new List<object>();
        list.Add(new MulLanStr(LanguageLabel.Object__AchieveItem_BtnLab1));
        list.Add("\n");
        if (!ExtensionEqua.Equal(Award_DiamondOnce, 0f))
        {
            list.Add(TransferLabel.DiamondSprite + Award_DiamondOnce.ToString("0") + " ");
        }
        if (!ExtensionEqua.Equal(Award_CoinPerson, 0f))
        {
            list.Add(new MulLanStr(LanguageLabel.Common__CoinPerson));
            list.Add("+");
            list.Add(Award_CoinPerson.ToString("0") + " ");
        }
        if (!ExtensionEqua.Equal(Award_Person, 0f))
        {
            list.Add(new MulLanStr(LanguageLabel.Common__Person));
            list.Add("+");
            list.Add(Award_Person.ToString("0") + " ");
        }
        LanguageManager.Add(ButtonText, list.ToArray());
    }

    /// <summary>
    /// Pays the reward and retires the item. It clears Lock and complete, refreshes the hint so the
    /// outline stops when nothing else is claimable, adds the diamond award, and raises
    /// Manager.SkillPerson and Manager.SkillCoinPerson. The callback for this AchieveType is
    /// removed before PostAchieveItem.Init runs, which lets a follow-up of the same type add that
    /// key again.
    /// </summary>
    public void GetAward()
    {
        Lock = false;
        complete = false;
        AchieveManager.UpdateHint();
        Manager.AddDiamond(Award_DiamondOnce, StaticsManager.ItemID.获得钻石, StaticsManager.ConsumeModule.Achieve);
        Manager.SkillPerson += Award_Person;
        Manager.SkillCoinPerson += Award_CoinPerson;
        AudioManager.PlayClip(AudioLabel.GetCurrent);
        AchieveManager.CallbackDictionary.Remove(AchieveType);

        if (Delete)
        {
            // 删除
            ResourceManager.Save(Item, false);
            // Item is cleared after the row goes to ResourceManager.Save, so this item no longer
            // points at it; the follow-up gets its own row from its Init.
            Item = null;
            if (PostAchieveItem != null)
            {
                PostAchieveItem.Init();
            }
        }
        else
        {
            // 完结
            AllChildAchieveFinish();
        }
    }

    /// <summary>
    /// Maps the numeric type code from the config to an AchieveType, so "5" gives UnlockFlowerAmt.
    /// Codes outside 1 to 20 throw Exception, and non-numeric text throws from int.Parse.
    /// </summary>
    public AchieveType TypeParse(string str)
    {
        int type = int.Parse(str);
        if (type == 1)
        {
            return AchieveType.GardenLevel;
        }
        else if (type == 2)
        {
            return AchieveType.CurrentCoin;
        }
        else if (type == 3)
        {
            return AchieveType.TotalCoin;
        }
        else if (type == 4)
        {
            return AchieveType.AllElfLevel;
        }
        else if (type == 5)
        {
            return AchieveType.UnlockFlowerAmt;
        }
        else if (type == 6)
        {
            return AchieveType.TotalVisitPerson;
        }
        else if (type == 7)
        {
            return AchieveType.UseSkillAmt;
        }
        else if (type == 8)
        {
            return AchieveType.PlayADsAmt;
        }
        else if (type == 9)
        {
            return AchieveType.SignAmt;
        }
        else if (type == 10)
        {
            return AchieveType.ShareAmt;
        }
        else if (type == 11)
        {
            return AchieveType.PlayMinigameAmt;
        }
        else if (type == 12)
        {
            return AchieveType.TotalFlowerAwardCoin;
        }
        else if (type == 13)
        {
            return AchieveType.TotalSpendDiamond;
        }
        else if (type == 14)
        {
            return AchieveType.CloseAmt;
        }
        else if (type == 15)
        {
            return AchieveType.CreateRoomAmt;
        }
        else if (type == 16)
        {
            return AchieveType.CreateChestAmt;
        }
        else if (type == 17)
        {
            return AchieveType.CreateLuckyChestAmt;
        }
        else if (type == 18)
        {
            return AchieveType.CreateGuessColorChestAmt;
        }
        else if (type == 19)
        {
            return AchieveType.CreateGuessNumberChestAmt;
        }
        else if (type == 20)
        {
            return AchieveType.GetChestAwardAmt;
        }
        else
        {
            throw new Exception();
        }
    }

    /// <summary>
    /// Replaces every TransferLabel.Value marker in desc with the value shortened by
    /// Auxiliary.ShrinkBigNumberStr, using 0 as its second argument; a description without the
    /// marker comes back unchanged.
    /// </summary>
    public static string GetDescription(string desc, double value)
    {
        return desc.Replace(TransferLabel.Value, Auxiliary.ShrinkBigNumberStr(value, 0));
    }
}

/*
 * A purchasable skill that is built from an XML row and moves through Lock, UnLock and Upgrade
 * states, shown as a list button plus a shared info panel. Unlock, early unlock and upgrade each
 * go through Manager.Pay, and the success callback changes state and saves the config. Level-one
 * values come from the XML into the base fields, and the New* fields hold the current level's
 * values. GetAward adds the New* values to Manager's global totals and AnnulEffect subtracts them,
 * so an upgrade must annul, advance and award in that order. The ability whose FullID is
 * "Ability1" sets Manager.GardenLevel, which UpdateStatus compares with UnlockLv to unlock other
 * abilities automatically.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
public class Ability : SkillRoot
{
    /// <summary>
    /// Slot position within a page (index modulo TotalSlotInOnePage) that Zoom will not send an elf
    /// to; if the random pick lands there, Zoom returns with no animation.
    /// </summary>
    private static int BannedSlotIndexForZoomIn = 4;
    /// <summary>
    /// GetAward checks whether Anim contains this marker or ItemAnim. Anim is a comma list whose
    /// first entry is skipped and whose remaining entries are elf type names or resource names.
    /// </summary>
    public static string ElfAnim = "Elf";
    public static string ItemAnim = "Item";
    /// <summary>
    /// True until the first GetAward, so the Anim-driven elf or item reward is granted once per
    /// instance even though GetAward runs again on every upgrade.
    /// </summary>
    public bool ElfFlag = true;
    public float Person;
    public float SkillCD;
    public float CoinPerson;
    public double UpgradeAmt;
    /// <summary>
    /// Early-unlock price grows with the number of garden levels still missing. Example: base 100,
    /// delta 20, UnlockLv 5, GardenLevel 2 gives 100 + (5-2-1)*20 = 140, and one level below
    /// UnlockLv gives the base.
    /// </summary>
    public float UnlockAheadAmt => UnlockAheadBaseAmt + (UnlockLv - Manager.GardenLevel - 1) * UnlockAheadDeltaAmt;
    public float Plus;
    public float PersonBuff;
    public float SkillCdBuff;
    public int UnlockLv;
    public float UnlockAmt;
    public float UnlockAheadBaseAmt;
    public float UnlockAheadDeltaAmt;
    public string UnlockPos;
    public Current UnlockCur;
    public Current UpgradeCur;
    public Current UnlockAheadCur;
    public string Label;
    public string Anim;
    public string UpgradeCD;
    public string UpgradeFml;
    public string UpgradePlus;
    public string UpgradePerson;
    public string Elf;
    public string Item;
    /// <summary>
    /// Current-level values. Init resets them from the base fields, and UpgradeValue advances them.
    /// AnnulEffect subtracts exactly what GetAward added, so they must not change between those two
    /// calls except inside UpgradeSucceed.
    /// </summary>
    public float NewPlus;
    public float NewPerson;
    public float NewSkillCD;
    public float NewSkillCdBuff;
    public float NewPersonBuff;
    public float NewCoinPerson;
    public double NewUpgradeAmt;
    public override string FullID => SkillRoot.AbilityFullIDPrefix + ID;
    /// <summary>
    /// Each assignment also refreshes the list button. Self-assignment (ItemStatus = ItemStatus) is
    /// used only to redraw the caption.
    /// </summary>
    public override SkillStatus ItemStatus
    {
        get
        {
            return base.itemStatus;
        }
        set
        {
            base.itemStatus = value;
            if(itemStatus == SkillStatus.Lock)
            {
                // With a Free early-unlock currency there is nothing to buy, so the button is
                // disabled and only shows the required unlock level. Otherwise it offers the early
                // unlock.
                if (UnlockAheadCur == Current.Free)
                {
                    button.interactable = false;
                    LanguageManager.Add(ButtonTitle, new MulLanStr(LanguageLabel.UI__Fe_BtnLab1), "\n",
                        new MulLanStr(LanguageLabel.UI__Fe_BtnLab4), UnlockLv.ToString());
                }
                else
                {
                    button.interactable = true;
                    LanguageManager.Add(ButtonTitle, new MulLanStr(LanguageLabel.UI__Fe_BtnLab0), "\n",
                        new MulLanStr(LanguageLabel.UI__Fe_BtnLab4), UnlockLv.ToString());
                }
            }
            else if(itemStatus == SkillStatus.UnLock)
            {
                button.interactable = true;
                ButtonTitle.text = Language.GetStr(LanguageLabel.UI__Fe_BtnLab1) + "\n" + Auxiliary.ImageParse(UnlockCur) +
                                   Auxiliary.ShrinkBigNumberStr(UnlockAmt);
            }
            else if(itemStatus == SkillStatus.Upgrade)
            {
                button.interactable = true;
                ButtonTitle.text = Language.GetStr(LanguageLabel.UI__Fe_BtnLab2) + "\n" + Auxiliary.ImageParse(UpgradeCur) +
                                   Auxiliary.ShrinkBigNumberStr(NewUpgradeAmt);
            }
        }
    }
    /// <summary>
    /// Attributes are read by fixed position, so the column order of the XML element must match
    /// these indices.
    /// </summary>
    public Ability(XmlAttributeCollection attribute)
    {
        this.ID = Int32.Parse(attribute[0].Value);
        this.icon = attribute[21].Value;
        this.Anim = attribute[22].Value;
        this.Label = attribute[23].Value;
        this.UnlockPos = attribute[13].Value;
        this.UpgradeCD = attribute[19].Value;
        this.UpgradeFml = attribute[16].Value;
        this.UpgradePlus = attribute[17].Value;
        this.UpgradePerson = attribute[18].Value;
        this.UnlockLv = Auxiliary.StringToInt(attribute[7].Value);
        this.ItemIndex = Auxiliary.StringToInt(attribute[3].Value);
        this.UnlockAmt = Auxiliary.StringToFloat(attribute[12].Value);
        this.UnlockAheadBaseAmt = Auxiliary.StringToFloat(attribute[10].Value);
        this.UnlockAheadDeltaAmt = Auxiliary.StringToFloat(attribute[9].Value);
        this.SkillTab = SkillClassParse(attribute[2].Value);
        // An empty attribute falls back to UnlockAmt, which is why this line must come after
        // UnlockAmt is parsed.
        this.UpgradeAmt = GetUpgradeAmt(attribute[15].Value);
        this.UnlockCur = Auxiliary.CurrentParse(attribute[11].Value);
        this.UpgradeCur = Auxiliary.CurrentParse(attribute[14].Value);
        this.UnlockAheadCur = Auxiliary.CurrentParse(attribute[8].Value);
        // Each attribute packs a flat value and a buff that ValueBuffParse splits apart. Attribute
        // 4 fills CoinPerson and Plus.
        ValueBuffParse(out this.Person, out this.PersonBuff, attribute[5].Value);
        ValueBuffParse(out this.SkillCD, out this.SkillCdBuff, attribute[6].Value);
        ValueBuffParse(out this.CoinPerson, out this.Plus, attribute[4].Value);
        SkillType = global::SkillType.Ability;
    }
    /// <summary>
    /// Removes the materials from the three tab graphics and their labels and makes the three tab
    /// buttons clickable. It runs when Ability1 is unlocked or loaded at a level above zero.
    /// </summary>
    public void UnlockTab()
    {
        ResourceManager.Get<Graphic>(CanvasLabel.F_Elf).material = null;
        ResourceManager.Get<Graphic>(CanvasLabel.F_Store).material = null; 
        ResourceManager.Get<Graphic>(CanvasLabel.F_Magic).material = null;
        ResourceManager.Get<Graphic>(CanvasLabel.F_ElfLab).material = null;
        ResourceManager.Get<Graphic>(CanvasLabel.F_StoreLab).material = null;
        ResourceManager.Get<Graphic>(CanvasLabel.F_MagicLab).material = null;
        ResourceManager.Get<Button>(CanvasLabel.F_Elf).interactable = true;
        ResourceManager.Get<Button>(CanvasLabel.F_Store).interactable = true;
        ResourceManager.Get<Button>(CanvasLabel.F_Magic).interactable = true;
    }
    public override void Reactive()
    {
    }
    /// <summary>
    /// Restores saved progress from a separate attribute collection: position 3 is the level and
    /// position 2 is the status name. Later calls do nothing.
    /// </summary>
    public override void Init(bool firstInit, float elapse, List<List<Skill>> useList, XmlAttributeCollection attribute)
    {
        if (!firstInit) return;
        Level = Int32.Parse(attribute[3].Value);
        // Writes the backing field so the button refresh happens once, at the self-assignment
        // below, after the values are rebuilt.
        itemStatus = (SkillStatus)Enum.Parse(typeof(SkillStatus), attribute[2].Value);
        NewPlus = Plus;
        NewPerson = Person;
        NewSkillCD = SkillCD;
        NewSkillCdBuff = SkillCdBuff;
        NewPersonBuff = PersonBuff;
        NewCoinPerson = CoinPerson;
        NewUpgradeAmt = UpgradeAmt;
        // Ability1's level is the garden level.
        if(FullID == "Ability1")
        {
            Manager.GardenLevel = Level;
            if (Level > 0) UnlockTab();
        }
        if(itemStatus == SkillStatus.Lock || itemStatus == SkillStatus.UnLock)
        {
            SkillIcon.material = Lib.GrayMat;
        }
        else
        {
            SkillIcon.material = null;
        }
        if (itemStatus == SkillStatus.Upgrade)
        {
            // Replays the cost formula Level-1 times, starting from the level-one cost, with "a"
            // replaced by the previous cost at two decimals. Level 3 applies it twice.
            for(int i = 0; i < Level - 1; i++)
            {
                NewUpgradeAmt = Auxiliary.FmlParse(UpgradeFml, "a", NewUpgradeAmt.ToString("0.00"));
            }
            // Advances every value by Level-1 steps, which matches what UpgradeSucceed does one
            // step at a time.
            UpgradeValue(ref NewPlus, UpgradePlus, Level - 1);
            UpgradeValue(ref NewPersonBuff, UpgradePerson, Level - 1);
            UpgradeSkillCdBuff(ref NewSkillCdBuff, UpgradeCD, Level - 1);
            UpgradeValue(ref NewPerson, Person, UpgradePerson, Level - 1);
            UpgradeValue(ref NewSkillCD, SkillCD, UpgradeCD, Level - 1);
            UpgradeValue(ref NewCoinPerson, CoinPerson, UpgradePlus, Level - 1);
            // Reapplies the loaded level's effects and slots to Manager. AddAchieve is not called
            // here.
            GetAward();
            GetSlot();
        }
        else if(itemStatus == SkillStatus.UnLock)
        {
            UIManager.UpdateManagePanelHint();
        }
        ItemStatus = ItemStatus;
        // Clearing first keeps repeated calls from stacking click handlers.
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(OnClick);
        DescriptionText.text = GetDescription();
    }
    public override void SwitchLanguage()
    {
        base.SwitchLanguage();
        // Re-runs the setter so the caption is rebuilt in the new language.
        ItemStatus = ItemStatus;
    }
    protected void GetAward()
    {
        if (ElfFlag)
        {
            ElfFlag = false;
            if (!string.IsNullOrEmpty(Anim))
            {
                if (Anim.Contains(Ability.ElfAnim))
                {
                    // Example: "Elf,A,B" adds A and B to GardenManager.ElfList and records A in
                    // Elf. The Item branch instead starts each named resource's sprite tween and
                    // records the first name. Both read strs[1], so at least one entry must follow
                    // the marker.
                    var strs = Anim.Split(',');
                    for (int i = 1; i < strs.Length; i++)
                    {
                        GardenManager.ElfList.Add(strs[i].ToEnum<ElfType>());
                    }
                    Elf = strs[1];
                }
                else if (Anim.Contains(Ability.ItemAnim))
                {
                    var strs = Anim.Split(',');

                    for (int i = 1; i < strs.Length; i++)
                    {
                        ResourceManager.Get(strs[i]).TweenForSr();
                    }
                    Item = strs[1];
                }
            }
        }
        // These additions are reversed one for one by AnnulEffect.
        Manager.Person += NewPerson;
        Manager.CoinPerson += NewCoinPerson;
        Manager.SkillCoinPersonBuff += NewPlus;
        Manager.SkillPersonBuff += NewPersonBuff;
        //当人均流水加成和人均仓鼠加成大于0才需要记录图标
        if (Math.Abs(NewPerson) > 0.001f || Math.Abs(NewPersonBuff) > 0.001f)
        {
            // The icon is recorded only when this level contributes more than 0.001 to a total.
            // Ability1 is never listed, and UniqueAdd keeps one entry per icon.
            if(FullID != "Ability1")
            Manager.ExtraPersonSourceSpritesName.UniqueAdd(icon);
        }

        if (Math.Abs(NewPlus) > 0.001f || Math.Abs(NewCoinPerson) > 0.001f)
        {
            if (FullID != "Ability1")
                Manager.ExtraCoinPersonSourceSpritesName.UniqueAdd(icon);
        }
        // The cooldown change is pushed into every skill in Manager.SkillList. The buff variant
        // passes buff: true.
        if (!NewSkillCD.Equal(0))
        {
            for (int i = 0; i < Manager.SkillList.Count; i++)
            {
                Manager.SkillList[i].Cool(NewSkillCD);
            }
        }
        if (!NewSkillCdBuff.Equal(0))
        {
            for (int i = 0; i < Manager.SkillList.Count; i++)
            {
                Manager.SkillList[i].Cool(NewSkillCdBuff, buff: true);
            }
        }
    }
    /// <summary>
    /// Counts one elf level for each unlock or upgrade of an ability that granted an elf through
    /// Anim.
    /// </summary>
    protected void AddAchieve()
    {
        if (!string.IsNullOrEmpty(Elf))
        {
            Manager.AllElfLevel++;
        }
    }
    /// <summary>
    /// UnlockPos is parsed as the number of garden slots to open. Init calls this again on load for
    /// abilities in the Upgrade state.
    /// </summary>
    protected void GetSlot()
    {
        for (int i = 0; i < Auxiliary.StringToInt(UnlockPos); ++i)
        {
            GardenManager.UnlockSlot();
        }
    }
    /// <summary>
    /// Post-unlock camera animation that relies on Elf or Item, both set by GetAward, so it must
    /// run after UnlockSucceed.
    /// </summary>
    protected void Zoom()
    {
        if (!string.IsNullOrEmpty(this.Elf))
        {
            // Nothing to target when the slot list does not extend into the current page.
            if (GardenManager.PlantSlotList.Count <= Garden.CurrentPage * GardenManager.TotalSlotInOnePage)
                return;
            GardenManager.CreateElfTimer =
                UnityEngine.Random.Range(GardenManager.MinCreateElfTime, GardenManager.MaxCreateElfTime);
            // Picks one random slot whose index is at or after the first slot of the current page.
            Slot targetSlot = ExtList.Random(GardenManager.PlantSlotList, 1, false, false,
                (Slot slot) => { return slot.Index >= Garden.CurrentPage * GardenManager.TotalSlotInOnePage; })[0];
            //不飞仓鼠到4格子
            if (targetSlot.Index % GardenManager.TotalSlotInOnePage == BannedSlotIndexForZoomIn) return;
            Flower flower = targetSlot.PlantFlower;
            // Hands the flower the most recently added elf, which is the last one GetAward
            // appended.
            flower.GetElf(GardenManager.ElfList.Back());
            ResourceManager.Get(CanvasLabel.Fe_Info).TweenBacCG();
            ResourceManager.Get(CanvasLabel.F_Manage).TweenBacGra();
            var tweenRoot = ResourceManager.Get(CanvasLabel.F_Manage0).GetTweenVec();
            // The info panel and the manage panel are tweened away first, and the camera zooms
            // onto the new elf only after the manage panel's backward tween finishes.
            tweenRoot.AddEventOnetime(EventType.BackwardFinish, () =>
            {
                ResourceManager.Get(ResourceLabel.MainCamera).Zoom2D(1.5f, 3, 1,
                    flower.ElfList.Back(), Curve.EaseOutQuad);
            });
        }
        else if(!string.IsNullOrEmpty(Item))
        {
            var tweenRoot = ResourceManager.Get(Item).GetTweenSr();
            Vector3 pos = ResourceManager.Get(Item).position;
            pos.z = -2;
            // The firework fires when the item's sprite tween, started in GetAward, finishes going
            // forward.
            tweenRoot.AddEventOnetime(EventType.ForwardFinish, () =>
            {
                ResourceManager.GetFirework(pos);
            });
            ResourceManager.Get(CanvasLabel.Fe_Info).TweenBacCG();
            ResourceManager.Get(CanvasLabel.F_Manage).TweenBacGra();
            var tweenRoot2 = ResourceManager.Get(CanvasLabel.F_Manage0).GetTweenVec();
            tweenRoot2.AddEventOnetime(EventType.BackwardFinish, () =>
            {
                ResourceManager.Get(ResourceLabel.MainCamera).Zoom2D(3.5f, 3, 1,
                    ResourceManager.Get(Item), Curve.EaseOutQuad);
            });
            
        }
    }
    public void Unlock()
    {
        // The callback runs on a successful payment. UnlockSucceed must come before Zoom because
        // it fills Elf or Item. The document is saved and then written to disk.
        Manager.Pay(FullID, UnlockAmt, UnlockCur, () =>
        {
            UnlockSucceed();
            Zoom();
            if (FullID == "Ability1")
            {
                // Ability1's first unlock starts the garden at level 1 and opens the tabs.
                Manager.GardenLevel = 1;
                UnlockTab();
            }
            ConfigManager.SaveConfigDocument();
            ConfigManager.SaveConfigDocumentToDisk();
        }, StaticsManager.ItemID.解锁技能, StaticsManager.ConsumeModule.Shop);
    }
    /// <summary>
    /// Level becomes 1 while the New* fields still hold level-one values from Init, so GetAward
    /// applies exactly the base effect. The manage hint is refreshed only for paid unlocks.
    /// </summary>
    public void UnlockSucceed()
    {
        AudioManager.PlayClip(AudioLabel.UseSkill);
        SkillIcon.material = null;
        ItemStatus = SkillStatus.Upgrade;
        if(UnlockCur != Current.Free) UIManager.UpdateManagePanelHint();
        Level = 1;
        GetAward();
        AddAchieve();
        GetSlot();
    }
    /// <summary>
    /// Fills the shared info panel and replaces its button action on every click, so the panel
    /// always acts on the ability that was last clicked.
    /// </summary>
    public void OnClick()
    {
        AudioManager.PlayClip(AudioLabel.ClickButton);
        ResourceManager.Get(CanvasLabel.Fe_Info).TweenForCG();
        ResourceManager.SetText(CanvasLabel.Fe_Tit, Name);
        ResourceManager.SetSprite(CanvasLabel.Fe_Icon, Icon);
        if (ItemStatus == SkillStatus.Lock)
        {
            ResourceManager.SetText(CanvasLabel.Fe_Lab0, string.Empty);
            ResourceManager.SetText(CanvasLabel.Fe_Lab1, GetDescription());
            // Amounts are formatted with no decimals. Lock offers early unlock at the current
            // UnlockAheadAmt.
            ResourceManager.SetText(CanvasLabel.Fe_BtnLab, string.Format("{0}({1}{2:0})", Language.GetStr(LanguageLabel.UI__Fe_BtnLab0), Auxiliary.ImageParse(UnlockAheadCur), UnlockAheadAmt));
            ResourceManager.SetButtonEvent(CanvasLabel.Fe_Btn, () =>
            {
                UnlockAhead();
                ResourceManager.Get(CanvasLabel.Fe_Info).TweenBacCG();
            });
        }
        else if (ItemStatus == SkillStatus.UnLock)
        {
            ResourceManager.SetText(CanvasLabel.Fe_Lab0, string.Empty);
            ResourceManager.SetText(CanvasLabel.Fe_Lab1, GetDescription());
            ResourceManager.SetText(CanvasLabel.Fe_BtnLab, string.Format("{0}({1}{2:0})",
                Language.GetStr(LanguageLabel.UI__Fe_BtnLab1), Auxiliary.ImageParse(UnlockCur), UnlockAmt));
            ResourceManager.SetButtonEvent(CanvasLabel.Fe_Btn, () =>
            {
                Unlock();
                ResourceManager.Get(CanvasLabel.Fe_Info).TweenBacCG();
            });
        }
        else if (ItemStatus == SkillStatus.Upgrade)
        {
            // Shows the current level with offset 0 and the next level with offset 1 side by side.
            ResourceManager.SetText(CanvasLabel.Fe_Lab0, GetDescription());
            ResourceManager.SetText(CanvasLabel.Fe_Lab1, GetDescription(1));
            ResourceManager.SetText(CanvasLabel.Fe_BtnLab, string.Format("{0}({1}{2:0})",
                Language.GetStr(LanguageLabel.UI__Fe_BtnLab2), Auxiliary.ImageParse(UpgradeCur), Auxiliary.ShrinkBigNumberStr(NewUpgradeAmt)));
            ResourceManager.SetButtonEvent(CanvasLabel.Fe_Btn, () =>
            {
                // After the upgrade call, the list button and panel texts are redrawn from the
                // New* values.
                Upgrade();
                DescriptionText.text = GetDescription();
                ButtonTitle.text = Language.GetStr(LanguageLabel.UI__Fe_BtnLab2) + "\n" + Auxiliary.ImageParse(UpgradeCur) +
                                   Auxiliary.ShrinkBigNumberStr(NewUpgradeAmt);
                ResourceManager.SetText(CanvasLabel.Fe_Tit, Name);
                ResourceManager.SetText(CanvasLabel.Fe_Lab0, GetDescription());
                ResourceManager.SetText(CanvasLabel.Fe_Lab1, GetDescription(1));
                ResourceManager.SetText(CanvasLabel.Fe_BtnLab, string.Format("{0}({1}{2:0})",
                    Language.GetStr(LanguageLabel.UI__Fe_BtnLab2), Auxiliary.ImageParse(UpgradeCur), Auxiliary.ShrinkBigNumberStr(NewUpgradeAmt)));
            });
        }
    }
    public void Upgrade()
    {
        Manager.Pay(FullID, NewUpgradeAmt, UpgradeCur, () =>
        {
            UpgradeSucceed();
            ConfigManager.SaveConfigDocument();
            ConfigManager.SaveConfigDocumentToDisk();
        }, StaticsManager.ItemID.升级技能, StaticsManager.ConsumeModule.Shop);
    }
    public void UpgradeSucceed()
    {
        AudioManager.PlayClip(AudioLabel.UseSkill);
        // The order matters. AnnulEffect removes the old level's values before they are advanced,
        // and GetAward then adds the new ones, so Manager's totals never double count.
        Level++;
        AnnulEffect();
        // Next cost is the formula applied once to the current cost.
        NewUpgradeAmt = Auxiliary.FmlParse(UpgradeFml, "a", NewUpgradeAmt.ToString("0.00"));
        UpgradeValue(ref NewPlus, UpgradePlus, 1);
        UpgradeValue(ref NewPersonBuff, UpgradePerson, 1);
        UpgradeSkillCdBuff(ref NewSkillCdBuff, UpgradeCD, 1);
        UpgradeValue(ref NewPerson, Person, UpgradePerson, 1);
        UpgradeValue(ref NewSkillCD, SkillCD, UpgradeCD, 1);
        UpgradeValue(ref NewCoinPerson, CoinPerson, UpgradePlus, 1);
        GetAward();
        AddAchieve();
        // Upgrading Ability1 raises the garden level, which UpdateStatus of other abilities
        // compares with their UnlockLv.
        if (FullID == "Ability1") Manager.GardenLevel++;
    }
    public void UnlockAhead()
    {
        Manager.Pay(FullID, UnlockAheadAmt, UnlockAheadCur, () =>
        {
            UnlockAheadSucceed();
            ConfigManager.SaveConfigDocument();
            ConfigManager.SaveConfigDocumentToDisk();
        }, StaticsManager.ItemID.提前解锁技能, StaticsManager.ConsumeModule.Shop);
    }
    public void UnlockAheadSucceed()
    {
        AudioManager.PlayClip(AudioLabel.UseSkill);
        // When the regular unlock is free, early unlock goes straight on to Unlock, which calls
        // Pay again for the free amount. Otherwise the ability only moves to UnLock, awaiting
        // payment.
        if (UnlockCur == Current.Free)
        {
            Unlock();
        }
        else
        {
            ItemStatus = SkillStatus.UnLock;
            UIManager.UpdateManagePanelHint();
        }
    }
    /// <summary>
    /// Reverses GetAward for the current New* values. The icons are removed whether or not they
    /// were added, and cooldown calls are skipped for values within 0.0005 of zero.
    /// </summary>
    public override void AnnulEffect()
    {
        Manager.Person -= NewPerson;
        Manager.CoinPerson -= NewCoinPerson;
        Manager.SkillCoinPersonBuff -= NewPlus;
        Manager.SkillPersonBuff -= NewPersonBuff;
        Manager.ExtraPersonSourceSpritesName.Remove(icon);
        Manager.ExtraCoinPersonSourceSpritesName.Remove(icon);
        if (Math.Abs(NewSkillCD) > 0.0005f)
        {
            for (int i = 0; i < Manager.SkillList.Count; i++)
            {
                Manager.SkillList[i].Cool(-NewSkillCD);
            }
        }
        if (Math.Abs(NewSkillCdBuff) > 0.0005f)
        {
            for (int i = 0; i < Manager.SkillList.Count; i++)
            {
                Manager.SkillList[i].Cool(-NewSkillCdBuff, buff: true);
            }
        }
    }
    /// <summary>
    /// Does nothing until Manager is initialised. Once the garden level reaches UnlockLv, a locked
    /// ability either unlocks at once (free) or becomes purchasable.
    /// </summary>
    public override void UpdateStatus()
    {
        if (!Manager.Inited) return;
        if (Manager.GardenLevel >= UnlockLv && ItemStatus == SkillStatus.Lock)
        {
            if (UnlockCur == Current.Free) Unlock();
            else
            {
                ItemStatus = SkillStatus.UnLock;
                UIManager.UpdateManagePanelHint();
            }
        }
    }
    /// <summary>
    /// Converts the current early-unlock price in its currency, at the given rate, into exchange
    /// info for the consume module.
    /// </summary>
    public ExchangeInfo GetUnlockAheadExchangeValue(float rate, StaticsManager.ConsumeModule consumeModule)
    {
        ExchangeInfo info = ExchangeInfo.GetExchangeInfo(UnlockAheadCur, UnlockAheadAmt, rate);
        ExchangeInfo.GetExchangeValue(info, consumeModule);
        return info;
    }
    /// <summary>
    /// double.Parse throws on malformed text. Only null or empty text falls back to UnlockAmt.
    /// </summary>
    protected double GetUpgradeAmt(string str)
    {
        if (string.IsNullOrEmpty(str)) return this.UnlockAmt;
        return double.Parse(str);
    }
    /// <summary>
    /// Builds the description from Desc split on the transfer open and close characters. Pieces
    /// holding a marker are replaced by a computed value, level pieces are dropped, and all other
    /// pieces are copied as they are. Offset works on a copy of the New* value, so 0 shows the
    /// current level and 1 the next level without changing state.
    /// </summary>
    protected override string GetDescription(int offset = 0)
    {
        float temp;
        var strs = Desc.Split(TransferLabel.OpenChar, TransferLabel.CloseChar);
        StringBuilder str = new StringBuilder();
        for (int i = 0; i < strs.Length; i++)
        {
            if (strs[i].Contains(TransferLabel.Level))
            {
                continue;
            }
            if (strs[i].Contains(TransferLabel.Person))
            {
                if (!Person.Equal(0))
                {
                    temp = NewPerson;
                    UpgradeValue(ref temp, Person, UpgradePerson, offset);
                    UpgradeUnit(ref temp, strs[i]);
                    // A positive fractional part is shown rounded with a trailing "+": 12.4 prints
                    // "12+" and 12.6 prints "13+".
                    float value = temp % 1;
                    if(value > 0) str.Append(temp.ToString("0") + "+");
                    else str.Append(temp.ToString("0"));
                }
                else if (!PersonBuff.Equal(0))
                {
                    temp = NewPersonBuff;
                    UpgradeValue(ref temp, UpgradePerson, offset);
                    str.Append($"{temp * 100:0}%");
                }
            }
            else if (strs[i].Contains(TransferLabel.SkillCD))
            {
                if (!SkillCD.Equal(0))
                {
                    temp = NewSkillCD;
                    UpgradeValue(ref temp, SkillCD, UpgradeCD, offset);
                    UpgradeUnit(ref temp, strs[i]);
                    str.Append(temp.ToString("0"));
                }
                else if (!SkillCdBuff.Equal(0))
                {
                    temp = NewSkillCdBuff;
                    UpgradeSkillCdBuff(ref temp, UpgradeCD, offset);
                    str.Append($"{temp * 100:0}%");
                }
            }
            else if (strs[i].Contains(TransferLabel.CoinPerson))
            {
                if (!CoinPerson.Equal(0))
                {
                    temp = NewCoinPerson;
                    UpgradeValue(ref temp, CoinPerson, UpgradePlus, offset);
                    UpgradeUnit(ref temp, strs[i]);
                    float value = temp % 1;
                    if (value > 0) str.Append(temp.ToString("0") + "+");
                    else str.Append(temp.ToString("0"));
                }
                else if (!Plus.Equal(0))
                {
                    temp = NewPlus;
                    UpgradeValue(ref temp, UpgradePlus, offset);
                    str.Append($"{temp * 100:0}%");
                }
            }
            else
            {
                str.Append(strs[i]);
            }
        }
        return str.ToString();
    }
}

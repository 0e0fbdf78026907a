/*
 * Holds one flower type's configuration and its row in the garden grid. The constructor builds the
 * row UI, reads the XML attributes by position and binds a click that opens the retrieve, plant or
 * unlock card depending on state. Amount, PlantAmt and Unlock track ownership. Unlocking counts
 * the flower, grants one and raises Manager.FlowerPlus, and Add either unlocks the flower or
 * increments its amount.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using UnityEngine.UI;
/// <summary>
/// Child object names used as dictionary keys for flower UI lookups.
/// </summary>
public class FlowerLabel
{
    public static string AwardGoldBk="AwardGoldBk";
    public static string AwardGoldIcon="AwardGoldIcon";
    public static string AwardGoldPos="AwardGoldPos";
    public static string FlashLight="FlashLight";
    public static string FlowerIcon="FlowerIcon";
    public static string OperatePanelBk="OperatePanelBk";
    public static string OperateIcon="OperateIcon";
    public static string OperateOutlineParent="OperateOutlineParent";
    public static string NewFlowerEffect="NewFlowerEffect";
    public static string FlowerShadow="FlowerShadow";
    public static string ScorePos="ScorePos";
    public static string MiniGamePanel="MiniGamePanel";
    public static string Flash="Flash";
    public static string ParticleSystem="ParticleSystem";
    public static string AwardGoldBkLeftPos="AwardGoldBkLeftPos";
}
public class FlowerInfo
{
    public int amount;
    public int PlantAmt;
    public bool unlock;
    public bool show;
    public bool IsSpecial;
    public int ID;
    public string icon;
    public int UnlockCost;
    public float AwardCoinBuff;
    public Current UnlockCur;
    public float itemSize;
    public float flowerCardSize;
    public float minigameSize;
    public Text StatusText;
    public Text AmountText;
    public Image Image;
    public Button Button;
    public UIPartical UIPartical;
    public Transform FlowerItem;
    public Dictionary<string, Transform> ChildDic=new Dictionary<string, Transform>();
    public float SkillPlus=0.1f;
    public static string IDPrefix="Flower";
    public static string AmountTextPrefix="x";
    public FlowerInfo(XmlAttributeCollection attribute)
    {
        // Each FlowerInfo creates its own row object under the regular grid and finds its parts by
        // child name.
        FlowerItem=ResourceManager.Get(ResourceLabel.FlowerItem,Folder.UI,false,ResourceManager.Get(CanvasLabel.G_RegularGrid),false,ObjType.FlowerItem);
        FlowerItem.AddComponent<FlowerItem>();
        Auxiliary.CompileDic(FlowerItem,ChildDic);
        StatusText=ChildDic[FlowerItemLabel.Status].GetComponent<Text>();
        Image=ChildDic[FlowerItemLabel.Icon].GetComponent<Image>();
        Button=ChildDic[FlowerItemLabel.FlowerItem].GetComponent<Button>();
        UIPartical=ChildDic[FlowerItemLabel.UIParticleSystem].GetComponent<UIPartical>();
        AmountText=ChildDic[FlowerItemLabel.Amount].GetComponent<Text>();
    	// Attributes are read by index, not by name: 0 ID, 3 unlock currency, 4 cost, 5 icon, 7
    	// coin buff, 8 to 10 sizes, 11 visibility. Indices 1, 2 and 6 are not read here.
    	ID=int.Parse(attribute[0].Value);
    	icon=attribute[5].Value;
        UnlockCur=attribute[3].Value.CurrentParse();
        UnlockCost=attribute[4].Value.StringToInt();
        AwardCoinBuff=attribute[7].Value.StringToFloat(1);
        itemSize=attribute[8].Value.StringToFloat(1);
        flowerCardSize=attribute[9].Value.StringToFloat(1);
        minigameSize=attribute[10].Value.StringToFloat(1);
        // A flower with show false keeps its data, but its row is deactivated.
        show=attribute[11].Value.StringToBool(true);
        if(!show)
        {
        	ExtensionComponent.SetActive(FlowerItem,false);
        }
    	Image.sprite=Icon;
        ExtensionResize.Resize(Image,true,itemSize,itemSize);
        Button.onClick.AddListener(()=>
        {
            // Click order: a planted flower opens the retrieve card even when it is unlocked.
            // Otherwise an unlocked flower opens the plant card and a locked one opens the unlock
            // card.
            if(IsPlanted)
            {
                AudioManager.PlayClip(AudioLabel.ClickButton);
                GardenManager.ShowRetrieveCard(this);
            }
            else if(Unlock)
            {
                GardenManager.ShowPlantCard(this);
            }
            else
            {
                GardenManager.ShowUnlockCard(this);
            }
        });
    }
    public int Amount
    {
        get
        {
            return amount;
        }
        set
        {
            // Every assignment reveals the amount label, e.g. 3 shows "x3".
            amount=value;
            ExtensionComponent.SetActive(AmountText,true);
            AmountText.text=AmountTextPrefix+amount;
        }
    }
    public int RemainAmount
    {
        get
        {
            // The number owned but not planted, e.g. Amount 5 with PlantAmt 2 leaves 3.
            return Amount-PlantAmt;
        }
    }
    public bool IsPlanted
    {
        get
        {
            return PlantAmt>0;
        }
    }
    public bool Unlock
    {
        get
        {
            return unlock;
        }
        set
        {
            unlock=value;
            // Only a true assignment has effects. The setter does not compare with the old value,
            // so each true assignment counts again, and Add therefore sets it only while the
            // flower is locked.
            if(unlock)
            {
                Image.material=null;
                if(IsSpecial)
                {
                    // The first special flower unlocked tweens the regular group and shows the
                    // special group.
                    if(GardenManager.TotalUnlockSpecialFlower==0)
                    {
                        ExtensionAnim.TweenForVec(ResourceManager.Get(CanvasLabel.G_Regular));
                        ResourceManager.SetActive(CanvasLabel.G_Special,true);
                    }
                    GardenManager.TotalUnlockSpecialFlower++;
                }
                else
                {
                    GardenManager.TotalUnlockNormalFlower++;
                }
                // Unlocking grants one flower and adds SkillPlus, 0.1, to the global flower bonus.
                Amount=1;
                Manager.FlowerPlus+=SkillPlus;
            }
        }
    }
    public string FullID
    {
        get
        {
            return IDPrefix+ID;
        }
    }
    public string Name
    {
        get
        {
        	return Language.GetStr(LanguageLabel.CombineLanguageLabel(LanguageLabel.FlowerName,FullID));
        }
    }
    public string Description
    {
        get
        {
            return null;
        }
    }
    public Sprite Icon
    {
        get
        {
        	// Loads the sprite on each access rather than caching it.
        	return ResourceManager.LoadSprite(icon,Folder.Atlas2);
        }
    }
    public void Add()
    {
        if(Unlock)
        {
            // An owned flower gains one more; a locked one is unlocked, which sets Amount to 1.
            Amount++;
        }
        else
        {
            Unlock=true;
        }
    }
}

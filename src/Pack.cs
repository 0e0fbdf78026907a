/*
 * Defines a purchasable pack skill whose settings come from one XML element and whose purchase
 * changes global values held by Manager. The constructor reads attributes by fixed position. On
 * first load, Init restores the saved level and status, reapplies GetBuff once per owned level,
 * and wires the button and the IAP callback. UpdateStatus and SetActive then drive the button
 * between buy, locked and sold-out states. A purchase runs OnClick, then OnBuy, then Manager.Pay,
 * then OnBuySucceed, which grants diamonds, flowers and coins, raises Level and applies GetBuff
 * once more; AnnulEffect subtracts one such application.
 */
using System;
using System.Xml;
using System.Text;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class Pack:SkillRoot
{
	#region NotAttributeProerpty
	public int MinUseLv;//最低使用等级
	public int MaxUseLv;//最高使用等级
	public float Person;//释放数量
	public float SkillCD;//技能冷却
	public float UseAmt;//使用消耗

	public float CoinPerson;//产量倍率
	public float DiamondOnce;//产出钻石
	public bool Lock;//已购买后是否锁定购买

	public string CoinFml;//金币公式

	public float Plus;//倍增
	public float PersonBuff;//倍增几率
	public float SkillCdBuff;//倍率冷却
	public string Label;//标签
	public string Anim;//动画
	public string Flower;//花朵
	public string[] Flowers;//花朵ID
	public Current BuyCur;//购买货币
	#endregion

	/// <summary>
	/// Attributes are read by index, not by name, so reordering the XML attributes breaks parsing.
	/// Index 10 holds both level bounds, and indices 4, 5 and 6 each fill a value and its buff
	/// counterpart through ValueBuffParse.
	/// </summary>
	public Pack(XmlAttributeCollection attribute)
	{
		ID=int.Parse(attribute[0].Value);
		this.icon=attribute[14].Value;
		this.Anim=attribute[15].Value;
		this.Label=attribute[16].Value;
		this.Flower=attribute[9].Value;
		this.CoinFml=attribute[7].Value;
		this.Lock=Auxiliary.StringToBool(attribute[17].Value);
		this.UseAmt=Auxiliary.StringToFloat(attribute[12].Value);
		this.ItemIndex=Auxiliary.StringToInt(attribute[3].Value);
		this.DiamondOnce=Auxiliary.StringToFloat(attribute[8].Value);
		this.BuyCur=Auxiliary.CurrentParse(attribute[11].Value);
		this.SkillTab=SkillClassParse(attribute[2].Value);
		this.MinUseLv=MinLevelParse(attribute[10].Value);
		this.MaxUseLv=MaxLevelParse(attribute[10].Value);
		ValueBuffParse(out this.Person,out this.PersonBuff,attribute[5].Value);
		ValueBuffParse(out this.SkillCD,out this.SkillCdBuff,attribute[6].Value);
		ValueBuffParse(out this.CoinPerson,out this.Plus,attribute[4].Value);

		if(!string.IsNullOrEmpty(this.Flower))
		{
			// Only the text before the first space is used, split on commas; for example "3,7 x"
			// gives Flowers {"3","7"}. When Flower is empty, Flowers stays null, and every later
			// loop guards on Flower for that reason.
			Flowers=this.Flower.Split(new char[]{' '}) [0].Split(new char[]{','});
		}

		this.SkillType=SkillType.Pack;
	}

	public override string FullID
	{
		get
		{
			return PackFullIDPrefix+ this.ID;
		}
	}

	public override string Name
	{
		get
		{
			return Language.GetStr(LanguageLabel.CombineLanguageLabel(LanguageLabel.SkillName,this.FullID));
		}
	}

	public override int Level
	{
		set;
		get;
	}

	/// <summary>
	/// 购买状态显示按钮，锁定状态隐藏按钮
	/// </summary>
	public override SkillStatus ItemStatus
	{
		set
		{
			this.itemStatus=value;

			// Only Buy and Lock change the UI; any other status just stores the value. Without a
			// Label the button uses the default UI__Fe_BtnLab3 text, followed by the currency
			// image and UseAmt with no decimals.
			if(this.itemStatus==SkillStatus.Buy)
			{
				this.button.interactable=true;
				this.SkillItem.SetActive(true);
				if(!string.IsNullOrEmpty(this.Label))
				{
					LanguageManager.Add(this.ButtonTitle,new object[]{ new MulLanStr(LanguageLabel.CombineLanguageLabel(LanguageLabel.UI,this.Label)),"\n",Auxiliary.ImageParse(BuyCur),this.UseAmt.ToString("0")});
				}
				else
				{
					LanguageManager.Add(this.ButtonTitle,new object[]{new MulLanStr(LanguageLabel.UI__Fe_BtnLab3),"\n",Auxiliary.ImageParse(BuyCur),this.UseAmt.ToString("0")});
				}
			}
			else if(this.itemStatus==SkillStatus.Lock)
			{
				this.button.interactable=false;
				this.SkillItem.SetActive(false);
			}
		}
		get
		{
			return this.itemStatus;
		}
	}

	/// <summary>
	/// 取消技能效果
	/// </summary>
	public override void AnnulEffect()
	{
		// Subtracts exactly one GetBuff application and removes the icon from both sprite lists
		// whether or not GetBuff added it there.
		Manager.SkillCoinPersonBuff-=this.Plus;
		Manager.SkillPerson-=this.Person;
		Manager.SkillPersonBuff-=this.PersonBuff;
		Manager.SkillCoinPerson-=this.CoinPerson;
		Manager.ExtraPersonSourceSpritesName.Remove(this.icon);
		Manager.ExtraCoinPersonSourceSpritesName.Remove(this.icon);
		// Cooldown changes are sent to every skill in SkillList, negated so they cancel the
		// positive values GetBuff sent.
		if(!ExtensionEqua.Equal(this.SkillCD,0))
		{
			for(var i=0;i<Manager.SkillList.Count;i++)
			{
				Manager.SkillList[i].Cool(-this.SkillCD);
			}
		}
		if(!ExtensionEqua.Equal(this.SkillCdBuff,0))
		{
			for(var i=0;i<Manager.SkillList.Count;i++)
			{
				Manager.SkillList[i].Cool(-this.SkillCdBuff,buff:true);
			}
		}
	}

	/// <summary>
	/// 激活
	/// </summary>
	public override void Reactive()
	{
	}

	/// <summary>
	/// 等级、购买状态和一些技能信息在初始化时会被赋值，还有一些绑定。
	/// </summary>
	public override void Init(bool firstInit, float elapse,List<List<Skill>> useList, XmlAttributeCollection attribute)
	{

		// Later calls return at once and leave level, status, buffs and listeners untouched.
		if(!firstInit)
		{
			return;
		}
		this.Level= int.Parse(attribute[3].Value);
		this.itemStatus=(SkillStatus)Enum.Parse(typeof(SkillStatus),attribute[2].Value);

		// Replays the buffs so the global totals match the saved level; for example Level 3 with
		// Person 2 adds 6 to SkillPerson.
		for(int i=0;i<this.Level;i++)
		{
			this.GetBuff();
		}

		// Clearing the listeners first keeps a single OnClick handler on the button.
		this.button.onClick.RemoveAllListeners();
		this.button.onClick.AddListener(this.OnClick);
		this.DescriptionText.text=this.GetDescription(0);
		LanguageManager.Add(this.TitleText,new object[]{new MulLanStr(LanguageLabel.CombineLanguageLabel(LanguageLabel.SkillName,this.FullID))});
		// A completed store purchase for this FullID grants the contents through the same
		// OnBuySucceed path as in-game payment.
		IAPManager.BuyProductCallbackDictionary.UniqueAdd(this.FullID,new UnityAction(()=>
		{
			OnBuySucceed(true);
		}));
		// itemStatus was set directly above, skipping the setter, so this self-assignment runs the
		// setter to sync the button and SkillItem with the loaded status.
		this.ItemStatus=this.ItemStatus;
		this.SetActive();
	}

	public override void UpdateStatus()
	{
		if(!Manager.Inited)
		{
			return;
		}
		// A lock-once pack that is already owned while the purchase limit is active keeps the
		// sold-out state that SetActive set.
		if(this.Lock&& HttpManager.BuyPackLimitFlag&& this.Level>=1)
		{
			return;
		}
		this.DescriptionText.text=this.GetDescription(0);
		// Equal bounds, including 0 and 0 from an empty range attribute, mean there is no level
		// restriction. With range 5 to 10 and garden level 12, the pack becomes Lock.
		if(this.MaxUseLv==this.MinUseLv)
		{
			this.ItemStatus=SkillStatus.Buy;
		}
		else if(Manager.GardenLevel>this.MaxUseLv||Manager.GardenLevel<this.MinUseLv)
		{
			this.ItemStatus=SkillStatus.Lock;
		}
		else 
		{
			this.ItemStatus=SkillStatus.Buy;
		}
	}

	protected void GetBuff()
	{
		Manager.SkillCoinPersonBuff+=this.Plus;
		Manager.SkillPerson+=this.Person;
		Manager.SkillPersonBuff+=this.PersonBuff;
		Manager.SkillCoinPerson+=this.CoinPerson;
		// The 0.001 threshold decides whether this pack's icon is listed as a source of extra
		// person or coin-per-person bonus.
		if(Math.Abs(this.Person)>0.001f||Math.Abs(this.PersonBuff)>0.001f)
		{
			Manager.ExtraPersonSourceSpritesName.UniqueAdd(this.icon);
		}
		if(Math.Abs(this.Plus)>0.001f||Math.Abs(this.CoinPerson)>0.001f)
		{
			Manager.ExtraCoinPersonSourceSpritesName.UniqueAdd(this.icon);
		}


		if(!ExtensionEqua.Equal(this.SkillCD,0))
		{
			for(var i=0;i<Manager.SkillList.Count;i++)
			{
				Manager.SkillList[i].Cool(this.SkillCD);
			}
		}
		if(!ExtensionEqua.Equal(this.SkillCdBuff,0))
		{
			for(var i=0;i<Manager.SkillList.Count;i++)
			{
				Manager.SkillList[i].Cool(this.SkillCdBuff,buff:true);
			}
		}

	}

	public void SetActive()
	{
		// flag is false only when the pack is lock-once and the server limit flag is set. In that
		// case an unowned pack (Level 0) keeps its current button state.
		bool flag=!(Lock&& HttpManager.BuyPackLimitFlag);

		if(flag)
		{
			this.button.interactable=true;
			this.ItemStatus=this.ItemStatus;
		}
		else if(this.Level>0)
		{
			this.button.interactable=false;
			LanguageManager.Add(this.ButtonTitle,new object[]{Language.GetStr(LanguageLabel.UI__Fe_BtnLab9)});
		}
	}


	protected void OnClick()
	{
		AudioManager.PlayClip(AudioLabel.ClickButton);
		ResourceManager.Get(CanvasLabel.Fe_Info,true).TweenForCG();
		ResourceManager.SetText(CanvasLabel.Fe_Tit,this.Name);
		ResourceManager.SetSprite(CanvasLabel.Fe_Icon,this.SkillIcon.sprite);
		if(this.ItemStatus==SkillStatus.Buy)
		{
			ResourceManager.SetText(CanvasLabel.Fe_Lab0,string.Empty);
			ResourceManager.SetText(CanvasLabel.Fe_Lab1,this.GetDescription(0));

			// For example, "label(<currency image>100)" when UseAmt is 100.
			ResourceManager.SetText(CanvasLabel.Fe_BtnLab,string.Format("{0}({1}{2:0})",Language.GetStr(LanguageLabel.UI__Fe_BtnLab3),Auxiliary.ImageParse(BuyCur),this.UseAmt));
			ResourceManager.SetButtonEvent(CanvasLabel.Fe_Btn,()=>
			{
				OnBuy();
				ResourceManager.Get(CanvasLabel.Fe_Info,true).TweenBacCG();
			});
		}
	}

	/// <summary>
	/// 购买按钮触发
	/// </summary>
	protected void OnBuy()
	{
		AudioManager.PlayClip(AudioLabel.ClickButton);

		// The callback passed to Pay grants the pack and then saves the config both in memory and
		// to disk.
		Manager.Pay(this.FullID,this.UseAmt,this.BuyCur,()=>
			{
				this.OnBuySucceed(true);
				ConfigManager.SaveConfigDocument();
				ConfigManager.SaveConfigDocumentToDisk();
			},StaticsManager.ItemID.购买礼包,StaticsManager.ConsumeModule.Charge);
	}

	/// <summary>
	/// 支付完成后触发
	/// </summary>
	public void OnBuySucceed(bool getGift=true)
	{
		int coinAmt=0;
		// The truncated value is used only for the message; AddDiamond receives the float.
		int diamondAmt=(int)this.DiamondOnce;
		Manager.AddDiamond(this.DiamondOnce,StaticsManager.ItemID.获得钻石,StaticsManager.ConsumeModule.Charge);

		string flowerMessage=string.Empty;
		if(!string.IsNullOrEmpty(this.Flower))
		{
			for(int i=0;i<this .Flowers.Length;i++)
			{
				var flowerInfo=GardenManager.GetFlowerInfo(int.Parse(this.Flowers [i]));
				flowerInfo.Add();
				flowerMessage+=string.Format("{0}{1}{2}    ",Language.GetStr(LanguageLabel.UI__J_Info0),TransferLabel.FlowerSprite,flowerInfo.Name);
			}
		}

		StringBuilder fit=new StringBuilder();

		if(!string.IsNullOrEmpty(this.CoinFml))
		{
			// The formula gets "l" as the garden level and "c" as the coin per person with three
			// decimals; the result is truncated to int before it is added.
			var coin=Auxiliary.FmlParse(this.CoinFml,new string[]{"l",Manager.GardenLevel.ToString(),"c",Manager.CoinPerson.ToString("0.000")});
			Manager.AddCoin((int)coin,StaticsManager.ItemID.获得金币,StaticsManager.ConsumeModule.Shop);
			coinAmt+=(int)coin;
		}




		// Only non-zero rewards appear in the info box, and the box is skipped when all of them
		// are zero.
		if(!ExtensionEqua.Equal(coinAmt,0))
		{
			fit.AppendFormat("{0}{1}{2}    ",Language.GetStr(LanguageLabel.UI__J_Info0),TransferLabel.CoinSprite,Auxiliary.ShrinkBigNumberStr(coinAmt));
		}

		if(!ExtensionEqua.Equal(diamondAmt,0))
		{
			fit.AppendFormat("{0}{1}{2}    ",Language.GetStr(LanguageLabel.UI__J_Info0),TransferLabel.DiamondSprite,Auxiliary.ShrinkBigNumberStr(diamondAmt));
		}

		if(!string.IsNullOrEmpty(flowerMessage))
		{
			fit.Append(flowerMessage);
		}

		var fitstr= fit.ToString();
		if(!string.IsNullOrEmpty(fitstr))
		{
			InfoBoxManager.GardenInfoBox.Display(fitstr,10,Color.white,ResourceManager.LoadSprite("Atlas",Folder.Atlas));
		}

		// Level rises together with each GetBuff call, so Level always counts the buff
		// applications that Init replays.
		this.Level++;

		AudioManager.PlayClip(AudioLabel.UseSkill);

		this.GetBuff();

		this.SetActive();

		// Passing false skips the recharge gift awards for this pack ID.
		if(getGift)
		{
			RechargeGiftManager.GetAllRechargeGiftAward(this.ID);
		}
	}



	/// <summary>
	/// "5,10" gives 5 here and 10 from MaxLevelParse; an empty string gives 0 from both. A value
	/// with no comma makes MaxLevelParse index past the array.
	/// </summary>
	protected int MinLevelParse(string str)
	{
		if(string.IsNullOrEmpty(str))
		{
			return 0;
		}
		return Auxiliary.StringToInt( str.Split(new char[]{','})[0]);
	}

	protected int MaxLevelParse(string str)
	{
		if(string.IsNullOrEmpty(str))
		{
			return 0;
		}
		return Auxiliary.StringToInt( str.Split(new char[]{','})[1]);
	}

	protected override string GetDescription(int offset)
	{
		// Splitting on both marker characters alternates plain text and placeholder keys. Any
		// piece that contains a key is replaced, Level and Replace pieces are dropped, and the
		// rest is copied as is.
		string[] sp=this.Desc.Split(new char[]{TransferLabel.OpenChar,TransferLabel.CloseChar});


		StringBuilder message=new StringBuilder();

		for(int i=0;i<sp.Length;i++)
		{
			if(sp[i].Contains(TransferLabel.Level))
			{
				continue;
			}

			if(sp[i].Contains(TransferLabel.Coin))
			{
				if(!string.IsNullOrEmpty(this.CoinFml))
				{
					// Uses the same formula inputs as OnBuySucceed, so the text shows the coin
					// amount a purchase would grant at the current level.
					message.Append(Auxiliary.FmlParse(this.CoinFml,new string[]{"l",Manager.GardenLevel.ToString(),"c",Manager.CoinPerson.ToString("0.000")}).ToString("0"));
				}
			}
			else if(sp[i].Contains(TransferLabel.Flower))
			{
				if(!string.IsNullOrEmpty(this.Flower))
				{
					for(int j=0;j<this .Flowers.Length;j++)
					{
						var flowerInfo=GardenManager.GetFlowerInfo(int.Parse(this.Flowers[j]));
						message.Append(Language.GetStr(LanguageLabel.CombineLanguageLabel(LanguageLabel.FlowerName,flowerInfo.FullID)));
						if(j!=this.Flowers.Length-1)
						{
							// Flower names are joined with a full-width comma and nothing follows
							// the last name.
							message.Append("，");
						}
					}
				}
			}
			else if(sp[i].Contains(TransferLabel.Replace))
			{
			
				continue;
			}
			else if(sp[i].Contains(TransferLabel.Diamond))
			{
				if(!ExtensionEqua.Equal(this.DiamondOnce,0))
				{
					message.Append(this.DiamondOnce.ToString("0"));
				}
			}
			else if(sp[i].Contains(TransferLabel.CoinPerson))
			{
				if(!ExtensionEqua.Equal(this.Plus,0))
				{
					// Plus takes precedence over CoinPerson; for example Plus 0.25 shows "25%".
					message.Append(string.Format("{0:0}%",this.Plus * 100));
				}
				else if(!ExtensionEqua.Equal(this.CoinPerson,0))
				{
					message.Append(this.CoinPerson.ToString("0"));
				}
			}
			else 
			{
				message.Append(sp[i]);
			}
		}
		return message.ToString();
	}


}

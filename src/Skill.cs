/*
 * Models a timed skill built from one XML config row whose attributes are read by fixed position.
 * Init restores the saved status, timers and level, copies the base values into the New* working
 * fields, and binds the button. A click in Buy status pays through Manager.Pay. On success GetBuff
 * adds the New* deltas to Manager's temporary totals and GetAward grants one-time coins and
 * diamonds, and the skill joins Manager.UsingSkillList. DoUpdate counts UseTimer down each frame,
 * and at zero AnnulEffect starts the cooldown and AnnulBuff subtracts the same deltas. DoCD then
 * counts CoolTimer down until the skill returns to Buy.
 */
using LitJson;
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class Skill : SkillRoot
{
	/// <summary>
	/// Cool returns at once for this skill unless this flag is true.
	/// </summary>
	public bool CoolLock;

	/// <summary>
	/// Base cooldown in seconds; AnnulEffect scales it by CdBuff, and Cool with buff false lowers
	/// it permanently.
	/// </summary>
	public float CD;

	/// <summary>
	/// ValueBuffParse fills this flat value or the matching PersonBuff fraction, never both
	/// non-zero.
	/// </summary>
	public float Person;

	public float SkillCD;

	public float UseAmt;

	public float Duration;

	public float CoinOnce;

	public float CoinPerson;

	public float DiamondOnce;

	/// <summary>
	/// Attribute 23, or UnlockAmt when that attribute is empty.
	/// </summary>
	public double UpgradeAmt;

	public float Plus;

	public float PersonBuff;

	public float SkillCdBuff;

	public float CoinOnceBuff;

	/// <summary>
	/// UpdateStatus lifts Lock once Manager.GardenLevel reaches this level.
	/// </summary>
	public int UnlockLv;

	public float UnlockAmt;

	public float UnlockAheadBaseAmt;

	public float UnlockAheadDeltaAmt;

	public string UnlockPos;

	/// <summary>
	/// Currency charged per use; AD makes OnClick buy at once, skipping the confirmation panel.
	/// </summary>
	public Current BuyCur;

	public Current UnlockCur;

	public Current UpgradeCur;

	public Current UnlockAheadCur;

	public string Label;

	public string Anim;

	public string UpgradeCD;

	public string UpgradeFml;

	public string UpgradePlus;

	public string UpgradePerson;

	public string UpgradeDuration;

	public string UpgradeCoinOnce;

	/// <summary>
	/// Remaining active seconds; GetBuff reads -1 as a skill with no active period.
	/// </summary>
	public float UseTimer;

	public float CoolTimer;

	/// <summary>
	/// Multiplier on CD for each new cooldown; Cool replaces it with 1 - amt rather than stacking.
	/// </summary>
	public float CdBuff = 1f;

	/// <summary>
	/// Working copies reset from the base values in Init. GetBuff adds them and AnnulBuff subtracts
	/// them, so they must not change in between or the Manager totals drift.
	/// </summary>
	public float NewPlus;

	public float NewPerson;

	public float NewSkillCD;

	public float NewDuration;

	public float NewCoinOnce;

	public float NewSkillCdBuff;

	public float NewPersonBuff;

	public float NewCoinPerson;

	public float NewCoinOnceBuff;

	public double NewUpgradeAmt;

	/// <summary>
	/// Price to unlock early, falling as the garden nears UnlockLv; e.g. base 100, delta 20,
	/// UnlockLv 10, GardenLevel 7 gives 100 + 2 * 20 = 140, and GardenLevel 9 gives 100.
	/// </summary>
	public float UnlockAheadAmt
	{
		get
		{
			return UnlockAheadBaseAmt + (UnlockLv - Manager.GardenLevel - 1) * UnlockAheadDeltaAmt;
		}
	}

	public override string FullID
	{
		get
		{
			return SkillRoot.SkillFullIDPrefix + ID;
		}
	}

	public override SkillStatus ItemStatus
	{
		get
		{
			return itemStatus;
		}
		set
		{
			// Use and Cool only disable the button, because DoUpdate and DoCD rewrite its caption
			// every frame; any other status, such as UnLock, only stores the value.
			itemStatus = value;
			switch (itemStatus)
			{
			case SkillStatus.Buy:
				button.interactable = true;
				if (BuyCur == Current.AD)
				{
					LanguageManager.Add(ButtonTitle, new MulLanStr(LanguageLabel.Common__AD));
				}
				else
				{
					LanguageManager.Add(ButtonTitle, new MulLanStr(LanguageLabel.UI__Fe_BtnLab3), "\n", Auxiliary.ImageParse(BuyCur), UseAmt.ToString("0"));
				}
				break;
			case SkillStatus.Use:
				button.interactable = false;
				break;
			case SkillStatus.Lock:
				button.interactable = true;
				LanguageManager.Add(ButtonTitle, new MulLanStr(LanguageLabel.UI__Fe_BtnLab0), "\n", new MulLanStr(LanguageLabel.UI__Fe_BtnLab4), UnlockLv.ToString());
				break;
			case SkillStatus.Cool:
				button.interactable = false;
				break;
			}
		}
	}

	/// <summary>
	/// Attribute positions are fixed, so reordering the XML columns breaks parsing; UnlockAmt must
	/// be read before GetUpgradeAmt, which falls back to it.
	/// </summary>
	public Skill(XmlAttributeCollection attribute)
	{
		ID = int.Parse(attribute[0].Value);
		icon = attribute[31].Value;
		Anim = attribute[32].Value;
		Label = attribute[33].Value;
		UnlockPos = attribute[19].Value;
		UpgradeCD = attribute[29].Value;
		UpgradeFml = attribute[24].Value;
		UpgradePlus = attribute[25].Value;
		UpgradePerson = attribute[26].Value;
		UpgradeDuration = attribute[28].Value;
		UpgradeCoinOnce = attribute[27].Value;
		UnlockLv = Auxiliary.StringToInt(attribute[13].Value);
		ItemIndex = Auxiliary.StringToInt(attribute[3].Value);
		CD = Auxiliary.StringToFloat(attribute[12].Value);
		UseAmt = Auxiliary.StringToFloat(attribute[21].Value);
		Duration = Auxiliary.StringToFloat(attribute[11].Value);
		UnlockAmt = Auxiliary.StringToFloat(attribute[18].Value);
		DiamondOnce = Auxiliary.StringToFloat(attribute[9].Value);
		UnlockAheadBaseAmt = Auxiliary.StringToFloat(attribute[16].Value);
		UnlockAheadDeltaAmt = Auxiliary.StringToFloat(attribute[15].Value);
		SkillTab = SkillClassParse(attribute[2].Value);
		CoolLock = Auxiliary.StringToBool(attribute[5].Value);
		UpgradeAmt = GetUpgradeAmt(attribute[23].Value);
		BuyCur = Auxiliary.CurrentParse(attribute[20].Value);
		UnlockCur = Auxiliary.CurrentParse(attribute[17].Value);
		UpgradeCur = Auxiliary.CurrentParse(attribute[22].Value);
		UnlockAheadCur = Auxiliary.CurrentParse(attribute[14].Value);
		ValueBuffParse(out Person, out PersonBuff, attribute[7].Value);
		ValueBuffParse(out SkillCD, out SkillCdBuff, attribute[10].Value);
		ValueBuffParse(out CoinOnce, out CoinOnceBuff, attribute[8].Value);
		ValueBuffParse(out CoinPerson, out Plus, attribute[6].Value);
		SkillType = SkillType.Skill;
	}

	/// <summary>
	/// Reverses GetBuff with the current New* values. The cooldown shifts use negated amounts and
	/// reach only skills that are cooling at this moment.
	/// </summary>
	public virtual void AnnulBuff()
	{
		Manager.TempSkillCoinPersonBuff -= NewPlus;
		Manager.TempSkillPerson -= NewPerson;
		Manager.TempSkillPersonBuff -= NewPersonBuff;
		Manager.TempSkillCoinPerson -= NewCoinPerson;
		Manager.ExtraPersonSourceSpritesName.Remove(icon);
		Manager.ExtraCoinPersonSourceSpritesName.Remove(icon);
		if (!NewSkillCD.Equal(0f))
		{
			for (int i = 0; i < Manager.SkillList.Count; i++)
			{
				Manager.SkillList[i].Cool(0f - NewSkillCD, true, false);
			}
		}
		if (!NewSkillCdBuff.Equal(0f))
		{
			for (int j = 0; j < Manager.SkillList.Count; j++)
			{
				Manager.SkillList[j].Cool(0f - NewSkillCdBuff, true, true);
			}
		}
	}

	public virtual bool DoCD()
	{
		CoolTimer -= Time.deltaTime;
		// Rounds up to whole seconds, so 125.3 s shows as 02:06; from one hour on it shows hours
		// and minutes, e.g. 3725.2 s shows 01:02.
		TimeSpan timeSpan = new TimeSpan(0, 0, Mathf.CeilToInt(CoolTimer));
		if (timeSpan.Hours >= 1)
		{
			ButtonTitle.text = string.Format("{0}\n{1}{2}:{3}", Language.GetStr(LanguageLabel.UI__Fe_BtnLab6), Language.GetStr(LanguageLabel.UI__Fe_BtnLab7), timeSpan.Hours.ToString("00"), timeSpan.Minutes.ToString("00"));
		}
		else
		{
			ButtonTitle.text = string.Format("{0}\n{1}{2}:{3}", Language.GetStr(LanguageLabel.UI__Fe_BtnLab6), Language.GetStr(LanguageLabel.UI__Fe_BtnLab7), timeSpan.Minutes.ToString("00"), timeSpan.Seconds.ToString("00"));
		}
		if (CoolTimer <= 0f)
		{
			// The setter restores the buy caption and re-enables the button.
			ItemStatus = SkillStatus.Buy;
			return true;
		}
		return false;
	}

	public override bool DoUpdate()
	{
		// Same display as DoCD, but with the active-time label; the caller learns from the true
		// result that the effect ended.
		UseTimer -= Time.deltaTime;
		TimeSpan timeSpan = new TimeSpan(0, 0, Mathf.CeilToInt(UseTimer));
		if (timeSpan.Hours >= 1)
		{
			ButtonTitle.text = string.Format("{0}\n{1}{2}:{3}", Language.GetStr(LanguageLabel.UI__Fe_BtnLab8), Language.GetStr(LanguageLabel.UI__Fe_BtnLab7), timeSpan.Hours.ToString("00"), timeSpan.Minutes.ToString("00"));
		}
		else
		{
			ButtonTitle.text = string.Format("{0}\n{1}{2}:{3}", Language.GetStr(LanguageLabel.UI__Fe_BtnLab8), Language.GetStr(LanguageLabel.UI__Fe_BtnLab7), timeSpan.Minutes.ToString("00"), timeSpan.Seconds.ToString("00"));
		}
		if (UseTimer <= 0f)
		{
			AnnulEffect();
			return true;
		}
		return false;
	}

	public override void AnnulEffect()
	{
		// One second is taken off, matching the UseTimer = NewDuration - 1 in Buy; e.g. CD 600
		// with CdBuff 0.8 gives 479.
		CoolTimer = CD * CdBuff - 1f;
		ItemStatus = SkillStatus.Cool;
		Manager.CoolSkillList.Add(this);
		AnnulBuff();
	}

	public override void UpdateStatus()
	{
		// Automatic unlock happens only from Lock and only after Manager is initialised; clearing
		// the material removes the gray look.
		if (Manager.Inited && Manager.GardenLevel >= UnlockLv && ItemStatus == SkillStatus.Lock)
		{
			SkillIcon.material = null;
			ItemStatus = SkillStatus.Buy;
		}
	}

	protected virtual void GetAward()
	{
		// The flat amount plus a share of the current coin rate; e.g. NewCoinOnce 0, CoinPerson
		// 200 and NewCoinOnceBuff 0.5 give 100.
		float num = NewCoinOnce + Manager.CoinPerson * NewCoinOnceBuff;
		Manager.AddCoin(num, StaticsManager.ItemID.获得金币, StaticsManager.ConsumeModule.AD);
		Manager.AddDiamond(DiamondOnce, StaticsManager.ItemID.获得钻石, StaticsManager.ConsumeModule.AD);
		// Only non-zero rewards are listed, and no info box appears when both rewards are zero.
		StringBuilder stringBuilder = new StringBuilder();
		if (!num.Equal(0f))
		{
			stringBuilder.AppendFormat("{0}{1}{2}", Language.GetStr(LanguageLabel.UI__J_Info0), TransferLabel.CoinSprite, num.ToString("0"));
		}
		if (!DiamondOnce.Equal(0f))
		{
			stringBuilder.AppendFormat("{0}{1}{2}", Language.GetStr(LanguageLabel.UI__J_Info0), TransferLabel.DiamondSprite, DiamondOnce.ToString("0"));
		}
		string text = stringBuilder.ToString();
		if (!string.IsNullOrEmpty(text))
		{
			InfoBoxManager.GardenInfoBox.Display(stringBuilder.ToString(), 10f, Color.white, ResourceManager.LoadSprite("Atlas", Folder.Atlas));
		}
	}

	protected virtual void GetBuff()
	{
		// With no active period, AnnulEffect runs first: its AnnulBuff subtraction and the
		// additions below cancel, so the Temp totals end unchanged and the skill goes straight to
		// cooldown.
		if (UseTimer.Equal(-1f))
		{
			AnnulEffect();
		}
		else
		{
			ItemStatus = SkillStatus.Use;
			Manager.UsingSkillList.Add(this);
		}
		Manager.TempSkillCoinPersonBuff += NewPlus;
		Manager.TempSkillPerson += NewPerson;
		Manager.TempSkillPersonBuff += NewPersonBuff;
		Manager.TempSkillCoinPerson += NewCoinPerson;
		// The 0.001 threshold keeps a near-zero effect from adding the icon to the source-sprite
		// lists.
		if (Math.Abs(NewPerson) > 0.001f || Math.Abs(NewPersonBuff) > 0.001f)
		{
			Manager.ExtraPersonSourceSpritesName.UniqueAdd(icon);
		}
		if (Math.Abs(NewPlus) > 0.001f || Math.Abs(NewCoinPerson) > 0.001f)
		{
			Manager.ExtraCoinPersonSourceSpritesName.UniqueAdd(icon);
		}
		// Positive amounts shorten the running cooldowns of skills whose CoolLock is true.
		if (!NewSkillCD.Equal(0f))
		{
			for (int i = 0; i < Manager.SkillList.Count; i++)
			{
				Manager.SkillList[i].Cool(NewSkillCD, true, false);
			}
		}
		if (!NewSkillCdBuff.Equal(0f))
		{
			for (int j = 0; j < Manager.SkillList.Count; j++)
			{
				Manager.SkillList[j].Cool(NewSkillCdBuff, true, true);
			}
		}
	}

	protected virtual void Buy()
	{
		if (ID == 5)
		{
			StaticsManager.GetInstance().AdClicked(1);
		}
		else if (ID == 6)
		{
			StaticsManager.GetInstance().AdClicked(2);
		}
		// The callback runs only after payment succeeds; BuyCur of AD means payment by watching
		// an ad.
		Manager.Pay(FullID, UseAmt, BuyCur, delegate
		{
			AudioManager.PlayClip(AudioLabel.UseSkill);
			if (BuyCur != Current.AD)
			{
				// Purchases paid by ad are not counted in UseSkillAmt.
				Manager.UseSkillAmt++;
			}
			// A NewDuration of 0 yields -1, which GetBuff treats as an instant skill.
			UseTimer = NewDuration - 1f;
			GetBuff();
			GetAward();
			InfoBoxManager.GardenInfoBox.Display(string.Format("{0}{1}", Language.GetStr(LanguageLabel.UI__J_Info1), Language.GetStr(LanguageLabel.CombineLanguageLabel(LanguageLabel.SkillName, FullID))), 10f, Color.white, ResourceManager.LoadSprite(ResourceLabel.Atlas, Folder.Atlas));
			// The config is written both in memory and to disk, so a restart keeps the new status
			// and timers.
			ConfigManager.SaveConfigDocument();
			ConfigManager.SaveConfigDocumentToDisk();
		}, StaticsManager.ItemID.使用技能, StaticsManager.ConsumeModule.Shop, true, true, null, 1);
	}

	protected virtual void OnClick()
	{
		AudioManager.PlayClip(AudioLabel.ClickButton);
		// A click in Use or Cool status only plays the sound; the button is also non-interactable
		// in those states.
		if (ItemStatus == SkillStatus.Buy)
		{
			if (BuyCur == Current.AD)
			{
				Buy();
				return;
			}
			// Non-ad purchases go through the Fe_Info panel, whose button buys and then hides the
			// panel.
			ResourceManager.Get(CanvasLabel.Fe_Info, true).TweenForCG();
			ResourceManager.SetText(CanvasLabel.Fe_Tit, Name);
			ResourceManager.SetSprite(CanvasLabel.Fe_Icon, Icon);
			ResourceManager.SetText(CanvasLabel.Fe_Lab0, string.Empty);
			ResourceManager.SetText(CanvasLabel.Fe_Lab1, GetDescription(0));
			ResourceManager.SetText(CanvasLabel.Fe_BtnLab, $"{Language.GetStr(LanguageLabel.UI__Fe_BtnLab3)}({Auxiliary.ImageParse(BuyCur)}{UseAmt:0})");
			ResourceManager.SetButtonEvent(CanvasLabel.Fe_Btn, delegate
			{
				Buy();
				ResourceManager.Get(CanvasLabel.Fe_Info, true).TweenBacCG();
			});
		}
		else if (ItemStatus == SkillStatus.Lock)
		{
			ResourceManager.Get(CanvasLabel.Fe_Info, true).TweenForCG();
			ResourceManager.SetText(CanvasLabel.Fe_Tit, Name);
			ResourceManager.SetSprite(CanvasLabel.Fe_Icon, Icon);
			ResourceManager.SetText(CanvasLabel.Fe_Lab0, string.Empty);
			ResourceManager.SetText(CanvasLabel.Fe_Lab1, GetDescription(0));
			// In Lock status the panel offers the early-unlock price, which is recomputed from the
			// current garden level on each click.
			ResourceManager.SetText(CanvasLabel.Fe_BtnLab, $"{Language.GetStr(LanguageLabel.UI__Fe_BtnLab0)}({Auxiliary.ImageParse(UnlockAheadCur)}{UnlockAheadAmt.ToString("0")})");
			ResourceManager.SetButtonEvent(CanvasLabel.Fe_Btn, delegate
			{
				UnlockAhead();
				ResourceManager.Get(CanvasLabel.Fe_Info, true).TweenBacCG();
			});
		}
	}

	protected virtual void UnlockAhead()
	{
		// On success it has the same effect as the automatic unlock in UpdateStatus.
		Manager.Pay(FullID, UnlockAheadAmt, UnlockAheadCur, delegate
		{
			AudioManager.PlayClip(AudioLabel.ClickButton);
			SkillIcon.material = null;
			ItemStatus = SkillStatus.Buy;
			ConfigManager.SaveConfigDocument();
			ConfigManager.SaveConfigDocumentToDisk();
		}, StaticsManager.ItemID.提前解锁技能, StaticsManager.ConsumeModule.Shop, true, true, null, 1);
	}

	/// <summary>
	/// Pulls the skill out of the active or cooling list and, if it was active, removes its buff;
	/// the status itself is left as it is.
	/// </summary>
	public override void Reactive()
	{
		if (ItemStatus == SkillStatus.Use)
		{
			AnnulBuff();
			Manager.UsingSkillList.Remove(this);
		}
		else if (ItemStatus == SkillStatus.Cool)
		{
			Manager.CoolSkillList.Remove(this);
		}
	}

	public override void Init(bool firstInit, float elapse, List<List<Skill>> useList, XmlAttributeCollection attribute)
	{
		// Saved attributes: 2 is the status name, 3 the level, 4 CoolTimer and 5 UseTimer.
		Level = int.Parse(attribute[3].Value);
		UseTimer = float.Parse(attribute[5].Value);
		CoolTimer = float.Parse(attribute[4].Value);
		// The field is assigned directly so the setter does not touch the button before the
		// listeners and caption are ready; the setter runs at the end.
		itemStatus = (SkillStatus)Enum.Parse(typeof(SkillStatus), attribute[2].Value);
		NewPlus = Plus;
		NewPerson = Person;
		NewSkillCD = SkillCD;
		NewDuration = Duration;
		NewCoinOnce = CoinOnce;
		NewSkillCdBuff = SkillCdBuff;
		NewPersonBuff = PersonBuff;
		NewCoinPerson = CoinPerson;
		NewUpgradeAmt = UpgradeAmt;
		NewCoinOnceBuff = CoinOnceBuff;
		if (itemStatus == SkillStatus.Lock || itemStatus == SkillStatus.UnLock)
		{
			SkillIcon.material = Lib.GrayMat;
		}
		else
		{
			SkillIcon.material = null;
		}
		// An active skill re-applies its buff. If the offline time exceeds its remaining time, it
		// is moved into the useList bucket of the income cycle it would have ended in.
		if (itemStatus == SkillStatus.Use)
		{
			GetBuff();
			if (UseTimer < elapse)
			{
				Manager.UsingSkillList.Remove(this);
				if (useList.Count > 0)
				{
					if (UseTimer < Manager.IncomeCircleTimer)
					{
						useList[0].UniqueAdd(this);
					}
					else
					{
						// E.g. IncomeCircleTimer 10, IncomeCircleTime 60, UseTimer 100 gives 1 +
						// floor(90 / 60) = 2, clamped to the last bucket.
						int num = 1 + Mathf.FloorToInt((UseTimer - Manager.IncomeCircleTimer) / Manager.IncomeCircleTime);
						useList[Mathf.Min(num, useList.Count - 1)].UniqueAdd(this);
					}
				}
			}
			else
			{
				UseTimer -= elapse;
			}
		}
		else if (itemStatus == SkillStatus.Cool)
		{
			// CoolTimer may become negative; DoCD then switches the skill to Buy on its next call.
			CoolTimer -= elapse;
			Manager.CoolSkillList.Add(this);
		}
		button.onClick.RemoveAllListeners();
		button.onClick.AddListener(OnClick);
		DescriptionText.text = GetDescription(0);
		// Self-assignment runs the setter so the button state and caption match the restored
		// status.
		ItemStatus = ItemStatus;
	}

	public override void Cool(float amt, bool current, bool buff)
	{
		if (!CoolLock)
		{
			return;
		}
		// With current true, only a running cooldown is shortened: by amt seconds, or with buff by
		// a fraction of CD (CD 600, amt 0.1 gives 60 s). With current false, future cooldowns
		// change instead.
		if (current)
		{
			if (ItemStatus != SkillStatus.Cool)
			{
				return;
			}
			if (buff)
			{
				CoolTimer -= CD * amt;
			}
			else
			{
				CoolTimer -= amt;
			}
		}
		else if (buff)
		{
			CdBuff = 1f - amt;
		}
		else
		{
			CD -= amt;
		}
	}

	protected double GetUpgradeAmt(string str)
	{
		// double.Parse throws on text that is not a number.
		if (string.IsNullOrEmpty(str))
		{
			return UnlockAmt;
		}
		return double.Parse(str);
	}

	protected override string GetDescription(int offset = 0)
	{
		float target;
		// Split drops the delimiter characters. Segments naming a placeholder become computed
		// values, Level segments vanish, and all other text is copied unchanged.
		string[] array = Desc.Split(TransferLabel.OpenChar, TransferLabel.CloseChar);
		StringBuilder stringBuilder = new StringBuilder();
		for (int i = 0; i < array.Length; i++)
		{
			if (array[i].Contains(TransferLabel.Level))
			{
				continue;
			}
			if (array[i].Contains(TransferLabel.Person))
			{
				if (!Person.Equal(0f))
				{
					target = NewPerson;
					// With offset 0, as every call here passes, UpgradeValue adds nothing and the
					// current value is shown; a positive offset previews that many upgrades.
					UpgradeValue(ref target, Person, UpgradePerson, offset);
					UpgradeUnit(ref target, array[i]);
					// A fractional result gets a trailing "+", e.g. 12.3 shows as "12+".
					float num = target % 1f;
					if (num > 0f)
					{
						stringBuilder.Append(target.ToString("0") + "+");
					}
					else
					{
						stringBuilder.Append(target.ToString("0"));
					}
				}
				else if (!PersonBuff.Equal(0f))
				{
					target = NewPersonBuff;
					UpgradeValue(ref target, UpgradePerson, offset);
					// Percentage buffs are stored as fractions, so 0.15 shows as "15%".
					stringBuilder.Append($"{target * 100f:0}%");
				}
			}
			else if (array[i].Contains(TransferLabel.Duration))
			{
				target = NewDuration;
				UpgradeValue(ref target, Duration, UpgradeDuration, offset);
				// A segment ending in "/60" turns 120 into 2; one ending in "*60" multiplies
				// instead.
				UpgradeUnit(ref target, array[i]);
				stringBuilder.Append(target.ToString("0"));
			}
			else if (array[i].Contains(TransferLabel.CoinOnce))
			{
				if (!CoinOnce.Equal(0f))
				{
					target = NewCoinOnce;
					UpgradeValue(ref target, CoinOnce, UpgradeCoinOnce, offset);
					stringBuilder.Append(target.ToString("0"));
				}
				else if (!CoinOnceBuff.Equal(0f))
				{
					target = NewCoinOnceBuff;
					UpgradeValue(ref target, UpgradeCoinOnce, offset);
					stringBuilder.Append($"{target * 100f:0}%");
				}
			}
			else if (array[i].Contains(TransferLabel.DiamondOnce))
			{
				stringBuilder.Append(DiamondOnce.ToString("0"));
			}
			else if (array[i].Contains(TransferLabel.CoinPerson))
			{
				if (!CoinPerson.Equal(0f))
				{
					target = NewCoinPerson;
					UpgradeValue(ref target, CoinPerson, UpgradePlus, offset);
					float num2 = target % 1f;
					if (num2 > 0f)
					{
						stringBuilder.Append(target.ToString("0") + "+");
					}
					else
					{
						stringBuilder.Append(target.ToString("0"));
					}
				}
				else if (!Plus.Equal(0f))
				{
					target = NewPlus;
					UpgradeValue(ref target, UpgradePlus, offset);
					stringBuilder.Append($"{target * 100f:0}%");
				}
				else
				{
					// A CoinPerson placeholder requires CoinPerson or Plus to be non-zero, while
					// the other placeholders simply append nothing.
					throw new Exception();
				}
			}
			else
			{
				stringBuilder.Append(array[i]);
			}
		}
		return stringBuilder.ToString();
	}
}

/*
 * Drives a timed boost skill that occupies one of four shared bar slots, each with a countdown
 * label, a cooldown fill image and a buy button. Init restores saved state from XML attributes: it
 * replays upgrades up to the saved level, then puts the skill in the manager's using or cooling
 * list with offline time subtracted. Each frame the manager calls DoUpdate while the boost runs
 * and DoCD while it cools. GetBuff and AnnulBuff add and then subtract the same New* values in the
 * manager's temporary totals. Unlock, Upgrade, Buy and UnlockAhead pass their state changes and
 * config saves as callbacks to Manager.Pay.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class BigSkill : Skill
{
	/// <summary>
	/// Buy compares ID against this value to record an ad-click statistic and to show a toast after
	/// a purchase.
	/// </summary>
	public static int WatchADSkillID = 7;

	/// <summary>
	/// One-based slot number, read from the fifth constructor attribute; RegistReference uses it to
	/// pick the slot's label and images, so it must be 1 to 4.
	/// </summary>
	public int BigSkillIndex;

	public Text Text;

	public Image BK0;

	public Image Bk1;

	public Button Button;

	public static List<Text> BigSkillTexts = new List<Text>();

	public static List<Image> BigSkillBk0s = new List<Image>();

	public static List<Image> BigSkillBk1s = new List<Image>();

	/// <summary>
	/// Backing field for BarStatus; Init writes it directly to skip the setter's visual changes
	/// until every field is ready.
	/// </summary>
	public SkillStatus barStatus;

	public BigSkill(XmlAttributeCollection attribute)
		: base(attribute)
	{
		BigSkillIndex = Auxiliary.StringToInt(attribute[4].Value);
		base.SkillType = global::SkillType.BigSkill;
	}

	public SkillStatus BarStatus
	{
		get
		{
			return barStatus;
		}
		set
		{
			// Use and Lock match no branch, so only the stored value changes and the images keep
			// their current state.
			barStatus = value;
			if (barStatus == SkillStatus.Cool)
			{
				BK0.SetActive(true);
				Bk1.SetActive(false);
			}
			else if (barStatus == SkillStatus.UnLock)
			{
				BK0.SetActive(false);
				Bk1.SetActive(true);
			}
			else if (barStatus == SkillStatus.Buy)
			{
				BK0.SetActive(false);
				Bk1.SetActive(true);
				Button.interactable = true;
			}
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
			itemStatus = value;
			// Skills with a Null tab have no management-panel button, so only the stored status is
			// updated for them.
			if (base.SkillTab == global::SkillTab.Null)
			{
				return;
			}
			if (itemStatus == SkillStatus.Lock)
			{
				// The button shows a localized label, a line break and a status-specific detail:
				// the unlock level when locked, the unlock currency and price when unlockable, and
				// the shortened upgrade cost when upgradable.
				LanguageManager.Add(ButtonTitle, new MulLanStr(LanguageLabel.UI__Fe_BtnLab0), "\n", new MulLanStr(LanguageLabel.UI__Fe_BtnLab4), UnlockLv);
			}
			else if (itemStatus == SkillStatus.UnLock)
			{
				LanguageManager.Add(ButtonTitle, new MulLanStr(LanguageLabel.UI__Fe_BtnLab1), "\n", Auxiliary.ImageParse(UnlockCur), UnlockAmt.ToString("0"));
			}
			else if (itemStatus == SkillStatus.Upgrade)
			{
				LanguageManager.Add(ButtonTitle, new MulLanStr(LanguageLabel.UI__Fe_BtnLab2), "\n", Auxiliary.ImageParse(UpgradeCur), Auxiliary.ShrinkBigNumberStr(NewUpgradeAmt));
			}
		}
	}

	public override void AnnulEffect()
	{
		// Cooldown starts at the cooldown scaled by CdBuff, minus one second; with CD 600 and
		// CdBuff 0.8 it starts at 479.
		CoolTimer = CD * CdBuff - 1f;
		BarStatus = SkillStatus.Cool;
		Manager.CoolSkillList.Add(this);
		AnnulBuff();
	}

	public override void AnnulBuff()
	{
		// Subtracts exactly what GetBuff added, so the New* values must not change between the two
		// calls; Upgrade annuls before it recomputes them for this reason.
		Manager.TempSkillCoinPersonBuff -= NewPlus;
		Manager.TempSkillPerson -= NewPerson;
		Manager.TempSkillPersonBuff -= NewPersonBuff;
		Manager.TempSkillCoinPerson -= NewCoinPerson;
		Manager.ExtraPersonSourceSpritesName.Remove(icon);
		Manager.ExtraCoinPersonSourceSpritesName.Remove(icon);
	}

	public override bool DoUpdate()
	{
		UseTimer -= Time.deltaTime;
		// At one hour or more the label shows hours and minutes, otherwise minutes and seconds;
		// UseTimer 3725.2 rounds up to 3726 s and shows "01 : 02".
		TimeSpan timeSpan = new TimeSpan(0, 0, 0, Mathf.CeilToInt(UseTimer));
		if (timeSpan.Hours >= 1)
		{
			Text.text = string.Format("{0} : {1}", timeSpan.Hours.ToString("00"), timeSpan.Minutes.ToString("00"));
		}
		else
		{
			Text.text = string.Format("{0} : {1}", timeSpan.Minutes.ToString("00"), timeSpan.Seconds.ToString("00"));
		}
		// Returning true after AnnulEffect tells the caller the boost has ended and the skill has
		// moved to the cooling list.
		if (UseTimer <= 0f)
		{
			AnnulEffect();
			return true;
		}
		return false;
	}

	public override bool DoCD()
	{
		CoolTimer -= Time.deltaTime;
		TimeSpan timeSpan = new TimeSpan(0, 0, 0, Mathf.CeilToInt(CoolTimer));
		if (timeSpan.Hours >= 1)
		{
			Text.text = string.Format("{0} : {1}", timeSpan.Hours.ToString("00"), timeSpan.Minutes.ToString("00"));
		}
		else
		{
			Text.text = string.Format("{0} : {1}", timeSpan.Minutes.ToString("00"), timeSpan.Seconds.ToString("00"));
		}
		// The fill shrinks as the cooldown runs out; 30 s left of a 60 s CD gives 0.5.
		BK0.fillAmount = CoolTimer / CD;
		if (CoolTimer <= 0f)
		{
			Text.text = string.Empty;
			// Buy makes the bar button clickable again, and true tells the caller to stop cooling
			// this skill.
			BarStatus = SkillStatus.Buy;
			return true;
		}
		return false;
	}

	public override void Reactive()
	{
		// Undoes the current bar state: a running boost has its totals removed and leaves the
		// using list, and a cooling skill leaves the cooling list.
		if (BarStatus == SkillStatus.Use)
		{
			AnnulBuff();
			Manager.UsingSkillList.Remove(this);
		}
		else if (BarStatus == SkillStatus.Cool)
		{
			Manager.CoolSkillList.Remove(this);
		}
	}

	public override void Init(bool firstInit, float elapse, List<List<Skill>> useList, XmlAttributeCollection attribute)
	{
		// Saved state comes from fixed attribute positions: item status at 2, bar status at 3,
		// level at 4, cooldown at 5 and remaining use time at 6.
		Level = int.Parse(attribute[4].Value);
		UseTimer = float.Parse(attribute[6].Value);
		CoolTimer = float.Parse(attribute[5].Value);
		Bk1.material = Lib.GrayMat;
		barStatus = (SkillStatus)Enum.Parse(typeof(SkillStatus), attribute[3].Value);
		itemStatus = (SkillStatus)Enum.Parse(typeof(SkillStatus), attribute[2].Value);
		// New* values restart from the base values so that upgrades are applied only once below,
		// not on top of a previous Init.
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
		Bk1.sprite = Icon;
		Button.onClick.RemoveAllListeners();
		Button.onClick.AddListener(Buy);
		if (base.SkillTab != global::SkillTab.Null)
		{
			// Replays the cost formula once per level above one; level 3 applies it twice.
			for (int i = 0; i < Level - 1; i++)
			{
				NewUpgradeAmt = Auxiliary.FmlParse(UpgradeFml, "a", NewUpgradeAmt.ToString());
			}
			// Stat upgrades are applied only once the skill has been unlocked on the bar, with the
			// level count passed to each UpgradeValue call.
			if (barStatus != SkillStatus.Lock && barStatus != SkillStatus.UnLock)
			{
				SkillIcon.material = null;
				UpgradeValue(ref NewPlus, UpgradePlus, Level - 1);
				UpgradeValue(ref NewPersonBuff, UpgradePerson, Level - 1);
				UpgradeValue(ref NewCoinOnceBuff, UpgradeCoinOnce, Level - 1);
				UpgradeSkillCdBuff(ref NewSkillCdBuff, UpgradeCD, Level - 1);
				UpgradeValue(ref NewPerson, Person, UpgradePerson, Level - 1);
				UpgradeValue(ref NewSkillCD, SkillCD, UpgradeCD, Level - 1);
				UpgradeValue(ref NewDuration, Duration, UpgradeDuration, Level - 1);
				UpgradeValue(ref NewCoinOnce, CoinOnce, UpgradeCoinOnce, Level - 1);
				UpgradeValue(ref NewCoinPerson, CoinPerson, UpgradePlus, Level - 1);
			}
			else
			{
				SkillIcon.material = Lib.GrayMat;
			}
			button.onClick.RemoveAllListeners();
			button.onClick.AddListener(OnClick);
			DescriptionText.text = GetDescription();
		}
		if (barStatus == SkillStatus.Use)
		{
			// GetBuff puts the skill back in the using list and adds its totals before the offline
			// elapsed time is checked.
			GetBuff();
			// The boost ran out during the elapsed time, so it is moved from the per-frame using
			// list into useList, whose buckets appear to stand for income cycles.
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
						// Picks the income-cycle bucket where the remaining use time runs out.
						// With IncomeCircleTimer 5, IncomeCircleTime 10 and UseTimer 27, the index
						// is 1 + floor(22 / 10) = 3. A boost that ends in the last, unfinished
						// cycle goes to the last bucket.
						int num = 1 + Mathf.FloorToInt((UseTimer - Manager.IncomeCircleTimer) / Manager.IncomeCircleTime);
						useList[Mathf.Min(num, useList.Count - 1)].UniqueAdd(this);
					}
				}
			}
			else
			{
				// Still running, so only the remaining time is reduced.
				UseTimer -= elapse;
				Bk1.SetActive(true);
			}
		}
		else if (barStatus == SkillStatus.Cool)
		{
			CoolTimer -= elapse;
			Manager.CoolSkillList.Add(this);
		}
		if (barStatus != SkillStatus.UnLock)
		{
			Bk1.material = null;
		}
		if (itemStatus == SkillStatus.UnLock)
		{
			UIManager.UpdateManagePanelHint();
		}
		// Assigning each property to itself runs the setters, which refresh the images and button
		// label from the fields set directly above.
		BarStatus = BarStatus;
		ItemStatus = ItemStatus;
	}

	public override void Cool(float amt, bool current, bool buff)
	{
		// The method does nothing unless CoolLock is set.
		if (!CoolLock)
		{
			return;
		}
		if (current)
		{
			// A change to the running cooldown applies only while this skill is cooling. With buff
			// it removes a share of CD (amt 0.1, CD 600 cuts 60 s); without buff it removes amt
			// seconds.
			if (BarStatus != SkillStatus.Cool)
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
			// A lasting change: buff sets the multiplier AnnulEffect applies (amt 0.2 gives 0.8),
			// otherwise CD itself is shortened.
			CdBuff = 1f - amt;
		}
		else
		{
			CD -= amt;
		}
	}

	public override void UpdateStatus()
	{
		if (!Manager.Inited)
		{
			return;
		}
		// Runs only after the manager is initialized and the garden level reaches the unlock
		// level.
		if (Manager.GardenLevel >= base.UnlockLv)
		{
			if (base.SkillTab == global::SkillTab.Null)
			{
				if (BarStatus == SkillStatus.UnLock)
				{
					Unlock();
				}
			}
			else if (ItemStatus == SkillStatus.Lock)
			{
				// A free unlock happens at once; any other currency only marks the skill as
				// unlockable and refreshes the panel hint.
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
		}
	}

	public override void RegistReference()
	{
		base.RegistReference();
		// The static lists are shared by every BigSkill and filled only once, in slot order, when
		// they are still empty.
		if (BigSkillBk0s.Count == 0)
		{
			BigSkillTexts.Add(ResourceManager.Get<Text>(CanvasLabel.F_SkillLab1));
			BigSkillTexts.Add(ResourceManager.Get<Text>(CanvasLabel.F_SkillLab2));
			BigSkillTexts.Add(ResourceManager.Get<Text>(CanvasLabel.F_SkillLab3));
			BigSkillTexts.Add(ResourceManager.Get<Text>(CanvasLabel.F_SkillLab4));
			BigSkillBk0s.Add(ResourceManager.Get<Image>(CanvasLabel.F_SkillBk10));
			BigSkillBk0s.Add(ResourceManager.Get<Image>(CanvasLabel.F_SkillBk20));
			BigSkillBk0s.Add(ResourceManager.Get<Image>(CanvasLabel.F_SkillBk30));
			BigSkillBk0s.Add(ResourceManager.Get<Image>(CanvasLabel.F_SkillBk40));
			BigSkillBk1s.Add(ResourceManager.Get<Image>(CanvasLabel.F_SkillBk11));
			BigSkillBk1s.Add(ResourceManager.Get<Image>(CanvasLabel.F_SkillBk21));
			BigSkillBk1s.Add(ResourceManager.Get<Image>(CanvasLabel.F_SkillBk31));
			BigSkillBk1s.Add(ResourceManager.Get<Image>(CanvasLabel.F_SkillBk41));
		}
		// Index 1 picks the first label and images; the button is taken from the Bk1 image.
		Text = BigSkillTexts[BigSkillIndex - 1];
		BK0 = BigSkillBk0s[BigSkillIndex - 1];
		Bk1 = BigSkillBk1s[BigSkillIndex - 1];
		Button = Bk1.GetComponent<Button>();
	}

	protected void Unlock()
	{
		// The callback passed to Pay starts the skill at level 1, makes it buyable on the bar,
		// clears the gray materials and saves the config.
		Manager.Pay(FullID, UnlockAmt, UnlockCur, delegate
		{
			AudioManager.PlayClip(AudioLabel.UseSkill);
			BarStatus = SkillStatus.Buy;
			ItemStatus = SkillStatus.Upgrade;
			if (base.SkillTab != global::SkillTab.Null)
			{
				SkillIcon.material = null;
			}
			if (UnlockCur != Current.Free)
			{
				UIManager.UpdateManagePanelHint();
			}
			Level = 1;
			Bk1.material = null;
			ConfigManager.SaveConfigDocument();
			ConfigManager.SaveConfigDocumentToDisk();
		}, StaticsManager.ItemID.解锁技能, StaticsManager.ConsumeModule.Shop);
	}

	protected void Upgrade()
	{
		Manager.Pay(FullID, NewUpgradeAmt, UpgradeCur, delegate
		{
			AudioManager.PlayClip(AudioLabel.UseSkill);
			Level++;
			if (BarStatus == SkillStatus.Use)
			{
				AnnulBuff();
				Manager.UsingSkillList.Remove(this);
			}
			// Advances the cost formula from the current cost, written with two decimals.
			NewUpgradeAmt = Auxiliary.FmlParse(UpgradeFml, "a", NewUpgradeAmt.ToString("0.00"));
			UpgradeValue(ref NewPlus, UpgradePlus);
			UpgradeValue(ref NewPersonBuff, UpgradePerson);
			UpgradeValue(ref NewCoinOnceBuff, UpgradeCoinOnce);
			UpgradeSkillCdBuff(ref NewSkillCdBuff, UpgradeCD);
			// These overloads take no level count, unlike the ones in Init.
			UpgradeValue(ref NewPerson, Person, UpgradePerson);
			UpgradeValue(ref NewSkillCD, SkillCD, UpgradeCD);
			UpgradeValue(ref NewDuration, Duration, UpgradeDuration);
			UpgradeValue(ref NewCoinOnce, CoinOnce, UpgradeCoinOnce);
			UpgradeValue(ref NewCoinPerson, CoinPerson, UpgradePlus);
			// A boost that is running gets its totals added again from the new values, matching
			// what AnnulBuff will later subtract.
			if (BarStatus == SkillStatus.Use)
			{
				Manager.UsingSkillList.Add(this);
				Manager.TempSkillCoinPersonBuff += NewPlus;
				Manager.TempSkillPerson += NewPerson;
				Manager.TempSkillPersonBuff += NewPersonBuff;
				Manager.TempSkillCoinPerson += NewCoinPerson;
				if (Math.Abs(NewPerson) > 0.001f || Math.Abs(NewPersonBuff) > 0.001f)
				{
					Manager.ExtraPersonSourceSpritesName.UniqueAdd(icon);
				}
				if (Math.Abs(NewPlus) > 0.001f || Math.Abs(NewCoinPerson) > 0.001f)
				{
					Manager.ExtraCoinPersonSourceSpritesName.UniqueAdd(icon);
				}
			}
			ConfigManager.SaveConfigDocument();
			ConfigManager.SaveConfigDocumentToDisk();
		}, StaticsManager.ItemID.升级技能, StaticsManager.ConsumeModule.Shop);
	}

	protected override void Buy()
	{
		// The ad-click statistic is recorded before the connection check, so it is sent even when
		// the purchase stops there.
		if (ID == WatchADSkillID)
		{
			StaticsManager.GetInstance().AdClicked(UnityAdsPlacement.DaoJu);
		}
		// Without a connection the reconnect panel is shown and no payment is made.
		if (!HttpManager.IsConnect)
		{
			ResourceManager.Get(CanvasLabel.Fg_Reconnect).TweenForCG();
			return;
		}
		Manager.Pay(FullID, UseAmt, BuyCur, delegate
		{
			AudioManager.PlayClip(AudioLabel.UseSkill);
			global::ResourceManager.GetLightwall();
			Manager.UseSkillAmt++;
			// A NewDuration of 0 gives -1, which GetBuff treats as an immediate end of the boost.
			UseTimer = NewDuration - 1f;
			GetBuff();
			GetAward();
			InfoBoxManager.GardenInfoBox.Display(Language.GetStr(LanguageLabel.UI__J_Info1) + Language.GetStr(LanguageLabel.CombineLanguageLabel(LanguageLabel.SkillName, FullID)), 10f, Color.white, ResourceManager.LoadSprite(ResourceLabel.Atlas, Folder.Atlas));
			ConfigManager.SaveConfigDocument();
			ConfigManager.SaveConfigDocumentToDisk();
			if (ID == WatchADSkillID)
			{
				Toast.Show(1.5f, Language.GetStr(LanguageLabel.UI__Fe_Toast));
			}
		}, StaticsManager.ItemID.使用技能, StaticsManager.ConsumeModule.Shop);
	}

	protected override void GetBuff()
	{
		// The bar button stays locked until DoCD sets the bar back to Buy.
		Button.interactable = false;
		if (UseTimer.Equal(-1f))
		{
			AnnulEffect();
		}
		else
		{
			BarStatus = SkillStatus.Use;
			Manager.UsingSkillList.Add(this);
		}
		Manager.TempSkillCoinPersonBuff += NewPlus;
		Manager.TempSkillPerson += NewPerson;
		Manager.TempSkillPersonBuff += NewPersonBuff;
		Manager.TempSkillCoinPerson += NewCoinPerson;
		// The icon is listed as an extra person or coin source only when the matching values
		// differ from zero by more than 0.001.
		if (Math.Abs(NewPerson) > 0.001f || Math.Abs(NewPersonBuff) > 0.001f)
		{
			Manager.ExtraPersonSourceSpritesName.UniqueAdd(icon);
		}
		if (Math.Abs(NewPlus) > 0.001f || Math.Abs(NewCoinPerson) > 0.001f)
		{
			Manager.ExtraCoinPersonSourceSpritesName.UniqueAdd(icon);
		}
		// A nonzero cooldown cut is applied to the running cooldown of every skill; each skill's
		// Cool ignores it unless that skill is cooling.
		if (!NewSkillCD.Equal(0f))
		{
			for (int i = 0; i < Manager.SkillList.Count; i++)
			{
				Manager.SkillList[i].Cool(NewSkillCD, current: true, buff: false);
			}
		}
		if (!NewSkillCdBuff.Equal(0f))
		{
			for (int j = 0; j < Manager.SkillList.Count; j++)
			{
				Manager.SkillList[j].Cool(NewSkillCdBuff, current: true, buff: true);
			}
		}
	}

	protected override void OnClick()
	{
		AudioManager.PlayClip(AudioLabel.ClickButton);
		ResourceManager.Get(CanvasLabel.Fe_Info).TweenForCG();
		ResourceManager.SetText(CanvasLabel.Fe_Tit, Name);
		ResourceManager.SetSprite(CanvasLabel.Fe_Icon, Icon);
		// The info panel's text and button action depend on item status: early unlock when locked,
		// normal unlock when unlockable, and upgrade with current and next-level descriptions when
		// upgradable.
		if (ItemStatus == SkillStatus.Lock)
		{
			ResourceManager.SetText(CanvasLabel.Fe_Lab0, string.Empty);
			ResourceManager.SetText(CanvasLabel.Fe_Lab1, GetDescription());
			ResourceManager.SetText(CanvasLabel.Fe_BtnLab, string.Format("{0}({1}{2:0})", Language.GetStr(LanguageLabel.UI__Fe_BtnLab0), Auxiliary.ImageParse(UnlockAheadCur), UnlockAheadAmt.ToString("0")));
			ResourceManager.SetButtonEvent(CanvasLabel.Fe_Btn, delegate
			{
				UnlockAhead();
				ResourceManager.Get(CanvasLabel.Fe_Info).TweenBacCG();
			});
		}
		else if (ItemStatus == SkillStatus.UnLock)
		{
			ResourceManager.SetText(CanvasLabel.Fe_Lab0, string.Empty);
			ResourceManager.SetText(CanvasLabel.Fe_Lab1, GetDescription());
			ResourceManager.SetText(CanvasLabel.Fe_BtnLab, string.Format("{0}({1}{2:0})", Language.GetStr(LanguageLabel.UI__Fe_BtnLab1), Auxiliary.ImageParse(UnlockCur), UnlockAmt));
			ResourceManager.SetButtonEvent(CanvasLabel.Fe_Btn, delegate
			{
				Unlock();
				ResourceManager.Get(CanvasLabel.Fe_Info).TweenBacCG();
			});
		}
		else if (ItemStatus == SkillStatus.Upgrade)
		{
			ResourceManager.SetText(CanvasLabel.Fe_Lab0, GetDescription());
			ResourceManager.SetText(CanvasLabel.Fe_Lab1, GetDescription(1));
			ResourceManager.SetText(CanvasLabel.Fe_BtnLab, string.Format("{0}({1}{2:0})", Language.GetStr(LanguageLabel.UI__Fe_BtnLab2), Auxiliary.ImageParse(UpgradeCur), Auxiliary.ShrinkBigNumberStr(NewUpgradeAmt)));
			// After Upgrade is called, the list description, the button title and the panel are
			// rebuilt from the values in place at that point.
			ResourceManager.SetButtonEvent(CanvasLabel.Fe_Btn, delegate
			{
				Upgrade();
				DescriptionText.text = GetDescription();
				ButtonTitle.text = Language.GetStr(LanguageLabel.UI__Fe_BtnLab2) + "\n" + Auxiliary.ImageParse(UpgradeCur) + Auxiliary.ShrinkBigNumberStr(NewUpgradeAmt);
				ResourceManager.SetText(CanvasLabel.Fe_Tit, Name);
				ResourceManager.SetText(CanvasLabel.Fe_Lab0, GetDescription());
				ResourceManager.SetText(CanvasLabel.Fe_Lab1, GetDescription(1));
				ResourceManager.SetText(CanvasLabel.Fe_BtnLab, string.Format("{0}({1}{2:0})", Language.GetStr(LanguageLabel.UI__Fe_BtnLab2), Auxiliary.ImageParse(UpgradeCur), Auxiliary.ShrinkBigNumberStr(NewUpgradeAmt)));
			});
		}
	}

	protected override void UnlockAhead()
	{
		Manager.Pay(FullID, UnlockAheadAmt, UnlockAheadCur, delegate
		{
			// With a free normal unlock the skill is unlocked at once; otherwise it only becomes
			// unlockable and still has to be unlocked at the normal price.
			if (UnlockCur == Current.Free)
			{
				Unlock();
			}
			else
			{
				AudioManager.PlayClip(AudioLabel.UseSkill);
				ItemStatus = SkillStatus.UnLock;
			}
			ConfigManager.SaveConfigDocument();
			ConfigManager.SaveConfigDocumentToDisk();
		}, StaticsManager.ItemID.提前解锁技能, StaticsManager.ConsumeModule.Shop);
	}
}

/*
 * Provides the abstract base for skill-like items: identity, UI references, level and status, and
 * virtual members that subclasses override. RegistReference must run before anything touches the
 * UI fields, because it fills them from the SkillItem's children. Items with SkillTab.Null have no
 * UI, and RegistReference, the Level setter and SwitchLanguage skip them. The protected helpers
 * parse config text into tabs, flat-or-percent values and upgrade formulas for GetDescription.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using UnityEngine.UI;

public abstract class SkillRoot
{
	public static string SkillFullIDPrefix = "Skill";

	public static string AbilityFullIDPrefix = "Ability";

	public static string PackFullIDPrefix = "Pack";

	public string icon;

	public int ID;

	public int ItemIndex;

	public int level;

	public Text TitleText;

	public Text DescriptionText;

	public Text LabelText;

	public Text ButtonTitle;

	public Image SkillIcon;

	public Image LabelIcon;

	public Button button;

	public SkillTab SkillTab;

	public SkillType SkillType;

	public Transform SkillItem;

	public SkillStatus itemStatus;

	public Sprite Icon => ResourceManager.LoadSprite(icon, Folder.UI);

	public string Desc => Language.GetStr(LanguageLabel.CombineLanguageLabel(LanguageLabel.SkillDesc, FullID));

	/// <summary>
	/// Throws unless a subclass overrides it; Name, Desc and Level depend on it.
	/// </summary>
	public virtual string FullID
	{
		get
		{
			throw new Exception();
		}
	}

	public virtual string Name
	{
		get
		{
			// Level 0 shows the bare name; otherwise the number is appended, e.g. level 3 adds
			// "3".
			if (Level == 0)
			{
				return Language.GetStr(LanguageLabel.CombineLanguageLabel(LanguageLabel.SkillName, FullID));
			}
			return Language.GetStr(LanguageLabel.CombineLanguageLabel(LanguageLabel.SkillName, FullID)) + Level;
		}
	}

	public virtual int Level
	{
		get
		{
			return level;
		}
		set
		{
			level = value;
			if (SkillTab != SkillTab.Null)
			{
				if (Level == 0)
				{
					LanguageManager.Add(TitleText, new MulLanStr(LanguageLabel.CombineLanguageLabel(LanguageLabel.SkillName, FullID)));
				}
				else
				{
					LanguageManager.Add(TitleText, new MulLanStr(LanguageLabel.CombineLanguageLabel(LanguageLabel.SkillName, FullID)), Level);
				}
			}
		}
	}

	public virtual SkillStatus ItemStatus
	{
		get
		{
			return itemStatus;
		}
		set
		{
			itemStatus = value;
		}
	}

	/// <summary>
	/// Orders items by ascending ItemIndex, and equal indexes compare as 0.
	/// </summary>
	public static int Sort(SkillRoot skillRootA, SkillRoot skillRootB)
	{
		if (skillRootA.ItemIndex == skillRootB.ItemIndex)
		{
			return 0;
		}
		if (skillRootA.ItemIndex > skillRootB.ItemIndex)
		{
			return 1;
		}
		if (skillRootA.ItemIndex < skillRootB.ItemIndex)
		{
			return -1;
		}
		throw new Exception();
	}

	public virtual void Reactive()
	{
	}

	public virtual void Init(bool firstInit, float elapse, List<List<Skill>> useList, XmlAttributeCollection attribute)
	{
	}

	public virtual void RegistReference()
	{
		if (SkillTab != SkillTab.Null)
		{
			Dictionary<string, Transform> dictionary = new Dictionary<string, Transform>();
			Auxiliary.CompileDic(SkillItem, dictionary, true);
			// Each lookup throws KeyNotFoundException when the named child is absent from the
			// dictionary.
			TitleText = dictionary[SkillItemLabel.Title].GetComponent<Text>();
			button = dictionary[SkillItemLabel.Button].GetComponent<Button>();
			DescriptionText = dictionary[SkillItemLabel.Description].GetComponent<Text>();
			LabelText = dictionary[SkillItemLabel.LabelText].GetComponent<Text>();
			SkillIcon = dictionary[SkillItemLabel.SkillIcon].GetComponent<Image>();
			LabelIcon = dictionary[SkillItemLabel.LabelIcon].GetComponent<Image>();
			ButtonTitle = dictionary[SkillItemLabel.ButtonTitle].GetComponent<Text>();
			SkillIcon.sprite = Icon;
		}
	}

	public virtual void SwitchLanguage()
	{
		if (SkillTab != SkillTab.Null)
		{
			DescriptionText.text = GetDescription(0);
		}
	}

	public virtual void AnnulEffect()
	{
	}

	/// <summary>
	/// Throws unless a subclass overrides it.
	/// </summary>
	public virtual bool DoUpdate()
	{
		throw new Exception();
	}

	public virtual void Cool(float amt, bool current = false, bool buff = false)
	{
	}

	public virtual void UpdateStatus()
	{
	}

	protected SkillTab SkillClassParse(string str)
	{
		if (string.IsNullOrEmpty(str))
		{
			return SkillTab.Null;
		}
		// Tab codes run from 1 to 4; any other number throws, and non-numeric text makes int.Parse
		// throw.
		switch (int.Parse(str))
		{
		case 1:
			return SkillTab.Garden;
		case 2:
			return SkillTab.Elf;
		case 3:
			return SkillTab.Magic;
		case 4:
			return SkillTab.Store;
		default:
			throw new Exception();
		}
	}

	protected void UpgradeUnit(ref float target, string fml)
	{
		if (fml.Contains("*"))
		{
			target *= float.Parse(fml.Split('*')[1]);
		}
		else if (fml.Contains("/"))
		{
			target /= float.Parse(fml.Split('/')[1]);
		}
	}

	/// <summary>
	/// Adds percentage points per step to a non-zero target and ignores formulas without "%"; e.g.
	/// "5%" with offset 2 adds 0.1.
	/// </summary>
	protected void UpgradeValue(ref float target, string fml, int offset = 1)
	{
		if (!target.Equal(0f) && fml.Contains("%"))
		{
			target += float.Parse(fml.Replace("%", string.Empty)) / 100f * offset;
		}
	}

	/// <summary>
	/// A "%" formula scales the base value, e.g. base 10, "20%", offset 1 adds 2. A plain number
	/// adds directly, e.g. "3" with offset 2 adds 6.
	/// </summary>
	protected void UpgradeValue(ref float target, float baseValue, string fml, int offset = 1)
	{
		if (target.Equal(0f) || string.IsNullOrEmpty(fml))
		{
			return;
		}
		if (fml.Contains("%"))
		{
			float percent = float.Parse(fml.Replace("%", string.Empty)) / 100f;
			target += offset * baseValue * percent;
		}
		else
		{
			target += float.Parse(fml) * offset;
		}
	}

	protected void UpgradeSkillCdBuff(ref float target, string fml, int offset = 1)
	{
		if (!fml.Contains("%"))
		{
			return;
		}
		float num = float.Parse(fml.Replace("%", string.Empty)) / 100f;
		// Each step closes the given share of the gap to 1; e.g. 0.2 with "50%" and offset 2
		// becomes 0.6 and then 0.8.
		for (int i = 0; i < offset; i++)
		{
			target += (1f - target) * num;
		}
	}

	protected void ValueBuffParse(out float value, out float buff, string str)
	{
		// "25%" yields buff 0.25 and value 0; "40" yields value 40 and buff 0.
		if (str.Contains("%"))
		{
			buff = float.Parse(str.Replace("%", string.Empty)) / 100f;
			value = 0f;
		}
		else
		{
			buff = 0f;
			value = Auxiliary.StringToFloat(str);
		}
	}

	protected virtual string GetDescription(int offset)
	{
		throw new Exception();
	}
}

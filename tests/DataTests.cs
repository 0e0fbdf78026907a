/*
 * Checks that the shipped config bundle loads through the game's readers, and that each reader
 * fails loudly once its table is corrupted. Config rebuilds a fresh hosted world, can edit one
 * table's text with a regex, writes the result to persistent storage and points Bundle.Config at
 * that copy, so every test calls it before touching ConfigManager or Manager. Tables feeds the
 * theory a table name, a reader delegate and the fewest rows the unedited bundle must yield.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using UnityEngine;
using Xunit;

public class DataTests : CoreTest
{
	/// <summary>
	/// Read from disk on every access, so an edit written by an earlier Config call never leaks
	/// into the next call's starting text.
	/// </summary>
	static string ConfigText { get { return File.ReadAllText(Path.Combine(CoreWorld.BundleDir, "HotUpdate", "config")); } }

	/// <summary>The config bundle as shipped, or with the first match of `pattern` after table `table`'s header replaced by `to`.</summary>
	static void Config(string table = null, string pattern = null, string to = null)
	{
		CoreWorld.Fresh();
		CoreWorld.Host();
		string text = ConfigText, file = Path.Combine(Application.persistentDataPath, "config");
		if (table != null)
			text = new Regex(pattern).Replace(text, to, 1, text.IndexOf("@@asset " + table + " "));
		File.WriteAllText(file, text);
		// Loading from the written copy is what makes the readers see the edited text instead of
		// the shipped one.
		Bundle.Config = AssetBundle.LoadFromFile(file);
	}

	public static IEnumerable<object[]> Tables()
	{
		yield return new object[] { "offline_config", (Func<int>)(() => ConfigManager.GetOfflineConfig().Count), 3 };
		yield return new object[] { "visit_config", (Func<int>)(() => ConfigManager.GetVisitConfig().Count), 3 };
		yield return new object[] { "plaza_room_config", (Func<int>)(() => ConfigManager.GetPlazaRoomConfig().Count), 3 };
		yield return new object[] { "award_config", (Func<int>)(() => ConfigManager.GetAwardConfig().Count), 3 };
		yield return new object[] { "iap_config", (Func<int>)(() => ConfigManager.GetIAPConfig().Count), 2 };
		yield return new object[] { "signin_config", (Func<int>)(() => ConfigManager.GetSignConfig().Count), 2 };
		yield return new object[] { "flower_config", (Func<int>)(() => ConfigManager.GetFlowerConfig().Count), 2 };
		yield return new object[] { "lottery_config", (Func<int>)(() => ConfigManager.GetLotteryConfig().Count), 2 };
		yield return new object[] { "achieve_config", (Func<int>)(() => ConfigManager.GetAchieveConfig().Count), 2 };
		yield return new object[] { "dressRoom_config", (Func<int>)(() => ConfigManager.GetDressRoomConfig().Count), 2 };
		yield return new object[] { "skill_config", (Func<int>)(() => ConfigManager.GetSkillConfig().Count), 2 };
		// The cost table has no typed reader, so its size is counted as the child elements of the
		// raw document's root.
		yield return new object[] { "cost_config", (Func<int>)(() => ConfigManager.GetXmlDocument(ResourceLabel.CostConfig).DocumentElement.ChildNodes.Count), 3 };
	}

	[Theory]
	[MemberData(nameof(Tables))]
	public void EachTableLoadsThroughItsReaderAndABrokenOneThrowsThere(string table, Func<int> read, int items)
	{
		Config();
		// Only a lower bound is checked, so adding rows to a table keeps the test passing.
		Assert.InRange(read(), items, int.MaxValue);
		// Opening an item tag inside the first data element leaves the table malformed, and the
		// reader must let the parser's XmlException through instead of swallowing it.
		Config(table, "<data>", "<data><item");
		Assert.Throws<XmlException>(() => read());
	}

	[Fact]
	public void TheSkillTablesBuildPacksAbilitiesSkillsAndBigSkillsByAttributeCountAndAnOddRowStopsTheLoad()
	{
		Config();
		CoreWorld.Languages(Bundle.Config);
		// Registers a bare object under the skill item label so instantiation has a prefab to
		// clone.
		ResourceManager.ObjectDictionary[ResourceLabel.SkillItem] = new GameObject(ResourceLabel.SkillItem);
		Transform[] grids = new[] { CanvasLabel.Fa_Grid, CanvasLabel.Fb_Grid, CanvasLabel.Fc_Grid, CanvasLabel.Fd_Grid }.Select(n => CoreWorld.Node<Transform>(n)).ToArray();
		new GameObject("Manager").AddScript<Manager>().InstantiatePrefabs();
		Assert.IsType<Pack>(Manager.SkillDictionary["Pack1"]);
		Assert.IsType<Ability>(Manager.SkillDictionary["Ability1"]);
		Assert.IsType<Skill>(Manager.SkillDictionary["Skill1"]);
		Assert.IsType<BigSkill>(Manager.SkillDictionary["Skill7"]);
		// The list must already be ordered by ItemIndex when instantiation finishes.
		Assert.Equal(Manager.SkillList.OrderBy(s => s.ItemIndex), Manager.SkillList);
		// Maps each tab's ordinal through the index array to one of the four grids, held in Fa,
		// Fb, Fc, Fd order; skills whose tab is SkillTab.Null have no grid and are left out.
		Assert.All(Manager.SkillList.Where(s => s.SkillTab != SkillTab.Null), s => Assert.Same(grids[new[] { 3, -1, 2, 1, 0 }[(int)s.SkillTab]], s.SkillItem.parent));

		// Deletes the last attribute of the first self-closing element after the skill table's
		// header, leaving one row with one attribute fewer than the rest.
		Config("skill_config", " \\w+=\"[^\"]*\"/>", "/>");
		Exception e = Assert.Throws<Exception>(() => new GameObject("Manager").AddScript<Manager>().InstantiatePrefabs());
		Assert.Equal("33", e.Message);
	}

	[Fact]
	public void TheDefaultSaveHoldsEveryValueTheGameReadsAtTheLastUpgradeStep()
	{
		Config();
		Bundle.Defaul = CoreWorld.Bundle("default");
		PlayerPrefs.SetString("Player_Config", Bundle.Defaul.LoadAsset<TextAsset>("PlayerConfig").text);
		XmlDocument upgraded = new XmlDocument();
		upgraded.LoadXml(ConfigManager.ConfigDocument.OuterXml);
		// Running the last upgrade step over a copy of the loaded save must change nothing, which
		// shows the shipped default already holds every value that step would add.
		ConfigManager.UpdateConfigDocument(44, upgraded, ConfigManager.DefaultConfigDocument);
		Assert.Equal(ConfigManager.ConfigDocument.OuterXml, upgraded.OuterXml);
		Initializer.Inited = true;
		ConfigManager.SaveConfigDocument();
		// These counts pin how many dress, achievement and skill entries the default save yields
		// once it has been saved.
		Assert.Equal(12, ConfigManager.GetDressData().Count);
		Assert.Equal(15, ConfigManager.GetAchieveValues().Count);
		Assert.Equal(13, ConfigManager.GetSkillList().Count);
	}
}

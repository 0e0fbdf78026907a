/*
 * Drives the shared dialogs and the settings and debug panels through their button listeners in a
 * booted play world, then checks scales, alphas, texts and player prefs. Buttons are pressed with
 * onClick.Invoke, which calls listeners directly, and the host clock is advanced with Host.RunFor
 * or PlayWorld.Wait so tweens can finish before each assertion. Each test starts from
 * CoreWorld.Fresh or PlayWorld.Boot, so the static managers it reads begin clean.
 */
using System.Linq;
using EngineHost;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CoreDialogTests : PlayTest
{
	/// <summary>
	/// Reads the CanvasGroup alpha of a named node: 1 once a fade-in has finished and 0 once a
	/// fade-out has finished.
	/// </summary>
	static float Alpha(string name) { return ResourceManager.Get<CanvasGroup>(name).alpha; }

	[Fact]
	public void TheBubbleOpensWithOnlyTheGivenPartsAndItsButtonsCloseItAndRunTheActions()
	{
		CoreWorld.Fresh();
		// AudioOn is set to 0 before LoadPrefs so the bubble's clicks play no clip; AnimManager
		// has to exist before Show because the open and close scale tweens run through it.
		PlayerPrefs.SetInt("AudioOn", 0);
		AudioManager.LoadPrefs();
		new GameObject("AnimManager").AddScript<AnimManager>();
		CoreWorld.Bubble();
		Transform box = ResourceManager.Get(CanvasLabel.K_Bubble0);
		int confirmed = 0, cancelled = 0;
		// A title and a cancel action are passed, so Tit and Cancel are shown; the two nulls leave
		// NotifyLab and Icon hidden, which the assertion below checks in that order.
		Bubble.Show("Quit?", "See you soon", null, null, () => confirmed++, () => cancelled++);
		// A 0.3 s wait lets the open tween reach full scale; the same wait after Confirm lets the
		// close tween reach zero.
		Host.RunFor(0.3f);
		Assert.Equal(Vector3.one, box.localScale);
		Assert.Equal(new[] { true, true, false, false }, new Component[] { Bubble.Tit, Bubble.Cancel, Bubble.NotifyLab, Bubble.Icon }.Select(c => c.gameObject.activeSelf));
		Assert.Equal("See you soon", Bubble.Lab.text);
		Bubble.Confirm.onClick.Invoke();
		Host.RunFor(0.3f);
		Assert.Equal(Vector3.zero, box.localScale);
		Assert.Equal(1, confirmed);

		// With no cancel action the cancel button stays hidden, and with no confirm action the
		// click leaves both counters at 1 and 0.
		Bubble.Show(null, "Saved");
		Assert.False(Bubble.Cancel.gameObject.activeSelf);
		Bubble.Confirm.onClick.Invoke();
		Assert.Equal(new[] { 1, 0 }, new[] { confirmed, cancelled });
	}

	[Fact]
	public void HandlersOpenTheToastAndTheSourcesAlertAndTheGardenInfoBoxKeepsItsLatestLinesForTheirTime()
	{
		PlayWorld.Boot();
		ResourceManager.Get(CanvasLabel.AI_BK).localScale = Vector3.zero;
		Object.DestroyImmediate(ResourceManager.Get<CanvasGroup>(CanvasLabel.X_Info));
		PlayWorld.Economy();
		// The dress room button shows the toast with that button's own label text; it is fully
		// opaque at 0.5 s and has faded to 0 by 2 s.
		ResourceManager.Get<Button>(CanvasLabel.C_DressRoom).onClick.Invoke();
		Host.RunFor(0.5f);
		Assert.Equal((Language.GetStr(LanguageLabel.UI__C_DressRoom), 1f), (Toast.Text.text, Alpha(CanvasLabel.O_Toast)));
		Host.RunFor(1.5f);
		Assert.Equal(0f, Alpha(CanvasLabel.O_Toast));

		string[] sources = { "Ability3Icon", "Ability5Icon", "Skill1Icon", "Skill7Icon", "Pack1Icon" };
		// The bubble label begins with the IncreaseSource string up to its TransferLabel.Value
		// placeholder, followed by the first added name as an inline icon code.
		Manager.ExtraPersonSourceSpritesName.AddRange(sources);
		ResourceManager.Get<Button>(CanvasLabel.F_PersonBtn).onClick.Invoke();
		Assert.Equal(Language.GetStr(LanguageLabel.UI__F_PersonBtn0), Bubble.Tit.text);
		Assert.StartsWith(Language.GetStr(LanguageLabel.UI__F_IncreaseSource).Split(TransferLabel.Value)[0] + "<(Ability3Icon)> ", Bubble.Lab1.text);
		// The link opens the alert panel, which builds one grid child per sprite name in the order
		// they were added; confirming closes the panel and removes those children.
		Bubble.LinkButton.onClick.Invoke();
		Host.RunFor(0.3f);
		Transform grid = ResourceManager.Get(CanvasLabel.AI_Grid);
		Assert.True(AlertPanel.Root.gameObject.activeSelf);
		Assert.Equal(Vector3.one, AlertPanel.BK.localScale);
		Assert.Equal(sources, Enumerable.Range(0, grid.childCount).Select(i => grid.GetChild(i).GetComponent<Image>().sprite.name));
		AlertPanel.ComfirmButton.onClick.Invoke();
		Host.RunFor(0.3f);
		Assert.False(AlertPanel.Root.gameObject.activeSelf);
		Assert.Equal(0, grid.childCount);

		// This line has infinite time and sits in a separate box, so the garden box's expiry below
		// must leave it alone.
		InfoBoxManager.PlazaRoomInfoBox.Display("Ann: hello", float.PositiveInfinity, Color.red, null);
		InfoBoxManager.InfoBox box = InfoBoxManager.GardenInfoBox;
		for (int i = 1; i <= 5; i++)
		{
			box.Display("line " + i, 10f, Color.white, Lib.Atlas);
			PlayWorld.Wait(1f);
		}
		Transform info = ResourceManager.Get(CanvasLabel.C_Info);
		Assert.Equal(new[] { "line 2", "line 3", "line 4", "line 5" }, box.TextList.Select(t => t.Text.text));
		Assert.Equal(box.TextList.Select(t => t.Text.transform), Enumerable.Range(0, info.childCount).Select(i => info.GetChild(i)).Where(t => t.gameObject.activeSelf));
		Assert.Equal(0.9f, Alpha(CanvasLabel.C_Info));
		// Ten seconds later the panel alpha is 0 but the four lines are still held; after 35 s
		// more every line is gone and the child nodes are deactivated, not destroyed.
		PlayWorld.Wait(10f);
		Assert.Equal((0f, 4), (Alpha(CanvasLabel.C_Info), box.TextList.Count));
		PlayWorld.Wait(35f);
		Assert.Empty(box.TextList);
		Assert.DoesNotContain(Enumerable.Range(0, info.childCount), i => info.GetChild(i).gameObject.activeSelf);

		Assert.Equal("Ann: hello", Assert.Single(InfoBoxManager.PlazaRoomInfoBox.TextList).Text.text);
	}
}

public class CoreSettingsTests : PlayTest
{
	static void Press(string name) { ResourceManager.Get<Button>(name).onClick.Invoke(); }

	static float Alpha(string name) { return ResourceManager.Get<CanvasGroup>(name).alpha; }

	[Fact]
	public void SettingsButtonsSwitchSoundMusicAndLanguageShowCreditsLogTheEditorsShareFailureReportRefuseTheOwnIdAndReset()
	{
		PlayWorld.Boot();
		PlayWorld.Economy();
		Press(CanvasLabel.C_Setting);
		Host.RunFor(0.3f);
		Assert.Equal((1f, 0f), (Alpha(CanvasLabel.L_Setting), Alpha(CanvasLabel.C_Main)));
		// No login has run, so both the user label and HttpManager.ID keep the value "Default".
		Assert.Equal(("Default", "Default"), (ResourceManager.Get<Text>(CanvasLabel.L_UserLab).text, HttpManager.ID));

		// Sound and music start on, so one press of each switch writes 0 to its player pref.
		Press(CanvasLabel.L_AudioBtn);
		Press(CanvasLabel.L_MusicBtn);
		Assert.Equal((0, 0), (PlayerPrefs.GetInt("AudioOn", -1), PlayerPrefs.GetInt("MusicOn", -1)));
		Press(CanvasLabel.L_TraChi);
		Assert.Equal(CurrentLanguage.ChineseTraditional, LanguageManager.CurrentLanguage);
		// The chosen language's button is made non-interactable and the other two stay pressable.
		Assert.Equal(new[] { false, true, true }, new[] { CanvasLabel.L_TraChi, CanvasLabel.L_SimChi, CanvasLabel.L_English }.Select(n => ResourceManager.Get<Button>(n).interactable));
		Assert.Equal(Language.GetStr(LanguageLabel.UI__L_Tit), ResourceManager.Get<Text>(CanvasLabel.L_Tit).text);
		Press(CanvasLabel.L_English);

		Press(CanvasLabel.L_CreditsBtn);
		Host.RunFor(1f);
		Assert.Equal((1f, 1f), (Alpha(CanvasLabel.Lc_CreditsMask), Alpha(CanvasLabel.Lc_CreditsContent)));
		Press(CanvasLabel.Lc_CreditsMask);
		Host.RunFor(0.3f);
		Assert.Equal(0f, Alpha(CanvasLabel.Lc_CreditsContent));
		// A second opening of the credits closes by itself: the content is still shown at 9.6 s
		// and hidden 1 s later.
		Press(CanvasLabel.L_CreditsBtn);
		PlayWorld.Wait(9.6f);
		Assert.Equal(1f, Alpha(CanvasLabel.Lc_CreditsContent));
		PlayWorld.Wait(1f);
		Assert.Equal(0f, Alpha(CanvasLabel.Lc_CreditsContent));

		Assert.False(ResourceManager.Get<Button>(CanvasLabel.L_ShareBtn).interactable);
		// Invoke runs the listener even though the button is not interactable, and the test
		// expects the resulting exception text in E_ScrrLab.
		Press(CanvasLabel.L_ShareBtn);
		Assert.Contains("NullReferenceException", ResourceManager.Get<Text>(CanvasLabel.E_ScrrLab).text);

		Press(CanvasLabel.L_ReportBtn);
		Host.RunFor(0.3f);
		Assert.Equal(1f, Alpha(CanvasLabel.Lb_Info));
		Press(CanvasLabel.Lb_Confirm);
		Assert.Equal(Language.GetStr(LanguageLabel.UI__Lb_Send3), Bubble.Lab.text);
		Press(CanvasLabel.L_ChangeBtn);
		ResourceManager.Get<InputField>(CanvasLabel.La_InputField).text = HttpManager.ID;
		Press(CanvasLabel.La_Confirm);
		Assert.Equal(Language.GetStr(LanguageLabel.Common__IdenticalID), Bubble.Lab.text);

		Press(CanvasLabel.L_ResetBtn);
		Assert.Equal(Language.GetStr(LanguageLabel.UI__L_ResetLab1), Bubble.Lab.text);
		// The first confirm resets the save to ConfigReplayVersion and flags an upload; the second
		// bubble, shown a few frames later, requests quit, and the flag is cleared because it is
		// static.
		Bubble.Confirm.onClick.Invoke();
		Assert.Equal(ConfigManager.ConfigReplayVersion, ConfigManager.GetIntFormConfig(PlayerConfigLabel.Version));
		Assert.True(Manager.UploadConfigFlag);
		Host.Run(3);
		Bubble.Confirm.onClick.Invoke();
		Assert.True(Application.QuitRequested);
		Application.QuitRequested = false;
		Press(CanvasLabel.L_Confirm);
		Host.RunFor(0.6f);
		Assert.Equal((0f, 1f), (Alpha(CanvasLabel.L_Setting), Alpha(CanvasLabel.C_Main)));
	}

	[Fact]
	public void DebugPanelButtonsToggleItAndMakePaymentsFreeUnlockASlotReopenSignInClearTheCooldownAndSetScoreTimeAndFrameRate()
	{
		PlayWorld.Boot();
		PlayWorld.Economy();
		// The debug group starts shown, so the first press hides it and switches the label text;
		// the second press shows it again.
		Press(CanvasLabel.E_ShowBtn);
		Assert.Equal((false, false, "显示"), (ResourceManager.Get(CanvasLabel.E_Group).gameObject.activeSelf, ResourceManager.Get(CanvasLabel.Ea_Central).gameObject.activeSelf, ResourceManager.Get<Text>(CanvasLabel.E_ShowLab).text));
		Press(CanvasLabel.E_ShowBtn);
		Press(CanvasLabel.E_CentralBtn);
		Assert.Equal((true, true, "隐藏"), (ResourceManager.Get(CanvasLabel.E_Group).gameObject.activeSelf, ResourceManager.Get(CanvasLabel.Ea_Central).gameObject.activeSelf, ResourceManager.Get<Text>(CanvasLabel.E_ShowLab).text));

		Press(CanvasLabel.Ea_Free);
		double coin = Manager.Coin;
		((Ability)Manager.SkillDictionary["Ability1"]).button.onClick.Invoke();
		Press(CanvasLabel.Fe_Btn);
		Assert.Equal((1, coin), (Manager.GardenLevel, Manager.Coin));
		int slots = GardenManager.TotalSlot;
		Press(CanvasLabel.Ea_Unlock);
		Assert.Equal(slots + 1, GardenManager.TotalSlot);
		Press(CanvasLabel.Ea_Lottery);
		Host.RunFor(1f);
		Assert.Equal((7, new System.DateTime(2017, 2, 3), 1f), (SignManager.SignIndex, SignManager.LastSignTime, Alpha(CanvasLabel.B_SignIn)));
		Manager.MinigameCDTimer = 100;
		Manager.UploadConfigTimer = 30;
		int rate = Application.targetFrameRate;
		// The frame-rate buttons step by one, so +1 +1 −1 leaves the rate one above its start; the
		// rate is then restored because it is global.
		foreach (string button in new[] { CanvasLabel.Ea_Cool, CanvasLabel.Ea_Send, CanvasLabel.Ea_Score, CanvasLabel.Ea_End, CanvasLabel.Ea_IncreaseFR, CanvasLabel.Ea_IncreaseFR, CanvasLabel.Ea_DecreaseFR })
			Press(button);
		Assert.Equal((0f, 0f, 1000, 45f, rate + 1), (Manager.MinigameCDTimer, Manager.UploadConfigTimer, MiniGameManager.Score, MiniGameManager.GameTimer, Application.targetFrameRate));
		Application.targetFrameRate = rate;
		Press(CanvasLabel.Ea_Close);
		Assert.False(ResourceManager.Get(CanvasLabel.Ea_Central).gameObject.activeSelf);
	}
}

/*
 * Runs one scenario with frames advanced by Host: a 0.25s CanvasGroup fade up and back down that
 * counts finish events, then a 0.5s count from 0 to 100 shown in the panel's Text.
 */
using UnityEngine;
using UnityEngine.UI;
using EngineHost;
using Xunit;

public class TweenTests
{
	[Fact]
	public void AnimManagerDrivesTweensForwardBackwardAndToTheirFinishEvents()
	{
		GameWorld.Fresh();
		// The manager is created before any tween exists.
		new GameObject("AnimManager").AddScript<AnimManager>();
		GameObject panel = new GameObject("Panel");
		CanvasGroup group = panel.AddComponent<CanvasGroup>();
		Text label = panel.AddComponent<Text>();
		group.alpha = 0f;
		TweenCG fade = panel.transform.CreateTweenCG(0f, 1f, 0.25f);
		int forward = 0, backward = 0;
		fade.OnForwardFinish += () => forward++;
		fade.OnBackwardFinish += () => backward++;

		fade.StartForward();
		Host.Frame();
		Assert.InRange(group.alpha, 0.01f, 0.99f);
		Host.Run(20);
		Assert.Equal(1f, group.alpha);
		Assert.Equal(1, forward);

		fade.StartBackward();
		Host.Run(30);
		Assert.Equal(0f, group.alpha);
		Assert.Equal(1, backward);
		// Finishing backward leaves the panel inactive, so it is reactivated at 42 before the
		// count.
		Assert.False(panel.activeSelf);
		fade.StartForward();
		Host.Run(3);
		// A pause partway through, then StartForward again, must still end at full alpha.
		fade.Pause();
		fade.StartForward();
		Host.Run(30);
		Assert.Equal(1f, group.alpha);

		panel.SetActive(true);
		TweenNumber count = panel.transform.CreateTweenNumber(0, 100, 0.5f);
		int counted = 0;
		count.OnForwardFinish += () => counted++;
		panel.transform.TweenReForNumber();
		Host.Run(10);
		// Parsing as int asserts the Text holds whole numbers midway.
		int midway = int.Parse(label.text);
		Assert.InRange(midway, 1, 99);
		Host.Run(40);
		Assert.Equal("100", label.text);
		Assert.Equal(1, counted);
	}
}

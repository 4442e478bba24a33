/*
 * Checks that the intro level hands over to Main while its progress slider moves, and that the
 * Main, Menu and Test levels start and run two seconds with no errors or exceptions in the output.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
	static void NoErrors(string output)
	{
		Assert.DoesNotContain("ERROR", output);
		Assert.DoesNotContain("Exception", output);
	}

	[Fact]
	public void Intro_slider_follows_the_load_of_Main_which_replaces_it() => Fresh.Run(() =>
	{
		var run = new Run();
		var slider = GameObject.Find("Progress").GetComponent<UISlider>();
		var seen = new System.Collections.Generic.List<float>();
		// The slider is sampled on each frame until Intro disappears. The bool test on slider
		// skips frames after the slider is destroyed.
		while (GameObject.Find("Intro") != null) { Engine.Frame(); if (slider) seen.Add(slider.sliderValue); }
		Assert.Contains(seen, v => v > 0 && v < 1);
		Assert.NotNull(GameObject.Find("Database"));
		run.Do("wait 1");
		NoErrors(run.Out.ToString());
	});

	[Theory]
	[InlineData("Main")]
	[InlineData("Menu")]
	[InlineData("Test")]
	public void Level_starts_and_settles(string level) => Fresh.Run(l =>
	{
		var run = new Run(l);
		run.Do("wait 2");
		NoErrors(run.Out.ToString());
	}, level);
}

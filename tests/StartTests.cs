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
	public void Intro_follows_the_load_and_Main_loads_the_skeleton_by_itself() => Fresh.Run(() =>
	{
		var run = new Run();
		var slider = GameObject.Find("Progress").GetComponent<UISlider>();
		var seen = new System.Collections.Generic.List<float>();
		while (GameObject.Find("Intro") != null) { Engine.Frame(); if (slider) seen.Add(slider.sliderValue); }
		Assert.Contains(seen, v => v > 0 && v < 1);
		run.Do("wait 1");
		NoErrors(run.Out.ToString());
		Assert.Null(GameObject.Find("Intro"));
		Assert.True(DB.IsSystemLoaded("Skeletal System"));
		var look = run.Look();
		Assert.Contains("label Sidepanel/HierarchyTab/Panel/ElementsGrid/_1$Skeletal System/HLabel: Skeletal System", look);
		Assert.Contains("label Sidepanel/HierarchyTab/Panel/ElementsGrid/_2$Muscular System/HLabel: [PRO] Muscular System", look);
		Assert.Contains("part Cranium: Diffuse", look);
		Assert.Contains("camera at (0.0, 3.4, -12.0) looking at (0.0, 3.4, 0.0)", look);
	});

	[Theory]
	[InlineData("Menu")]
	[InlineData("Test")]
	public void Level_starts_and_settles(string level) => Fresh.Run(l =>
	{
		var run = new Run(l);
		run.Do("wait 2");
		NoErrors(run.Out.ToString());
	}, level);
}

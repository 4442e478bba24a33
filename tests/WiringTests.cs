/*
 * Drives scenes through scripted input commands inside Fresh.Run, then checks search-field text,
 * the prepare progress label and the hover log.
 */
using UnityEngine;
using Xunit;

/// <summary>Parts that are heard, registered or started under the right name.</summary>
public class WiringTests
{
	[Fact]
	public void Reset_puts_both_search_fields_back_to_their_placeholder() => Fresh.Run(() =>
	{
		var run = new Run("Main");
		run.Do("click _1$Skeletal System/HLabel", "click _0$Search/Input", "type Fem", "click Search/Input");
		var panelSearch = GameObject.Find("Search").GetComponentInChildren<UIInput>();
		// After typing, clicking back into the panel input leaves it empty, so the later
		// placeholder shows the reset wrote it.
		Assert.Equal("", panelSearch.text);
		run.Do("click ResetButton", "tap Mandible");
		Assert.Equal("Search...", GameObject.Find("_0$Search").GetComponentInChildren<UIInput>().text);
		Assert.Equal("Type here...", panelSearch.text);
	});

	[Fact]
	public void Enabling_PrepareObject_shows_the_static_progress_then_clears_it() => Fresh.Run(() =>
	{
		new Run("Main");
		var label = GameObject.Find("StaticProgress").GetComponentInChildren<UILabel>();
		var prepare = GameObject.Find("PrepareModel");
		prepare.SetActive(false);
		// Deactivating first makes this a real enable, so its enable handling runs again.
		prepare.SetActive(true);
		Assert.Equal("Please wait...preparing model...", label.text);
		// 0.2 seconds of engine time must be enough for the label to clear.
		Engine.Run(0.2f);
		Assert.Equal("", label.text);
	});

	[Fact]
	public void Mouse_over_a_part_logs_it() => Fresh.Run(() =>
	{
		var run = new Run("Test");
		Assert.Contains("hover: Cranium", run.Do("mouse Cranium", "wait 2"));
		Assert.Contains("hover: nothing", run.Do("mouse 5 5"));
	});
}

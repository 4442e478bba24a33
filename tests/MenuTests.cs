/*
 * Tests cover the Menu scene's panels, its stored choices and its name input, and also the editor
 * tools, a visibility script, Countdown and Singleton, in the Main, Test and Menu scenes. The
 * restore test makes two program runs share one preferences file, so the second run starts from
 * whatever the first left in it.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The menu, the player's name, the editor tools and the small scripts.</summary>
public class MenuTests
{
	[Fact]
	public void Menu_buttons_turn_the_panels_and_Back_returns() => Fresh.Run(() =>
	{
		var run = new Run("Menu");
		string look = run.Do("click MainPanel/Options", "look");
		// Options plays the panels' rotate animations one way, and Back plays them the other way.
		Assert.Equal(new[] { "animation MainPanelHolder: MenuRotateHide", "animation OptionsHolder: MenuRotateShow" }, Run.Lines(look, "animation"));
		look = run.Do("click OptionsPanel/Back", "look");
		Assert.Equal(new[] { "animation MainPanelHolder: MenuRotateShow", "animation OptionsHolder: MenuRotateHide" }, Run.Lines(look, "animation"));
	});

	[Fact]
	public void Menu_choices_are_saved_and_restored_at_the_next_start()
	{
		// Made outside both runs and passed in as data, since a Fresh.Run body must capture
		// nothing.
		string prefs = Path.GetTempFileName();
		Fresh.Run(p =>
		{
			var run = new Run("--prefs", p, "Menu");
			// Sounds reads True as text, even though the new temporary preferences file is empty.
			Assert.Equal("True", PlayerPrefs.GetString("Sounds Enabled"));
			run.Do("choose Graphics = Fastest", "choose Difficulty = Hard", "quit");
		}, prefs);
		Fresh.Run(p =>
		{
			var run = new Run("--prefs", p, "Menu");
			var look = run.Look();
			Assert.Contains("popup OptionsHolder/OptionsPanel/Graphics: Fastest", look);
			Assert.Contains("popup OptionsHolder/OptionsPanel/Difficulty: Hard", look);
			Assert.Contains("checkbox OptionsHolder/OptionsPanel/Sounds: on", look);
			run.Do("click Sounds");
			Assert.Equal("False", PlayerPrefs.GetString("Sounds Enabled"));
		}, prefs);
	}

	[Fact]
	public void A_new_name_is_saved_and_told_in_the_message() => Fresh.Run(() =>
	{
		var run = new Run("Menu");
		Assert.Contains("label MainPanelHolder/MainPanel/NameInput/Label: Player", run.Look());
		// The typed \n acts as Enter, which commits Alice to the preferences and to
		// PlayerControl.Name.
		run.Do("click NameInput", "type Alice\\n");
		Assert.Equal("Alice", PlayerPrefs.GetString("Player Name"));
		Assert.Equal("Alice", PlayerControl.Name);
		Assert.Contains("label Message/Text: Name change to: Alice", run.Look());
		run.Do("click Message/OK");
		Assert.DoesNotContain("Name change", run.Look());
		// Entering an empty name brings no message.
		run.Do("click NameInput", "type \\n");
		Assert.DoesNotContain("Name change", run.Look());
	});

	[Fact]
	public void Editor_tools_tag_the_groups_remove_colliders_and_turn_renderers_off() => Fresh.Run(() =>
	{
		var run = new Run("Main");
		// Each editor tool runs when OnDrawGizmosSelected is sent to its object.
		run.Do("send ChangeTags OnDrawGizmosSelected", "send RemoveColliders OnDrawGizmosSelected", "send TurnOffRenderers OnDrawGizmosSelected");
		Assert.Equal("Skeletal System Group", GameObject.Find("Test Model").tag);
		Assert.Equal("Skeletal System Group", GameObject.Find("Test Group").tag);
		var part = GameObject.Find("Test Part 1");
		Assert.Equal("Skeletal System", part.tag);
		Assert.Null(part.GetComponent<MeshCollider>());
		Assert.False(part.renderer.enabled);
	});

	[Fact]
	public void VisibilityTest_turns_the_renderer_off_when_it_leaves_the_view() => Fresh.Run(() =>
	{
		new Run("Test");
		var part = GameObject.Find("Test Part 1");
		var orbit = GameObject.Find("Main Camera").GetComponent<TBDragOrbit>();
		// At yaw 180 the part stays in view. At yaw 0 it is out of view, and after 0.1 seconds its
		// renderer is off.
		orbit.IdealYaw = 180;
		Engine.Run(0.1f);
		Assert.True(part.renderer.enabled);
		orbit.IdealYaw = 0;
		Engine.Run(0.1f);
		Assert.False(part.renderer.enabled);
	});

	[Fact]
	public void Demo_countdown_reports_progress_and_finishes() => Fresh.Run(() =>
	{
		// Ten simulated seconds take the demo countdown past the halfway report and to its end.
		var output = new Run("Test").Do("wait 10");
		Assert.Contains("progress report: 0.5\n", output);
		Assert.Contains("OnFinished", output);
	});

	[Fact]
	public void Countdown_reports_each_step_once_then_finishes_and_goes() => Fresh.Run(() =>
	{
		new Run("Menu");
		var go = new GameObject("Counter");
		var reports = new List<float>();
		int finished = 0;
		// The one-second countdown finishes (adding 10) within the first 1.1 seconds. The
		// two-second one reports at 0.7 and 1.4 seconds, each divided by its length of 2, giving
		// 0.35 and 0.7. It ends at 2 seconds, before a third report, and brings the sum to 11.
		go.AddComponent<Countdown>().StartCountdown(2, () => finished++, 0.7f, reports.Add);
		go.AddComponent<Countdown>().StartCountdown(1, () => finished += 10);
		Engine.Run(1.1f);
		Assert.Equal(10, finished);
		Engine.Run(1.1f);
		Assert.Equal(new[] { 0.7f / 2, 0.7f * 2 / 2 }, reports);
		Assert.Equal(11, finished);
		// Both Countdown components are removed once they finish.
		Assert.Null(go.GetComponent<Countdown>());
	});

	[Fact]
	public void Singleton_makes_its_object_once() => Fresh.Run(() =>
	{
		new Run("Menu");
		var first = Singleton.Instance;
		Assert.Same(first, Singleton.Instance);
		// Two reads of Instance leave exactly one object named Singleton.
		Assert.Single(GameObject.FindGameObjectsWithTag("Untagged"), o => o.name == "Singleton");
	});
}

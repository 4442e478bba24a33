/*
 * Covers body systems in Main: how the side panel lists them, loading by label, button or tool,
 * the progress bar, the Go Pro and load-count dialogs, and unloading. Element finds a system's row
 * in ElementsGrid by the "$" suffix of the row's parent name. Dialog also finds inactive dialogs.
 * Loaded asserts everything a fully loaded system must show. Each flow ends by checking
 * DB.systemsLoaded against the number of systems it expects loaded.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Systems: start, load, Go Pro, load-count warning, unload.</summary>
public class SystemsTests
{
	/// <summary>The HButton or HLabel of a system in the side panel's hierarchy.</summary>
	static GameObject Element(string system, string child)
	{
		// First throws when no row matches, so a missing system fails the test at once.
		return GameObject.Find("ElementsGrid").GetComponentsInChildren<Transform>()
			.First(t => t.name == child && t.parent.name.EndsWith("$" + system)).gameObject;
	}

	/// <summary>A dialog, active or not.</summary>
	static GameObject Dialog(string name)
	{
		// Passing true includes inactive children, which GameObject.Find would skip.
		return GameObject.Find("Dialogs").GetComponentsInChildren<Transform>(true).First(t => t.name == name).gameObject;
	}

	static string Sprite(string system) { return Element(system, "HButton").GetComponent<UISprite>().spriteName; }

	/// <summary>Parts in DB as Solid, with colliders, under the root holder.</summary>
	static void Loaded(string system)
	{
		// The DB flags, a Solid state and a collider on every part, placement directly under the
		// root holder and the Solid sprite must all hold together.
		Assert.True(DB.IsSystemLoaded(system) && DB.IsSystemVisible(system) && DB.IsSystemProcessed(system));
		var parts = GameObject.Find(system).GetComponentsInChildren<Renderer>();
		Assert.NotEmpty(parts);
		foreach (var r in parts)
		{
			Assert.Equal(OState.Solid, DB.GetObjectState(r.transform));
			Assert.NotNull(r.collider);
		}
		Assert.Same(DB.GetSystemRoot().transform, GameObject.Find(system).transform.parent);
		Assert.Equal("SolidState", Sprite(system));
	}

	[Fact]
	public void Main_lists_the_eight_systems_marking_those_the_build_lacks() => Fresh.Run(() =>
	{
		new Run("Main");
		var available = GAME.GetBuildType().GetAvailableSystems();
		Assert.Equal(8, DB.GetSystemCount());
		for (int i = 0; i < 8; i++)
		{
			string s = DB.GetSystemName(i);
			// Systems missing from the build carry a "[PRO] " prefix, and only the first system
			// starts as Solid.
			Assert.Equal((available.Contains(s) ? "" : "[PRO] ") + s, Element(s, "HLabel").GetComponent<UILabel>().text);
			Assert.Equal(i == 0 ? "SolidState" : "HiddenState", Sprite(s));
		}
		Loaded("Skeletal System");
		Assert.Equal(1, DB.systemsLoaded);
	});

	[Theory]
	[InlineData("HLabel")]
	[InlineData("HButton")]
	[InlineData("load1")]
	public void A_click_loads_a_system_while_the_progress_bar_shows_counts_and_hides(string button) => Fresh.Run(b =>
	{
		var run = new Run("Main");
		// Clicking the loaded skeletal system's button first unloads it, as the next assertion
		// confirms, so the chosen control can load it again.
		run.Do("click ElementsGrid/_1$Skeletal System/HButton", "click ToolsButton");
		Assert.False(DB.IsSystemLoaded("Skeletal System"));
		var bar = GameObject.Find("Dynamic");
		var slider = bar.GetComponentInChildren<UISlider>();
		UICamera.Click(b == "load1" ? GameObject.Find("load1") : Element("Skeletal System", b));
		var shown = new List<float>();
		// Fifty frames are stepped, and the slider is sampled only while the bar is off its hidden
		// x of -1000.
		for (int i = 0; i < 50; i++)
		{
			Engine.Frame();
			if (bar.transform.position.x != -1000) shown.Add(slider.sliderValue);
		}
		Assert.Equal(-1000, bar.transform.position.x);
		Assert.Contains(shown, v => v > 0 && v < 1);
		// The last sample must be a full 1, so the bar reaches the end before it hides.
		Assert.Equal(1, shown.Last());
		Engine.Run(0.5f);
		Loaded("Skeletal System");
		Assert.Equal(1, DB.systemsLoaded);
	}, button);

	[Fact]
	public void On_a_mobile_platform_the_load_makes_each_part_solid_at_once() => Fresh.Run(() =>
	{
		var run = new Run("--platform", "Android", "Main");
		var changed = new List<GameObject>();
		// Each state change is recorded. Duplicates are dropped, so each part of the new system
		// must appear at least once.
		Messenger<GameObject>.AddListener("ObjectStateChange", go => changed.Add(go));
		string output = run.Do("click ElementsGrid/_2$Muscular System/HLabel");
		Loaded("Muscular System");
		var parts = GameObject.Find("Muscular System").GetComponentsInChildren<Renderer>().Select(r => r.gameObject);
		Assert.Equal(parts.OrderBy(p => p.name), changed.Distinct().OrderBy(p => p.name));
		Assert.Equal("Loading...Please Wait", GameObject.Find("Dynamic").GetComponentInChildren<UILabel>().text);
		Assert.DoesNotContain("System does not have colliders!", output);
		Assert.Equal(2, DB.systemsLoaded);
	});

	[Fact]
	public void A_system_the_build_lacks_shows_Go_Pro_whose_YES_opens_the_pro_URL_and_NO_closes() => Fresh.Run(() =>
	{
		// The web build has only the Skeletal System, built free or pro.
		var run = new Run("--platform", "WindowsWebPlayer", "Main");
		var dialog = Dialog("GoPro");
		run.Do("click ElementsGrid/_2$Muscular System/HLabel");
		Assert.True(dialog.activeInHierarchy);
		// A shown dialog sits at x 2 and a hidden one at -1000.
		Assert.Equal(2, dialog.transform.localPosition.x);
		Assert.Contains("OpenURL " + GAME.GetBuildType().GetProURL(), run.Do("click GoPro/YES"));
		Assert.False(dialog.activeInHierarchy);
		// The load tool reopens the same dialog. NO closes it without any URL, and nothing starts
		// loading.
		run.Do("click ToolsButton", "click load");
		Assert.Equal(2, dialog.transform.localPosition.x);
		Assert.DoesNotContain("OpenURL", run.Do("click GoPro/NO"));
		Assert.False(dialog.activeInHierarchy);
		Assert.Equal(-1000, dialog.transform.localPosition.x);
		Assert.False(DB.IsSystemLoaded("Muscular System") || DB.IsSystemLoading("Muscular System"));
		Assert.Equal(1, DB.systemsLoaded);
	});

	[Fact]
	public void More_than_three_systems_show_the_warning_each_time_and_OK_hides_it() => Fresh.Run(() =>
	{
		var run = new Run("--platform", "NaCl", "Main");
		var warning = Dialog("SystemsWarning");
		// Two more systems stay quiet. The fourth loaded system shows the warning, and the fifth
		// shows it again.
		run.Do("click _2$Muscular System/HLabel", "click _3$Urinary System/HLabel");
		Assert.False(warning.activeInHierarchy);
		run.Do("click _4$Reproductive System/HLabel");
		Assert.True(warning.activeInHierarchy);
		Assert.Equal(2, warning.transform.localPosition.x);
		run.Do("click SystemsWarning/OK");
		Assert.False(warning.activeInHierarchy);
		Assert.Equal(-1000, warning.transform.localPosition.x);
		run.Do("click _5$Digestive System/HButton");
		Assert.Equal(2, warning.transform.localPosition.x);
		Assert.Equal(5, DB.systemsLoaded);
	});

	[Fact]
	public void Unloading_a_system_clears_it_and_its_selection_and_it_loads_again() => Fresh.Run(() =>
	{
		var run = new Run("Main");
		run.Do("click InfoWindow/TouchInfo/Close", "tap Cranium", "click StateButton");
		var cranium = GameObject.Find("Cranium");
		Assert.Same(cranium, OSelection.currentSelection);
		Assert.Equal("Transparent/Diffuse", cranium.renderer.material.shader.name);
		run.Do("click _1$Default/HLabel");
		// Unloading clears the selection and puts the cranium back on Diffuse at once. The objects
		// themselves are gone by 0.5 s.
		UICamera.Click(Element("Skeletal System", "HButton"));
		Assert.Null(OSelection.currentSelection);
		Assert.Equal("Diffuse", cranium.renderer.material.shader.name);
		run.Do("wait 0.5");
		// Unity's overloaded == is true for a destroyed object even though the reference is still
		// held.
		Assert.True(cranium == null);
		Assert.Null(GameObject.Find("Skeletal System"));
		Assert.False(DB.IsSystemLoaded("Skeletal System") || DB.IsSystemVisible("Skeletal System") || DB.IsSystemProcessed("Skeletal System"));
		// Index 0's object and group data in the DB are emptied as well.
		Assert.Empty(DB.I.aSystems[0].systemObjectData);
		Assert.Empty(DB.I.aSystems[0].systemGroupData);
		Assert.Equal(0, DB.systemsLoaded);
		Assert.Equal("HiddenState", Sprite("Skeletal System"));
		run.Do("click _1$Skeletal System/HButton");
		Loaded("Skeletal System");
		Assert.Equal(1, DB.systemsLoaded);
	});
}

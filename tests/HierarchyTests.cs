/*
 * Tests drive the hierarchy side panel and the Hierarchy tab with Run commands, and read their
 * rows from the look printout, where each line gives a kind, a path and a text. Grid and Results
 * are the path prefixes of the side panel rows and of the search results. Each row name is an
 * index, a $ and the object's name, and every row here that is not a loaded part has a leading
 * underscore. Names and Rows reduce transform lists and printouts to strings that compare in one
 * assertion.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Hierarchy browsing and search.</summary>
public class HierarchyTests
{
	const string Grid = "label Sidepanel/HierarchyTab/Panel/ElementsGrid/";
	const string Results = "TabPanel/Panel/Hierarchy/MainTable/ResultsGrid/";

	/// <summary>
	/// Joins the transform names with |, so that a whole path compares as one string.
	/// </summary>
	static string Names(System.Collections.Generic.List<Transform> list) { return string.Join("|", list.Select(t => t.name)); }

	/// <summary>
	/// Of the lines with the given prefix, keeps only the row labels (HLabel), which drops other
	/// labels such as the search input's.
	/// </summary>
	static string[] Rows(string look, string start) { return Run.Lines(look, start).Where(l => l.Contains("HLabel")).ToArray(); }

	[Fact]
	public void Labels_open_systems_and_groups_select_parts_and_the_root_goes_back() => Fresh.Run(() =>
	{
		var run = new Run("Main");
		Messenger.Broadcast("RecheckStateTextures");
		// After the RecheckStateTextures broadcast, the Muscular System row's button shows the
		// hidden state.
		Assert.Contains(Grid.Replace("label", "sprite") + "_2$Muscular System/HButton: HiddenState", run.Look());
		run.Do("click _1$Skeletal System/HLabel", "click _5$Limbs/HLabel");
		// Inside Limbs, the rows show the path back first (Default, Skeletal System, Limbs,
		// renumbered from 1), then the group's parts numbered on from 4.
		Assert.Equal(new[] { "_1$Default", "_2$Skeletal System", "_3$Limbs", "4$Femur, left", "5$Femur, right", "6$Humerus, left" },
			Rows(run.Look(), Grid).Select(l => l.Substring(Grid.Length).Split('/')[0]));
		// A label click on a part selects it, and after 2 seconds the camera target sits on it.
		run.Do("click 4$Femur, left/HLabel", "wait 2");
		var femur = GameObject.Find("Femur, left");
		Assert.Equal(femur, OSelection.currentSelection);
		Assert.True(femur.transform.position == GameObject.Find("Camera Target").transform.position);
		// With the root included, GetPath starts at Default and, after the part's group, lists
		// every part of that group. GetBrowsingPath of a group ends with the group's children in
		// the same way.
		Assert.Equal("Default|Skeletal System|Limbs|Femur, left|Femur, right|Humerus, left", Names(ObjectHierarchy.GetPath(femur.transform, true)));
		Assert.Equal("Default|Skeletal System|Spine|Cervical Vertebrae|Lumbar Vertebrae", Names(ObjectHierarchy.GetBrowsingPath(GameObject.Find("Spine").transform, true)));
		// The root label goes back to the list of systems, so Limbs is no longer printed.
		var look = run.Do("click _1$Default/HLabel", "look");
		Assert.Contains(Grid + "_2$Muscular System/HLabel: [PRO] Muscular System", look);
		Assert.DoesNotContain("Limbs", look);
	});

	[Fact]
	public void Paths_without_the_root_start_at_the_system() => Fresh.Run(() =>
	{
		new Run("Main");
		// Without the root, both paths start at the system.
		Assert.Equal("Skeletal System|Skull|Cranium|Mandible", Names(ObjectHierarchy.GetPath(GameObject.Find("Mandible").transform, false)));
		Assert.Equal("Skeletal System|Skull|Cranium|Mandible", Names(ObjectHierarchy.GetBrowsingPath(GameObject.Find("Skull").transform, false)));
		// Default on its own gives just itself, even though the root is excluded.
		Assert.Equal("Default", Names(ObjectHierarchy.GetPath(GameObject.Find("Default").transform, false)));
	});

	[Fact]
	public void Typing_in_the_hierarchy_lists_matches_once_and_exit_returns_to_the_selection() => Fresh.Run(() =>
	{
		var run = new Run("Main");
		run.Do("click _1$Skeletal System/HLabel", "click _5$Limbs/HLabel", "click 6$Humerus, left/HLabel", "click _0$Search/Input");
		// Clicking the input clears it to an empty text.
		Assert.Equal("", GameObject.Find("_0$Search").GetComponentInChildren<UIInput>().text);
		// After fE the grid still shows the browsing rows, Limbs among them. After fEMUR it lists
		// the two femurs, matched without regard to case.
		Assert.Contains(Grid + "_3$Limbs", run.Do("type fE", "look"));
		var rows = Rows(run.Do("type MUR", "look"), Grid);
		Assert.Equal(new[] { Grid + "1$Femur, left/HLabel: Femur, left", Grid + "2$Femur, right/HLabel: Femur, right" }, rows);
		// A second click empties the input. LIM then lists the Limbs group once.
		Assert.Equal(new[] { Grid + "_1$Limbs/HLabel: Limbs" }, Rows(run.Do("click _0$Search/Input", "type LIM", "look"), Grid));
		var look = run.Do("click _0$Search/Exit", "look");
		// Exit brings back the placeholder and the rows of the selection's group, with the
		// selected humerus drawn in yellow.
		Assert.Contains(Grid + "_0$Search/Input/Label: Search...", look);
		Assert.Contains(Grid + "6$Humerus, left/HLabel: Humerus, left RGBA(1.000, 0.922, 0.016, 1.000)", look);
	});

	[Fact]
	public void On_mobile_only_Enter_searches_and_exit_without_a_selection_lists_the_systems() => Fresh.Run(() =>
	{
		var run = new Run("--platform", "Android", "Main");
		run.Do("click _1$Skeletal System/HLabel", "click _0$Search/Input");
		// On Android, typing Hum leaves the grid browsing. Only the typed \n, read as Enter, shows
		// the single match.
		Assert.Contains(Grid + "_5$Limbs", run.Do("type Hum", "look"));
		Assert.Equal(new[] { Grid + "1$Humerus, left/HLabel: Humerus, left" }, Rows(run.Do("type \\n", "look"), Grid));
		var look = run.Do("click _0$Search/Exit", "look");
		// With nothing selected, Exit returns to the list of systems, and the search row is gone.
		Assert.Contains(Grid + "_1$Skeletal System/HLabel: Skeletal System", look);
		Assert.DoesNotContain(Grid + "_0$Search", look);
	});

	[Fact]
	public void Search_covers_only_loaded_systems() => Fresh.Run(() =>
	{
		// NaCl makes eight systems available. Opening the Circulatory System and waiting 3 seconds
		// lets FEM also find its femoral artery.
		var run = new Run("--platform", "NaCl", "Main");
		run.Do("click _8$Circulatory System/HLabel", "wait 3");
		Assert.Equal("Femur, left|Femur, right|Femoral Artery, right", Names(DB.GetObjectsFromSearchQuery("FEM")));
		// After the system's button is clicked, the artery is no longer found.
		run.Do("click _8$Circulatory System/HButton");
		Assert.Equal("Femur, left|Femur, right", Names(DB.GetObjectsFromSearchQuery("fem")));
	});

	[Fact]
	public void Search_panel_lists_results_with_states_then_unloaded_entries_and_exits() => Fresh.Run(() =>
	{
		var run = new Run("Main");
		GameObject.Find("Femur, right").MakeHidden();
		var dummy = GameObject.Find("SEARCHDUMMY").GetComponent<SearchDummyObjectControl>();
		// An entry of a system that is not loaded is listed after the real results, with a hidden
		// state and its system name in brackets.
		dummy.systemName.Add("Circulatory System");
		dummy.objectName.Add("Femoral Artery, right");
		run.Do("click TabButtons/1$Hierarchy", "click Search/Input");
		var input = GameObject.Find("Search").GetComponentInChildren<UIInput>();
		Assert.Equal("", input.text);
		// feMu lists both femurs with their states (the right one hidden above), then the unloaded
		// artery numbered on as _3.
		var look = run.Do("type feMu", "look");
		Assert.Equal(new[] {
			"sprite " + Results + "1$Femur, left/HButton: SolidState", "sprite " + Results + "2$Femur, right/HButton: HiddenState",
			"sprite " + Results + "_3$Femoral Artery, right/HButton: HiddenState" }, Run.Lines(look, "sprite " + Results));
		Assert.Contains("label " + Results + "_3$Femoral Artery, right/HLabel: Femoral Artery, right [Circulatory System]", look);
		Assert.Contains("HLABEL PRESSED! Femur, left", run.Do("click 1$Femur, left/HLabel"));
		// A query of fe, sent by hand through OnInputChanged, leaves no result rows.
		input.text = "fe";
		input.SendMessage("OnInputChanged");
		Assert.Empty(Run.Lines(run.Do("wait 0.1", "look"), "label " + Results));
		look = run.Do("click Search/Input", "type LIM", "look");
		// LIM prints two result labels, including the Limbs group with a transparent state.
		Assert.Contains("sprite " + Results + "_1$Limbs/HButton: TransparentState", look);
		Assert.Equal(2, Run.Lines(look, "label " + Results).Length);
		run.Do("click Search/Exit");
		Assert.Empty(Run.Lines(run.Look(), "label " + Results));
		Assert.Equal("Type here...", input.text);
		// With the SearchControl turned off, Exit still resets the text to the placeholder.
		input.GetComponent<SearchControl>().enabled = false;
		input.text = "x";
		run.Do("click Search/Exit");
		Assert.Equal("Type here...", input.text);
	});

	[Fact]
	public void Available_systems_refill_on_each_refresh_and_the_tab_refreshes_when_enabled() => Fresh.Run(() =>
	{
		var run = new Run("Main");
		const string Systems = "TabPanel/Panel/Hierarchy/MainTable/AvailableSystemsGrid/";
		// Clicking Reset twice still lists eight systems, so the grid is refilled each time and
		// not added to.
		run.Do("click TabButtons/1$Hierarchy", "click Top/ResetButton", "click Top/ResetButton");
		var look = run.Look();
		Assert.Equal(8, Run.Lines(look, "label " + Systems).Length);
		Assert.Contains("sprite " + Systems + "_1$Skeletal System/HButton: SolidState", look);
		Assert.Contains("sprite " + Systems + "_2$Muscular System/HButton: HiddenState", look);
		Assert.Contains("label " + Systems + "_2$Muscular System/HLabel: [PRO] Muscular System", look);

		var element = GameObject.Find("ElementsGrid").GetComponentsInChildren<Transform>().First(t => t.name == "_2$Muscular System");
		var tab = GameObject.Find("HierarchyTab");
		// While the tab is inactive, a row is moved and the Cranium is selected. Reactivating the
		// tab puts the row back at y -30 and, a frame later, lists the Cranium's group.
		tab.SetActive(false);
		element.localPosition = new Vector3(5, 5, 0);
		run.Do("tap Cranium");
		tab.SetActive(true);
		Assert.Equal(new Vector3(0, -30, 0), element.localPosition);
		Assert.Contains(Grid + "4$Cranium/HLabel: Cranium", run.Do("wait 0.1", "look"));
	});
}

/*
 * Drives the Main level through Run scripts and direct UICamera clicks to check the tab panel, the
 * side panel, the Data label and the predefined data views. Each test body runs inside Fresh.Run.
 * It issues commands such as click, tap, swipe and wait through Run.Do. It then reads scene
 * objects by name or tag and static flags such as TabButtonsControl.PanelExpanded. Visible and
 * Children turn a tag or a parent name into a list of names joined with '|', so a whole set of
 * objects is compared as one string.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Tab panel, side panel, Data and data views.</summary>
public class PanelTests
{
	/// <summary>
	/// Joins with '|' the names of tagged objects whose renderer is enabled, skipping names that
	/// start with "Test". When nothing matches the result is the empty string, which the
	/// circulatory test expects for the skeletal tag.
	/// </summary>
	static string Visible(string tag)
	{
		return string.Join("|", GameObject.FindGameObjectsWithTag(tag).Where(o => o.renderer.enabled && !o.name.StartsWith("Test")).Select(o => o.name));
	}

	/// <summary>
	/// GetComponentsInChildren also returns the object itself and deeper descendants, so filtering
	/// on the parent's name keeps only direct children. For ViewsTable this gives, for example,
	/// "Exit Views|Skull View" in hierarchy order.
	/// </summary>
	static string Children(string name)
	{
		return string.Join("|", GameObject.Find(name).GetComponentsInChildren<Transform>().Where(t => t.parent != null && t.parent.name == name).Select(t => t.name));
	}

	[Fact]
	public void Tab_buttons_slide_the_panel_out_swap_panels_and_slide_it_in() => Fresh.Run(() =>
	{
		var run = new Run("Main");
		var heard = new List<string>();
		// foreach declares a fresh m on each pass, so each lambda records the message that
		// actually fired.
		foreach (var m in new[] { "FirstPanelExpandDone", "HierarchyTabActive", "DataTabActive" }) Messenger.AddListener(m, () => heard.Add(m));
		var control = GameObject.Find("TabPanel").GetComponent<TabButtonsControl>();
		// These two clicks go straight through UICamera with no frame in between, so the slide
		// animation must already be playing right after the second click.
		UICamera.Click(control.TabButton[0]);
		UICamera.Click(control.TabButton[1]);
		Assert.True(control.Panel.animation.isPlaying);
		run.Do("wait 1");
		Assert.True(TabButtonsControl.PanelExpanded);
		Assert.Equal(TabButtonsControl.tab.Hierarchy, TabButtonsControl.currentTab);
		// The active tab panel sits at x 384 and the inactive one is parked at -10000. After the
		// Data click below, the two swap.
		Assert.Equal(new[] { 384f, -10000f }, control.TabPanels.Take(2).Select(p => p.transform.localPosition.x));
		Assert.Contains("HierarchyTabActive", heard);
		run.Do("click TabButtons/2$Data");
		Assert.True(TabButtonsControl.PanelExpanded);
		Assert.Equal(new[] { -10000f, 384f }, control.TabPanels.Take(2).Select(p => p.transform.localPosition.x));
		Assert.Contains("DataTabActive", heard);
		// Clicking the tab that is already shown collapses the panel instead of swapping it.
		run.Do("click TabButtons/2$Data");
		Assert.False(TabButtonsControl.PanelExpanded);
		run.Do("click TabButtons/5$About");
		Assert.True(TabButtonsControl.PanelExpanded);
		// The panel has expanded three times, but FirstPanelExpandDone must have been heard only
		// once.
		Assert.Single(heard, "FirstPanelExpandDone");
		run.Do("click Top/ResetButton");
		Assert.False(TabButtonsControl.PanelExpanded);
	});

	[Fact]
	public void Data_shows_the_selection_text_while_the_Data_tab_is_out() => Fresh.Run(() =>
	{
		var run = new Run("Main");
		var label = GameObject.Find("DataLabel").GetComponent<UILabel>();
		run.Do("tap Cranium");
		// The label keeps its placeholder while the tab is closed, even with a part selected.
		// Opening the tab fills the label from the current selection.
		Assert.Equal(" \nSelect an object first!", label.text);
		run.Do("click TabButtons/2$Data");
		Assert.StartsWith("\nCranium\n\nThe cranium is", label.text);
		run.Do("tap Femur, left");
		Assert.StartsWith("\nFemur, left\n\nThe femur", label.text);
		run.Do("tap Mandible");
		// A part with no entry gets the no-data text, with the same leading space as the
		// placeholder.
		Assert.Equal(" \nNo data available yet!", label.text);
		// Reset drops the selection, so reopening the tab falls back to the placeholder.
		run.Do("click Top/ResetButton", "click TabButtons/2$Data");
		Assert.Equal(" \nSelect an object first!", label.text);
	});

	[Fact]
	public void Side_panel_buttons_activate_their_tab_and_colour_and_toggle_the_panel() => Fresh.Run(() =>
	{
		var run = new Run("Main");
		var control = GameObject.Find("SidepanelButtons").GetComponent<SidepanelButtonsControl>();
		// Reads the sprite tint of the i-th side button. The assertions below treat index 1 as
		// Data and index 2 as Help, with black marking the active tab and white the others.
		System.Func<int, Color> colour = i => control.sidepanelButtonList[i].GetComponent<UISprite>().color;
		run.Do("click SidepanelButtons/2$Data", "tap Cranium");
		Assert.True(control.SidepanelExpanded);
		Assert.StartsWith("\nCranium\n\n", GameObject.Find("DataTab").GetComponentInChildren<UILabel>().text);
		Assert.Equal(Color.black, colour(1));
		Assert.Contains("Help Tab Activated and Enabled!", run.Do("click SidepanelButtons/3$Help"));
		Assert.True(control.SidepanelExpanded);
		// GameObject.Find sees only active objects, so activating Help must leave DataTab inactive
		// or gone.
		Assert.Null(GameObject.Find("DataTab"));
		Assert.Equal(new[] { Color.white, Color.black }, new[] { colour(1), colour(2) });
		Assert.Contains("Help Tab Deactivated and Disabled!", run.Do("click SidepanelButtons/3$Help"));
		Assert.False(control.SidepanelExpanded);
		Assert.Equal(Color.white, colour(2));
		// A left swipe starting at 900,400 opens the panel, and a right swipe from the same point
		// closes it.
		run.Do("swipe 900 400 left");
		Assert.True(control.SidepanelExpanded);
		run.Do("swipe 900 400 right");
		Assert.False(control.SidepanelExpanded);
		run.Do("click SidepanelButtons/4$About", "click Top/ResetButton");
		Assert.False(control.SidepanelExpanded);
		Assert.Null(GameObject.Find("AboutTab"));
		// The swipe area's collider is moved and resized so that it covers the new start point.
		// The swipe at 900,600 must then open the panel.
		var area = GameObject.Find("SwipeArea");
		area.GetComponent<BoxCollider>().size = new Vector3(200, 200, 1);
		area.transform.localPosition = new Vector3(412, 200, 0);
		run.Do("swipe 900 600 left");
		Assert.True(control.SidepanelExpanded);
	});

	[Fact]
	public void A_data_view_shows_its_parts_focuses_and_exit_resets() => Fresh.Run(() =>
	{
		var run = new Run("Main");
		var label = GameObject.Find("ViewsLabel").GetComponent<UILabel>();
		var target = GameObject.Find("Camera Target").transform;
		run.Do("tap Cranium");
		Assert.Equal("Predefined Views [Skeletal System]", label.text);
		// Selecting a skeletal part titles the label with its system and fills ViewsTable with an
		// exit entry and one view.
		Assert.Equal("Exit Views|Skull View", Children("ViewsTable"));
		run.Do("click ViewsTable/Skull View", "wait 2");
		// A view leaves only its own part visible under the tag and puts the camera target on that
		// part.
		Assert.Equal("Cranium", Visible("Skeletal System"));
		Assert.True(target.position == GameObject.Find("Cranium").transform.position);
		run.Do("click ViewsTable/Exit Views", "wait 2");
		// Exit brings back all seven visible skeletal parts and returns the target to 0, 3.4, 0.
		Assert.Equal(7, Visible("Skeletal System").Split('|').Length);
		Assert.True(target.position == new Vector3(0, 3.4f, 0));
		Assert.Equal("Predefined Views", label.text);
	});

	[Fact]
	public void Views_follow_the_selection_system_and_hide_the_other_systems() => Fresh.Run(() =>
	{
		// The circulatory system is loaded on NaCl, and three seconds pass before Heart is tapped.
		var run = new Run("--platform", "NaCl", "Main");
		run.Do("click _8$Circulatory System/HLabel", "wait 3", "tap Heart");
		Assert.Equal("Exit Views|Heart View", Children("ViewsTable"));
		run.Do("click ViewsTable/Heart View", "wait 2");
		Assert.Equal("Heart", Visible("Circulatory System"));
		// The view also hides the systems other than the selection's own, so the skeletal list
		// comes out empty.
		Assert.Equal("", Visible("Skeletal System"));
	});

	[Fact]
	public void Data_tables_are_repositioned_by_their_refreshers() => Fresh.Run(() =>
	{
		var run = new Run("Main");
		// TabPanels[1] is the Data panel, the one the first test sees at x 384 after the Data
		// click.
		var data = GameObject.Find("TabPanel").GetComponent<TabButtonsControl>().TabPanels[1];
		var views = GameObject.Find("ViewsLabel").transform;
		run.Do("tap Cranium");
		views.localPosition = new Vector3(7, 7, 0);
		// The label is knocked out of place, and a direct TablesRefresh must put it back at 0,-30
		// at once.
		data.SendMessage("TablesRefresh");
		Assert.True(views.localPosition == new Vector3(0, -30, 0));
		// Toggling the panel off and on starts it again. The label is displaced 0.1 s later and
		// must be back at 0,-30 by 1.7 s, so a refresh has to follow within that window.
		data.SetActive(false);
		data.SetActive(true);
		run.Do("wait 0.1");
		views.localPosition = new Vector3(7, 7, 0);
		run.Do("wait 1.6");
		Assert.True(views.localPosition == new Vector3(0, -30, 0));
	});
}

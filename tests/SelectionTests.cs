/*
 * Exercises selection in the Main viewer: tap and double tap, hover names, the state button and
 * the hierarchy buttons cycling Solid, Transparent and Hidden, the hide tool, reset, and the X and
 * load2 tools. Viewer starts Main with any extra arguments and waits two seconds before a test
 * acts. Is checks one part's state in DB against what the scene shows, so each test can confirm
 * that the DB and the rendering agree.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Selection, focus, hover, states, the hide tool and reset.</summary>
public class SelectionTests
{
	static Run Viewer(params string[] args)
	{
		// "Main" is appended last, after options such as --platform.
		var run = new Run(args.Concat(new[] { "Main" }).ToArray());
		run.Do("wait 2");
		return run;
	}

	static GameObject Go(string name) { return GameObject.Find(name); }
	static string Label(string name) { return Go(name).GetComponentInChildren<UILabel>().text; }
	static string Sprite(string name) { return Go(name).GetComponentInChildren<UISprite>().spriteName; }
	static string StateSprite() { return Go("StateButton").GetComponent<CycleObjectStates>().sprite.spriteName; }
	static OState State(string part) { return DB.GetObjectState(Go(part).transform); }
	static Color Shown(GameObject go) { return go.renderer.sharedMaterial.color; }

	/// <summary>
	/// A Hidden part must have its renderer off and sit on the ignore-raycast layer, so taps pass
	/// through it. Any other state keeps the renderer on and the Default layer.
	/// </summary>
	static void Is(GameObject part, OState state, string shader)
	{
		Assert.Equal(state, DB.GetObjectState(part.transform));
		Assert.Equal(state != OState.Hidden, part.renderer.enabled);
		Assert.Equal(state == OState.Hidden ? GAME.LayerCenter.Ignoreraycast : GAME.LayerCenter.Default, part.layer);
		Assert.Equal(shader, part.renderer.sharedMaterial.shader.name);
	}

	[Fact]
	public void Tap_selects_a_part_with_name_mark_path_and_state_sprite() => Fresh.Run(() =>
	{
		var run = Viewer();
		var cranium = Go("Cranium");
		var femur = Go("Femur, left");
		// The femur is made transparent beforehand, so selecting it later must show the
		// transparent state sprite.
		femur.MakeTransparent();
		// Tapping the already selected cranium keeps it selected, with a non-white highlight
		// colour.
		run.Do("tap Cranium", "tap Cranium");
		Assert.Same(cranium, OSelection.currentSelection);
		Assert.NotEqual(Color.white, Shown(cranium));
		run.Do("tap Femur, left");
		Assert.Same(femur, OSelection.currentSelection);
		Assert.StartsWith("Femur, left", Label("ObjectName"));
		// Selecting another part restores the old one's white material and tints the new one away
		// from its DB colour.
		Assert.Equal(Color.white, Shown(cranium));
		Assert.NotEqual(DB.GetObjectColor(femur.transform), Shown(femur));
		Assert.Equal(Color.yellow, Go("4$Femur, left").GetComponentInChildren<UILabel>().color);
		Assert.Equal("TransparentState", StateSprite());
		// A tap on empty screen at 5,5 keeps the current selection.
		run.Do("tap 5 5");
		Assert.Same(femur, OSelection.currentSelection);
	});

	[Fact]
	public void Double_tap_moves_the_target_and_with_assisted_zoom_the_distance() => Fresh.Run(() =>
	{
		var run = Viewer();
		var orbit = Camera.main.GetComponent<TBDragOrbit>();
		var target = Go("Camera Target").transform;
		run.Do("doubletap Cranium", "wait 1");
		Assert.True(target.position == Go("Cranium").transform.position);
		// The ideal distance is compared to three decimals. The test expects 2.25 both before and
		// after assistedZoom is turned off, while the target still moves to each tapped part.
		Assert.Equal(2.25f, orbit.IdealDistance, 3);
		Assert.Equal(Color.yellow, Go("4$Cranium").GetComponentInChildren<UILabel>().color);
		orbit.assistedZoom = false;
		run.Do("doubletap Mandible", "wait 1");
		Assert.True(target.position == Go("Mandible").transform.position);
		Assert.Equal(2.25f, orbit.IdealDistance, 3);
		Assert.Same(Go("Mandible"), OSelection.currentSelection);
	});

	[Fact]
	public void Hover_names_the_part_under_the_mouse_until_it_leaves() => Fresh.Run(() =>
	{
		var run = Viewer();
		run.Do("tap Mandible", "mouse Cranium");
		// Hovering a part other than the selection appends the hovered name to ObjectName after a
		// backslash, inside colour markup. Moving to empty space restores the plain name.
		Assert.Equal("Mandible[fcff00]\\Cranium[-]", Label("ObjectName"));
		Assert.Equal("Cranium", Label("HoverName"));
		run.Do("mouse 5 5");
		Assert.Equal("Mandible", Label("ObjectName"));
		Assert.Equal("", Label("HoverName"));
	});

	[Fact]
	public void State_button_cycles_the_selection_only() => Fresh.Run(() =>
	{
		var run = Viewer();
		var cranium = Go("Cranium");
		// With nothing selected the state button must log no error and leave the cranium Solid.
		Assert.DoesNotContain("ERROR", run.Do("click StateButton"));
		Is(cranium, OState.Solid, "Diffuse");
		// The mouse moves to empty space before the click. The button then turns the selection
		// from Solid to Transparent, with DB alpha 0.2.
		run.Do("tap Cranium", "mouse 5 5", "click StateButton");
		Is(cranium, OState.Transparent, "Transparent/Diffuse");
		Assert.Equal(0.2f, DB.GetObjectColor(cranium.transform).a);
		Assert.Equal("TransparentState", StateSprite());
		Assert.Equal("TransparentState", Sprite("4$Cranium"));
		run.Do("click StateButton");
		Is(cranium, OState.Hidden, "Transparent/Diffuse");
		Assert.Equal("HiddenState", StateSprite());
		Assert.Equal("HiddenState", Sprite("4$Cranium"));
		// Going from Hidden back to Solid logs the "Remember State?" line exactly once.
		Assert.Single(Run.Lines(run.Do("click StateButton"), "Remember State?"));
		Is(cranium, OState.Solid, "Diffuse");
		Assert.Equal("SolidState", StateSprite());
		Assert.Equal("SolidState", Sprite("4$Cranium"));
		// A whole-system change shows alpha 0.3 on a part, unlike the 0.2 set for a single part.
		DB.MakeSystemTransparent("Skeletal System");
		Assert.Equal(0.3f, Shown(Go("Mandible")).a, 3);
	});

	[Theory]
	[InlineData("WindowsPlayer")]
	[InlineData("Android")]
	public void CycleStates_and_ChangeObjectState_on_a_group(string platform) => Fresh.Run(p =>
	{
		var run = Viewer("--platform", p);
		Assert.DoesNotContain("ERROR", run.Do("click ToolsButton", "click CycleStates"));
		Assert.Equal(OState.Solid, State("Cranium"));
		run.Do("tap Cranium", "click CycleStates");
		Assert.Equal(OState.Transparent, State("Cranium"));
		Assert.Equal("TransparentState", StateSprite());
		var parts = Go("Limbs").GetComponentsInChildren<Renderer>();
		// On the Limbs group the broadcast has changed one child at once on WindowsPlayer and
		// three on Android. After 0.1 s every child is Transparent on both platforms.
		Messenger<GameObject>.Broadcast("ChangeObjectState", Go("Limbs"));
		int changed = parts.Count(r => DB.GetObjectState(r.transform) == OState.Transparent);
		Assert.Equal(p == "Android" ? 3 : 1, changed);
		Engine.Run(0.1f);
		Assert.All(parts, r => Assert.Equal(OState.Transparent, DB.GetObjectState(r.transform)));
	}, platform);

	[Fact]
	public void Hierarchy_buttons_cycle_a_part_and_a_group_by_its_aggregate() => Fresh.Run(() =>
	{
		var run = Viewer();
		// A part's own hierarchy button cycles only that part.
		run.Do("tap Cranium", "mouse 5 5", "click 5$Mandible/HButton");
		Assert.Equal(OState.Transparent, State("Mandible"));
		Assert.Equal("TransparentState", Sprite("5$Mandible"));
		// Skull now holds a Solid cranium and a Transparent mandible. Its button moves the whole
		// group to Hidden, then Solid, then Transparent, and each child row's sprite follows.
		run.Do("click _3$Skull/HButton");
		Assert.Equal(OState.Hidden, State("Cranium"));
		Assert.Equal(OState.Hidden, State("Mandible"));
		Assert.Equal("HiddenState", Sprite("_3$Skull"));
		Assert.Equal("HiddenState", Sprite("4$Cranium"));
		run.Do("click _3$Skull/HButton");
		Assert.Equal(OState.Solid, State("Mandible"));
		Assert.Equal("SolidState", Sprite("_3$Skull"));
		run.Do("click _3$Skull/HButton");
		Assert.Equal(OState.Transparent, State("Cranium"));
		Assert.Equal("TransparentState", Sprite("5$Mandible"));
	});

	[Fact]
	public void Hide_tool_hides_tapped_parts_until_toggled_back() => Fresh.Run(() =>
	{
		var run = Viewer();
		// In hide mode a tap hides the part, which keeps the Diffuse shader, and the selection
		// stays on the cranium.
		run.Do("tap Cranium", "click ToolsButton", "click HideTool");
		Assert.Equal("HideObject", Sprite("HideTool"));
		run.Do("tap Mandible");
		Is(Go("Mandible"), OState.Hidden, "Diffuse");
		Assert.Same(Go("Cranium"), OSelection.currentSelection);
		// The second click turns the tool back to select mode, so the next tap selects.
		run.Do("click HideTool", "tap Femur, left");
		Assert.Equal("SelectObject", Sprite("HideTool"));
		Assert.Same(Go("Femur, left"), OSelection.currentSelection);
	});

	[Fact]
	public void Reset_shows_every_part_clears_the_selection_modes_panel_and_camera() => Fresh.Run(() =>
	{
		var run = Viewer();
		// State is changed everywhere before reset: the hierarchy tab is out, the camera has
		// moved, the cranium is transparent, and hide mode has hidden the mandible.
		run.Do("click TabButtons/1$Hierarchy", "doubletap Cranium", "mouse 5 5", "click StateButton");
		run.Do("click ToolsButton", "click HideTool", "tap Mandible");
		Assert.True(TabButtonsControl.PanelExpanded);
		run.Do("click ResetButton", "wait 1");
		foreach (var r in Go("Skeletal System").GetComponentsInChildren<Renderer>()) Is(r.gameObject, OState.Solid, "Diffuse");
		Assert.Null(OSelection.currentSelection);
		Assert.True(OSelection.selectObjectMode);
		Assert.Equal("SelectObject", Sprite("HideTool"));
		Assert.False(TabButtonsControl.PanelExpanded);
		// Reset returns the target to 0, 3.4, 0 and the ideal distance to 12.
		Assert.True(Go("Camera Target").transform.position == new Vector3(0, 3.4f, 0));
		Assert.Equal(12f, Camera.main.GetComponent<TBDragOrbit>().IdealDistance);
		run.Do("mouse Femur, left");
		// With nothing selected, the hover markup follows a backslash with nothing before it.
		Assert.Equal("[fcff00]\\Femur, left[-]", Label("ObjectName"));
	});

	[Fact]
	public void X_hides_the_skull_and_load2_makes_the_selection_transparent() => Fresh.Run(() =>
	{
		var run = Viewer();
		var skull = Go("Skull").GetComponentsInChildren<Renderer>();
		// X logs exactly two group-state lines, Solid and then Hidden, and leaves every skull part
		// hidden with Diffuse.
		Assert.Equal(new[] { "Group state: Solid", "Group state (after making them transparent): Hidden" }, Run.Lines(run.Do("click ToolsButton", "click X"), "Group state"));
		Assert.All(skull, r => Is(r.gameObject, OState.Hidden, "Diffuse"));
		run.Do("click ResetButton");
		Assert.All(skull, r => Is(r.gameObject, OState.Solid, "Diffuse"));
		// load2 makes the selected part transparent.
		run.Do("tap Cranium", "click load2");
		Is(Go("Cranium"), OState.Transparent, "Transparent/Diffuse");
	});
}

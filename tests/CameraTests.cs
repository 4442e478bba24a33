/*
 * Tests drive the Main scene through Run commands (click, press, tap, slide, wait) and check the
 * orbit camera's ideal pitch, yaw and distance, the region radius, which parts are shown, the view
 * mode icon and the viewport camera's rect. Each body runs through Fresh.Run, so static state such
 * as heard and Messenger listeners starts empty in every test. Shown reports which of a fixed list
 * of six parts have their renderer enabled.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Camera tools, region radius, view mode and the viewport camera.</summary>
public class CameraTests
{
	/// <summary>
	/// Listeners add 1 or 10 to this sum, so one assertion tells which messages came; Fresh.Run
	/// loads the class anew, so it is zero at the start of each test.
	/// </summary>
	static int heard;

	static TBDragOrbit Orbit() { return GameObject.Find("Main Camera").GetComponent<TBDragOrbit>(); }

	static RadiusControl Radius() { return GameObject.Find("Game").GetComponent<RadiusControl>(); }

	/// <summary>
	/// Each name must exist in the scene, since Shown reads the renderer of the object found by
	/// that name.
	/// </summary>
	static readonly string[] Parts = { "Cranium", "Mandible", "Cervical Vertebrae", "Lumbar Vertebrae", "Femur, left", "Humerus, left" };

	/// <summary>The parts shown, of those above.</summary>
	static string Shown() { return string.Join(", ", Parts.Where(n => GameObject.Find(n).renderer.enabled)); }

	[Fact]
	public void Reset_puts_the_orbit_and_its_target_home_and_sends_RadiusReset_and_RefreshHierarchy() => Fresh.Run(() =>
	{
		var run = new Run("Main");
		Messenger.AddListener("RadiusReset", () => heard += 1);
		Messenger.AddListener("RefreshHierarchy", () => heard += 10);
		var orbit = Orbit();
		orbit.IdealPitch = 30; orbit.IdealYaw = 200; orbit.IdealDistance = 20; orbit.IdealPanOffset = new Vector3(1, 2, 3);
		GameObject.Find("Camera Target").transform.position = new Vector3(4, 5, 6);
		run.Do("click ResetButton");
		// 11 means each message came once: 1 for RadiusReset plus 10 for RefreshHierarchy.
		Assert.Equal(11, heard);
		// Pitch, yaw and distance are packed in one vector so that one assertion checks the home
		// values 0, 0 and 12.
		Assert.Equal(new Vector3(0, 0, 12), new Vector3(orbit.IdealPitch, orbit.IdealYaw, orbit.IdealDistance));
		Assert.Equal(Vector3.zero, orbit.IdealPanOffset);
		Assert.Equal(new Vector3(0, 3.4f, 0), GameObject.Find("Camera Target").transform.position);
	});

	[Fact]
	public void Rotate_buttons_turn_to_the_next_quarter_that_way() => Fresh.Run(() =>
	{
		var run = new Run("Main");
		var orbit = Orbit();
		run.Do("click ToolsButton", "click RotateRight");
		// From yaw 0, one right click gives 90. From 160, a right click goes up to the next
		// quarter, 180, and a left click from 180 gives 90. From 100, a left click falls to the
		// quarter below, 90, not a full 90 degree turn to 10.
		Assert.Equal(90, orbit.IdealYaw, 3);
		orbit.IdealYaw = 160;
		run.Do("click RotateRight");
		Assert.Equal(180, orbit.IdealYaw, 3);
		run.Do("click RotateLeft");
		Assert.Equal(90, orbit.IdealYaw, 3);
		orbit.IdealYaw = 100;
		run.Do("click RotateLeft");
		Assert.Equal(90, orbit.IdealYaw, 3);
	});

	[Fact]
	public void Zoom_buttons_change_the_distance_while_pressed() => Fresh.Run(() =>
	{
		var run = new Run("Main");
		var orbit = Orbit();
		run.Do("click ToolsButton", "press ZoomIn");
		// The press alone already moves the distance from 12 to 10. Two seconds of ZoomOut then
		// reach 16, and the release stops it there.
		Assert.Equal(10, orbit.IdealDistance, 1);
		run.Do("release ZoomIn", "press ZoomOut", "wait 2");
		Assert.Equal(16, orbit.IdealDistance, 1);
		run.Do("release ZoomOut");
		Assert.Equal(16, orbit.IdealDistance, 1);
		Assert.Contains("distance 16.00", run.Look());
	});

	[Fact]
	public void Tools_assisted_zoom_checkbox_turns_the_focus_zoom_off() => Fresh.Run(() =>
	{
		var run = new Run("Main");
		run.Do("click ToolsButton", "click ToolsPanel/AssistedZoom", "doubletap Cranium");
		Assert.False(Orbit().assistedZoom);
		// With assisted zoom off, the double tap only moves the look point to the Cranium's height
		// of 6.7 and keeps distance 12, yaw 0 and pitch 0.
		Assert.Contains("camera at (0.0, 6.7, -12.0) looking at (0.0, 6.7, 0.0), yaw 0.0, pitch 0.0, distance 12.00", run.Look());
	});

	[Fact]
	public void Settings_assisted_zoom_starts_from_the_orbit_and_sets_it() => Fresh.Run(() =>
	{
		var run = new Run("Main");
		// The scene has it start unchecked; Start takes the orbit's assistedZoom (on).
		Assert.Contains("checkbox TabPanel/Panel/Settings/AssistedZoom: on", run.Do("click TabButtons/3$Settings", "look"));
		run.Do("click Settings/AssistedZoom");
		Assert.False(Orbit().assistedZoom);
		run.Do("click Settings/AssistedZoom", "doubletap Cranium");
		Assert.True(Orbit().assistedZoom);
		// With assisted zoom on again, the same double tap zooms in to 2.25 instead of keeping 12.
		Assert.Contains("distance 2.25", run.Look());
	});

	[Fact]
	public void Autorotate_turns_the_orbit_until_clicked_again() => Fresh.Run(() =>
	{
		var run = new Run("Main");
		run.Do("click ToolsButton", "click Autorotate");
		float yaw = Orbit().IdealYaw;
		// Yaw already passes 10 degrees during the click commands. After the second click, two
		// more seconds leave it unchanged to 3 decimals.
		Assert.True(yaw > 10);
		run.Do("click Autorotate", "wait 2");
		Assert.Equal(yaw, Orbit().IdealYaw, 3);
	});

	[Fact]
	public void Region_buttons_show_the_parts_within_the_radius_keeping_hidden_ones_hidden() => Fresh.Run(() =>
	{
		// On Android the region buttons exist; the desktop test below shows them destroyed.
		var run = new Run("--platform", "Android", "Main");
		run.Do("click ToolsButton", "tap Cranium");
		// The starting radius of 2 around the Cranium takes in the humerus, but not the lumbar
		// vertebrae or the femur.
		Assert.Equal("Cranium, Mandible, Cervical Vertebrae, Humerus, left", Shown());
		run.Do("click RegionDecrease");
		// One decrease steps 2 down to 1.5, which drops the humerus.
		Assert.Equal(1.5f, Radius().radius);
		Assert.Equal("Cranium, Mandible, Cervical Vertebrae", Shown());
		// Hidden by hand; the three increases below leave it hidden while the radius grows to 3
		// and brings in the lumbar vertebrae and the humerus.
		GameObject.Find("Mandible").MakeHidden();
		run.Do("click RegionIncrease", "click RegionIncrease", "click RegionIncrease");
		Assert.Equal("Cranium, Cervical Vertebrae, Lumbar Vertebrae, Humerus, left", Shown());
		// Steps of 0.5: after 3, twelve more would reach 9 but stop at 6. Fourteen decreases from
		// 6 would reach -1 but stop at 0.5, so the radius is clamped at both ends.
		for (int i = 0; i < 12; i++) run.Do("click RegionIncrease");
		Assert.Equal(6, Radius().radius);
		for (int i = 0; i < 14; i++) run.Do("click RegionDecrease");
		Assert.Equal(0.5f, Radius().radius);
	});

	[Fact]
	public void Desktop_destroys_the_region_buttons_and_keeps_the_radius() => Fresh.Run(() =>
	{
		var run = new Run("Main");
		run.Do("click ToolsButton", "tap Cranium");
		Assert.Null(GameObject.Find("RegionIncrease"));
		Assert.Null(GameObject.Find("RegionDecrease"));
		// On desktop the DecreaseRadius message leaves the radius at its starting 2, with all six
		// parts still shown.
		Messenger.Broadcast("DecreaseRadius");
		Assert.Equal(2, Radius().radius);
		Assert.Equal(string.Join(", ", Parts), Shown());
	});

	[Fact]
	public void Data_view_sets_the_largest_radius_and_reset_the_starting_one() => Fresh.Run(() =>
	{
		var run = new Run("--platform", "Android", "Main");
		// The Skull View in the Data tab raises the radius to the maximum of 6 and sets the data
		// view flag. Reset brings the radius back to 2 and clears the flag.
		run.Do("tap Cranium", "click TabButtons/2$Data", "click Skull View");
		Assert.Equal(6, Radius().radius);
		Assert.True(Radius().mInDataView);
		run.Do("click ResetButton");
		Assert.Equal(2, Radius().radius);
		Assert.False(Radius().mInDataView);
	});

	[Fact]
	public void Region_slider_shows_all_at_one_the_selection_at_zero_and_the_radius_between() => Fresh.Run(() =>
	{
		var run = new Run("Main");
		// With nothing selected, 0.5 shows every part. With the Cranium tapped, 0.6 shows the
		// Cranium and Mandible, 0 shows the selection alone, and 1 shows everything again.
		run.Do("click ToolsButton", "slide RegionSlider = 0.5");
		Assert.Equal(string.Join(", ", Parts), Shown());
		run.Do("tap Cranium", "slide RegionSlider = 0.6");
		Assert.Equal("Cranium, Mandible", Shown());
		run.Do("slide RegionSlider = 0");
		Assert.Equal("Cranium", Shown());
		run.Do("slide RegionSlider = 1");
		Assert.Equal(string.Join(", ", Parts), Shown());
		run.Do("click ResetButton");
		// After Reset, a direct radius change must print no ERROR line within the next 0.1
		// seconds.
		DB.RadiusChange(0.5f);
		Assert.DoesNotContain("ERROR", run.Do("wait 0.1"));
	});

	[Fact]
	public void View_mode_cycles_its_icon_and_the_mode_buttons_send_their_toggles() => Fresh.Run(() =>
	{
		var run = new Run("Main");
		Messenger.AddListener("ToggleIsolationMode", () => heard += 1);
		Messenger.AddListener("ToggleRegionMode", () => heard += 10);
		run.Do("click ToolsButton");
		var icons = new[] { "RegionState", "IsolateState", "NormalState", "RegionState" }.Select(s => "sprite ToolsHolder/ToolsPanel/ViewMode: " + s);
		// Each click moves the icon one step, from Region to Isolate to Normal and back to Region.
		// The first matching sprite line after each click is compared.
		Assert.Equal(icons, Enumerable.Range(0, 4).Select(i => Run.Lines(run.Do("click ViewMode", "look"), "sprite ToolsHolder/ToolsPanel/ViewMode:")[0]));
		run.Do("click Isolate", "click Region");
		Assert.Equal(11, heard);
	});

	[Fact]
	public void Viewport_camera_takes_its_rect_and_size_from_the_markers() => Fresh.Run(() =>
	{
		new Run("Main");
		var camera = GameObject.Find("Viewport Camera").GetComponent<Camera>();
		// Fractions of the default 1024 by 768 screen: x 100 and y 468 pixels, and 200 by 200
		// pixels in size. The orthographic size equals the height fraction, 200/768.
		Assert.Equal(new Rect(100 / 1024f, 468 / 768f, 200 / 1024f, 200 / 768f), camera.rect);
		Assert.Equal(200 / 768f, camera.orthographicSize, 4);
	});
}

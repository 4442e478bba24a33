/*
 * Checks the screens around the viewer: the controls help window and its show-on-start setting,
 * the tools panel, the exit and support dialogs, outbound links, feedback sending, fullscreen,
 * tooltips, the menu message, the region note and the start layout per platform. Tests drive the
 * Main or Menu level with Run commands and Messenger broadcasts, then find objects by name through
 * F. Platform and screen size are chosen with Run arguments. OpenURL calls are checked by scanning
 * the run's output text.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class ScreenTests
{
	static GameObject F(string name) => GameObject.Find(name);
	static ControlsInfo Info => F("ControlsInfo").GetComponent<ControlsInfo>();
	/// <summary>
	/// True only when the help window's checkbox and the Settings tab's ShowOnStart checkbox both
	/// hold the given value, so a change made through either one must update the other.
	/// </summary>
	static bool Both(bool on) => Info.showOnStartCheck.GetComponent<UICheckbox>().isChecked == on
		&& F("TabPanel").GetComponentInChildren<ShowOnStart>().GetComponent<UICheckbox>().isChecked == on;

	[Fact]
	public void Controls_help_shows_first_closes_and_its_checkbox_decides_the_next_start()
	{
		// GetTempFileName creates a file, and deleting it leaves an unused path, so the first
		// start finds no saved prefs. The same path then goes to three starts in turn, so each
		// start reads what the previous one wrote.
		string prefs = Path.GetTempFileName();
		File.Delete(prefs);
		Fresh.Run(p =>
		{
			var run = new Run("--prefs", p, "Main");
			run.Do("click InfoWindow/TouchInfo/ShowOnStart");
			Assert.True(Both(false));
			// The choice is written to the prefs file as a tab-separated line ending in 0 or 1.
			Assert.Contains("ShowControlsOnStart\t0", File.ReadAllText(p));
			// The window is not gone at the click itself, only its close animation starts. One
			// second later it is gone, and the broadcast does not bring it back.
			UICamera.Click(Info.touchControlsInfoWindowCloseButton);
			Assert.True(F("TouchInfo").animation.isPlaying);
			run.Do("wait 1");
			Assert.Null(F("InfoWindow"));
			Messenger.Broadcast("ShowHelpControlInfo");
			Assert.Null(F("InfoWindow"));
		}, prefs);
		Fresh.Run(p =>
		{
			var run = new Run("--prefs", p, "Main");
			// The second start reads the saved 0. After two seconds the Settings checkbox is off
			// and the window has not appeared.
			Assert.Contains("checkbox TabPanel/Panel/Settings/ShowOnStart: off", run.Do("wait 2", "click TabButtons/3$Settings", "look"));
			Assert.Null(F("InfoWindow"));
			run.Do("click Settings/ShowOnStart");
			Assert.True(Both(true));
			Assert.Contains("ShowControlsOnStart\t1", File.ReadAllText(p));
		}, prefs);
		Fresh.Run(p =>
		{
			// The third start reads the saved 1 and opens the window. After the window is
			// deactivated, the broadcast must play its animation again.
			new Run("--prefs", p, "Main");
			Assert.NotNull(F("InfoWindow"));
			Info.InfoWindow.SetActive(false);
			Messenger.Broadcast("ShowHelpControlInfo");
			Assert.True(F("TouchInfo").animation.isPlaying);
		}, prefs);
	}

	[Fact]
	public void Tools_button_slides_the_panel_out_and_in_and_swaps_its_icon() => Fresh.Run(() =>
	{
		var run = new Run("Main");
		var icon = F("ToolsButton").GetComponent<UISprite>();
		// The icon switches at the click, before the slide finishes. The panel stays findable
		// until the slide-out has run for a second.
		UICamera.Click(icon.gameObject);
		Assert.True(F("ToolsHolder").animation.isPlaying);
		Assert.Equal("test_slidein", icon.spriteName);
		run.Do("wait 1");
		Assert.NotNull(F("ToolsPanel"));
		UICamera.Click(icon.gameObject);
		Assert.Equal("test_slideout", icon.spriteName);
		Assert.NotNull(F("ToolsPanel"));
		run.Do("wait 1");
		Assert.Null(F("ToolsPanel"));
	});

	[Theory]
	[InlineData("YES")]
	[InlineData("RATE")]
	public void Exit_dialog_shows_NO_hides_it_YES_and_RATE_quit(string button) => Fresh.Run(b =>
	{
		var run = new Run("Main");
		run.Do("click ToolsButton", "click ToolsPanel/Exit");
		Assert.Contains("label Dialogs/ExitDialog/Text", run.Look());
		run.Do("click ExitDialog/NO");
		Assert.DoesNotContain("ExitDialog", run.Look());
		run.Do("click ToolsPanel/Exit");
		// The test expects Execute to return false for both YES and RATE, and an OpenURL line only
		// for RATE.
		Assert.False(run.Player.Execute("click ExitDialog/" + b));
		Assert.Equal(b == "RATE", run.Out.ToString().Contains("OpenURL http://www.anatomy3d.example/buy.html"));
	}, button);

	[Fact]
	public void Support_prompt_shows_at_120_480_1080_s_and_both_buttons_close_it() => Fresh.Run(() =>
	{
		var run = new Run("--platform", "Android", "Main");
		// Each prompt time is checked twice. Frames advance to 0.1 s before the time, where no
		// dialog exists, and then to 0.1 s after it, where the dialog sits at x 2. The buttons
		// used are NO, YES and NO in that order.
		foreach (var (at, button) in new[] { (120f, "NO"), (480f, "YES"), (1080f, "NO") })
		{
			while (Time.time < at - 0.1f) Engine.Frame();
			Assert.Null(F("SupportFreeAppDialog"));
			while (Time.time < at + 0.1f) Engine.Frame();
			Assert.Equal(2, F("SupportFreeAppDialog").transform.localPosition.x);
			run.Do("click SupportFreeAppDialog/" + button);
			Assert.Null(F("SupportFreeAppDialog"));
		}
		// Only the YES at 480 s opens the store page, so exactly one matching line appears.
		Assert.Single(Run.Lines(run.Out.ToString(), "OpenURL https://market.android.com/details?id=com.example.anatomy3dpro"));
	});

	[Fact]
	public void About_links_open_their_addresses() => Fresh.Run(() =>
	{
		var run = new Run("--platform", "WindowsWebPlayer", "Main");
		// Six link buttons are clicked in turn, and their OpenURL lines must appear in the same
		// order, one each.
		var output = run.Do("click About/Rate", "click About/Facebook", "click About/Twitter", "click About/Youtube", "click About/Brivirel", "click About/iOSBanner");
		Assert.Equal(new[] { "OpenURL https://www.facebook.com/example.anatomy3d", "OpenURL https://www.facebook.com/pages/ExampleApp/000000000000000",
			"OpenURL https://twitter.com/#!/ExampleApp", "OpenURL http://www.youtube.com/ExampleApp", "OpenURL http://www.app-vendor.example/buy.html",
			"OpenURL https://itunes.apple.com/gb/app/example-app/id000000000?mt=8" }, Run.Lines(output, "OpenURL"));
	});

	[Fact]
	public void Feedback_is_sent_once_through_the_proxy_then_the_placeholder_returns() => Fresh.Run(() =>
	{
		// Port 0 lets the system pick a free port. The listener then becomes the default HTTP
		// proxy, so the app's outgoing request lands here.
		var server = new TcpListener(IPAddress.Loopback, 0);
		server.Start();
		System.Net.Http.HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port);
		var requests = new System.Collections.Generic.List<string>();
		// The loop accepts connections endlessly. For each one it records the first line and
		// answers with an empty 200. After server.Stop, AcceptTcpClient throws, which ends the
		// loop.
		Task.Run(() =>
		{
			while (true)
				using (var c = server.AcceptTcpClient())
				{
					var s = c.GetStream();
					// A request sent through a proxy carries the absolute URL in its request line,
					// so the full query the app built can be compared.
					requests.Add(new StreamReader(s).ReadLine());
					s.Write(System.Text.Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 0\r\n\r\n"));
				}
		});
		var run = new Run("Main");
		var label = F("About").GetComponentInChildren<SendFeedback>().inputText;
		run.Do("click About/Send");
		// Sending with nothing typed only shows a prompt. The single recorded request checked at
		// the end proves that nothing was sent here.
		Assert.Equal("Please type something...", label.text);
		run.Do("click About/Feedback", "type hello world & more", "click About/Send");
		Assert.Equal("Feedback sent!", label.text);
		// A second Send right after a successful one sends nothing more, and 2.5 s later the input
		// shows its placeholder again.
		run.Do("click About/Send", "wait 2.5");
		Assert.Equal("Type here...", label.text);
		server.Stop();
		// In the one expected request, the spaces in the message became dashes and & became %26,
		// while every other field is empty.
		Assert.Equal(new[] { "GET http://www.brivirel.example/process-submission.php?object=&image=&text=&book=&email=&message=hello-world-%26-more HTTP/1.1" }, requests.ToArray());
	});

	[Fact]
	public void Fullscreen_and_its_exit_button_switch_resolution_and_reclip() => Fresh.Run(() =>
	{
		var run = new Run("Main");
		var panel = F("HierarchyTab").GetComponentInChildren<UIPanel>();
		run.Do("click Settings/Fullscreen");
		Assert.True(Screen.fullScreen && Screen.width == 1920 && Screen.height == 1080);
		Messenger.Broadcast("HideExitFullscreenButton");
		Assert.Null(F("EXIT_FULLSCREEN"));
		Messenger.Broadcast("ShowExitFullscreenButton");
		// Zeroing the clip range first proves that the exit click itself sets it back to 0, 0,
		// 300, 568.
		panel.clipRange = new Vector4();
		run.Do("click EXIT_FULLSCREEN");
		Assert.False(Screen.fullScreen);
		Assert.Equal(new Vector4(0, 0, 300, 568), panel.clipRange);
	});

	[Fact]
	public void Static_progress_tooltip_and_zoom_help_show_and_go() => Fresh.Run(() =>
	{
		var run = new Run("Main");
		Messenger<string>.Broadcast("ShowStaticProgress", "Working");
		Assert.Contains("label StaticProgress/Label: Working", run.Look());
		Messenger.Broadcast("HideStaticProgress");
		Assert.DoesNotContain("StaticProgress", run.Look());
		// Hovering the Help tool puts its text in the tooltip. A hover with no target empties the
		// label.
		run.Do("click ToolsButton", "hover ToolsPanel/Help");
		Assert.Contains("label Tooltip/Label: Hovered\n", run.Look());
		run.Do("hover");
		Assert.Contains("label Tooltip/Label: \n", run.Look());
		run.Do("click ZoomHelp");
		Assert.DoesNotContain("ZoomHelp", run.Look());
	});

	[Fact]
	public void Menu_message_fades_in_when_shown_and_out_when_hidden() => Fresh.Run(() =>
	{
		var run = new Run("Menu");
		var message = F("Message");
		var text = message.GetComponent<MessageControl>().Message;
		// Submitting the typed name shows the message fully opaque at x 0.
		run.Do("click NameInput", "type Bob\\n");
		Assert.Equal("Name change to: Bob", text.text);
		Assert.Equal(1, text.color.a);
		Assert.Equal(0, message.transform.position.x);
		run.Do("click Message/OK");
		// OK fades the text to alpha 0 and moves the message off to x -600.
		Assert.Equal(0, text.color.a);
		Assert.Equal(-600, message.transform.position.x);
	});

	[Fact]
	public void Region_note_shows_on_mobile_and_its_close_button_removes_it() => Fresh.Run(() =>
	{
		var run = new Run("--platform", "Android", "Main");
		Assert.Contains("label RegionNote/Text:", run.Look());
		run.Do("click RegionNote/Close");
		Assert.DoesNotContain("RegionNote", run.Look());
	});

	[Theory]
	[InlineData("WindowsPlayer 1024x768 False 0.6 384 70 mouse_icons/Mouse False False False 2 True 0 0.25 0.25")]
	[InlineData("NaCl 1280x800 True 1 400 70 mouse_icons/Mouse False False True 0.0002 False -270 -0.02 0.01")]
	[InlineData("Android 800x600 False 0.6 300 0 touch_icons/Touch True False False 2 True 0 0.25 0.25")]
	[InlineData("WindowsWebPlayer 1024x768 False 0.6 384 70 mouse_icons/Mouse True False False 2 True 0 0.25 0.25")]
	public void Screen_size_and_build_type_adjust_the_start(string data) => Fresh.Run(d =>
	{
		// Only the platform and the screen size are parsed from the row. The whole row is the
		// expected result, which the seen string below must rebuild exactly.
		var p = d.Split(' ');
		var run = new Run("--platform", p[0], "--screen", p[1], "Main");
		run.Do("click ToolsButton");
		var tools = F("ToolsPanel");
		var icons = F("TabPanel").GetComponentInChildren<controlIcons>();
		// Invariant formatting keeps decimals written with a point. The icon field joins the
		// sprite name and the first word of the help label. For example, the NaCl row expects a
		// black border, full background alpha, a pinch sensitivity of 0.0002 and no ExitApp
		// component.
		string seen = System.FormattableString.Invariant($"{p[0]} {p[1]} {F("BlackBorder") != null} {F("Background").GetComponent<UISprite>().color.a} {F("Top").transform.localPosition.y} {
			F("ObjectName").transform.localPosition.x} {icons.GetComponent<UISprite>().spriteName}/{icons.groupHelpLabel.text.Split(' ')[0]} {F("SupportFreeApp") != null} {F("SupportFreeAppDialog") != null} {F("NoticeText") != null} {
			Camera.main.GetComponent<TBDragOrbit>().pinchZoomSensitivity} {tools.GetComponentInChildren<ExitApp>() != null} {tools.GetComponentInChildren<ToolsBackgroundFix>().transform.localPosition.y} {
			F("HierarchyTab").GetComponentInChildren<UIDraggablePanel>().scrollWheelFactor} {F("DataPanel").GetComponent<UIDraggablePanel>().scrollWheelFactor}");
		Assert.Equal(d, seen);
		Assert.DoesNotContain("ERROR", run.Out.ToString());
	}, data);
}

// The player: does the host's part for the game. It starts the first level (or the one named),
// reads one command a line, turns it into input, runs frames for a short settle after each, and
// prints the Debug and OpenURL lines as they come and what `look` shows. See README, "Player".
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Every Player drives the shared static Engine, so the constructor's output, prefs path, screen,
/// platform and level load all act on global state; Main makes one Player for the whole run.
/// </summary>
public sealed class Player
{
	/// <summary>Seconds of frames run after each command.</summary>
	public const float Settle = 1f;

	/// <summary>
	/// Receives the command echoes, the '?' error lines and what look prints; the constructor hands
	/// the same writer to Engine.Out, so the engine's lines and the player's own lines come out in
	/// one stream.
	/// </summary>
	readonly TextWriter output;

	public Player(string[] args, TextWriter output)
	{
		this.output = output;
		Engine.Out = output;
		// The default prefs path is set before the arguments are read, so a later --prefs replaces
		// it.
		Engine.SetPrefsPath("player.prefs");
		string level = null;
		// Arguments are read left to right, and each option takes the next argument through ++i.
		// An option given last with no value indexes past the end and throws
		// IndexOutOfRangeException, which Main reports as usage. Any other word becomes the level,
		// and a later word replaces an earlier one.
		for (int i = 0; i < args.Length; i++)
		{
			switch (args[i])
			{
				// Enum.Parse ignores case here, so 'android' and 'Android' name the same platform;
				// an unknown name throws ArgumentException.
				case "--platform": Engine.SetPlatform((RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), args[++i], true)); break;
				case "--screen":
					// '800x600' splits into '800' and '600'. A value with no 'x' leaves size[1]
					// out of range, and a part that is not a number makes int.Parse throw
					// FormatException.
					var size = args[++i].Split('x');
					Engine.SetScreen(int.Parse(size[0]), int.Parse(size[1]));
					break;
				case "--prefs": Engine.SetPrefsPath(args[++i]); break;
				default: level = args[i]; break;
			}
		}
		// Levels are registered by name first, so LoadLevel can find the one asked for.
		Scenes.Register();
		Engine.LoadLevel(level ?? Engine.FirstLevel);
		// One settle of frames runs before the first command is read.
		Engine.Run(Settle);
	}

	public static int Main(string[] args)
	{
		Player player;
		// Only these argument errors become the usage line and exit code 2; any other exception
		// thrown while building the level propagates out of Main.
		try { player = new Player(args, Console.Out); }
		catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
		{
			Console.Error.WriteLine("usage: Player [--platform NAME] [--screen WxH] [--prefs FILE] [LEVEL] (" + e.Message + ")");
			return 2;
		}
		string line;
		// Reads until end of input or until Execute returns false; Quit is then called in both
		// cases.
		while ((line = Console.ReadLine()) != null && player.Execute(line)) { }
		player.Quit();
		return 0;
	}

	/// <summary>OnApplicationQuit on every script, once.</summary>
	public void Quit() { Engine.Quit(); }

	/// <summary>Runs one command and its settle; false once the program has quit.</summary>
	public bool Execute(string line)
	{
		// Blank lines and lines starting with '#' are skipped with no echo and no settle, so
		// command scripts can carry comments.
		line = line.Trim();
		if (line.Length == 0 || line.StartsWith("#")) return true;
		// Each command is echoed with '> ' before anything it prints, so a transcript pairs
		// commands with their results.
		output.WriteLine("> " + line);
		// The verb is the text before the first space and rest is everything after it, trimmed:
		// 'click Menu/Start' gives verb 'click' and rest 'Menu/Start'.
		int space = line.IndexOf(' ');
		string verb = space < 0 ? line : line.Substring(0, space);
		string rest = space < 0 ? "" : line.Substring(space + 1).Trim();
		// Frames run for Settle seconds after each command unless its case changes settle: wait
		// sets its own length, and look, quit and unknown verbs set it to zero.
		float settle = Settle;
		switch (verb)
		{
			case "click": With(rest, UICamera.Click); break;
			case "press": With(rest, go => UICamera.Press(go, true)); break;
			case "release": With(rest, go => UICamera.Press(go, false)); break;
			// hover with no argument clears the hover target.
			case "hover": if (rest.Length == 0) UICamera.Hover(null); else With(rest, UICamera.Hover); break;
			// A literal backslash followed by n becomes a newline, so a one-line command can type
			// multi-line text.
			case "type": UICamera.Type(rest.Replace("\\n", "\n")); break;
			case "choose": Assign(rest, (go, value) => Choose(go, value)); break;
			// The value is parsed with the invariant culture, so '0.5' means a half on any machine
			// locale.
			case "slide": Assign(rest, (go, value) => go.GetComponent<UISlider>().sliderValue = float.Parse(value, CultureInfo.InvariantCulture)); break;
			case "tap": At(rest, Tap); break;
			// Each Tap takes two frames and one frame runs between them, so a double tap spans
			// five frames before the settle.
			case "doubletap": At(rest, p => { Tap(p); Engine.Frame(); Tap(p); }); break;
			case "swipe": Swipe(rest); break;
			// Clears the UI hover first, then moves the pointer without pressing a button.
			case "mouse": At(rest, p => { UICamera.Hover(null); Engine.SetMouse(p); }); break;
			case "wait": settle = float.Parse(rest, CultureInfo.InvariantCulture); break;
			case "send":
				// send splits at the last space: 'Menu/Start OnClick' sends OnClick to the object
				// matching Menu/Start. With no space, cut is -1, so the path is empty and the
				// whole rest is the message name.
				int cut = rest.LastIndexOf(' ');
				With(rest.Substring(0, Math.Max(cut, 0)), go => go.SendMessage(rest.Substring(cut + 1)));
				break;
			case "look": Look(); settle = 0; break;
			// Asks the application to quit; Execute returns false once Engine.QuitRequested is
			// set.
			case "quit": Application.Quit(); settle = 0; break;
			default: output.WriteLine("? unknown command: " + verb); settle = 0; break;
		}
		// Run still executes when settle is zero, and a quit requested either by the command or by
		// a script during these frames ends the loop after Quit.
		Engine.Run(settle);
		if (!Engine.QuitRequested) return true;
		Quit();
		return false;
	}

	static void Choose(GameObject go, string value)
	{
		// The popup is selected while its selection is set, and the selection is cleared
		// afterwards, so no widget stays selected after the command.
		UICamera.Select(go);
		go.GetComponent<UIPopupList>().selection = value;
		UICamera.Select(null);
	}

	static void Tap(Vector2 position)
	{
		// A tap is a press frame then a release frame at the same point, two frames in all.
		Engine.SetMouse(position);
		Engine.SetMouseButton(true);
		Engine.Frame();
		Engine.SetMouseButton(false);
		Engine.Frame();
	}

	void Swipe(string rest)
	{
		// The last word is the direction, lower-cased; any word other than left, right or up
		// swipes down. Example: 'swipe 100 300 left' presses at (100, 300), moves to (-100, 300)
		// in the second frame and releases in the third.
		int cut = rest.LastIndexOf(' ');
		string direction = rest.Substring(cut + 1).ToLowerInvariant();
		var move = direction == "left" ? new Vector2(-200, 0) : direction == "right" ? new Vector2(200, 0)
			: direction == "up" ? new Vector2(0, 200) : new Vector2(0, -200);
		At(rest.Substring(0, Math.Max(cut, 0)), p =>
		{
			Engine.SetMouse(p);
			Engine.SetMouseButton(true);
			Engine.Frame();
			Engine.SetMouse(new Vector2(p.x + move.x, p.y + move.y));
			Engine.Frame();
			Engine.SetMouseButton(false);
			Engine.Frame();
		});
	}

	/// <summary>A screen point: "X Y", or a part's name for the point where the main camera sees it.</summary>
	void At(string where, Action<Vector2> act)
	{
		// Exactly two invariant-culture numbers form a screen point. Anything else is passed to
		// GameObject.Find, and the object must have a renderer, whose bounds centre the main
		// camera turns into the screen point.
		var n = where.Split(' ');
		float x, y;
		if (n.Length == 2 && float.TryParse(n[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
			&& float.TryParse(n[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
		{
			act(new Vector2(x, y));
			return;
		}
		var part = GameObject.Find(where);
		if (part == null || part.renderer == null) { output.WriteLine("? no part " + where); return; }
		act(Camera.main.WorldToScreenPoint(part.renderer.bounds.center));
	}

	void Assign(string rest, Action<GameObject, string> act)
	{
		// Splits at the last ' = ', so the path may contain ' = ' but the value may not:
		// 'Options/Difficulty = Hard' gives path 'Options/Difficulty' and value 'Hard'; adding 3
		// skips the separator.
		int eq = rest.LastIndexOf(" = ", StringComparison.Ordinal);
		if (eq < 0) { output.WriteLine("? expected: PATH = VALUE"); return; }
		With(rest.Substring(0, eq), go => act(go, rest.Substring(eq + 3)));
	}

	/// <summary>The first active object whose path ends with the given names ("A/B").</summary>
	void With(string path, Action<GameObject> act)
	{
		// Names are matched from the last one upward through the parents, so 'Options/Difficulty'
		// finds an object named Difficulty whose parent is Options at any depth; the first match
		// in Walk order wins.
		var names = path.Split('/');
		var found = Walk().FirstOrDefault(t => Matches(t, names));
		if (found == null) output.WriteLine("? no object " + path);
		else act(found.gameObject);
	}

	static bool Matches(Transform t, string[] names)
	{
		// Running out of parents before running out of names fails the match, but extra ancestors
		// above the first name are allowed.
		for (int i = names.Length - 1; i >= 0; i--, t = t.parent)
			if (t == null || t.name != names[i]) return false;
		return true;
	}

	/// <summary>Active objects, roots in the order they were made, each followed by its children.</summary>
	static IEnumerable<Transform> Walk()
	{
		foreach (var root in Engine.Roots())
			foreach (var t in root.GetComponentsInChildren<Transform>()) yield return t;
	}

	void Look()
	{
		var cam = Camera.main;
		// The camera line is printed only when the main camera carries a TBDragOrbit; the point
		// looked at is the orbit target plus its pan offset.
		var orbit = cam == null ? null : cam.GetComponent<TBDragOrbit>();
		if (orbit != null)
			output.WriteLine(string.Format(CultureInfo.InvariantCulture, "camera at {0} looking at {1}, yaw {2:F1}, pitch {3:F1}, distance {4:F2}",
				cam.transform.position, orbit.target.position + orbit.IdealPanOffset, orbit.IdealYaw, orbit.IdealPitch, orbit.Distance));
		// For each active object, a part line is printed when an enabled renderer's centre is on
		// the main camera's screen, and widget lines are printed when the object's position is on
		// screen for the camera UICamera.FindCamera gives for it.
		foreach (var t in Walk())
		{
			var go = t.gameObject;
			var r = go.GetComponent<Renderer>();
			if (r != null && r.enabled && Sees(cam, r.bounds.center)) output.WriteLine("part " + go.name + ": " + r.sharedMaterial.shader.name + " " + r.sharedMaterial.color);
			if (!Sees(UICamera.FindCamera(go), t.position)) continue;
			foreach (var c in go.GetComponents<Behaviour>())
			{
				string shown = Shown(c);
				// Newlines are escaped as \n so each entry stays on one output line.
				if (shown != null) output.WriteLine(shown.Replace("\n", "\\n"));
			}
		}
	}

	static string Shown(Behaviour c)
	{
		string path = UIPath(c.transform);
		// An Animation is listed only while its played value is set; a widget gets a colour suffix
		// only when its colour is not white.
		if (c is Animation animation) return animation.played == null ? null : "animation " + path + ": " + animation.played;
		string tint = c is UIWidget w && w.color != Color.white ? " " + w.color : "";
		if (c is UILabel label) return "label " + path + ": " + label.text + tint;
		if (c is UISprite sprite) return "sprite " + path + ": " + sprite.spriteName + tint;
		if (c is UISlider slider) return "slider " + path + ": " + slider.sliderValue.ToString("F2", CultureInfo.InvariantCulture);
		if (c is UICheckbox box) return "checkbox " + path + ": " + (box.isChecked ? "on" : "off");
		if (c is UIPopupList popup) return "popup " + path + ": " + popup.selection;
		return null;
	}

	static string UIPath(Transform t)
	{
		var names = new List<string>();
		// Collects names up to but not including an 'Anchor' or 'UI Root (2D)' ancestor, so a
		// widget at Anchor/Menu/Start prints as 'Menu/Start', a path the With lookup accepts.
		for (; t != null && t.name != "Anchor" && t.name != "UI Root (2D)"; t = t.parent) names.Insert(0, t.name);
		return string.Join("/", names);
	}

	static bool Sees(Camera cam, Vector3 point)
	{
		// With no camera, nothing counts as seen. Otherwise z > 0 keeps points in front of the
		// camera, and x and y must fall inside the screen, with the right and top edges excluded.
		if (cam == null) return false;
		var p = cam.WorldToScreenPoint(point);
		return p.z > 0 && p.x >= 0 && p.x < Screen.width && p.y >= 0 && p.y < Screen.height;
	}
}

// Stand-in for the engine's services (Application, Screen, Input, Time, Debug, PlayerPrefs,
// Resources, WWW, AsyncOperation): simulated time and input set by the host, preferences in a
// file, resources and levels from files beside the program, and a real HTTP GET.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor, OSXPlayer, WindowsPlayer, OSXWebPlayer, WindowsWebPlayer, WindowsEditor,
		IPhonePlayer, Android, NaCl, LinuxPlayer
	}

	public static class Application
	{
		public static RuntimePlatform platform { get; internal set; } = RuntimePlatform.WindowsPlayer;
		/// <summary>
		/// Always false in this stub, even when platform is set to an editor value; in Unity it is
		/// true when running inside the editor.
		/// </summary>
		public static bool isEditor { get { return false; } }
		public static bool isWebPlayer { get { return platform == RuntimePlatform.OSXWebPlayer || platform == RuntimePlatform.WindowsWebPlayer; } }

		/// <summary>The browser is a host program: the address is printed.</summary>
		public static void OpenURL(string url) { Engine.Out.WriteLine("OpenURL " + url); }

		public static void Quit() { Engine.QuitRequested = true; }

		public static bool CanStreamedLevelBeLoaded(string name) { return Engine.LevelExists(name); }
		public static float GetStreamProgressForLevel(string name) { return Engine.LevelExists(name) ? 1f : 0f; }

		public static AsyncOperation LoadLevelAsync(string name) { return Load(name, false); }
		public static AsyncOperation LoadLevelAdditiveAsync(string name) { return Load(name, true); }

		static AsyncOperation Load(string name, bool additive)
		{
			var op = new AsyncOperation { level = name, additive = additive };
			if (Engine.LevelExists(name)) Engine.loads.Add(op);
			else Debug.LogError("Level '" + name + "' couldn't be loaded");
			return op;
		}
	}

	/// <summary>Progresses over a few frames; the level is in place when isDone.</summary>
	public class AsyncOperation : YieldInstruction
	{
		internal string level;
		internal bool additive;
		internal int frames;
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 1024;
		public static int height { get; internal set; } = 768;
		public static bool fullScreen { get; set; }
		public static Resolution[] resolutions { get; } =
		{
			new Resolution { width = 640, height = 480 },
			new Resolution { width = 800, height = 600 },
			new Resolution { width = 1024, height = 768 },
			new Resolution { width = 1920, height = 1080 },
		};

		public static void SetResolution(int w, int h, bool full)
		{
			width = w;
			height = h;
			fullScreen = full;
		}
	}

	public static class Input
	{
		static bool down, pressed, released;
		public static Vector3 mousePosition { get; internal set; }

		/// <summary>
		/// Only button 0 ever reads as pressed or released in this stub; Unity reports buttons 0, 1
		/// and 2 each on its own.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && pressed; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && released; }

		internal static void SetButton(bool value)
		{
			if (value == down) return;
			down = value;
			if (value) pressed = true; else released = true;
		}

		internal static void EndFrame() { pressed = released = false; }
	}

	/// <summary>Simulated: every frame is Engine.FrameTime long.</summary>
	public static class Time
	{
		static float levelStart;
		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		/// <summary>
		/// Simulated here, so it equals time; in Unity it is real elapsed time that runs on
		/// regardless of the game clock.
		/// </summary>
		public static float realtimeSinceStartup { get { return time; } }
		public static float timeSinceLevelLoad { get { return time - levelStart; } }
		public static int frameCount { get; private set; }

		/// <summary>Counted in frames, so that the clock does not drift.</summary>
		internal static void Advance(float dt) { deltaTime = dt; frameCount++; time = (float)(frameCount * (double)dt); }
		internal static void LevelLoaded() { levelStart = time; }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Out.WriteLine(message); }
		public static void LogError(object message) { Engine.Out.WriteLine("ERROR: " + message); }

		public static void LogException(Exception e)
		{
			var frame = (e.StackTrace ?? "").Split('\n').FirstOrDefault()?.Trim();
			LogError(e.GetType().Name + ": " + e.Message + " " + frame);
		}
	}

	/// <summary>Kept in a file, one "key TAB value" a line; read at the first use, written by Save.</summary>
	public static class PlayerPrefs
	{
		internal static string path = "prefs.txt";
		static Dictionary<string, string> values;

		static Dictionary<string, string> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, string>();
				if (File.Exists(path))
					foreach (var line in File.ReadAllLines(path))
					{
						int tab = line.IndexOf('\t');
						if (tab > 0) values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
					}
				return values;
			}
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static string GetString(string key) { return Values.TryGetValue(key, out var v) ? v : ""; }
		public static void SetString(string key, string value) { Values[key] = value; }

		public static void Save()
		{
			File.WriteAllLines(path, Values.Select(p => Escape(p.Key) + "\t" + Escape(p.Value)));
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }

		static string Unescape(string s)
		{
			var sb = new System.Text.StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
				char c = s[++i];
				sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c);
			}
			return sb.ToString();
		}
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public static class Resources
	{
		/// <summary>Reads Resources/&lt;path&gt;.txt beside the program; null when there is none.</summary>
		public static Object Load(string path, Type type)
		{
			var file = Path.Combine(Engine.DataPath, "Resources", path + ".txt");
			// Only a TextAsset from a .txt file loads in this stub, and any other type gives null;
			// Unity loads other asset types from Resources too.
			if (type != typeof(TextAsset) || !File.Exists(file)) return null;
			return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
		}
	}

	/// <summary>A real HTTP GET; the machine's proxy settings apply. The request ends within the
	/// frame that first asks whether it is done.</summary>
	public class WWW : IDisposable
	{
		static HttpClient client;
		readonly Task<HttpResponseMessage> request;
		HttpResponseMessage response;
		bool finished;

		public WWW(string url)
		{
			if (client == null) client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
			request = client.GetAsync(url);
		}

		public string error { get; private set; }

		public bool isDone
		{
			get
			{
				if (finished) return true;
				try
				{
					// Blocks the caller until the GET completes; in Unity isDone returns at once
					// and stays false while the download runs.
					response = request.GetAwaiter().GetResult();
					if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
				catch (Exception e) { error = e.GetBaseException().Message; }
				return finished = true;
			}
		}

		public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }

		public void Dispose() { response?.Dispose(); }
	}
}

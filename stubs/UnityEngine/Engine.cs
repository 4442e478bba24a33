// Stand-in for the engine's player loop and scene management (no such class in the real engine):
// the host's side that runs frames, loads levels (registered in code or placeholder model files),
// calls the scripts' life cycle and coroutines, and prints what the engine would log.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// Every frame advances time by this fixed 0.02 seconds in this stub, whereas Unity's frame
		/// time follows the real frame rate.
		/// </summary>
		public const float FrameTime = 0.02f;

		/// <summary>Where Debug and OpenURL lines go.</summary>
		public static TextWriter Out = Console.Out;
		/// <summary>The folder holding Levels/ and Resources/.</summary>
		public static string DataPath = AppContext.BaseDirectory;
		public static bool QuitRequested { get; internal set; }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<Object> pendingDestroys = new List<Object>();
		internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
		internal static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
		internal static readonly HashSet<Renderer> seen = new HashSet<Renderer>();
		internal static bool building, endOfFrame;

		internal class Invocation { public MonoBehaviour owner; public string method; public float next, rate; }

		public static void RegisterLevel(string name, Action build) { levels[name] = build; }

		/// <summary>The objects at the top of the scene, in the order they were made.</summary>
		public static GameObject[] Roots() { return objects.Where(o => o.transform.parentField == null).ToArray(); }

		public static string FirstLevel { get { return levels.Keys.First(); } }

		public static void SetPlatform(RuntimePlatform platform) { Application.platform = platform; }
		public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }
		public static void SetPrefsPath(string path) { PlayerPrefs.path = path; }
		public static void SetMouse(Vector2 position) { Input.mousePosition = position; }
		public static void SetMouseButton(bool down) { Input.SetButton(down); }

		internal static bool LevelExists(string name)
		{
			return levels.ContainsKey(name) || File.Exists(ModelPath(name));
		}

		static string ModelPath(string name) { return Path.Combine(DataPath, "Levels", name + ".txt"); }

		/// <summary>Loads a level at once; without additive the objects of the old one go first.</summary>
		public static void LoadLevel(string name, bool additive = false)
		{
			// The new level is built within this call in this stub, whereas Unity completes a
			// non-async level load only at the next frame.
			if (!additive)
			{
				foreach (var go in Roots()) DestroyNow(go);
				Time.LevelLoaded();
			}
			int first = objects.Count;
			building = true;
			try
			{
				if (levels.TryGetValue(name, out var build)) build();
				else BuildModel(name);
			}
			finally { building = false; }
			foreach (var go in objects.Skip(first).ToList())
				if (!go.destroyed && go.activeInHierarchy) Wake(go);
		}

		/// <summary>A placeholder model: each line "path; tag[; centre; size]", a part where a box is
		/// given (a white material of its own), a group elsewhere.</summary>
		static void BuildModel(string level)
		{
			var made = new Dictionary<string, GameObject>();
			foreach (var raw in File.ReadAllLines(ModelPath(level)))
			{
				var line = raw.Trim();
				if (line.Length == 0 || line.StartsWith("#")) continue;
				var f = line.Split(';').Select(s => s.Trim()).ToArray();
				int cut = f[0].LastIndexOf('/');
				var go = new GameObject(f[0].Substring(cut + 1)) { tag = f[1] };
				if (cut > 0) go.transform.parent = made[f[0].Substring(0, cut)].transform;
				made[f[0]] = go;
				if (f.Length < 4) continue;
				go.transform.position = ParseVector(f[2]);
				var r = go.AddComponent<MeshRenderer>();
				r.size = ParseVector(f[3]);
				r.sharedMaterial = new Material(Shader.Find("Diffuse")) { color = Color.white, name = go.name };
			}
		}

		static Vector3 ParseVector(string s)
		{
			var n = s.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();
			return new Vector3(n[0], n[1], n[2]);
		}

		/// <summary>Runs one frame: starts, updates, coroutines, late updates, visibility,
		/// end-of-frame coroutines and the destroys of the frame.</summary>
		public static void Frame()
		{
			// This frame order calls no FixedUpdate and no OnGUI, which Unity also calls on
			// scripts every frame.
			Time.Advance(FrameTime);
			AdvanceLoads();
			RunStarts();
			CallStarted("Update");
			RunInvokes();
			ResumeCoroutines(false);
			CallStarted("LateUpdate");
			UpdateVisibility();
			endOfFrame = true;
			ResumeCoroutines(true);
			endOfFrame = false;
			FlushDestroys();
			Input.EndFrame();
		}

		static void CallStarted(string method)
		{
			foreach (var b in behaviours.ToArray())
				if (b.live && b.started && !b.destroyed) Call(b, method);
		}

		public static void Run(float seconds)
		{
			for (int n = (int)Math.Round(seconds / FrameTime); n > 0 && !QuitRequested; n--) Frame();
		}

		/// <summary>Ends the program: OnApplicationQuit on every script.</summary>
		public static void Quit()
		{
			foreach (var b in behaviours.ToArray())
				if (!b.destroyed && !b.quitSent) { b.quitSent = true; Call(b, "OnApplicationQuit"); }
			QuitRequested = true;
		}

		static void AdvanceLoads()
		{
			foreach (var op in loads.ToArray())
			{
				// An async load here gains 0.3 progress a frame, up to 0.9, and finishes on its
				// fourth frame. In Unity, how long a load takes depends on the loading work.
				op.progress = Math.Min(0.9f, op.progress + 0.3f);
				if (++op.frames < 4) continue;
				loads.Remove(op);
				LoadLevel(op.level, op.additive);
				op.progress = 1f;
				op.isDone = true;
			}
		}

		static void RunStarts()
		{
			bool any = true;
			while (any)
			{
				any = false;
				foreach (var b in behaviours.ToArray())
				{
					if (!b.live || b.started || b.destroyed) continue;
					b.started = any = true;
					var result = Call(b, "Start");
					if (result is IEnumerator e && b.gameObject.activeInHierarchy) StartCoroutine(b, e);
				}
			}
		}

		static void RunInvokes()
		{
			foreach (var i in invokes.ToArray())
			{
				if (i.owner.destroyed) { invokes.Remove(i); continue; }
				if (Time.time < i.next || !i.owner.gameObject.activeInHierarchy) continue;
				i.next += i.rate;
				Call(i.owner, i.method);
			}
		}

		static void UpdateVisibility()
		{
			var cams = Camera.all.Where(c => !c.destroyed && c.enabled && c.gameObject.activeInHierarchy).ToList();
			foreach (var go in objects.ToArray())
			{
				if (go.destroyed) continue;
				var r = go.GetComponent<Renderer>();
				if (r == null) continue;
				// In this stub, a renderer counts as seen only when some camera sees its bounds'
				// centre, so an object whose centre is off screen is invisible even if part of it
				// is in view. Unity judges visibility by the renderer's whole bounds.
				bool visible = r.enabled && go.activeInHierarchy && cams.Any(c => c.Sees(r.bounds.center));
				if (visible == seen.Contains(r)) continue;
				if (visible) seen.Add(r); else seen.Remove(r);
				go.SendMessage(visible ? "OnBecameVisible" : "OnBecameInvisible");
			}
		}

		// ---- life cycle ----

		internal static void Added(Component c)
		{
			if (c is MonoBehaviour b)
			{
				behaviours.Add(b);
				if (!building && c.gameObject.activeInHierarchy) WakeOne(b);
			}
			else if (c is Camera cam) Camera.all.Add(cam);
		}

		static void WakeOne(MonoBehaviour b)
		{
			if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
			if (b.enabledField && !b.live && !b.destroyed && b.gameObject.activeInHierarchy)
			{
				b.live = true;
				Call(b, "OnEnable");
			}
		}

		/// <summary>Awake and OnEnable for the scripts of an object and its active children.</summary>
		internal static void Wake(GameObject go)
		{
			foreach (var b in go.components.OfType<MonoBehaviour>().ToArray())
				if (!b.destroyed && go.activeInHierarchy) WakeOne(b);
			foreach (var child in go.transform.children.ToArray())
				if (go.activeInHierarchy && child.gameObject.activeInHierarchy) Wake(child.gameObject);
		}

		static void Sleep(GameObject go)
		{
			foreach (var child in go.transform.children.ToArray()) Sleep(child.gameObject);
			foreach (var b in go.components.OfType<MonoBehaviour>().ToArray()) Disable(b);
			coroutines.RemoveAll(c => c.owner.gameObject == go);
		}

		internal static void ActiveChanged(GameObject go, bool before)
		{
			if (building || go.destroyed) return;
			bool now = go.activeInHierarchy;
			if (now == before) return;
			if (now) Wake(go); else Sleep(go);
		}

		internal static void EnabledChanged(MonoBehaviour b)
		{
			if (building || !b.gameObject.activeInHierarchy) return;
			if (b.enabledField) WakeOne(b);
			else Disable(b);
		}

		static void Disable(MonoBehaviour b)
		{
			if (!b.live) return;
			b.live = false;
			Call(b, "OnDisable");
		}

		static void FlushDestroys()
		{
			while (pendingDestroys.Count > 0)
			{
				var batch = pendingDestroys.ToArray();
				pendingDestroys.Clear();
				foreach (var o in batch) if (!o.destroyed) DestroyNow(o);
			}
		}

		internal static void DestroyNow(Object o)
		{
			if (o is GameObject go)
			{
				if (go.activeInHierarchy) Sleep(go);
				Demolish(go);
				if (go.transform.parentField != null) go.transform.parentField.children.Remove(go.transform);
				return;
			}
			var c = (Component)o;
			if (c is MonoBehaviour b) Disable(b);
			Dismantle(c);
			c.gameObject.components.Remove(c);
		}

		static void Demolish(GameObject go)
		{
			foreach (var child in go.transform.children.ToArray()) Demolish(child.gameObject);
			foreach (var c in go.components.ToArray()) Dismantle(c);
			go.destroyed = true;
			objects.Remove(go);
		}

		/// <summary>OnDestroy for a script that woke; the engine forgets the component.</summary>
		static void Dismantle(Component c)
		{
			if (c is MonoBehaviour b)
			{
				if (b.awoken) Call(b, "OnDestroy");
				behaviours.Remove(b);
				StopCoroutines(b);
			}
			if (c is Renderer r) seen.Remove(r);
			c.destroyed = true;
		}

		/// <summary>Public and [SerializeField] lists, arrays, strings and serializable classes are
		/// never null in a script, as after the engine's deserialization.</summary>
		internal static void SerializationDefaults(Component c)
		{
			if (!(c is MonoBehaviour)) return;
			foreach (var f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				if (f.IsInitOnly || (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) || f.GetValue(c) != null) continue;
				var t = f.FieldType;
				if (t == typeof(string)) f.SetValue(c, "");
				else if (t.IsArray) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
				else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(t));
				else if (t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(t) && !t.IsAbstract)
					f.SetValue(c, Activator.CreateInstance(t));
			}
		}

		// ---- calling scripts ----

		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

		internal static MethodInfo FindMethod(Type type, string name, int parameters)
		{
			var key = (type, name, parameters);
			if (methods.TryGetValue(key, out var m)) return m;
			for (var t = type; t != null && t != typeof(MonoBehaviour) && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == parameters);
			return methods[key] = m;
		}

		/// <summary>Calls a script's method by name as the engine does: a thrown exception is logged
		/// and the frame goes on.</summary>
		internal static object Call(MonoBehaviour b, string name, object value = null, bool hasValue = false)
		{
			var m = FindMethod(b.GetType(), name, 0);
			object[] args = null;
			if (m == null || hasValue)
			{
				var m1 = FindMethod(b.GetType(), name, 1);
				if (m1 == null && m == null) return null;
				if (m1 != null && (hasValue || m == null))
				{
					if (!hasValue)
					{
						Debug.LogError("Failed to call function " + name + " of class " + b.GetType().Name + ": it requires 1 parameter.");
						return null;
					}
					m = m1;
					args = new[] { value };
				}
			}
			try { return m.Invoke(b, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			catch (ArgumentException e) { Debug.LogException(e); }
			return null;
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var c = new Coroutine { owner = owner, routine = routine };
			Step(c);
			if (!c.done) coroutines.Add(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner) { coroutines.RemoveAll(c => c.owner == owner); }

		static void Step(Coroutine c)
		{
			try
			{
				if (!c.routine.MoveNext()) { c.done = true; return; }
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				c.done = true;
				return;
			}
			var w = c.routine.Current;
			c.waitFor = w;
			c.readyFrame = Time.frameCount + 1;
			if (w is WaitForEndOfFrame && !endOfFrame) c.readyFrame = Time.frameCount;
			if (w is WaitForSeconds s) c.readyTime = Time.time + s.seconds;
		}

		static bool Ready(Coroutine c, bool atEnd)
		{
			var w = c.waitFor;
			if (w is WaitForEndOfFrame) return atEnd && Time.frameCount >= c.readyFrame;
			if (atEnd) return false;
			if (w is Coroutine child) return child.done;
			if (w is WWW www) return www.isDone;
			if (w is AsyncOperation op) return op.isDone;
			if (w is WaitForSeconds) return Time.frameCount >= c.readyFrame && Time.time >= c.readyTime - 1e-5f;
			return Time.frameCount >= c.readyFrame;
		}

		static void ResumeCoroutines(bool atEnd)
		{
			foreach (var c in coroutines.ToArray())
			{
				if (c.done || !coroutines.Contains(c)) continue;
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { coroutines.Remove(c); continue; }
				if (!Ready(c, atEnd)) continue;
				Step(c);
				if (c.done) coroutines.Remove(c);
			}
		}
	}
}

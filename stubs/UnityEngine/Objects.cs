// Stand-in for the engine's object model (UnityEngine.Object, GameObject, Component, Transform,
// Behaviour, MonoBehaviour): fake null, hierarchical activation, components and their life cycle,
// messages and coroutines. The frame loop that drives them is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		internal bool destroyPending;

		public virtual string name { get; set; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		/// <summary>
		/// Compares references only, so a destroyed object never Equals null here, whereas the
		/// engine's Equals treats a destroyed object as null.
		/// </summary>
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		/// <summary>Destroys at the end of the frame, as the engine does.</summary>
		public static void Destroy(Object o)
		{
			if (IsNull(o) || o.destroyPending) return;
			o.destroyPending = true;
			Engine.pendingDestroys.Add(o);
		}

		public static void DestroyImmediate(Object o)
		{
			if (IsNull(o)) return;
			Engine.DestroyNow(o);
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Instantiate((Object)original);
		}

		public static Object Instantiate(Object original)
		{
			// A null original throws a NullReferenceException here, and an Object that is neither
			// a GameObject nor a Component, such as a Material, fails with an invalid cast; the
			// engine throws an ArgumentException for null and can clone materials.
			var go = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			bool wasBuilding = Engine.building;
			Engine.building = true;
			GameObject copy;
			try
			{
				copy = CloneTree(go, null, map);
				foreach (var pair in map.ToList())
					if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
				copy.name = go.name + "(Clone)";
			}
			finally { Engine.building = wasBuilding; }
			if (!wasBuilding && copy.activeInHierarchy) Engine.Wake(copy);
			return original is GameObject ? copy : map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name) { tag = src.tag, layer = src.layer };
			go.activeSelfField = src.activeSelfField;
			go.transform.parentField = parent;
			if (parent != null) parent.children.Add(go.transform);
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localScale = src.transform.localScale;
			map[src] = go;
			map[src.transform] = go.transform;
			foreach (var c in src.components)
				if (!(c is Transform)) map[c] = go.AddComponent(c.GetType());
			foreach (var child in src.transform.children) CloneTree(child.gameObject, go.transform, map);
			return go;
		}

		/// <summary>Copies what the engine would serialize: public and [SerializeField] fields of
		/// scripts, every field of the engine's own components; references into the copied tree are
		/// pointed at the copy.</summary>
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (var t = from.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
			{
				bool engineType = t.Assembly == typeof(Object).Assembly;
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
					if (!engineType && !f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
					// Other reference values, such as an instance of a plain serializable class,
					// are shared by the original and the copy here, whereas the engine gives the
					// copy its own deep copy.
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
		}

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
			if (v is Array a)
			{
				var copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
				return copy;
			}
			if (v is IList list && v.GetType().IsGenericType)
			{
				var copy = (IList)Activator.CreateInstance(v.GetType());
				foreach (var item in list) copy.Add(Remap(item, map));
				return copy;
			}
			return v;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfField = true;
		string _name;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			_name = name;
			var t = new Transform();
			t.gameObject = this;
			components.Add(t);
			transform = t;
			Engine.objects.Add(this);
		}

		public override string name { get { return _name; } set { _name = value; } }
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return activeSelfField; } }

		public bool activeInHierarchy
		{
			get { return activeSelfField && (transform.parentField == null || transform.parentField.gameObject.activeInHierarchy); }
		}

		/// <summary>The old property: reads as activeInHierarchy, sets this object only.</summary>
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		public void SetActive(bool value)
		{
			if (activeSelfField == value) return;
			bool before = activeInHierarchy;
			activeSelfField = value;
			Engine.ActiveChanged(this, before);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			Engine.SerializationDefaults(c);
			components.Add(c);
			Engine.Added(c);
			return c;
		}

		public T GetComponent<T>() where T : class { return components.OfType<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() where T : class { return components.OfType<T>().ToArray(); }

		public T GetComponentInChildren<T>() where T : class { return GetComponentsInChildren<T>().FirstOrDefault(); }

		/// <summary>This object first, then its children depth first; inactive objects are skipped.</summary>
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : class
		{
			var list = new List<T>();
			Collect(this, includeInactive, list);
			return list.ToArray();
		}

		static void Collect<T>(GameObject go, bool includeInactive, List<T> list) where T : class
		{
			if (!includeInactive && !go.activeInHierarchy) return;
			list.AddRange(go.components.OfType<T>());
			foreach (var child in go.transform.children.ToArray()) Collect(child.gameObject, includeInactive, list);
		}

		/// <summary>Calls the method on every script of this object, passing the value only where
		/// the method takes one.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (var b in components.OfType<MonoBehaviour>().ToArray())
				if (!b.destroyed) Engine.Call(b, methodName, value, value != null);
		}

		public static GameObject Find(string name)
		{
			// Matches the whole name only, whereas the engine also accepts a slash-separated path.
			return Engine.objects.FirstOrDefault(o => !o.destroyed && o.name == name && o.activeInHierarchy);
		}

		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return FindGameObjectsWithTag(tag).FirstOrDefault();
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// A tag that is not defined gives an empty array in this stub, unlike the engine,
			// which throws.
			return Engine.objects.Where(o => !o.destroyed && o.tag == tag && o.activeInHierarchy).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Collider collider { get { return gameObject.collider; } }
		public Animation animation { get { return gameObject.animation; } }
		public Camera camera { get { return gameObject.camera; } }

		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : class { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : class { return gameObject.GetComponentsInChildren<T>(includeInactive); }
		public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform parentField;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		public Vector3 position
		{
			get { return parentField == null ? localPosition : parentField.TransformPoint(localPosition); }
			set { localPosition = parentField == null ? value : parentField.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentField == null ? localRotation : parentField.rotation * localRotation; }
			set { localRotation = parentField == null ? value : Quaternion.Inverse(parentField.rotation) * value; }
		}

		public Vector3 lossyScale
		{
			get { return parentField == null ? localScale : Vector3.Scale(parentField.lossyScale, localScale); }
		}

		/// <summary>
		/// Scales by lossyScale on each axis, so the shear that the engine's full matrix gives a
		/// rotated child under a non-uniformly scaled parent is not reproduced.
		/// </summary>
		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			var s = lossyScale;
			var v = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(v.x / s.x, v.y / s.y, v.z / s.z);
		}

		/// <summary>Setting the parent keeps the world position, rotation and scale.</summary>
		public Transform parent
		{
			get { return parentField; }
			set
			{
				if (value == parentField) return;
				var go = gameObject;
				bool before = go.activeInHierarchy;
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				if (parentField != null) parentField.children.Remove(this);
				parentField = value;
				if (value != null) value.children.Add(this);
				position = p;
				rotation = r;
				var ps = value == null ? Vector3.one : value.lossyScale;
				localScale = new Vector3(s.x / ps.x, s.y / ps.y, s.z / ps.z);
				Engine.ActiveChanged(go, before);
			}
		}

		/// <summary>
		/// Walks a copy of the child list, whereas the engine's enumerator reads the live children
		/// by index.
		/// </summary>
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
	}

	public class Behaviour : Component
	{
		internal bool enabledField = true;

		public bool enabled
		{
			get { return enabledField; }
			set
			{
				if (enabledField == value) return;
				enabledField = value;
				if (this is MonoBehaviour b) Engine.EnabledChanged(b);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, live, started, quitSent;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			return Engine.StartCoroutine(this, routine);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			var m = Engine.FindMethod(GetType(), methodName, 0);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return StartCoroutine((IEnumerator)m.Invoke(this, null));
		}

		public void StopAllCoroutines() { Engine.StopCoroutines(this); }

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			// Any repeat rate is accepted here, whereas the engine throws when the rate is not
			// above 0.00001.
			Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, next = Time.time + time, rate = repeatRate });
		}
	}

	/// <summary>What StartCoroutine hands back; yielding it waits for the coroutine to end.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		internal object waitFor;
		internal int readyFrame;
		internal float readyTime;
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public class SerializeField : Attribute { }

	public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

	/// <summary>
	/// The type is ignored and AddComponent adds nothing extra, whereas the engine also adds the
	/// required component.
	/// </summary>
	public class RequireComponent : Attribute { public RequireComponent(Type type) { } }

	public class ExecuteInEditMode : Attribute { }
}

// Stand-in for the engine's rendering side (Renderer, MeshRenderer, Material, Shader, Camera,
// Animation): nothing is drawn; renderers carry a box, materials a shader and a colour, cameras
// project points, and animation clips are blank placeholders of one fixed length.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Renderer : Component
	{
		Material material_;
		bool ownMaterial;
		internal Vector3 size;

		public bool enabled { get; set; } = true;

		/// <summary>After the first read of material this returns the renderer's own copy.</summary>
		public Material sharedMaterial { get { return material_; } set { material_ = value; } }

		/// <summary>The first read gives this renderer its own copy of its shared material.</summary>
		public Material material
		{
			get
			{
				if (!ownMaterial && material_ != null) material_ = new Material(material_);
				ownMaterial = true;
				return material_;
			}
			set { material_ = value; ownMaterial = true; }
		}

		public Bounds bounds { get { return new Bounds(transform.position, Vector3.Scale(size, transform.lossyScale)); } }
	}

	public class MeshRenderer : Renderer { }

	public class Material : Object
	{
		public Shader shader;
		public Color color = Color.white;

		public Material(Shader shader) { this.shader = shader; }

		public Material(Material source)
		{
			shader = source.shader;
			color = source.color;
			name = source.name;
		}
	}

	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

		public static Shader Find(string name)
		{
			if (!shaders.TryGetValue(name, out var s)) shaders[name] = s = new Shader { name = name };
			return s;
		}
	}

	public class Camera : Behaviour
	{
		internal static readonly List<Camera> all = new List<Camera>();

		public float fieldOfView = 60f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public Rect rect = new Rect(0, 0, 1, 1);

		/// <summary>The first enabled camera tagged MainCamera.</summary>
		public static Camera main
		{
			get { return all.FirstOrDefault(c => !c.destroyed && c.enabled && c.gameObject.activeInHierarchy && c.tag == "MainCamera"); }
		}

		Rect pixelRect { get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); } }
		float aspect { get { var p = pixelRect; return p.width / p.height; } }
		float halfHeight { get { return orthographic ? orthographicSize : (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2); } }

		public Ray ScreenPointToRay(Vector3 position)
		{
			var p = pixelRect;
			float nx = (position.x - p.x) / p.width * 2 - 1, ny = (position.y - p.y) / p.height * 2 - 1;
			var rot = transform.rotation;
			var side = new Vector3(nx * halfHeight * aspect, ny * halfHeight, 0);
			if (orthographic) return new Ray(transform.position + rot * side, rot * Vector3.forward);
			return new Ray(transform.position, rot * (side + Vector3.forward));
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			var local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float depth = orthographic ? 1 : local.z;
			var p = pixelRect;
			float nx = local.x / (depth * halfHeight * aspect), ny = local.y / (depth * halfHeight);
			return new Vector3(p.x + (nx + 1) / 2 * p.width, p.y + (ny + 1) / 2 * p.height, local.z);
		}

		internal bool Sees(Vector3 point)
		{
			var s = WorldToScreenPoint(point);
			return s.z > 0 && pixelRect.Contains(s);
		}
	}

	public class Animation : Behaviour
	{
		/// <summary>The length of every clip: the clips are missing art.</summary>
		public const float ClipLength = 0.25f;
		float end = -1;

		public bool isPlaying { get { return Time.time < end; } }

		/// <summary>The name of the last clip played, or null.</summary>
		public string played { get; private set; }

		public bool Play(string clip)
		{
			if (!gameObject.activeInHierarchy) return false;
			end = Time.time + ClipLength;
			played = clip;
			return true;
		}
	}
}

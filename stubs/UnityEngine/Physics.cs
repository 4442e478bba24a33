// Stand-in for the engine's physics queries (Collider, MeshCollider, BoxCollider, Physics): every
// collider is its axis-aligned box; rays skip layer 2 (Ignore Raycast), spheres take every layer.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
		internal virtual bool solid { get { return true; } }
	}

	/// <summary>Takes the bounds of its object's renderer; without one it never hits.</summary>
	public class MeshCollider : Collider
	{
		public override Bounds bounds { get { var r = renderer; return r != null ? r.bounds : base.bounds; } }
		internal override bool solid { get { return renderer != null; } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
		public override Bounds bounds { get { return new Bounds(transform.TransformPoint(center), Vector3.Scale(size, transform.lossyScale)); } }
	}

	public static class Physics
	{
		static IEnumerable<Collider> Colliders()
		{
			return Engine.objects.ToArray().Where(o => !o.destroyed && o.activeInHierarchy)
				.SelectMany(o => o.components.OfType<Collider>()).Where(c => c.enabled && c.solid);
		}

		/// <summary>The nearest hit in front of the ray's origin.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit();
			float best = float.MaxValue;
			foreach (var c in Colliders())
			{
				if (c.gameObject.layer == 2) continue;
				var b = c.bounds;
				float near = 0, far = float.MaxValue;
				bool miss = false;
				for (int i = 0; i < 3 && !miss; i++)
				{
					float o = ray.origin[i], d = ray.direction[i], lo = b.min[i], hi = b.max[i];
					if (Math.Abs(d) < 1e-8f) { miss = o < lo || o > hi; continue; }
					float t1 = (lo - o) / d, t2 = (hi - o) / d;
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
					miss = near > far;
				}
				if (miss || near >= best) continue;
				best = near;
				hit = new RaycastHit { collider = c };
			}
			return hit.collider != null;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			return Colliders().Where(c =>
			{
				var b = c.bounds;
				var nearest = Vector3.Min(Vector3.Max(position, b.min), b.max);
				return Vector3.Distance(nearest, position) <= radius;
			}).ToArray();
		}
	}
}

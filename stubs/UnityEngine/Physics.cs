// Stand-in for UnityEngine's physics queries and colliders (Unity is not available here).
using System;

namespace UnityEngine
{
	public struct Ray
	{
		Vector3 dir;
		public Vector3 origin { get; set; }
		public Vector3 direction { get => dir; set => dir = value.normalized; }
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; dir = direction.normalized; }
		public Vector3 GetPoint(float distance) => origin + dir * distance;
		public override string ToString() => $"Origin: {origin}, Dir: {dir}";
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Vector3 point { get; internal set; }
		public float distance { get; internal set; }
	}

	public struct ContactPoint
	{
		public Vector3 point { get; set; }
	}

	public class Collision
	{
		public ContactPoint[] contacts = new ContactPoint[0];
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		// The box is tested in the plane of its centre (cameras look along z).
		internal bool Hit(Ray r, out float distance, out Vector3 point)
		{
			var t = transform;
			var c = t.TransformPoint(center);
			distance = 0;
			point = default;
			if (Math.Abs(r.direction.z) < 1e-6f) return false;
			distance = (c.z - r.origin.z) / r.direction.z;
			if (distance < 0) return false;
			point = r.GetPoint(distance);
			var l = Quaternion.Inverse(t.rotation) * (point - c);
			var s = t.lossyScale;
			return Math.Abs(l.x) <= Math.Abs(size.x * s.x) / 2 && Math.Abs(l.y) <= Math.Abs(size.y * s.y) / 2;
		}

		internal Rect WorldRect()
		{
			float x0 = float.MaxValue, y0 = float.MaxValue, x1 = float.MinValue, y1 = float.MinValue;
			for (int i = 0; i < 4; i++)
			{
				var q = transform.TransformPoint(center + new Vector3(size.x * ((i & 1) - 0.5f), size.y * ((i >> 1) - 0.5f), 0));
				x0 = Math.Min(x0, q.x); y0 = Math.Min(y0, q.y); x1 = Math.Max(x1, q.x); y1 = Math.Max(y1, q.y);
			}
			return new Rect(x0, y0, x1 - x0, y1 - y0);
		}
	}

	public static class Physics
	{
		public const int IgnoreRaycastLayer = 4, DefaultRaycastLayers = ~IgnoreRaycastLayer;
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers);
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = default;
			bool found = false;
			foreach (var g in Engine.all)
			{
				if (!g.Live || !g.activeInHierarchy || (layerMask & (1 << g.layer)) == 0) continue;
				// Only BoxCollider components are tested here, so other collider kinds are never
				// hit, unlike Unity, where a raycast tests every collider type.
				foreach (var c in g.comps)
					if (c is BoxCollider b && b.enabled && b.Hit(ray, out var d, out var p) && d <= maxDistance && (!found || d < hitInfo.distance))
					{
						hitInfo = new RaycastHit { collider = b, point = p, distance = d };
						found = true;
					}
			}
			return found;
		}
	}
}

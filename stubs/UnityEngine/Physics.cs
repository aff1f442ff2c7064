// Stand-in for Unity's Physics and Physics2D (not Unity): nothing is simulated; Raycast/OverlapPoint test the
// colliders' axis-aligned bounds (size and center/offset, transform position and lossy scale). As in Unity, a ray
// does not hit a collider that its origin is inside.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct RaycastHit
	{
		public Collider collider { get; set; }
		public Vector3 point { get; set; }
		public float distance { get; set; }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider { get; set; }
		public Vector2 point { get; set; }
		public float distance { get; set; }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public virtual Bounds bounds { get { return new Bounds(transform.position, Abs(transform.lossyScale)); } }
		internal static Vector3 Abs(Vector3 v) { return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z)); }
	}
	public class BoxCollider : Collider
	{
		public Vector3 size { get; set; } = Vector3.one;
		public Vector3 center { get; set; }
		/// <summary>
		/// Rotation moves the center but does not change the extent, so a rotated box keeps its
		/// unrotated size; in Unity, bounds is the world box that encloses the rotated collider.
		/// </summary>
		public override Bounds bounds { get { return new Bounds(transform.TransformPoint(center), Vector3.Scale(Abs(transform.lossyScale), size)); } }
	}

	public class Collider2D : Behaviour
	{
		public Vector2 offset { get; set; }
		internal virtual Vector2 Size { get { return Vector2.one; } }
		public Bounds bounds
		{
			get
			{
				Vector3 s = Collider.Abs(transform.lossyScale), p = transform.position;
				return new Bounds(new Vector3(p.x + offset.x * s.x, p.y + offset.y * s.y, p.z), new Vector3(Size.x * s.x, Size.y * s.y, 0f));
			}
		}
		public bool OverlapPoint(Vector2 point)
		{
			Bounds b = bounds;
			return point.x >= b.min.x && point.x <= b.max.x && point.y >= b.min.y && point.y <= b.max.y;
		}
	}
	public class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = Vector2.one;
		internal override Vector2 Size { get { return size; } }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public bool isKinematic { get; set; }
	}
	public class Rigidbody2D : Component
	{
		public Vector2 velocity { get; set; }
		public bool isKinematic { get; set; }
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, Mathf.Infinity); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			bool found = false;
			foreach (Collider c in Object.FindObjectsOfType<Collider>())
			{
				float d;
				// Every enabled collider is tested, whatever its layer. In Unity, the default
				// layer mask leaves out the Ignore Raycast layer.
				if (!c.enabled || !c.bounds.IntersectRay(ray, out d) || d <= 0f || d > maxDistance) continue;
				if (!found || d < hitInfo.distance) hitInfo = new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d) };
				found = true;
			}
			return found;
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) { return Raycast(new Ray(origin, direction), out hitInfo); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) { return Raycast(new Ray(origin, direction), out hitInfo, maxDistance); }

		/// The collider a tap at a screen position hits (front-most: smallest z), 2D or 3D.
		internal static Component Pick(Vector3 screenPos)
		{
			Camera cam = Camera.main;
			Ray ray = cam != null ? cam.ScreenPointToRay(screenPos) : new Ray(new Vector3(screenPos.x, screenPos.y, -1000f), Vector3.forward);
			Component best = null;
			float bestZ = float.PositiveInfinity;
			RaycastHit h;
			if (Raycast(ray, out h)) { best = h.collider; bestZ = h.point.z; }
			var c2 = Physics2D.OverlapPoint(ray.origin);
			if (c2 != null && c2.transform.position.z < bestZ) best = c2;
			return best;
		}
	}

	public static class Physics2D
	{
		/// One physics step: each awake (not kinematic) 2D body of an active object moves by its velocity (no gravity).
		internal static void Simulate(float step)
		{
			foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
				if (!body.isKinematic) body.transform.position += (Vector3)(body.velocity * step);
		}

		static IEnumerable<Collider2D> Under(Vector2 point)
		{
			return Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled && c.OverlapPoint(point)).OrderBy(c => c.transform.position.z);
		}
		public static Collider2D OverlapPoint(Vector2 point) { return Under(point).FirstOrDefault(); }

		/// A zero direction tests the point itself (the usual tap test); otherwise the nearest bounds along the ray.
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) { return Raycast(origin, direction, Mathf.Infinity); }
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
		{
			if (direction.sqrMagnitude < 1E-12f)
			{
				var c = OverlapPoint(origin);
				return new RaycastHit2D { collider = c, point = origin };
			}
			var ray = new Ray(new Vector3(origin.x, origin.y, 0f), new Vector3(direction.x, direction.y, 0f));
			var best = new RaycastHit2D();
			foreach (var c in Object.FindObjectsOfType<Collider2D>().Where(x => x.enabled))
			{
				Bounds b = c.bounds;
				b.center = new Vector3(b.center.x, b.center.y, 0f);
				float d;
				if (!b.IntersectRay(ray, out d)) continue;
				d = Math.Max(d, 0f);
				if (d <= distance && (best.collider == null || d < best.distance)) best = new RaycastHit2D { collider = c, distance = d, point = ray.GetPoint(d) };
			}
			return best;
		}
	}
}

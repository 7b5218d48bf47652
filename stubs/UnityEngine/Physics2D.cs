// Stands in for the Unity engine's 2D physics queries: rays against axis-aligned box colliders.
using System;

namespace UnityEngine
{
	public class Collider2D : Behaviour { }

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = new Vector2 (1, 1);
		public Vector2 offset { get; set; }
	}

	/// <summary>
	/// Unity's RaycastHit2D also carries point, normal and fraction; this stub has none of them.
	/// </summary>
	public struct RaycastHit2D
	{
		public Collider2D collider { get; internal set; }
		public float distance { get; internal set; }
		public Transform transform { get { return collider ? collider.transform : null; } }

		public static implicit operator bool (RaycastHit2D hit) { return hit.collider; }
	}

	public static class Physics2D
	{
		// The nearest enabled BoxCollider2D on an active object that the ray from origin along direction crosses.
		public static RaycastHit2D Raycast (Vector2 origin, Vector2 direction)
		{
			double len = Math.Sqrt (direction.x * direction.x + direction.y * direction.y);
			double dx = len > 0 ? direction.x / len : 0, dy = len > 0 ? direction.y / len : 0;
			RaycastHit2D best = new RaycastHit2D ();
			foreach (GameObject go in Host.AllObjects ())
				foreach (BoxCollider2D box in go.GetComponents<BoxCollider2D> ())
				{
					if (!box.isActiveAndEnabled)
						continue;
					Vector3 p = box.transform.position;
					// Unlike Unity, the box is not scaled or rotated with its transform.
					float cx = p.x + box.offset.x, cy = p.y + box.offset.y, hx = box.size.x / 2, hy = box.size.y / 2;
					double near = 0, far = double.PositiveInfinity;
					if (Slab (origin.x, dx, cx - hx, cx + hx, ref near, ref far) && Slab (origin.y, dy, cy - hy, cy + hy, ref near, ref far)
						&& (!best || near < best.distance))
						best = new RaycastHit2D { collider = box, distance = (float)near };
				}
			return best;
		}

		static bool Slab (float o, double d, float min, float max, ref double near, ref double far)
		{
			if (Math.Abs (d) < 1e-9)
				return o >= min && o <= max;
			double a = (min - o) / d, b = (max - o) / d;
			near = Math.Max (near, Math.Min (a, b));
			far = Math.Min (far, Math.Max (a, b));
			return near <= far;
		}
	}
}

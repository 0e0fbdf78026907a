// Stand-in for UnityEngine.Collider, BoxCollider, Collider2D, BoxCollider2D, Rigidbody2D, Physics and RaycastHit: values kept, no
// simulation; Physics.Raycast tests the ray against the enabled BoxColliders' axis-aligned boxes.
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
	}

	public class Collider2D : Behaviour
	{
		public Vector2 offset { get; set; }
	}

	public sealed class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = Vector2.one;
	}

	public sealed class Rigidbody2D : Component
	{
		public bool isKinematic { get; set; }
		public Vector2 velocity { get; set; }
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Vector3 point { get; internal set; }
	}

	public class Physics
	{
		/// <summary>The nearest enabled, active BoxCollider the ray enters (its box scaled by the transform, rotation ignored).</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			float best = float.PositiveInfinity;
			foreach (GameObject go in EngineWorld.AllObjects())
			{
				BoxCollider box = go.GetComponent<BoxCollider>();
				if (box == null || !box.enabled || !go.activeInHierarchy)
					continue;
				Vector3 scale = go.transform.lossyScale;
				Vector3 center = go.transform.position + Vector3.Scale(box.center, scale);
				Vector3 half = Vector3.Scale(box.size, scale) * 0.5f;
				// near starts at zero, so a ray whose origin is inside a box hits it at that
				// origin, unlike Unity, which does not detect colliders a raycast starts inside.
				float near = 0f, far = float.PositiveInfinity;
				for (int i = 0; i < 3 && near <= far; i++)
				{
					float o = ray.origin[i], d = ray.direction[i], lo = center[i] - Mathf.Abs(half[i]), hi = center[i] + Mathf.Abs(half[i]);
					if (Mathf.Abs(d) < 1e-9f)
					{
						if (o < lo || o > hi)
							near = float.PositiveInfinity;
						continue;
					}
					float t1 = (lo - o) / d, t2 = (hi - o) / d;
					near = Mathf.Max(near, Mathf.Min(t1, t2));
					far = Mathf.Min(far, Mathf.Max(t1, t2));
				}
				if (near <= far && near < best)
				{
					best = near;
					hitInfo = new RaycastHit { collider = box, point = ray.origin + ray.direction * near };
				}
			}
			return best < float.PositiveInfinity;
		}
	}
}

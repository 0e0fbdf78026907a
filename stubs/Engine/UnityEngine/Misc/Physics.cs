// Stand-in for UnityEngine.Collider, BoxCollider, Collider2D, BoxCollider2D, Rigidbody2D, Physics and RaycastHit: values kept, no simulation.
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
		/// <summary>No physics world here: nothing is ever hit.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			return false;
		}
	}
}

// Stand-in for UnityEngine.Canvas, CanvasGroup, CanvasRenderer and RectTransformUtility: values kept, nothing drawn.
namespace UnityEngine
{
	public sealed class Canvas : Behaviour
	{
		public float scaleFactor { get; set; } = 1f;

		public bool overrideSorting { get; set; }

		public int sortingOrder { get; set; }
	}

	public sealed class CanvasGroup : Behaviour
	{
		public float alpha { get; set; } = 1f;

		public bool interactable { get; set; } = true;
	}

	public sealed class CanvasRenderer : Component
	{
		public bool cull { get; set; }

		/// <summary>
		/// The mesh is dropped here, where Unity hands it to the renderer.
		/// </summary>
		public void SetMesh(Mesh mesh)
		{
		}
	}

	public sealed class RectTransformUtility
	{
		public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
		{
			return cam == null ? new Vector2(worldPoint.x, worldPoint.y) : (Vector2)cam.WorldToScreenPoint(worldPoint);
		}
	}
}

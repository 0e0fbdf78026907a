// Stand-in for UnityEngine.Canvas, RenderMode, CanvasGroup, CanvasRenderer and RectTransformUtility: values kept, nothing drawn.
namespace UnityEngine
{
	public enum RenderMode
	{
		ScreenSpaceOverlay,
		ScreenSpaceCamera,
		WorldSpace
	}

	public sealed class Canvas : Behaviour
	{
		public RenderMode renderMode { get; set; }

		public Camera worldCamera { get; set; }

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

		// Without a camera screen and world share units; with one the screen point is cast along
		// the camera's forward axis onto the rectangle's plane.
		public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
		{
			Vector3 origin = cam == null ? (Vector3)screenPoint : cam.ScreenToWorldPoint(screenPoint);
			Vector3 direction = cam == null ? Vector3.forward : cam.transform.forward;
			float along = Vector3.Dot(direction, rect.forward);
			worldPoint = origin;
			if (along == 0f)
			{
				return false;
			}
			worldPoint = origin + direction * (Vector3.Dot(rect.position - origin, rect.forward) / along);
			return true;
		}
	}
}

// Stand-in for the UnityEngine.UI layout and canvas helpers (layout groups, ContentSizeFitter, LayoutRebuilder, CanvasScaler, GraphicRaycaster) and the Shadow/Outline effects: values kept, no layout is computed, nothing drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public abstract class HorizontalOrVerticalLayoutGroup : UIBehaviour
	{
		public float spacing { get; set; }
	}

	public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup
	{
		public void CalculateLayoutInputHorizontal()
		{
		}

		public void SetLayoutHorizontal()
		{
		}
	}

	public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup
	{
	}

	public class ContentSizeFitter : UIBehaviour
	{
		public void SetLayoutHorizontal()
		{
		}

		public void SetLayoutVertical()
		{
		}
	}

	public class LayoutRebuilder
	{
		/// <summary>
		/// Empty here: no sizes or positions change, while Unity recomputes the layout under the
		/// root at once.
		/// </summary>
		public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
		{
		}

		public static void MarkLayoutForRebuild(RectTransform rect)
		{
		}
	}

	public class CanvasScaler : UIBehaviour
	{
		public Vector2 referenceResolution { get; set; } = new Vector2(800f, 600f);

		public float matchWidthOrHeight { get; set; }
	}

	[RequireComponent(typeof(Canvas))]
	public class GraphicRaycaster : UIBehaviour
	{
	}

	public class Shadow : UIBehaviour
	{
		public Color effectColor { get; set; } = new Color(0f, 0f, 0f, 0.5f);

		public Vector2 effectDistance { get; set; } = new Vector2(1f, -1f);
	}

	public class Outline : Shadow
	{
	}
}

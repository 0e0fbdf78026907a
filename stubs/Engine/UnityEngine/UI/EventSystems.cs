// Stand-in for UnityEngine.EventSystems: UIBehaviour, EventSystem (current, selection), pointer event data and the handler interfaces; no input is read.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	public abstract class UIBehaviour : MonoBehaviour
	{
		protected virtual void Awake()
		{
		}
	}

	public class EventSystem : UIBehaviour
	{
		public static EventSystem current { get; set; }

		public GameObject currentSelectedGameObject { get; private set; }

		/// <summary>
		/// Only stores the selection. Unity's EventSystem also sends deselect and select events to
		/// the objects.
		/// </summary>
		public void SetSelectedGameObject(GameObject selected)
		{
			currentSelectedGameObject = selected;
		}

		protected void OnEnable()
		{
			if (current == null)
			{
				current = this;
			}
		}

		protected void OnDisable()
		{
			if (current == this)
			{
				current = null;
			}
		}

		/// <summary>
		/// Empty: no input module runs, whereas Unity's Update drives pointer events.
		/// </summary>
		protected virtual void Update()
		{
		}
	}

	public struct RaycastResult
	{
		public Vector3 worldPosition;
	}

	public class PointerEventData
	{
		public List<GameObject> hovered = new List<GameObject>();

		public PointerEventData(EventSystem eventSystem)
		{
		}

		public Vector2 position { get; set; }

		public Vector2 delta { get; set; }

		public Vector2 pressPosition { get; set; }

		public Camera pressEventCamera { get; set; }

		public GameObject rawPointerPress { get; set; }

		public RaycastResult pointerCurrentRaycast { get; set; }
	}

	public interface IPointerClickHandler
	{
		void OnPointerClick(PointerEventData eventData);
	}

	public interface IBeginDragHandler
	{
		void OnBeginDrag(PointerEventData eventData);
	}

	public interface IDragHandler
	{
		void OnDrag(PointerEventData eventData);
	}

	public interface IEndDragHandler
	{
		void OnEndDrag(PointerEventData eventData);
	}
}

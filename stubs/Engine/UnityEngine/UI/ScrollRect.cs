// Stand-in for UnityEngine.UI.ScrollRect: dragging moves the content by the pointer travel, normalized positions come from the content and view corners, onValueChanged fires in LateUpdate when they change; no inertia or elasticity.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
	{
		[Serializable]
		public class ScrollRectEvent : UnityEvent<Vector2>
		{
		}

		protected Vector2 m_ContentStartPosition = Vector2.zero;
		Vector2 m_PointerStartCursor;
		Vector2? m_PrevPosition;

		public RectTransform content { get; set; }

		public bool horizontal { get; set; } = true;

		public bool vertical { get; set; } = true;

		public ScrollRectEvent onValueChanged { get; set; } = new ScrollRectEvent();

		public float horizontalNormalizedPosition
		{
			get { return GetNormalizedPosition(0); }
			set { SetNormalizedPosition(value, 0); }
		}

		public float verticalNormalizedPosition
		{
			get { return GetNormalizedPosition(1); }
			set { SetNormalizedPosition(value, 1); }
		}

		public virtual void OnBeginDrag(PointerEventData eventData)
		{
			if (content == null)
			{
				return;
			}
			m_PointerStartCursor = eventData.position;
			m_ContentStartPosition = content.anchoredPosition;
		}

		public virtual void OnDrag(PointerEventData eventData)
		{
			if (content == null)
			{
				return;
			}
			// Unity first maps pointer positions into the view's local space, but raw screen
			// travel is added here. On a canvas with scaleFactor 2, the content moves twice as far
			// per pointer pixel as it would in Unity.
			Vector2 position = m_ContentStartPosition + (eventData.position - m_PointerStartCursor);
			if (!horizontal)
			{
				position.x = content.anchoredPosition.x;
			}
			if (!vertical)
			{
				position.y = content.anchoredPosition.y;
			}
			content.anchoredPosition = position;
		}

		public virtual void OnEndDrag(PointerEventData eventData)
		{
		}

		void LateUpdate()
		{
			if (content == null)
			{
				return;
			}
			Vector2 position = new Vector2(horizontalNormalizedPosition, verticalNormalizedPosition);
			if (m_PrevPosition == null || m_PrevPosition.Value != position)
			{
				m_PrevPosition = position;
				onValueChanged.Invoke(position);
			}
		}

		float GetNormalizedPosition(int axis)
		{
			if (content == null)
			{
				return 0f;
			}
			Vector3[] view = Corners((RectTransform)transform);
			Vector3[] cont = Corners(content);
			float hidden = Axis(cont[2] - cont[0], axis) - Axis(view[2] - view[0], axis);
			if (hidden <= 0f)
			{
				return Axis(view[0], axis) > Axis(cont[0], axis) ? 1f : 0f;
			}
			return (Axis(view[0], axis) - Axis(cont[0], axis)) / hidden;
		}

		void SetNormalizedPosition(float value, int axis)
		{
			if (content == null)
			{
				return;
			}
			Vector3[] view = Corners((RectTransform)transform);
			Vector3[] cont = Corners(content);
			float hidden = Axis(cont[2] - cont[0], axis) - Axis(view[2] - view[0], axis);
			float offset = Axis(view[0], axis) - value * hidden - Axis(cont[0], axis);
			content.position += axis == 0 ? new Vector3(offset, 0f, 0f) : new Vector3(0f, offset, 0f);
		}

		static float Axis(Vector3 v, int axis)
		{
			return axis == 0 ? v.x : v.y;
		}

		static Vector3[] Corners(RectTransform rect)
		{
			Vector3[] corners = new Vector3[4];
			rect.GetWorldCorners(corners);
			return corners;
		}
	}
}

// Stand-in for UnityEngine.Transform and RectTransform: hierarchy, sibling order, Find, local and world placement.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 localPos = Vector3.zero;
		Quaternion localRot = Quaternion.identity;
		Vector3 localScl = Vector3.one;

		protected Transform() { }

		internal virtual void CopyFrom(Transform other)
		{
			localPos = other.localPos;
			localRot = other.localRot;
			localScl = other.localScl;
		}

		public bool hasChanged { get; set; }

		public Transform parent { get { return parentTransform; } set { SetParent(value, true); } }

		public Transform root { get { Transform t = this; while (t.parentTransform != null) t = t.parentTransform; return t; } }

		public int childCount { get { return children.Count; } }

		public void SetParent(Transform p) { SetParent(p, true); }

		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == parentTransform)
				return;
			Vector3 wp = position;
			Quaternion wr = rotation;
			Vector3 ws = lossyScale;
			bool was = go.activeInHierarchy;
			if (parentTransform != null)
				parentTransform.children.Remove(this);
			parentTransform = ReferenceEquals(p, null) || p.destroyed ? null : p;
			if (parentTransform != null)
				parentTransform.children.Add(this);
			EngineWorld.ParentChanged(go);
			if (worldPositionStays)
			{
				position = wp;
				rotation = wr;
				Vector3 ps = parentTransform == null ? Vector3.one : parentTransform.lossyScale;
				localScl = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
			}
			hasChanged = true;
			bool now = go.activeInHierarchy;
			if (was != now)
				EngineWorld.ChangeActive(go, now);
		}

		static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

		public Transform GetChild(int index) { return children[index]; }

		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.children)
					if (c.name == part)
					{
						next = c;
						break;
					}
				if (next == null)
					return null;
				t = next;
			}
			return t;
		}

		public Transform FindChild(string n) { return Find(n); }

		public int GetSiblingIndex() { return parentTransform == null ? EngineWorld.RootIndex(go) : parentTransform.children.IndexOf(this); }

		/// <summary>
		/// A root transform is left where it is in this stub, unlike Unity, where SetSiblingIndex
		/// on a root object also reorders it among the scene's roots.
		/// </summary>
		public void SetSiblingIndex(int index)
		{
			if (parentTransform == null)
				return;
			List<Transform> list = parentTransform.children;
			list.Remove(this);
			list.Insert(Math.Max(0, Math.Min(index, list.Count)), this);
		}

		public void SetAsFirstSibling() { SetSiblingIndex(0); }

		public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

		public bool IsChildOf(Transform p)
		{
			for (Transform t = this; t != null; t = t.parentTransform)
				if (t == p)
					return true;
			return false;
		}

		public void DetachChildren()
		{
			foreach (Transform c in children.ToArray())
				c.SetParent(null);
		}

		public Vector3 localPosition { get { return localPos; } set { localPos = value; hasChanged = true; } }

		public Quaternion localRotation { get { return localRot; } set { localRot = value; hasChanged = true; } }

		public Vector3 localScale { get { return localScl; } set { localScl = value; hasChanged = true; } }

		public Vector3 localEulerAngles { get { return localRot.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

		public Vector3 position
		{
			get { return parentTransform == null ? localPos : parentTransform.TransformPoint(localPos); }
			set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRot : parentTransform.rotation * localRot; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

		public Vector3 lossyScale { get { return parentTransform == null ? localScl : Vector3.Scale(parentTransform.lossyScale, localScl); } }

		public Vector3 right
		{
			get { return rotation * Vector3.right; }
			// This stub keeps only the x and y of the value and sets a rotation about Z alone.
			// Unity instead rotates so that Vector3.right turns onto the value, so a value with a
			// Z component gives a different rotation there.
			set { rotation = Quaternion.Euler(0f, 0f, Mathf.Atan2(value.y, value.x) * Mathf.Rad2Deg); }
		}

		public Vector3 up { get { return rotation * Vector3.up; } }

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = localPos + localRot * Vector3.Scale(localScl, p);
			return parentTransform == null ? v : parentTransform.TransformPoint(v);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 v = parentTransform == null ? p : parentTransform.InverseTransformPoint(p);
			v = Quaternion.Inverse(localRot) * (v - localPos);
			return new Vector3(Div(v.x, localScl.x), Div(v.y, localScl.y), Div(v.z, localScl.z));
		}

		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

		public Vector3 InverseTransformDirection(Vector3 d) { return Quaternion.Inverse(rotation) * d; }

		public void Translate(Vector3 translation) { Translate(translation, Space.Self); }

		public void Translate(Vector3 translation, Space relativeTo)
		{
			position += relativeTo == Space.World ? translation : TransformDirection(translation);
		}

		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }

		public void Rotate(Vector3 eulers) { Rotate(eulers, Space.Self); }

		public void Rotate(Vector3 eulers, Space relativeTo)
		{
			Quaternion q = Quaternion.Euler(eulers);
			if (relativeTo == Space.Self)
				localRotation = localRot * q;
			else
				rotation = q * rotation;
		}

		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
	}

	public sealed class RectTransform : Transform
	{
		public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
		public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
		public Vector2 sizeDelta = new Vector2(100f, 100f);
		public Vector2 pivot = new Vector2(0.5f, 0.5f);

		internal RectTransform() { }

		internal override void CopyFrom(Transform other)
		{
			base.CopyFrom(other);
			if (other is RectTransform r)
			{
				anchorMin = r.anchorMin;
				anchorMax = r.anchorMax;
				sizeDelta = r.sizeDelta;
				pivot = r.pivot;
			}
		}

		public Vector2 anchoredPosition
		{
			// This stub takes anchoredPosition to be the local x and y. In Unity it is measured
			// from the anchor reference point, so it matches localPosition only when that point
			// falls on the parent's pivot.
			get { return new Vector2(localPosition.x, localPosition.y); }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}

		public Vector3 anchoredPosition3D { get { return localPosition; } set { localPosition = value; } }

		Vector2 ParentSize { get { RectTransform p = parent as RectTransform; return p == null ? Vector2.zero : p.rect.size; } }

		public Rect rect
		{
			get
			{
				Vector2 ps = ParentSize;
				Vector2 size = new Vector2(sizeDelta.x + ps.x * (anchorMax.x - anchorMin.x), sizeDelta.y + ps.y * (anchorMax.y - anchorMin.y));
				return new Rect(-pivot.x * size.x, -pivot.y * size.y, size.x, size.y);
			}
		}

		public Vector2 offsetMin
		{
			get { return anchoredPosition - Vector2.Scale(sizeDelta, pivot); }
			set
			{
				Vector2 max = offsetMax;
				sizeDelta = max - value;
				anchoredPosition = value + Vector2.Scale(sizeDelta, pivot);
			}
		}

		public Vector2 offsetMax
		{
			get { return anchoredPosition + Vector2.Scale(sizeDelta, Vector2.one - pivot); }
			set
			{
				Vector2 min = offsetMin;
				sizeDelta = value - min;
				anchoredPosition = min + Vector2.Scale(sizeDelta, pivot);
			}
		}

		public enum Axis { Horizontal, Vertical }

		public void SetSizeWithCurrentAnchors(Axis axis, float size)
		{
			Vector2 ps = ParentSize;
			if (axis == Axis.Horizontal)
				sizeDelta = new Vector2(size - ps.x * (anchorMax.x - anchorMin.x), sizeDelta.y);
			else
				sizeDelta = new Vector2(sizeDelta.x, size - ps.y * (anchorMax.y - anchorMin.y));
		}

		public void GetLocalCorners(Vector3[] corners)
		{
			Rect r = rect;
			corners[0] = new Vector3(r.xMin, r.yMin, 0f);
			corners[1] = new Vector3(r.xMin, r.yMax, 0f);
			corners[2] = new Vector3(r.xMax, r.yMax, 0f);
			corners[3] = new Vector3(r.xMax, r.yMin, 0f);
		}

		public void GetWorldCorners(Vector3[] corners)
		{
			GetLocalCorners(corners);
			for (int i = 0; i < 4; i++)
				corners[i] = TransformPoint(corners[i]);
		}
	}
}

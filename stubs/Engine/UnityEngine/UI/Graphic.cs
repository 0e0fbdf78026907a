// Stand-in for UnityEngine.UI.Graphic, MaskableGraphic and VertexHelper: colour and material kept; a dirty graphic rebuilds its vertices (OnPopulateMesh into a fresh VertexHelper) in LateUpdate, and nothing is drawn.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public enum CanvasUpdate
	{
		PreRender = 3
	}

	public class VertexHelper
	{
		readonly List<UIVertex> m_Verts = new List<UIVertex>();
		readonly List<int> m_Indices = new List<int>();

		public void Clear()
		{
			m_Verts.Clear();
			m_Indices.Clear();
		}

		public void SetUIVertex(UIVertex vertex, int i)
		{
			m_Verts[i] = vertex;
		}

		public void AddUIVertexQuad(UIVertex[] verts)
		{
			int start = m_Verts.Count;
			for (int i = 0; i < 4; i++)
			{
				m_Verts.Add(verts[i]);
			}
			m_Indices.AddRange(new int[] { start, start + 1, start + 2, start + 2, start + 3, start });
		}

		public void AddUIVertexStream(List<UIVertex> verts, List<int> indices)
		{
			if (verts != null)
			{
				m_Verts.AddRange(verts);
			}
			if (indices != null)
			{
				m_Indices.AddRange(indices);
			}
		}

		public void GetUIVertexStream(List<UIVertex> stream)
		{
			stream.Clear();
			foreach (int i in m_Indices)
			{
				stream.Add(m_Verts[i]);
			}
		}
	}

	public abstract class Graphic : UIBehaviour
	{
		static Material s_DefaultMaterial;
		Color m_Color = Color.white;
		Material m_Material;
		CanvasRenderer m_CanvasRenderer;
		bool m_VertsDirty = true;
		bool m_MaterialDirty = true;

		public virtual Color color
		{
			get { return m_Color; }
			set
			{
				if (m_Color.Equals(value))
				{
					return;
				}
				m_Color = value;
				SetVerticesDirty();
			}
		}

		public virtual Material material
		{
			get
			{
				if (m_Material != null)
				{
					return m_Material;
				}
				if (s_DefaultMaterial == null)
				{
					s_DefaultMaterial = new Material((Shader)null);
					s_DefaultMaterial.name = "Default UI Material";
				}
				return s_DefaultMaterial;
			}
			set
			{
				if (m_Material == value)
				{
					return;
				}
				m_Material = value;
				SetMaterialDirty();
			}
		}

		public virtual Texture mainTexture { get { return null; } }

		public bool raycastTarget { get; set; } = true;

		/// <summary>
		/// Always -1 here. In Unity this is the renderer's absolute depth among drawn graphics, and
		/// it is -1 only before the graphic is drawn.
		/// </summary>
		public int depth { get { return -1; } }

		public RectTransform rectTransform { get { return transform as RectTransform; } }

		public Canvas canvas { get { return GetComponentInParent<Canvas>(); } }

		public CanvasRenderer canvasRenderer
		{
			get
			{
				if (m_CanvasRenderer == null)
				{
					m_CanvasRenderer = GetComponent<CanvasRenderer>();
					if (m_CanvasRenderer == null)
					{
						m_CanvasRenderer = gameObject.AddComponent<CanvasRenderer>();
					}
				}
				return m_CanvasRenderer;
			}
		}

		public virtual void SetAllDirty()
		{
			SetLayoutDirty();
			SetVerticesDirty();
			SetMaterialDirty();
		}

		public virtual void SetLayoutDirty()
		{
		}

		public virtual void SetVerticesDirty()
		{
			m_VertsDirty = true;
		}

		public virtual void SetMaterialDirty()
		{
			m_MaterialDirty = true;
		}

		public virtual void Rebuild(CanvasUpdate update)
		{
			if (update != CanvasUpdate.PreRender)
			{
				return;
			}
			m_MaterialDirty = false;
			if (m_VertsDirty)
			{
				m_VertsDirty = false;
				// The filled helper is then dropped. Unity copies it into a mesh for the
				// CanvasRenderer, but nothing here keeps the vertices.
				OnPopulateMesh(new VertexHelper());
			}
		}

		protected virtual void OnPopulateMesh(VertexHelper vh)
		{
			Rect r = rectTransform.rect;
			vh.Clear();
			vh.AddUIVertexQuad(new UIVertex[]
			{
				new UIVertex { position = new Vector3(r.xMin, r.yMin), color = color, uv0 = new Vector2(0f, 0f) },
				new UIVertex { position = new Vector3(r.xMin, r.yMax), color = color, uv0 = new Vector2(0f, 1f) },
				new UIVertex { position = new Vector3(r.xMax, r.yMax), color = color, uv0 = new Vector2(1f, 1f) },
				new UIVertex { position = new Vector3(r.xMax, r.yMin), color = color, uv0 = new Vector2(1f, 0f) }
			});
		}

		/// <summary>
		/// Returned unchanged here, where Unity snaps the point to whole pixels on a pixel-perfect
		/// canvas.
		/// </summary>
		public Vector2 PixelAdjustPoint(Vector2 point)
		{
			return point;
		}

		void LateUpdate()
		{
			if (m_VertsDirty || m_MaterialDirty)
			{
				Rebuild(CanvasUpdate.PreRender);
			}
		}
	}

	public abstract class MaskableGraphic : Graphic
	{
	}
}

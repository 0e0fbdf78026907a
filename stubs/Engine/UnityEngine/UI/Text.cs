// Stand-in for UnityEngine.UI.Text: its fields kept; the mesh and sizes come from the plain TextGenerator stand-in.
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class Text : MaskableGraphic
	{
		string m_Text = "";
		int m_FontSize = 14;
		TextAnchor m_Alignment = TextAnchor.UpperLeft;
		TextGenerator m_TextCache;

		public virtual string text
		{
			get { return m_Text; }
			set
			{
				value = value ?? "";
				if (m_Text == value)
				{
					return;
				}
				m_Text = value;
				SetVerticesDirty();
				SetLayoutDirty();
			}
		}

		public int fontSize
		{
			get { return m_FontSize; }
			set
			{
				if (m_FontSize == value)
				{
					return;
				}
				m_FontSize = value;
				SetVerticesDirty();
				SetLayoutDirty();
			}
		}

		public TextAnchor alignment
		{
			get { return m_Alignment; }
			set
			{
				if (m_Alignment == value)
				{
					return;
				}
				m_Alignment = value;
				SetVerticesDirty();
				SetLayoutDirty();
			}
		}

		public bool resizeTextForBestFit { get; set; }

		public int resizeTextMinSize { get; set; } = 10;

		public int resizeTextMaxSize { get; set; } = 40;

		public HorizontalWrapMode horizontalOverflow { get; set; }

		public VerticalWrapMode verticalOverflow { get; set; }

		public TextGenerator cachedTextGenerator
		{
			get
			{
				if (m_TextCache == null)
				{
					m_TextCache = new TextGenerator();
				}
				return m_TextCache;
			}
		}

		public float pixelsPerUnit
		{
			get
			{
				Canvas c = canvas;
				return c == null ? 1f : c.scaleFactor;
			}
		}

		public virtual float preferredWidth
		{
			get { return new TextGenerator().GetPreferredWidth(m_Text, GetGenerationSettings(Vector2.zero)) / pixelsPerUnit; }
		}

		public virtual float preferredHeight
		{
			get { return new TextGenerator().GetPreferredHeight(m_Text, GetGenerationSettings(new Vector2(rectTransform.rect.size.x, 0f))) / pixelsPerUnit; }
		}

		/// <summary>
		/// Best-fit values are not passed on, and line spacing is fixed at 1. In Unity best fit
		/// shrinks the font to fit the rect, but here text always lays out at fontSize.
		/// </summary>
		public TextGenerationSettings GetGenerationSettings(Vector2 extents)
		{
			TextGenerationSettings settings = new TextGenerationSettings();
			settings.generationExtents = extents;
			settings.pivot = rectTransform.pivot;
			settings.color = color;
			settings.fontSize = m_FontSize;
			settings.lineSpacing = 1f;
			settings.scaleFactor = pixelsPerUnit;
			settings.textAnchor = m_Alignment;
			settings.horizontalOverflow = horizontalOverflow;
			settings.verticalOverflow = verticalOverflow;
			return settings;
		}

		protected override void OnPopulateMesh(VertexHelper toFill)
		{
			cachedTextGenerator.Populate(m_Text, GetGenerationSettings(rectTransform.rect.size));
			IList<UIVertex> verts = cachedTextGenerator.verts;
			float unitsPerPixel = 1f / pixelsPerUnit;
			UIVertex[] quad = new UIVertex[4];
			toFill.Clear();
			for (int i = 0; i < verts.Count - 4; i++)
			{
				quad[i & 3] = verts[i];
				quad[i & 3].position *= unitsPerPixel;
				if ((i & 3) == 3)
				{
					toFill.AddUIVertexQuad(quad);
				}
			}
		}
	}
}

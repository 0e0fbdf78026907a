// Stand-in for UnityEngine.TextGenerator and its settings and vertex types: a plain fixed-advance layout (half an em for ASCII, a full em otherwise), one quad per character plus the end quad, wrapping by character.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextAnchor
	{
		UpperLeft,
		UpperCenter,
		UpperRight,
		MiddleLeft,
		MiddleCenter,
		MiddleRight,
		LowerLeft,
		LowerCenter,
		LowerRight
	}

	public enum HorizontalWrapMode
	{
		Wrap,
		Overflow
	}

	public enum VerticalWrapMode
	{
		Truncate,
		Overflow
	}

	public struct UIVertex
	{
		public Vector3 position;
		public Color32 color;
		public Vector2 uv0;
	}

	public struct UILineInfo
	{
		public int startCharIdx;
		public int height;
		public float topY;
	}

	public struct TextGenerationSettings
	{
		public Color color;
		public int fontSize;
		public float lineSpacing;
		public float scaleFactor;
		public TextAnchor textAnchor;
		public HorizontalWrapMode horizontalOverflow;
		public VerticalWrapMode verticalOverflow;
		public Vector2 generationExtents;
		public Vector2 pivot;
	}

	public sealed class TextGenerator
	{
		readonly List<UIVertex> m_Verts = new List<UIVertex>();
		readonly List<UILineInfo> m_Lines = new List<UILineInfo>();
		float m_Width;
		float m_Height;

		public TextGenerator()
		{
		}

		public TextGenerator(int initialCapacity)
		{
		}

		public IList<UIVertex> verts { get { return m_Verts; } }

		public IList<UILineInfo> lines { get { return m_Lines; } }

		public int characterCount { get { return m_Verts.Count / 4; } }

		public int lineCount { get { return m_Lines.Count; } }

		public Rect rectExtents { get; private set; }

		public float GetPreferredWidth(string str, TextGenerationSettings settings)
		{
			settings.horizontalOverflow = HorizontalWrapMode.Overflow;
			Populate(str, settings);
			return m_Width;
		}

		public float GetPreferredHeight(string str, TextGenerationSettings settings)
		{
			Populate(str, settings);
			return m_Height;
		}

		public bool Populate(string str, TextGenerationSettings settings)
		{
			str = str ?? "";
			float scale = settings.scaleFactor > 0f ? settings.scaleFactor : 1f;
			float size = settings.fontSize;
			float lineHeight = size * settings.lineSpacing;
			Vector2 ext = settings.generationExtents;
			bool wrap = settings.horizontalOverflow == HorizontalWrapMode.Wrap && ext.x > 0f;
			float[] x = new float[str.Length + 1];
			float[] w = new float[str.Length + 1];
			int[] line = new int[str.Length + 1];
			List<int> starts = new List<int> { 0 };
			List<float> widths = new List<float> { 0f };
			float pen = 0f;
			for (int i = 0; i <= str.Length; i++)
			{
				char c = i < str.Length ? str[i] : '\0';
				w[i] = c == '\n' || c == '\0' ? 0f : (c < 128 ? size * 0.5f : size);
				if (wrap && w[i] > 0f && pen > 0f && pen + w[i] > ext.x)
				{
					starts.Add(i);
					widths.Add(0f);
					pen = 0f;
				}
				x[i] = pen;
				line[i] = starts.Count - 1;
				pen += w[i];
				widths[widths.Count - 1] = pen;
				if (c == '\n')
				{
					starts.Add(i + 1);
					widths.Add(0f);
					pen = 0f;
				}
			}
			int anchor = (int)settings.textAnchor;
			// verticalOverflow is never read, so every line is placed even past the rect's bottom,
			// whereas Unity's Truncate drops lines that do not fit.
			float blockHeight = starts.Count * lineHeight;
			Rect rect = new Rect(-settings.pivot.x * ext.x, -settings.pivot.y * ext.y, ext.x, ext.y);
			float top = anchor < 3 ? rect.yMax : (anchor < 6 ? rect.yMax - (ext.y - blockHeight) / 2f : rect.yMin + blockHeight);
			m_Verts.Clear();
			m_Lines.Clear();
			m_Width = 0f;
			for (int l = 0; l < starts.Count; l++)
			{
				m_Lines.Add(new UILineInfo { startCharIdx = starts[l], height = (int)(lineHeight * scale), topY = (top - l * lineHeight) * scale });
				m_Width = Mathf.Max(m_Width, widths[l] * scale);
			}
			m_Height = blockHeight * scale;
			for (int i = 0; i <= str.Length; i++)
			{
				float lineWidth = widths[line[i]];
				float left = anchor % 3 == 0 ? rect.xMin : (anchor % 3 == 1 ? rect.xMin + (ext.x - lineWidth) / 2f : rect.xMax - lineWidth);
				float x0 = (left + x[i]) * scale;
				float x1 = (left + x[i] + w[i]) * scale;
				float y0 = (top - line[i] * lineHeight) * scale;
				float y1 = y0 - size * scale;
				m_Verts.Add(new UIVertex { position = new Vector3(x0, y0, 0f), color = settings.color, uv0 = new Vector2(0f, 1f) });
				m_Verts.Add(new UIVertex { position = new Vector3(x1, y0, 0f), color = settings.color, uv0 = new Vector2(1f, 1f) });
				m_Verts.Add(new UIVertex { position = new Vector3(x1, y1, 0f), color = settings.color, uv0 = new Vector2(1f, 0f) });
				m_Verts.Add(new UIVertex { position = new Vector3(x0, y1, 0f), color = settings.color, uv0 = new Vector2(0f, 0f) });
			}
			rectExtents = new Rect(rect.xMin * scale, rect.yMin * scale, rect.width * scale, rect.height * scale);
			return true;
		}
	}
}

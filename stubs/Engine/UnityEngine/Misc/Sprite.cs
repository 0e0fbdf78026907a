// Stand-in for UnityEngine.Sprite and SpriteMeshType: a rectangle of a texture with its pivot and quad geometry.
namespace UnityEngine
{
	public enum SpriteMeshType
	{
		FullRect,
		Tight
	}

	public sealed class Sprite : Object
	{
		Sprite()
		{
		}

		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Vector2 pivot { get; private set; }
		public float pixelsPerUnit { get; private set; }
		public Vector4 border { get; private set; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return Create(texture, rect, pivot, 100f, 0, SpriteMeshType.Tight, Vector4.zero);
		}

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			return Create(texture, rect, pivot, pixelsPerUnit, 0, SpriteMeshType.Tight, Vector4.zero);
		}

		/// <summary>
		/// extrude and meshType are ignored: vertices always gives the four corners of rect, even
		/// for Tight, which Unity trims to the opaque pixels.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude, SpriteMeshType meshType, Vector4 border)
		{
			return new Sprite
			{
				texture = texture,
				rect = rect,
				pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height),
				pixelsPerUnit = pixelsPerUnit,
				border = border,
				name = texture == null ? "" : texture.name
			};
		}

		public Bounds bounds
		{
			get
			{
				Vector2 size = rect.size / pixelsPerUnit;
				return new Bounds(new Vector2(size.x / 2f - pivot.x / pixelsPerUnit, size.y / 2f - pivot.y / pixelsPerUnit), size);
			}
		}

		public Vector2[] vertices
		{
			get
			{
				float l = -pivot.x / pixelsPerUnit, b = -pivot.y / pixelsPerUnit;
				float r = l + rect.width / pixelsPerUnit, t = b + rect.height / pixelsPerUnit;
				return new Vector2[] { new Vector2(l, t), new Vector2(r, t), new Vector2(r, b), new Vector2(l, b) };
			}
		}

		public Vector2[] uv
		{
			get
			{
				float w = texture == null || texture.width == 0 ? 1f : texture.width, h = texture == null || texture.height == 0 ? 1f : texture.height;
				float l = rect.xMin / w, r = rect.xMax / w, b = rect.yMin / h, t = rect.yMax / h;
				return new Vector2[] { new Vector2(l, t), new Vector2(r, t), new Vector2(r, b), new Vector2(l, b) };
			}
		}

		public ushort[] triangles { get { return new ushort[] { 0, 1, 2, 2, 3, 0 }; } }
	}
}

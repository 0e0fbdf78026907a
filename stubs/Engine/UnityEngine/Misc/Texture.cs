// Stand-in for UnityEngine.Texture, Texture2D, RenderTexture and ImageConversion: pixels kept in memory, nothing drawn.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public enum TextureFormat
	{
		Alpha8 = 1,
		RGB24 = 3,
		RGBA32 = 4,
		ARGB32 = 5
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		Color[] pixels;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		/// <summary>
		/// format and mipmap are ignored: pixels are always kept as Color values, with no mip
		/// levels.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height)
		{
		}

		Color[] Pixels { get { return pixels ?? (pixels = new Color[width * height]); } }

		public Color[] GetPixels() { return (Color[])Pixels.Clone(); }

		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
		{
			Color[] block = new Color[blockWidth * blockHeight];
			for (int j = 0; j < blockHeight; j++)
			{
				Array.Copy(Pixels, (y + j) * width + x, block, j * blockWidth, blockWidth);
			}
			return block;
		}

		public void SetPixels(Color[] colors)
		{
			if (colors.Length != width * height)
			{
				throw new ArgumentException("Array size must be at least width*height");
			}
			pixels = (Color[])colors.Clone();
		}

		public Color GetPixel(int x, int y)
		{
			// Coordinates always wrap in both directions, as in Unity's Repeat wrap mode, whereas
			// Unity clamps them under Clamp; for example, x = -1 with width 4 gives ((-1 % 4) + 4)
			// % 4 = 3.
			x = ((x % width) + width) % width;
			y = ((y % height) + height) % height;
			return Pixels[y * width + x];
		}

		public Color GetPixelBilinear(float u, float v)
		{
			float fx = u * width - 0.5f, fy = v * height - 0.5f;
			int x0 = (int)Math.Floor(fx), y0 = (int)Math.Floor(fy);
			float tx = fx - x0, ty = fy - y0;
			Color bottom = Color.Lerp(GetPixel(x0, y0), GetPixel(x0 + 1, y0), tx);
			Color top = Color.Lerp(GetPixel(x0, y0 + 1), GetPixel(x0 + 1, y0 + 1), tx);
			return Color.Lerp(bottom, top, ty);
		}

		/// <summary>Reads from the active render target; nothing is ever drawn here, so the block is left as it is.</summary>
		public void ReadPixels(Rect source, int destX, int destY)
		{
		}

		public void Apply()
		{
		}

		internal byte[] ToPng()
		{
			MemoryStream raw = new MemoryStream();
			using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Fastest, true))
			{
				for (int y = height - 1; y >= 0; y--)
				{
					z.WriteByte(0);
					for (int x = 0; x < width; x++)
					{
						Color32 c = Pixels[y * width + x];
						z.WriteByte(c.r);
						z.WriteByte(c.g);
						z.WriteByte(c.b);
						z.WriteByte(c.a);
					}
				}
			}
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A });
			byte[] header = new byte[13];
			Put(header, 0, (uint)width);
			Put(header, 4, (uint)height);
			header[8] = 8;
			header[9] = 6;
			Chunk(png, "IHDR", header);
			Chunk(png, "IDAT", raw.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void Put(byte[] b, int at, uint v)
		{
			b[at] = (byte)(v >> 24);
			b[at + 1] = (byte)(v >> 16);
			b[at + 2] = (byte)(v >> 8);
			b[at + 3] = (byte)v;
		}

		static void Chunk(Stream s, string type, byte[] data)
		{
			byte[] b = new byte[data.Length + 12];
			Put(b, 0, (uint)data.Length);
			for (int i = 0; i < 4; i++)
			{
				b[4 + i] = (byte)type[i];
			}
			Array.Copy(data, 0, b, 8, data.Length);
			uint crc = 0xFFFFFFFF;
			for (int i = 4; i < data.Length + 8; i++)
			{
				crc ^= b[i];
				for (int k = 0; k < 8; k++)
				{
					crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
				}
			}
			Put(b, data.Length + 8, ~crc);
			s.Write(b, 0, b.Length);
		}
	}

	public class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth)
		{
			this.width = width;
			this.height = height;
		}

		public static RenderTexture active { get; set; }
	}

	public static class ImageConversion
	{
		public static byte[] EncodeToPNG(this Texture2D tex) { return tex.ToPng(); }

		/// <summary>No JPEG encoder here: the same pixels come back as PNG bytes.</summary>
		public static byte[] EncodeToJPG(this Texture2D tex) { return tex.ToPng(); }
	}
}

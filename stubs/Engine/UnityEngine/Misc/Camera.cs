// Stand-in for UnityEngine.Camera: an orthographic camera whose point conversions are computed, nothing rendered.
namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		public float orthographicSize { get; set; } = 5f;
		public bool orthographic { get; set; } = true;
		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
		public RenderTexture targetTexture { get; set; }

		public static Camera main
		{
			get
			{
				foreach (Camera c in FindObjectsOfType<Camera>())
				{
					if (c.enabled && c.CompareTag("MainCamera"))
					{
						return c;
					}
				}
				return null;
			}
		}

		public int pixelWidth { get { return (int)(rect.width * (targetTexture == null ? Screen.width : targetTexture.width)); } }
		public int pixelHeight { get { return (int)(rect.height * (targetTexture == null ? Screen.height : targetTexture.height)); } }
		public float aspect { get { return pixelHeight == 0 ? 1f : (float)pixelWidth / pixelHeight; } }

		float OffsetX { get { return rect.x * (targetTexture == null ? Screen.width : targetTexture.width); } }
		float OffsetY { get { return rect.y * (targetTexture == null ? Screen.height : targetTexture.height); } }

		/// <summary>
		/// Always uses the orthographic mapping, even when orthographic is false, unlike Unity,
		/// which then projects with perspective.
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 l = transform.InverseTransformPoint(position);
			float vx = (l.x / (orthographicSize * aspect) + 1f) / 2f, vy = (l.y / orthographicSize + 1f) / 2f;
			return new Vector3(OffsetX + vx * pixelWidth, OffsetY + vy * pixelHeight, l.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float vx = pixelWidth == 0 ? 0f : (position.x - OffsetX) / pixelWidth, vy = pixelHeight == 0 ? 0f : (position.y - OffsetY) / pixelHeight;
			return transform.TransformPoint(new Vector3((vx * 2f - 1f) * orthographicSize * aspect, (vy * 2f - 1f) * orthographicSize, position.z));
		}
	}
}

// Stand-in for UnityEngine.UI.Image: sprite and fill amount kept, SetNativeSize sizes the rect to the sprite; nothing drawn.
namespace UnityEngine.UI
{
	public class Image : MaskableGraphic
	{
		Sprite m_Sprite;
		float m_FillAmount = 1f;

		public Sprite sprite
		{
			get { return m_Sprite; }
			set
			{
				if (m_Sprite == value)
				{
					return;
				}
				m_Sprite = value;
				SetAllDirty();
			}
		}

		public float fillAmount
		{
			get { return m_FillAmount; }
			set
			{
				m_FillAmount = Mathf.Clamp01(value);
				SetVerticesDirty();
			}
		}

		public virtual void SetNativeSize()
		{
			if (m_Sprite == null)
			{
				return;
			}
			rectTransform.anchorMax = rectTransform.anchorMin;
			rectTransform.sizeDelta = m_Sprite.rect.size;
			SetAllDirty();
		}
	}
}

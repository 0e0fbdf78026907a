// Stand-in for UnityEngine.UI.Selectable, Button, Toggle, Slider and InputField: their values and events work; nothing drawn, no input read.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Selectable : UIBehaviour
	{
		public bool interactable { get; set; } = true;

		public Image image { get { return GetComponent<Image>(); } }

		/// <summary>
		/// Any pointer button selects here, while Unity reacts only to the left button and also
		/// shows the pressed state.
		/// </summary>
		public virtual void OnPointerDown(PointerEventData eventData)
		{
			if (interactable && EventSystem.current != null)
			{
				EventSystem.current.SetSelectedGameObject(gameObject);
			}
		}

		public virtual void OnPointerUp(PointerEventData eventData)
		{
		}
	}

	public class Button : Selectable
	{
		[Serializable]
		public class ButtonClickedEvent : UnityEvent
		{
		}

		/// <summary>
		/// Only code calling Invoke fires this; Unity's Button also raises it on a left click.
		/// </summary>
		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
	}

	public class Toggle : Selectable
	{
		[Serializable]
		public class ToggleEvent : UnityEvent<bool>
		{
		}

		bool m_IsOn;

		public ToggleEvent onValueChanged = new ToggleEvent();

		public bool isOn
		{
			get { return m_IsOn; }
			set
			{
				if (m_IsOn == value)
				{
					return;
				}
				m_IsOn = value;
				onValueChanged.Invoke(value);
			}
		}
	}

	public class Slider : Selectable
	{
		[Serializable]
		public class SliderEvent : UnityEvent<float>
		{
		}

		float m_MinValue;
		float m_MaxValue = 1f;
		float m_Value;

		public SliderEvent onValueChanged { get; set; } = new SliderEvent();

		public float maxValue
		{
			get { return m_MaxValue; }
			set
			{
				m_MaxValue = value;
				Set(m_Value);
			}
		}

		public virtual float value
		{
			get { return m_Value; }
			set { Set(value); }
		}

		void Set(float input)
		{
			float v = Mathf.Clamp(input, m_MinValue, m_MaxValue);
			if (m_Value == v)
			{
				return;
			}
			m_Value = v;
			onValueChanged.Invoke(v);
		}
	}

	public class InputField : Selectable
	{
		[Serializable]
		public class OnChangeEvent : UnityEvent<string>
		{
		}

		string m_Text = "";

		public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();

		public int characterLimit { get; set; }

		public string text
		{
			get { return m_Text; }
			set
			{
				value = value ?? "";
				if (characterLimit > 0 && value.Length > characterLimit)
				{
					value = value.Substring(0, characterLimit);
				}
				if (m_Text == value)
				{
					return;
				}
				m_Text = value;
				onValueChanged.Invoke(m_Text);
			}
		}
	}
}

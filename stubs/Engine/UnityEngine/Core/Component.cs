// Stand-in for UnityEngine.Component and Behaviour: the link to a GameObject and the enabled switch.
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject { get { return go; } }

		/// <summary>
		/// Yields null when the component has no GameObject; in Unity every component belongs to
		/// one, so this case does not arise there.
		/// </summary>
		public Transform transform { get { return go == null ? null : go.transform; } }

		public override string name { get { return go == null ? base.name : go.name; } set { if (go != null) go.name = value; else base.name = value; } }

		public string tag { get { return go.tag; } set { go.tag = value; } }

		public bool CompareTag(string tag) { return go.tag == tag; }

		public Component GetComponent(Type type) { return go.GetComponent(type); }

		public Component GetComponent(string type) { return go.GetComponent(type); }

		public T GetComponent<T>() { return go.GetComponent<T>(); }

		public T[] GetComponents<T>() { return go.GetComponents<T>(); }

		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(false); }

		public T GetComponentInChildren<T>(bool includeInactive) { return go.GetComponentInChildren<T>(includeInactive); }

		public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }

		public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }

		public T[] GetComponentsInParent<T>() { return go.GetComponentsInParent<T>(); }

		public void SendMessage(string methodName) { go.SendMessage(methodName); }

		public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }

		public void SendMessage(string methodName, object value, SendMessageOptions options) { go.SendMessage(methodName, value, options); }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (value == isEnabled)
					return;
				isEnabled = value;
				EngineWorld.EnabledChanged(this);
			}
		}

		public bool isActiveAndEnabled { get { return isEnabled && go != null && go.activeInHierarchy; } }
	}
}

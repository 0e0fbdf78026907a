// Stand-in for UnityEngine.GameObject: components, active state, Find by name or path, tags.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool dontDestroyOnLoad;
		bool active;
		Transform ownTransform;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, true) { }

		public GameObject(string name, params Type[] components) : this(name, true)
		{
			foreach (Type t in components)
				if (!typeof(Transform).IsAssignableFrom(t))
					AddComponent(t);
		}

		internal GameObject(string name, bool activeSelf)
		{
			this.name = name;
			active = activeSelf;
			// Every GameObject gets a RectTransform here, so GetComponent<RectTransform>() is
			// never null, whereas in Unity a plain GameObject has a plain Transform.
			ownTransform = new RectTransform();
			ownTransform.go = this;
			components.Add(ownTransform);
			EngineWorld.Register(this);
		}

		public Transform transform { get { return ownTransform; } }

		public GameObject gameObject { get { return this; } }

		/// <summary>
		/// Any string is accepted here; Unity throws when the tag is not defined in the project's
		/// tag list.
		/// </summary>
		public string tag { get; set; } = "Untagged";

		public int layer { get; set; }

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get
			{
				if (destroyed || !active)
					return false;
				Transform p = ownTransform.parent;
				return p == null || p.gameObject.activeInHierarchy;
			}
		}

		public bool isStatic { get; set; }

		public void SetActive(bool value)
		{
			if (value == active)
				return;
			bool was = activeInHierarchy;
			active = value;
			bool now = activeInHierarchy;
			if (was != now)
				EngineWorld.ChangeActive(this, now);
		}

		public bool CompareTag(string value) { return tag == value; }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type componentType)
		{
			if (typeof(Transform).IsAssignableFrom(componentType))
				return ownTransform;
			foreach (RequireComponent require in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type t in require.Types)
					if (GetComponent(t) == null)
						AddComponent(t);
			Component c = (Component)Activator.CreateInstance(componentType, true);
			c.go = this;
			components.Add(c);
			if (activeInHierarchy)
				EngineWorld.Wake(c);
			return c;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c))
					return c;
			return null;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public Component GetComponent(string type)
		{
			foreach (Component c in components)
				if (c.GetType().Name == type)
					return c;
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in components)
				if (c is T t)
					list.Add(t);
			return list.ToArray();
		}

		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			T[] all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> list = new List<T>();
			Collect(ownTransform, includeInactive, list);
			return list.ToArray();
		}

		static void Collect<T>(Transform t, bool includeInactive, List<T> list)
		{
			if (!includeInactive && !t.gameObject.activeInHierarchy)
				return;
			foreach (Component c in t.gameObject.components)
				if (c is T tc)
					list.Add(tc);
			foreach (Transform child in t.children)
				Collect(child, includeInactive, list);
		}

		public T GetComponentInParent<T>()
		{
			for (Transform t = ownTransform; t != null; t = t.parent)
			{
				if (!t.gameObject.activeInHierarchy)
					continue;
				T c = t.gameObject.GetComponent<T>();
				if (c != null)
					return c;
			}
			return default(T);
		}

		/// <summary>
		/// Walks every ancestor, active or not; Unity's parameterless overload leaves out inactive
		/// ones.
		/// </summary>
		public T[] GetComponentsInParent<T>()
		{
			List<T> list = new List<T>();
			for (Transform t = ownTransform; t != null; t = t.parent)
				list.AddRange(t.gameObject.GetComponents<T>());
			return list.ToArray();
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }

		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }

		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
			{
				if (!(c is MonoBehaviour))
					continue;
				MethodInfo m = EngineWorld.FindMessage(c.GetType(), methodName);
				if (m == null)
					continue;
				received = true;
				EngineWorld.Call(c, m, m.GetParameters().Length == 0 ? null : new object[] { value });
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			if (string.IsNullOrEmpty(name))
				return null;
			bool rooted = name.StartsWith("/");
			string[] parts = name.TrimStart('/').Split('/');
			foreach (GameObject go in EngineWorld.AllObjects())
			{
				if (!go.activeInHierarchy || go.name != parts[parts.Length - 1])
					continue;
				Transform t = go.transform;
				bool ok = true;
				for (int i = parts.Length - 2; i >= 0 && ok; i--)
				{
					t = t.parent;
					ok = t != null && t.name == parts[i];
				}
				if (ok && (!rooted || t.parent == null))
					return go;
			}
			return null;
		}

		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in EngineWorld.AllObjects())
				if (go.activeInHierarchy && go.tag == tag)
					return go;
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in EngineWorld.AllObjects())
				if (go.activeInHierarchy && go.tag == tag)
					list.Add(go);
			return list.ToArray();
		}
	}
}

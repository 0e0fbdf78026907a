// Stand-in for UnityEngine.Object: names, instance ids, destroyed-equals-null, Instantiate, Destroy, DontDestroyOnLoad.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8, DontSaveInBuild = 16, DontUnloadUnusedAsset = 32, DontSave = 52, HideAndDontSave = 61 }

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public enum Space { World, Self }

	public class Object
	{
		static int nextId;
		internal int instanceId = System.Threading.Interlocked.Increment(ref nextId);
		internal bool destroyed;
		string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public HideFlags hideFlags { get; set; }

		public int GetInstanceID() { return instanceId; }

		public override bool Equals(object other)
		{
			if (other != null && !(other is Object))
				return false;
			return this == (Object)other;
		}

		public override int GetHashCode() { return instanceId; }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		// Unity's rule: a missing reference equals a destroyed object; two references compare by instance id.
		public static bool operator ==(Object a, Object b)
		{
			if (ReferenceEquals(a, null))
				return IsNull(b);
			if (ReferenceEquals(b, null))
				return IsNull(a);
			return a.instanceId == b.instanceId;
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj))
				return;
			EngineWorld.ScheduleDestroy(obj, Time.time + t);
		}

		public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }

		/// <summary>
		/// allowDestroyingAssets is ignored here; Unity refuses to destroy an asset unless it is
		/// true.
		/// </summary>
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
		{
			if (!IsNull(obj))
				EngineWorld.DestroyNow(obj);
		}

		/// <summary>
		/// Marks the root of the target's hierarchy; Unity only accepts root GameObjects, or
		/// components on them, and for a child it warns and does nothing.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null)
				go.transform.root.gameObject.dontDestroyOnLoad = true;
		}

		/// <summary>
		/// Only components on active objects are searched, so asking for GameObject or any
		/// non-component type gives null here, unlike Unity.
		/// </summary>
		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in EngineWorld.AllObjects())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (type.IsInstanceOfType(c))
							return c;
			return null;
		}

		public static T FindObjectOfType<T>() where T : Object { return FindObjectOfType(typeof(T)) as T; }

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> found = new List<T>();
			foreach (GameObject go in EngineWorld.AllObjects())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is T t)
							found.Add(t);
			return found.ToArray();
		}

		public static Object Instantiate(Object original) { return Clone(original, null, false); }

		public static Object Instantiate(Object original, Transform parent) { return Clone(original, parent, false); }

		public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace) { return Clone(original, parent, instantiateInWorldSpace); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Instantiate(original, position, rotation, null); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent)
		{
			Object clone = Clone(original, parent, false);
			Transform t = (clone as GameObject)?.transform ?? (clone as Component)?.transform;
			if (t != null)
			{
				t.position = position;
				t.rotation = rotation;
			}
			return clone;
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null, false); }

		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Clone(original, parent, false); }

		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)Clone(original, parent, worldPositionStays); }

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Instantiate((Object)original, position, rotation, null); }

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)Instantiate((Object)original, position, rotation, parent); }

		internal Object ShallowCopy()
		{
			Object copy = (Object)MemberwiseClone();
			copy.instanceId = System.Threading.Interlocked.Increment(ref nextId);
			copy.destroyed = false;
			return copy;
		}

		static Object Clone(Object original, Transform parent, bool worldStays)
		{
			if (IsNull(original))
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject go = original as GameObject ?? (original as Component)?.gameObject;
			// An object that is neither a GameObject nor a component is copied field by field with
			// shared references, while Unity makes an independent serialized copy.
			if (go == null)
				return original.ShallowCopy();
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject clone = CloneTree(go, map);
			clone.name = go.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Value is Component c && !(c is Transform))
					RemapFields(c, map);
			clone.transform.SetParent(parent, worldStays);
			EngineWorld.Activate(clone);
			return map[original];
		}

		static GameObject CloneTree(GameObject go, Dictionary<Object, Object> map)
		{
			GameObject clone = new GameObject(go.name, go.activeSelf);
			clone.tag = go.tag;
			clone.layer = go.layer;
			clone.transform.CopyFrom(go.transform);
			map[go] = clone;
			map[go.transform] = clone.transform;
			foreach (Component c in go.components)
			{
				if (c is Transform)
					continue;
				// Every field is copied, private unserialized ones included, and references to
				// plain classes other than arrays and lists stay shared with the original; Unity
				// copies only serialized fields and copies them deeply.
				Component copy = (Component)c.ShallowCopy();
				copy.go = clone;
				if (copy is MonoBehaviour mb)
					mb.ResetRuntime();
				clone.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in go.transform.children.ToArray())
			{
				GameObject childClone = CloneTree(child.gameObject, map);
				childClone.transform.SetParent(clone.transform, false);
			}
			return clone;
		}

		static void RemapFields(Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly && f.FieldType.IsValueType)
						continue;
					object v = f.GetValue(c);
					if (v == null)
						continue;
					if (v is Object o)
					{
						if (map.TryGetValue(o, out Object m))
							f.SetValue(c, m);
					}
					else if (v is Array arr && !f.FieldType.GetElementType().IsPrimitive)
					{
						Array copy = (Array)arr.Clone();
						for (int i = 0; i < copy.Length; i++)
							if (copy.GetValue(i) is Object e && map.TryGetValue(e, out Object me))
								copy.SetValue(me, i);
						f.SetValue(c, copy);
					}
					else if (v is IList list && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
					{
						IList copy = (IList)Activator.CreateInstance(v.GetType());
						foreach (object e in list)
							copy.Add(e is Object eo && map.TryGetValue(eo, out Object me) ? me : e);
						f.SetValue(c, copy);
					}
					else if (IsUnityEvent(v.GetType()))
					{
						// UnityEvent fields get a new empty instance, dropping the persistent
						// listeners that Unity would carry over to the clone.
						f.SetValue(c, Activator.CreateInstance(v.GetType(), true));
					}
				}
			}
		}

		static bool IsUnityEvent(Type t)
		{
			for (; t != null; t = t.BaseType)
				if (t.FullName == "UnityEngine.Events.UnityEventBase")
					return true;
			return false;
		}
	}
}

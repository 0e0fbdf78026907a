// Stand-in for Unity's player loop: the live objects, the lifecycle messages in Unity's order, coroutines, Invoke, delayed Destroy and scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
	internal static class EngineWorld
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
		static readonly object ioLock = new object();
		static int inflight;
		internal static int pendingScene = -1;
		internal static int activeScene;
		internal static Action<int> sceneBuilder;

		internal static void Register(GameObject go) { objects.Add(go); }

		internal static GameObject[] AllObjects() { return objects.ToArray(); }

		internal static int RootIndex(GameObject go)
		{
			int i = 0;
			foreach (GameObject o in objects)
			{
				if (o == go)
					return i;
				if (o.transform.parent == null)
					i++;
			}
			return -1;
		}

		/// <summary>
		/// Does nothing here, while Unity sends OnTransformParentChanged to the scripts of an
		/// object whose parent changes.
		/// </summary>
		internal static void ParentChanged(GameObject go) { }

		/// <summary>Counts an outstanding request (WWW, a server answer) so the host's frame can wait for it.</summary>
		internal static void AsyncStarted() { lock (ioLock) inflight++; }

		internal static void AsyncFinished()
		{
			lock (ioLock)
			{
				inflight--;
				Monitor.PulseAll(ioLock);
			}
		}

		internal static void WaitForIO(int timeoutMs)
		{
			DateTime end = DateTime.UtcNow.AddMilliseconds(timeoutMs);
			lock (ioLock)
				while (inflight > 0)
				{
					int left = (int)(end - DateTime.UtcNow).TotalMilliseconds;
					if (left <= 0)
						break;
					Monitor.Wait(ioLock, left);
				}
		}

		internal static MethodInfo FindMessage(Type type, string name)
		{
			(Type, string) key = (type, name);
			MethodInfo found;
			lock (messages)
				if (messages.TryGetValue(key, out found))
					return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsAbstract)
					{
						found = m;
						break;
					}
			lock (messages)
				messages[key] = found;
			return found;
		}

		internal static object Call(Component c, MethodInfo m, object[] args)
		{
			try
			{
				object result = m.Invoke(c, m.GetParameters().Length == 0 ? null : args ?? new object[] { null });
				if (result is IEnumerator routine && c is MonoBehaviour mb && !mb.destroyed)
					mb.StartCoroutine(routine);
				return result;
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
			return null;
		}

		internal static void Send(MonoBehaviour mb, string message, params object[] args)
		{
			if (mb.destroyed)
				return;
			MethodInfo m = FindMessage(mb.GetType(), message);
			if (m != null)
				Call(mb, m, args.Length == 0 ? null : args);
		}

		internal static void Wake(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null || mb.destroyed)
				return;
			if (!mb.awoken)
			{
				mb.awoken = true;
				Send(mb, "Awake");
			}
			if (mb.enabled && !mb.destroyed && mb.go.activeInHierarchy)
				Send(mb, "OnEnable");
		}

		internal static void ChangeActive(GameObject go, bool active)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (!(c is MonoBehaviour mb))
					continue;
				if (active)
					Wake(mb);
				else
				{
					if (mb.awoken && mb.enabled)
						Send(mb, "OnDisable");
					mb.StopAllCoroutines();
				}
			}
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeSelf)
					ChangeActive(child.gameObject, active);
		}

		internal static void Activate(GameObject go)
		{
			if (go.activeInHierarchy)
				ChangeActive(go, true);
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (b is MonoBehaviour mb && mb.go != null && mb.awoken && mb.go.activeInHierarchy)
				Send(mb, mb.enabled ? "OnEnable" : "OnDisable");
		}

		internal static void ScheduleDestroy(Object obj, float due)
		{
			pendingDestroy.Add(new KeyValuePair<Object, float>(obj, due));
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed)
				return;
			if (obj is GameObject go)
			{
				Transform p = go.transform.parent;
				if (p != null)
					p.children.Remove(go.transform);
				DestroyTree(go);
			}
			else if (obj is Transform)
				Debug.LogError("Destroying the transform component is not permitted.");
			else if (obj is Component c)
				DestroyComponent(c);
			else
				obj.destroyed = true;
		}

		static void DestroyTree(GameObject go)
		{
			foreach (Transform child in go.transform.children.ToArray())
				DestroyTree(child.gameObject);
			foreach (Component c in go.components.ToArray())
				if (!(c is Transform))
					DestroyComponent(c);
			go.destroyed = true;
			go.transform.destroyed = true;
			objects.Remove(go);
		}

		static void DestroyComponent(Component c)
		{
			if (c.destroyed)
				return;
			if (c is MonoBehaviour mb)
			{
				if (mb.awoken && mb.enabled && mb.go.activeInHierarchy)
					Send(mb, "OnDisable");
				if (mb.awoken)
					Send(mb, "OnDestroy");
				mb.StopAllCoroutines();
				mb.invokes.Clear();
			}
			c.go.components.Remove(c);
			c.destroyed = true;
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in objects)
				foreach (Component c in go.components)
					if (c is MonoBehaviour mb)
						list.Add(mb);
			return list;
		}

		internal static void Broadcast(string message, params object[] args)
		{
			foreach (MonoBehaviour mb in Behaviours())
				if (!mb.destroyed && mb.awoken)
					Send(mb, message, args);
		}

		/// <summary>
		/// One call is one frame: Start, Update, invokes, coroutines, LateUpdate, end-of-frame
		/// coroutines, delayed destroys, then a queued scene load; unlike Unity, no FixedUpdate,
		/// OnGUI or physics step ever runs.
		/// </summary>
		internal static void Frame(float dt)
		{
			Time.frameCount++;
			Time.unscaledDeltaTime = dt;
			Time.unscaledTime += dt;
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.timeSinceLevelLoad += Time.deltaTime;
			List<MonoBehaviour> list = Behaviours();
			foreach (MonoBehaviour mb in list)
				if (!mb.started && mb.awoken && !mb.destroyed && mb.isActiveAndEnabled)
				{
					mb.started = true;
					Send(mb, "Start");
				}
			foreach (MonoBehaviour mb in list)
				if (mb.started && !mb.destroyed && mb.isActiveAndEnabled)
					Send(mb, "Update");
			foreach (MonoBehaviour mb in list)
				RunInvokes(mb);
			foreach (MonoBehaviour mb in list)
				if (mb.coroutines.Count > 0)
					foreach (Coroutine c in mb.coroutines.ToArray())
						if (!c.done && Ready(c))
							Advance(c);
			foreach (MonoBehaviour mb in list)
				if (mb.started && !mb.destroyed && mb.isActiveAndEnabled)
					Send(mb, "LateUpdate");
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.coroutines.Count > 0)
					foreach (Coroutine c in mb.coroutines.ToArray())
						if (!c.done && c.waitingOn is WaitForEndOfFrame)
							Advance(c);
			foreach (KeyValuePair<Object, float> pair in pendingDestroy.ToArray())
				if (pair.Value <= Time.time)
				{
					pendingDestroy.Remove(pair);
					DestroyNow(pair.Key);
				}
			if (pendingScene >= 0)
				LoadPendingScene();
		}

		static void RunInvokes(MonoBehaviour mb)
		{
			if (mb.destroyed || mb.invokes.Count == 0)
				return;
			foreach (MonoBehaviour.InvokeEntry entry in mb.invokes.ToArray())
			{
				if (entry.Due > Time.time || !mb.invokes.Contains(entry))
					continue;
				if (entry.Repeat >= 0f)
					entry.Due += Math.Max(entry.Repeat, Time.deltaTime);
				else
					mb.invokes.Remove(entry);
				MethodInfo m = FindMessage(mb.GetType(), entry.Method);
				if (m == null)
					Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + entry.Method + " couldn't be called.");
				else
					Call(mb, m, null);
			}
		}

		static bool Ready(Coroutine c)
		{
			object w = c.waitingOn;
			if (w is WaitForSeconds)
				return Time.time >= c.resumeTime;
			if (w is WaitForEndOfFrame)
				return false;
			if (w is Coroutine other)
				return other.done;
			if (w is AsyncOperation op)
				return op.isDone;
			// A WaitForFixedUpdate, like null or any other yielded value, resumes on a later frame
			// here; Unity resumes it after the next physics step.
			return Time.frameCount > c.yieldFrame;
		}

		internal static void Advance(Coroutine c)
		{
			while (!c.done)
			{
				if (c.owner.destroyed)
				{
					c.Stop();
					return;
				}
				IEnumerator top = c.stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					c.Stop();
					return;
				}
				if (c.done)
					return;
				if (!more)
				{
					c.stack.Pop();
					if (c.stack.Count == 0)
					{
						c.Stop();
						return;
					}
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested)
				{
					c.stack.Push(nested);
					continue;
				}
				c.waitingOn = y;
				c.yieldFrame = Time.frameCount;
				if (y is WaitForSeconds wait)
					c.resumeTime = Time.time + wait.seconds;
				return;
			}
		}

		internal static void LoadScene(int index) { pendingScene = index; }

		static void LoadPendingScene()
		{
			int index = pendingScene;
			pendingScene = -1;
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform.parent == null && !go.dontDestroyOnLoad)
					DestroyNow(go);
			activeScene = index;
			Time.timeSinceLevelLoad = 0f;
			if (sceneBuilder != null)
				sceneBuilder(index);
		}

		internal static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
			{
				foreach (Component c in go.components)
					c.destroyed = true;
				go.destroyed = true;
			}
			objects.Clear();
			pendingDestroy.Clear();
			pendingScene = -1;
			activeScene = 0;
			sceneBuilder = null;
			Time.frameCount = 0;
			Time.time = 0f;
			Time.unscaledTime = 0f;
			Time.deltaTime = 0f;
			Time.unscaledDeltaTime = 0f;
			Time.timeSinceLevelLoad = 0f;
			Time.timeScale = 1f;
		}
	}
}

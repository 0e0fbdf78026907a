// Stand-in for UnityEngine.MonoBehaviour: coroutines, Invoke, and the yield instructions the frame loop waits on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;
		internal List<Coroutine> coroutines = new List<Coroutine>();
		internal List<InvokeEntry> invokes = new List<InvokeEntry>();

		internal sealed class InvokeEntry
		{
			public string Method;
			public float Due;
			public float Repeat;
		}

		internal void ResetRuntime()
		{
			awoken = false;
			started = false;
			coroutines = new List<Coroutine>();
			invokes = new List<InvokeEntry>();
		}

		public bool useGUILayout { get; set; }

		public static void print(object message) { Debug.Log(message); }

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null)
				throw new NullReferenceException("routine is null");
			if (!go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine(this, routine);
			coroutines.Add(c);
			EngineWorld.Advance(c);
			return c;
		}

		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = EngineWorld.FindMessage(GetType(), methodName);
			if (m == null)
				return null;
			IEnumerator e = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new object[] { value });
			Coroutine c = StartCoroutine(e);
			if (c != null)
				c.methodName = methodName;
			return c;
		}

		public void StopCoroutine(Coroutine routine)
		{
			if (routine != null)
				routine.Stop();
		}

		public void StopCoroutine(IEnumerator routine)
		{
			foreach (Coroutine c in coroutines.ToArray())
				if (c.root == routine)
					c.Stop();
		}

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in coroutines.ToArray())
				if (c.methodName == methodName)
					c.Stop();
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in coroutines.ToArray())
				c.Stop();
		}

		public void Invoke(string methodName, float time)
		{
			invokes.Add(new InvokeEntry { Method = methodName, Due = Time.time + time, Repeat = -1f });
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			invokes.Add(new InvokeEntry { Method = methodName, Due = Time.time + time, Repeat = repeatRate });
		}

		public void CancelInvoke() { invokes.Clear(); }

		public void CancelInvoke(string methodName) { invokes.RemoveAll(i => i.Method == methodName); }

		public bool IsInvoking() { return invokes.Count > 0; }

		public bool IsInvoking(string methodName) { return invokes.Exists(i => i.Method == methodName); }
	}

	public class YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator root;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal string methodName;
		internal object waitingOn;
		internal int yieldFrame;
		internal float resumeTime;
		internal bool done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			root = routine;
			stack.Push(routine);
		}

		internal void Stop()
		{
			done = true;
			owner.coroutines.Remove(this);
		}
	}

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }

		public object Current { get { return null; } }

		public bool MoveNext() { return keepWaiting; }

		public virtual void Reset() { }
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForSecondsRealtime : CustomYieldInstruction
	{
		readonly float until;

		public WaitForSecondsRealtime(float time) { until = Time.realtimeSinceStartup + time; }

		public override bool keepWaiting { get { return Time.realtimeSinceStartup < until; } }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public sealed class WaitForFixedUpdate : YieldInstruction
	{
	}

	public sealed class WaitUntil : CustomYieldInstruction
	{
		readonly Func<bool> predicate;

		public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }

		public override bool keepWaiting { get { return !predicate(); } }
	}

	public sealed class WaitWhile : CustomYieldInstruction
	{
		readonly Func<bool> predicate;

		public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }

		public override bool keepWaiting { get { return predicate(); } }
	}

	public class AsyncOperation : YieldInstruction
	{
		/// <summary>
		/// Always done here, so a yielded AsyncOperation resumes on the next frame; in Unity it
		/// stays not done, with real progress, until the operation finishes.
		/// </summary>
		public virtual bool isDone { get { return true; } }

		public virtual float progress { get { return isDone ? 1f : 0f; } }

		public bool allowSceneActivation { get; set; } = true;

		public int priority { get; set; }
	}

	public static class Time
	{
		internal static readonly System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();

		public static float time { get; internal set; }

		public static float deltaTime { get; internal set; }

		public static float unscaledTime { get; internal set; }

		public static float unscaledDeltaTime { get; internal set; }

		public static float timeScale { get; set; } = 1f;

		public static float fixedDeltaTime { get; set; } = 0.02f;

		public static float timeSinceLevelLoad { get; internal set; }

		public static int frameCount { get; internal set; }

		/// <summary>
		/// Counts from the first use of Time in this process, not from application start as in
		/// Unity.
		/// </summary>
		public static float realtimeSinceStartup { get { return (float)clock.Elapsed.TotalSeconds; } }
	}
}

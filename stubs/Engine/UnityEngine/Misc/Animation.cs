// Stand-in for UnityEngine.Animator, AnimationClip and ParticleSystem: parameters and play state kept, nothing animated or emitted.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class AnimationClip : Object
	{
	}

	public sealed class Animator : Behaviour
	{
		readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		readonly HashSet<string> triggers = new HashSet<string>();

		public bool isInitialized { get { return isActiveAndEnabled; } }

		public int GetInteger(string name) { return ints.TryGetValue(name, out int v) ? v : 0; }
		public void SetInteger(string name, int value) { ints[name] = value; }
		public void SetTrigger(string name) { triggers.Add(name); }
		public void ResetTrigger(string name) { triggers.Remove(name); }
	}

	public sealed class ParticleSystem : Component
	{
		float startTime = float.NegativeInfinity;

		public struct Particle
		{
			public Vector3 position { get; set; }
			public float rotation { get; set; }
			public Color32 startColor { get; set; }
			public float startSize { get; set; }

			public Color32 GetCurrentColor(ParticleSystem system) { return startColor; }
			public float GetCurrentSize(ParticleSystem system) { return startSize; }
		}

		/// <summary>Seconds one play lasts.</summary>
		public float duration { get; set; } = 5f;
		public bool isPlaying { get { return Time.time - startTime < duration; } }
		public int particleCount { get { return 0; } }

		public void Play() { startTime = Time.time; }
		public void Stop() { startTime = float.NegativeInfinity; }
		/// <summary>
		/// This stub always returns 0 and leaves the array untouched, unlike Unity, which copies
		/// the live particles into it and returns how many it copied.
		/// </summary>
		public int GetParticles(Particle[] particles) { return 0; }
	}
}

// Stand-in for UnityEngine.AudioClip and AudioSource: play state kept against Time.time, nothing heard.
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		AudioClip()
		{
		}

		public float length { get; internal set; }
	}

	public sealed class AudioSource : Behaviour
	{
		bool playing;
		bool paused;
		float startTime;
		float pausedAt;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }
		public bool mute { get; set; }

		public bool isPlaying
		{
			get { return playing && !paused && clip != null && (loop || Time.time - startTime < clip.length); }
		}

		public float time
		{
			get
			{
				if (!playing || clip == null || clip.length <= 0f) return 0f;
				float t = (paused ? pausedAt : Time.time) - startTime;
				return loop ? t % clip.length : (t < clip.length ? t : 0f);
			}
		}

		public void Play()
		{
			playing = true;
			paused = false;
			startTime = Time.time;
		}

		public void Pause()
		{
			if (!paused) pausedAt = Time.time;
			paused = true;
		}

		public void UnPause()
		{
			if (paused) startTime += Time.time - pausedAt;
			paused = false;
		}

		public void Stop()
		{
			playing = false;
			paused = false;
		}

		/// <summary>
		/// Empty body: nothing plays and isPlaying is unchanged, unlike Unity, which plays the clip
		/// once over whatever else is playing.
		/// </summary>
		public void PlayOneShot(AudioClip clip)
		{
		}
	}
}

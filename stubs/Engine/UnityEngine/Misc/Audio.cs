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

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }
		public bool mute { get; set; }

		public bool isPlaying
		{
			get { return playing && !paused && clip != null && (loop || Time.time - startTime < clip.length); }
		}

		public void Play()
		{
			playing = true;
			paused = false;
			startTime = Time.time;
		}

		public void Pause() { paused = true; }

		public void UnPause() { paused = false; }

		public void Stop()
		{
			playing = false;
			paused = false;
		}

		public void PlayOneShot(AudioClip clip)
		{
		}
	}
}

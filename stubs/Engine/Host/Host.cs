// The host's side of the engine stand-in (not Unity API): runs frames, waits for outstanding I/O, resets the world between tests.
using System;
using UnityEngine;

namespace EngineHost
{
	public static class Host
	{
		/// <summary>When true (tests), each frame first waits up to IOWaitMs for outstanding requests, so game time doesn't outrun the network.</summary>
		public static bool WaitForIO = true;

		public static int IOWaitMs = 3000;

		public static float FrameDelta { get { return Application.targetFrameRate > 0 ? 1f / Application.targetFrameRate : 1f / 60f; } }

		public static Action<int> SceneLoaded { get { return EngineWorld.sceneBuilder; } set { EngineWorld.sceneBuilder = value; } }

		public static void Frame()
		{
			if (WaitForIO)
				EngineWorld.WaitForIO(IOWaitMs);
			EngineWorld.Frame(FrameDelta);
		}

		public static void Run(int frames)
		{
			for (int i = 0; i < frames; i++)
				Frame();
		}

		public static void RunFor(float seconds)
		{
			float end = Time.time + seconds;
			while (Time.time < end)
				Frame();
		}

		public static bool RunUntil(Func<bool> condition, int maxFrames = 100000)
		{
			for (int i = 0; i < maxFrames; i++)
			{
				if (condition())
					return true;
				Frame();
			}
			return condition();
		}

		public static void Quit() { EngineWorld.Broadcast("OnApplicationQuit"); }

		public static void Pause(bool paused) { EngineWorld.Broadcast("OnApplicationPause", paused); }

		public static void Reset() { EngineWorld.Reset(); }
	}
}

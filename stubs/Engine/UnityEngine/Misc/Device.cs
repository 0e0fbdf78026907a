// Stand-in for UnityEngine.Input, KeyCode, Screen, SystemInfo and AndroidJavaObject: a 1280x720 desktop with no input and no Android.
using System;
using System.IO;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0,
		Escape = 27
	}

	public sealed class Input
	{
		public static Vector3 mousePosition { get { return Vector3.zero; } }
		public static bool anyKey { get { return false; } }
		public static bool anyKeyDown { get { return false; } }
		public static bool GetKeyDown(KeyCode key) { return false; }
		public static bool GetMouseButtonDown(int button) { return false; }
	}

	public sealed class Screen
	{
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
		public static float dpi { get { return 96f; } }
	}

	public enum DeviceType
	{
		Unknown,
		Handheld,
		Console,
		Desktop
	}

	public enum NPOTSupport
	{
		None,
		Restricted,
		Full
	}

	public enum OperatingSystemFamily
	{
		Other,
		MacOSX,
		Windows,
		Linux
	}

	public sealed class SystemInfo
	{
		/// <summary>A stable id kept in persistentDataPath/DeviceUniqueIdentifier.txt.</summary>
		public static string deviceUniqueIdentifier
		{
			get
			{
				string file = Path.Combine(Application.persistentDataPath, "DeviceUniqueIdentifier.txt");
				if (!File.Exists(file))
				{
					File.WriteAllText(file, Guid.NewGuid().ToString("N"));
				}
				return File.ReadAllText(file).Trim();
			}
		}

		public static string deviceModel { get { return "PC"; } }
		public static string deviceName { get { return Environment.MachineName; } }
		public static DeviceType deviceType { get { return DeviceType.Desktop; } }
		public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
		/// <summary>
		/// Always Linux, whatever operatingSystem above reports, unlike Unity, which gives the
		/// family of the system it runs on.
		/// </summary>
		public static OperatingSystemFamily operatingSystemFamily { get { return OperatingSystemFamily.Linux; } }
		public static int processorCount { get { return Environment.ProcessorCount; } }
		/// <summary>
		/// Fixed at zero, as are systemMemorySize and graphicsMemorySize below; Unity reports the
		/// real frequency in MHz and the memory sizes in megabytes.
		/// </summary>
		public static int processorFrequency { get { return 0; } }
		public static string processorType { get { return "unknown"; } }
		public static int systemMemorySize { get { return 0; } }
		public static int graphicsDeviceID { get { return 0; } }
		public static string graphicsDeviceName { get { return "Null Device"; } }
		public static Rendering.GraphicsDeviceType graphicsDeviceType { get { return Rendering.GraphicsDeviceType.Null; } }
		public static string graphicsDeviceVendor { get { return "none"; } }
		public static int graphicsDeviceVendorID { get { return 0; } }
		public static string graphicsDeviceVersion { get { return "NULL 1.0"; } }
		public static int graphicsMemorySize { get { return 0; } }
		public static bool graphicsMultiThreaded { get { return false; } }
		public static int graphicsShaderLevel { get { return 0; } }
		public static int maxTextureSize { get { return 16384; } }
		public static NPOTSupport npotSupport { get { return NPOTSupport.Full; } }
		public static Rendering.CopyTextureSupport copyTextureSupport { get { return Rendering.CopyTextureSupport.None; } }
		public static int supportedRenderTargetCount { get { return 1; } }
		public static bool supports2DArrayTextures { get { return false; } }
		public static bool supports3DTextures { get { return false; } }
		public static bool supportsAccelerometer { get { return false; } }
		public static bool supportsAudio { get { return false; } }
		public static bool supportsComputeShaders { get { return false; } }
		public static bool supportsCubemapArrayTextures { get { return false; } }
		public static bool supportsGyroscope { get { return false; } }
		public static bool supportsImageEffects { get { return false; } }
		public static bool supportsInstancing { get { return false; } }
		public static bool supportsLocationService { get { return false; } }
		public static bool supportsMotionVectors { get { return false; } }
		public static bool supportsRawShadowDepthSampling { get { return false; } }
		public static bool supportsRenderToCubemap { get { return false; } }
		public static bool supportsShadows { get { return false; } }
		public static bool supportsSparseTextures { get { return false; } }
		public static bool supportsVibration { get { return false; } }
		public static bool usesReversedZBuffer { get { return false; } }
	}

	/// <summary>There is no Android here: calls do nothing and return default.</summary>
	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args)
		{
		}

		public void Call(string methodName, params object[] args)
		{
		}

		public void Dispose()
		{
		}
	}
}

namespace UnityEngine.Rendering
{
	public enum GraphicsDeviceType
	{
		Null = 4
	}

	[System.Flags]
	public enum CopyTextureSupport
	{
		None = 0
	}
}

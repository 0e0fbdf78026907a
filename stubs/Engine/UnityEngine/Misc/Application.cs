// Stand-in for UnityEngine.Application and its enums: answers as the editor in play mode on this desktop.
using System;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0,
		OSXPlayer = 1,
		WindowsPlayer = 2,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13,
		LinuxEditor = 16
	}

	public enum SystemLanguage
	{
		Chinese = 6,
		English = 10,
		ChineseSimplified = 40,
		ChineseTraditional = 41,
		Unknown = 42
	}

	public enum NetworkReachability
	{
		NotReachable,
		ReachableViaCarrierDataNetwork,
		ReachableViaLocalAreaNetwork
	}

	public sealed class Application
	{
		static string root;

		/// <summary>Set by Quit(); the host reads it to end its frame loop (and may clear it).</summary>
		public static bool QuitRequested { get; set; }

		/// <summary>
		/// A fixed answer: always the editor, in play mode, on a desktop, where Unity reports the
		/// running build.
		/// </summary>
		public static bool isEditor { get { return true; } }
		public static bool isPlaying { get { return true; } }
		public static bool isMobilePlatform { get { return false; } }
		public static bool isConsolePlatform { get { return false; } }
		public static RuntimePlatform platform { get { return RuntimePlatform.WindowsEditor; } }
		/// <summary>
		/// A fixed string, not the project's version setting.
		/// </summary>
		public static string version { get { return "1.3.7"; } }
		public static int targetFrameRate { get; set; } = -1;
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }

		public static SystemLanguage systemLanguage
		{
			get
			{
				CultureInfo c = CultureInfo.CurrentUICulture;
				// Any UI culture that isn't Chinese gives English here, while Unity reports the
				// system's actual language.
				if (c.TwoLetterISOLanguageName != "zh")
				{
					return SystemLanguage.English;
				}
				return c.Name.Contains("Hant") || c.Name.EndsWith("TW") || c.Name.EndsWith("HK") || c.Name.EndsWith("MO") ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
			}
		}

		/// <summary>The repository root: env GARDEN_ROOT, else the first folder up from the current directory or the program's folder holding Garden.slnx.</summary>
		public static string RootPath
		{
			get
			{
				string env = Environment.GetEnvironmentVariable("GARDEN_ROOT");
				if (!string.IsNullOrEmpty(env))
				{
					return Path.GetFullPath(env);
				}
				if (root == null)
				{
					root = FindRoot(Directory.GetCurrentDirectory()) ?? FindRoot(AppContext.BaseDirectory) ?? Directory.GetCurrentDirectory();
				}
				return root;
			}
		}

		static string FindRoot(string dir)
		{
			for (DirectoryInfo d = new DirectoryInfo(dir); d != null; d = d.Parent)
			{
				if (File.Exists(Path.Combine(d.FullName, "Garden.slnx")))
				{
					return d.FullName;
				}
			}
			return null;
		}

		public static string dataPath { get { return Path.Combine(RootPath, "Assets"); } }

		public static string streamingAssetsPath { get { return Path.Combine(RootPath, "Assets", "StreamingAssets"); } }

		/// <summary>env GARDEN_PERSISTENT_DATA, else &lt;root&gt;/.persistent; created if missing.</summary>
		public static string persistentDataPath
		{
			get
			{
				string env = Environment.GetEnvironmentVariable("GARDEN_PERSISTENT_DATA");
				string path = string.IsNullOrEmpty(env) ? Path.Combine(RootPath, ".persistent") : Path.GetFullPath(env);
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static void Quit()
		{
			// Only raises QuitRequested. In Unity, Quit ends a built player.
			QuitRequested = true;
		}
	}
}

// Stand-in for UnityEngine.Debug and its logger: writes to the console; nothing when unityLogger.logEnabled is false.
using System;

namespace UnityEngine
{
	public interface ILogger
	{
		bool logEnabled { get; set; }
	}

	public class Logger : ILogger
	{
		public bool logEnabled { get; set; } = true;
	}

	public class Debug
	{
		static readonly Logger logger = new Logger();

		public static ILogger unityLogger { get { return logger; } }

		static void Write(string prefix, object message)
		{
			if (logger.logEnabled)
			{
				Console.Out.WriteLine(prefix + (message == null ? "Null" : message.ToString()));
			}
		}

		public static void Log(object message) { Write("", message); }
		public static void Log(object message, Object context) { Write("", message); }
		public static void LogFormat(string format, params object[] args) { Write("", string.Format(format, args)); }
		public static void LogWarning(object message) { Write("Warning: ", message); }
		public static void LogWarning(object message, Object context) { Write("Warning: ", message); }
		public static void LogError(object message) { Write("Error: ", message); }
		public static void LogError(object message, Object context) { Write("Error: ", message); }
		public static void LogException(Exception exception) { Write("Exception: ", exception); }

		public static void Assert(bool condition)
		{
			if (!condition)
			{
				Write("Error: ", "Assertion failed");
			}
		}

		/// <summary>
		/// Empty body: nothing is drawn, unlike Unity, which shows the line in the Scene view for
		/// duration seconds.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration)
		{
		}
	}
}

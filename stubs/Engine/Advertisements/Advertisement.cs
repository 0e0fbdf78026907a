// Stand-in for UnityEngine.Advertisements (Unity Ads): no ad service here; a shown ad ends as Skipped (not finished) unless a test sets Advertisement.TestResult.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		public static ShowResult TestResult = ShowResult.Skipped;

		static bool initialized;

		public static void Initialize(string gameId, bool testMode)
		{
			initialized = true;
		}

		public static bool IsReady()
		{
			return initialized;
		}

		public static void Show(ShowOptions showOptions)
		{
			if (showOptions != null && showOptions.resultCallback != null)
			{
				showOptions.resultCallback(initialized ? TestResult : ShowResult.Failed);
			}
		}
	}
}

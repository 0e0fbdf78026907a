// Stand-in for UnityEngine.Analytics (Unity Analytics): no service here; the user id is kept.
namespace UnityEngine.Analytics
{
	public static class Analytics
	{
		public static string userId { get; private set; }

		public static void SetUserId(string userId)
		{
			Analytics.userId = userId;
		}
	}
}

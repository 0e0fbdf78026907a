// Stand-in for UnityEngine.Random.
namespace UnityEngine
{
	public static class Random
	{
		static System.Random rng = new System.Random();

		public static void InitState(int seed)
		{
			rng = new System.Random(seed);
		}

		public static float value { get { return (float)rng.NextDouble(); } }

		public static int Range(int min, int max)
		{
			return max > min ? rng.Next(min, max) : min;
		}

		public static float Range(float min, float max)
		{
			// Max is never returned here, unlike Unity, whose float Range includes both ends.
			return min + (float)rng.NextDouble() * (max - min);
		}

	}
}

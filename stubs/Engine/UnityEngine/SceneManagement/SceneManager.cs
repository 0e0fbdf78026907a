// Stand-in for UnityEngine.SceneManagement: LoadScene unloads what isn't DontDestroyOnLoad at the end of the frame.
namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		public int buildIndex { get; internal set; }

		public string name { get { return "Scene" + buildIndex; } }
	}

	public static class SceneManager
	{
		public static void LoadScene(int sceneBuildIndex) { EngineWorld.LoadScene(sceneBuildIndex); }

		public static Scene GetActiveScene() { return new Scene { buildIndex = EngineWorld.activeScene }; }
	}
}

// Stand-in for the Unity engine (UnityEngine.SceneManagement): loading scenes through the host's Engine.sceneBuilder.
namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		/// <summary>Ends every scene object that is not DontDestroyOnLoad, makes the named scene the active
		/// one and calls Engine.sceneBuilder(name); from game code this waits for the end of the frame
		/// (see Engine).</summary>
		public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName);
		public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
	}
}

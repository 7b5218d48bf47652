// Stands in for the Unity engine's SceneManager: loads the scenes the host registered (by name or index).
// A load takes effect at the start of the next frame, after the previous scene's objects are destroyed.
namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene (string sceneName) { Host.RequestLoad (-1, sceneName, null); }

		public static void LoadScene (int sceneBuildIndex) { Host.RequestLoad (sceneBuildIndex, null, null); }

		public static AsyncOperation LoadSceneAsync (string sceneName)
		{
			AsyncOperation op = new AsyncOperation ();
			Host.RequestLoad (-1, sceneName, op);
			return op;
		}
	}
}

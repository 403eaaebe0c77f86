// Stand-in for UnityEngine.SceneManagement: a load happens at the end of the frame; the old roots go (not DontDestroyOnLoad), then the host builds the scene.
namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		public static void LoadScene(string sceneName) { EngineHost._pendingScene = sceneName; }

		public static AsyncOperation LoadSceneAsync(string sceneName) {
			LoadScene(sceneName);
			return new AsyncOperation();
		}
	}
}

// Stand-in for UnityEngine.SceneManagement: loads the scenes that the host registered with
// EngineHost.AddScene.
namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Keeps the name and build index as plain values, unlike Unity's Scene, which holds a handle
    /// and asks the engine for them.
    /// </summary>
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() { return EngineHost.ActiveScene; }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return Application.LoadLevelAsync(sceneBuildIndex); }
        public static AsyncOperation LoadSceneAsync(string sceneName) { return Application.LoadLevelAsync(sceneName); }
    }
}

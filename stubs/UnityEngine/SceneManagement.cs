// Stand-in for UnityEngine.SceneManagement: scenes are the builders the host registers (Host.RegisterScene).
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal string sceneName;

        public string name { get { return sceneName ?? ""; } }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Host.LoadScene(sceneName); }
        public static void LoadScene(int sceneBuildIndex) { Host.LoadScene(Host.SceneName(sceneBuildIndex)); }
        public static Scene GetActiveScene() { return new Scene { sceneName = Host.activeScene }; }
    }
}

// Stand-in for Unity's engine (UnityEngine.SceneManagement): scene loading by name through the engine loop.

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1
    }

    public struct Scene
    {
        internal string m_name;

        public string name
        {
            get { return m_name ?? string.Empty; }
        }

        public int buildIndex
        {
            get { return EngineLoop.SceneIndex(m_name); }
        }

        public bool isLoaded
        {
            get { return m_name != null; }
        }

        public bool IsValid()
        {
            return m_name != null;
        }

        public GameObject[] GetRootGameObjects()
        {
            return new System.Collections.Generic.List<GameObject>(SceneRegistry.Roots()).ToArray();
        }
    }

    public static class SceneManager
    {
        public static event System.Action<Scene, LoadSceneMode> sceneLoaded;

        public static int sceneCount
        {
            get { return 1; }
        }

        public static Scene GetActiveScene()
        {
            return new Scene { m_name = EngineLoop.LoadedScene };
        }

        public static void LoadScene(string sceneName)
        {
            Application.LoadLevel(sceneName);
        }

        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            Application.LoadLevel(sceneName);
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            Application.LoadLevel(sceneBuildIndex);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return Application.LoadLevelAsync(sceneName);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            return Application.LoadLevelAsync(sceneName);
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            return Application.LoadLevelAsync(sceneBuildIndex);
        }

        internal static void RaiseLoaded(string name)
        {
            sceneLoaded?.Invoke(new Scene { m_name = name }, LoadSceneMode.Single);
        }
    }
}

// Stand-in for the Unity engine's scene manager (UnityEngine.SceneManagement): scenes are build actions registered by the host.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Loads at once: every object not kept by DontDestroyOnLoad is destroyed, then the scene is built.
        public static void LoadScene(string sceneName) { Engine.LoadScene(sceneName); }
    }
}

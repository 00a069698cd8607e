// Stand-in for UnityEngine.SceneManagement.SceneManager (Unity engine): scenes are built from the recipes registered with StandIn.Engine.RegisterScene.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // As in Unity, the scene loads at the start of the next frame.
        public static void LoadScene(string sceneName)
        {
            LoadScene(sceneName, LoadSceneMode.Single);
        }

        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            StandIn.Engine.QueueLoad(sceneName, mode, true);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return LoadSceneAsync(sceneName, LoadSceneMode.Single);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            return StandIn.Engine.QueueLoad(sceneName, mode, true);
        }

        public static bool UnloadScene(string sceneName)
        {
            return StandIn.Engine.Unload(sceneName);
        }
    }
}

// Stand-in for Unity: scene loading. A loaded scene is its root object, named after the scene.
namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        /// <summary>Only additive loading is stood in for: the other scenes stay.</summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            new GameObject(sceneName);
        }

        public static bool UnloadScene(string sceneName)
        {
            GameObject root = GameObject.Find(sceneName);
            bool found = root != null;
            Object.Destroy(root);
            return found;
        }
    }
}

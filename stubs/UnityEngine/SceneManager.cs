// Stand-in for the Unity engine: not Unity. No scene is written, so LoadScene loads nothing: it
// records the scene asked for, which GetActiveScene then names, and prints it.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static Scene active;

        public static void LoadScene(string sceneName)
        {
            active.name = sceneName;
            Debug.Log("LoadScene: " + sceneName);
        }

        public static Scene GetActiveScene()
        {
            return active;
        }
    }
}

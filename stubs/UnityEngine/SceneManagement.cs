/*
 * Stand-in for the Unity engine's scene loading: the scene asked for is built by the player at
 * the end of the frame.
 */
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static string pending;

        public static void LoadScene(string sceneName) => pending = sceneName;

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            pending = sceneName;
            return new AsyncOperation();
        }
    }
}

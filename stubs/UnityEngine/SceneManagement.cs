// Stand-in for UnityEngine.SceneManagement: scenes are not files here; the host registers how each is
// built (Engine.RegisterScene).
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// At the end of the frame, every scene object but DontDestroyOnLoad ones is destroyed and the
        /// named scene is built.
        /// </summary>
        public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName);
    }
}

/*
 * Stand-in for UnityEngine.SceneManagement.SceneManager: at the end of the frame, every object not
 * kept by DontDestroyOnLoad goes and the host's builder for that index makes the scene anew.
 */
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.sceneToLoad = sceneBuildIndex;
        }
    }
}

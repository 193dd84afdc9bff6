// Stand-in for UnityEngine.SceneManagement: LoadScene asks the host's frame loop for a load at the end of the frame
// (or at the start of the next frame when asked between frames); the load destroys every scene object not kept by
// DontDestroyOnLoad and has Host.SceneBuilder build the scene again.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Host.s_PendingScene = sceneBuildIndex;
    }
}

// Stand-in for the Unity engine, which can't be had here: SceneManager loads the builder that the
// host registered under the name, at the end of the frame.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Host.RequestScene(sceneName);
        }
    }
}

// A stand-in for Unity's scene manager: a scene asked for goes in at the end of the frame.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.nextScene = sceneBuildIndex;
        }
    }
}

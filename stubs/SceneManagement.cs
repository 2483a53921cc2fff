// Stand-in of Unity's UnityEngine.SceneManagement: the active scene's name, and a load that the
// player loop carries out at the end of the frame.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene()
        {
            return new Scene { name = Engine.scene };
        }

        public static void LoadScene(string sceneName)
        {
            Engine.nextScene = sceneName;
        }
    }
}

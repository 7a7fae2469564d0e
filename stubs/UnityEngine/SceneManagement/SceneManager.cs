// Stand-in for UnityEngine.SceneManagement.SceneManager and Scene: scene loads go to the host's
// registered scene builders (EngineHost.RegisterScene) at the end of the current frame.
namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Loads by name become loads by build index through World.
    /// </summary>
    public struct Scene
    {
        private readonly string _name;
        private readonly int _buildIndex;

        internal Scene(string name, int buildIndex)
        {
            _name = name;
            _buildIndex = buildIndex;
        }

        public string name
        {
            get { return _name; }
        }

        public int buildIndex
        {
            get { return _buildIndex; }
        }
    }

    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex)
        {
            World.RequestLoad(sceneBuildIndex);
        }

        public static void LoadScene(string sceneName)
        {
            var buildIndex = World.IndexOfScene(sceneName);
            if (buildIndex < 0)
            {
                // Unity logs this as an error; here it goes to standard output.
                System.Console.WriteLine("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            World.RequestLoad(buildIndex);
        }

        public static Scene GetActiveScene()
        {
            return World.ActiveScene;
        }
    }
}

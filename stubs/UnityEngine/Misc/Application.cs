// Stand-in for UnityEngine.Application: platform facts and the calls that leave the game (URLs, quit), printed.
//
// Set by the host (internal setters, visible to Example and Tests):
//   Application.platform            -- Android, IPhonePlayer, WindowsPlayer (desktop) or WindowsEditor (editor; isEditor is then true)
//   Application.persistentDataPath  -- the folder that keeps PlayerPrefs and saved files between runs (created when set)
//   Application.offline             -- true makes internetReachability NotReachable
using System;
using System.IO;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Application
    {
        private static string _persistentDataPath = Path.Combine(Path.GetTempPath(), "engine-standin-data");

        public static RuntimePlatform platform { get; internal set; } = RuntimePlatform.Android;

        internal static bool offline { get; set; }

        public static bool isEditor
        {
            get { return platform == RuntimePlatform.WindowsEditor; }
        }

        public static bool isWebPlayer
        {
            get { return false; }
        }

        public static string persistentDataPath
        {
            get { return _persistentDataPath; }
            internal set
            {
                _persistentDataPath = value;
                Directory.CreateDirectory(value);
            }
        }

        public static NetworkReachability internetReachability
        {
            get { return offline ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork; }
        }

        public static string loadedLevelName
        {
            get { return SceneManager.GetActiveScene().name; }
        }

        public static void LoadLevel(string name)
        {
            SceneManager.LoadScene(name);
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("[Application] OpenURL " + url);
        }

        public static void ExternalEval(string script)
        {
            Console.WriteLine("[Application] ExternalEval " + script);
        }

        public static void Quit()
        {
            Console.WriteLine("[Application] Quit");
        }
    }
}

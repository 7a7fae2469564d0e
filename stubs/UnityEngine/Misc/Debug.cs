// Stand-in for UnityEngine.Debug: log lines go to the console.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        /// <summary>
        /// As in Unity: true in the editor; the players the example runs are release builds.
        /// </summary>
        public static bool isDebugBuild
        {
            get { return Application.isEditor; }
        }

        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }
}

// Stand-in for UnityEngine.Resources: Load<T> finds the assets the host registered with
// EngineHost.RegisterResource under their path.
namespace UnityEngine
{
    public static class Resources
    {
        /// <summary>The asset registered under the path if it is a T, else null.</summary>
        public static T Load<T>(string path) where T : Object
        {
            Object asset;
            if (World.Resources.TryGetValue(path, out asset))
                return asset as T;
            return null;
        }
    }
}

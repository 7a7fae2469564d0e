// Stand-in for UnityEngine.ScriptableObject: a data asset that lives outside scenes.
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            var instance = (T)Activator.CreateInstance(typeof(T), true);
            instance.name = string.Empty;
            return instance;
        }
    }
}

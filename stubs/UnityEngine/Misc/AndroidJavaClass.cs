// Stand-in for UnityEngine.AndroidJavaClass: a Java class on Android, for its static fields and methods (see AndroidJavaObject).
namespace UnityEngine
{
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
            : base(className)
        {
        }
    }
}

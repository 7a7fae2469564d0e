// Stand-in for UnityEngine.RuntimePlatform: the platforms Application.platform can name here.
namespace UnityEngine
{
    public enum RuntimePlatform
    {
        WindowsEditor = 7,
        WindowsPlayer = 2,
        IPhonePlayer = 8,
        Android = 11
    }
}

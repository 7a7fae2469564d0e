// Stand-in for UnityEngine.TextureFormat: the pixel format of a Texture2D.
namespace UnityEngine
{
    public enum TextureFormat
    {
        RGB24 = 3
    }
}

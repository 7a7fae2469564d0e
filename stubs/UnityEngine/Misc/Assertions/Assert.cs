// Stand-in for UnityEngine.Assertions: only imported by the game, nothing in it is called; this type holds the namespace.
namespace UnityEngine.Assertions
{
    public static class Assert
    {
    }
}

/*
 * Three popcorn kinds: default, burnt and massive.
 */
namespace Assets.Scripts.Game
{
    public enum PopcornType
    {
        Default,
        Burnt,
        Massive
    }
}

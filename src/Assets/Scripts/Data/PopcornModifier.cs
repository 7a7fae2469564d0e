/*
 * Two popcorn modifiers: large popcorn and dud popcorn.
 */
namespace Assets.Scripts.Data
{
    public enum PopcornModifier
    {
        LargePopcorn,
        DudPopcorn
    }
}

/*
 * Two fill failure reasons, named Underfill and Overfill.
 */
namespace Assets.Scripts.Game
{
    public enum FillFailReason
    {
        Underfill,
        Overfill
    }
}

/*
 * The outcomes of filling a pot: filled, perfected or failed.
 */
namespace Assets.Scripts.Game
{
    public enum PotFillResult
    {
        Filled,
        Perfected,
        Failed
    }
}

/*
 * Outcomes of filling a pot: filled, perfected or failed.
 */
namespace Assets.Scripts.Data
{
    public enum PotFillResult
    {
        Filled,
        Perfected,
        Failed
    }
}

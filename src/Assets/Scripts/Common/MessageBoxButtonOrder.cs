/*
 * Two orders in which a message box's negative and positive buttons appear.
 */
namespace Assets.Scripts.Common
{
    public enum MessageBoxButtonOrder
    {
        NegativePositive,
        PositiveNegative
    }
}

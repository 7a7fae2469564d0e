/*
 * Two answers a dialog can return: positive or negative.
 */
namespace Assets.Scripts.Common
{
    public enum DialogResult
    {
        Positive,
        Negative
    }
}

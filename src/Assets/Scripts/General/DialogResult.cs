/*
 * The two answers a dialog can give: positive or negative.
 */
namespace Assets.Scripts.General
{
    public enum DialogResult
    {
        Positive,
        Negative
    }
}

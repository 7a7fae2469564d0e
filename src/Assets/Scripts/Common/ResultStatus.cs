/*
 * Outcome of an operation: not set, succeeded, failed or cancelled.
 */
namespace Assets.Scripts.Common
{
    public enum ResultStatus
    {
        None,
        Success,
        Failure,
        Cancelled
    }
}

/*
 * Outcomes of a video viewing: finished, failed or skipped.
 */
namespace Assets.Scripts.Ads
{
    public enum VideoWatchResult
    {
        Finished,
        Failed,
        Skipped
    }
}

using Assets.Scripts.Common;

namespace Assets.Scripts.Analytics
{
    /// <summary>
    /// Running tally of the attempts at one checkpoint, kept between sessions until the
    /// checkpoint is passed and reported.
    /// </summary>
    internal class CheckpointAnalyticsData : BasicData
    {
        public int CheckpointIndex;
        public int Retries;
        public int Revives;
    }
}

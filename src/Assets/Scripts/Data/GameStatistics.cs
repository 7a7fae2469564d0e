using System.Collections.Generic;

namespace Assets.Scripts.Data
{
    /// <summary>
    /// Statistics of one game, or, in PlayerData, the totals of all games.
    /// </summary>
    public class GameStatistics
    {
        public long PopcornsPopped;
        public long PotsFilled;
        public long LongestPerfectionStreak;
        public List<PotStatistics> PotsStatistics = new List<PotStatistics>();
    }
}

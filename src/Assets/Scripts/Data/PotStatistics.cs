using System.Collections.Generic;

namespace Assets.Scripts.Data
{
    /// <summary>
    /// Fill results of one pot, oldest first.
    /// </summary>
    public class PotStatistics
    {
        public string PotID;
        public List<PotFillResult> FillResults = new List<PotFillResult>();

        public PotStatistics(string potID)
        {
            PotID = potID;
        }
    }
}

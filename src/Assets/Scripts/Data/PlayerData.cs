using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Assets.Scripts.Data
{
    /// <summary>
    /// Everything saved about the player; PlayerManager keeps it on the device.
    /// </summary>
    public class PlayerData
    {
        public int Coins;
        public int GhostHighScore;
        public int CheckpointHighScore;
        public bool GhostModeUnlocked;
        public string ActiveSkinID;
        public List<string> UnlockedSkins = new List<string>();

        /// <summary>
        /// Totals over all games.
        /// </summary>
        public GameStatistics GameStatistics = new GameStatistics();

        /// <summary>
        /// The older name of the arcade (ghost) high score.
        /// </summary>
        [JsonIgnore]
        public int HighScore
        {
            get { return GhostHighScore; }
        }
    }
}

/*
 * Collects the outcome of one game: score, coins, counters, why and at which pot it ended, and
 * every pot fill result. AddPotFillResult groups the fills by pot so each pot has a single
 * PotFillResults entry.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Game;
using System.Linq;


namespace Assets.Scripts.Data
{
    public class GameResult
    {
        public int Score;
        public int Coins;
        public bool IsHighScore;
        public int PopcornsPopped;
        public int PotsFilled;
        public GameOverReason GameOverReason;
        public string GameOverPotID;
        public List<PopcornModifier> GameOverPopcornModifiers = new List<PopcornModifier>(3);
        public int LongestPerfectionStreak;
        public List<PotFillResults> PotsFillResults = new List<PotFillResults>(100);

        /// <summary>
        /// Pot IDs are matched without regard to case, so results for "pot1" and "POT1" land in one
        /// entry, which keeps the ID as first passed.
        /// </summary>
        public void AddPotFillResult(string potID, PotFillResult potFillResult)
        {
            PotFillResults results = PotsFillResults.FirstOrDefault(result => string.Equals(result.PotID, potID, StringComparison.OrdinalIgnoreCase));
            if (results == null)
            {
                results = new PotFillResults(potID);
                PotsFillResults.Add(results);
            }

            results.FillResults.Add(potFillResult);
        }
    }
}

/*
 * Checks that PlayerManager keeps a best score only when a higher one comes in, unlocks a skin
 * only once, and keeps everything written across an EngineHost.Reset. Each test makes its own
 * manager. It then reads the result back either from GetPlayerDataFromDisk or, after the reset,
 * from CachedPlayerDataCopy on a new manager.
 */
using System.Collections.Generic;
using Assets.Scripts.ArcadeUtils;
using Assets.Scripts.Data;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The player's saved data, through the PlayerManager the Init scene holds.
    /// </summary>
    public class DataTests : GameHost
    {
        /// <summary>
        /// The component goes on a bare GameObject rather than through the Init scene, so only
        /// PlayerManager and its storage take part.
        /// </summary>
        private static PlayerManager NewPlayerManager()
        {
            return new GameObject("PlayerManager").AddComponent<PlayerManager>();
        }

        [Fact]
        public void OnlyAHigherScoreReplacesTheBest()
        {
            var player = NewPlayerManager();
            // Ghost results arrive as an ArcadeGameResult and checkpoint results as a plain int.
            // The lower second submissions (30 after 50, 20 after 40) must leave both bests
            // unchanged.
            player.SubmitGhostGameResult(new ArcadeGameResult { Score = 50 });
            player.SubmitGhostGameResult(new ArcadeGameResult { Score = 30 });
            player.SubmitCheckpointGameResult(40);
            player.SubmitCheckpointGameResult(20);
            Assert.Equal(50, player.GetPlayerDataFromDisk().GhostHighScore);
            Assert.Equal(40, player.GetPlayerDataFromDisk().CheckpointHighScore);

            // Only results above the stored bests (70 > 50, 60 > 40) replace them.
            player.SubmitGhostGameResult(new ArcadeGameResult { Score = 70 });
            player.SubmitCheckpointGameResult(60);
            Assert.Equal(70, player.GetPlayerDataFromDisk().GhostHighScore);
            Assert.Equal(60, player.GetPlayerDataFromDisk().CheckpointHighScore);
        }

        [Fact]
        public void ASkinUnlocksOnce()
        {
            var player = NewPlayerManager();
            Assert.True(player.UnlockSkin("Cat"));
            // The second unlock of the same ID returns false and adds nothing, so the list holds a
            // single "Cat".
            Assert.False(player.UnlockSkin("Cat"));
            Assert.Equal(new[] { "Cat" }, player.GetPlayerDataFromDisk().UnlockedSkins);
        }

        [Fact]
        public void TheDataSurvivesARestart()
        {
            var player = NewPlayerManager();
            player.AddCoins(100);
            player.UnlockSkin("Cat");
            player.UnlockGhostMode();
            var game = new GameStatistics { PopcornsPopped = 30, PotsFilled = 2, LongestPerfectionStreak = 1 };
            // One pot with one Perfected result, so the check covers nested lists and enum values
            // as well as plain numbers.
            game.PotsStatistics.Add(new PotStatistics("Small") { FillResults = new List<PotFillResult> { PotFillResult.Perfected } });
            player.SubmitGameStatistics(game);
            player.SetActiveSkin("Cat");

            // Acts as the restart: the manager created next must hold every value set above in its
            // cached copy.
            EngineHost.Reset();
            var data = NewPlayerManager().CachedPlayerDataCopy;
            Assert.Equal(100, data.Coins);
            Assert.Equal("Cat", data.ActiveSkinID);
            Assert.True(data.GhostModeUnlocked);
            Assert.Equal(30, data.GameStatistics.PopcornsPopped);
            Assert.Equal("Small", data.GameStatistics.PotsStatistics[0].PotID);
            Assert.Equal(PotFillResult.Perfected, data.GameStatistics.PotsStatistics[0].FillResults[0]);
        }
    }
}

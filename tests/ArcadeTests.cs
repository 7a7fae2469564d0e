/*
 * Plays the Arcade mode through GameHost's helpers. Click presses a button by name. Hold presses
 * at a world point for a number of seconds, pouring kernels into the pot there, and Wait lets game
 * time pass. Stoves stand 10 apart along x, and after a passed pot the camera moves on to the next
 * one. Each test then reads texts, the camera position, the host's Output and the player data
 * saved to disk.
 */
using Assets.Scripts.ArcadeUtils;
using Assets.Scripts.Data;
using Assets.Scripts.Game;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The Arcade (ghost) mode as the example builds it, played by pressing over the stove.
    /// </summary>
    public class ArcadeTests : GameHost
    {
        [Fact]
        public void APassedPotScoresAndMovesOnAndAFailedOneEndsTheGameOnceKeepingItsHighScore()
        {
            Start();
            Click("PlayBtn");
            var gameOvers = 0;
            // Subscribed before play starts, so the count covers every OnGameOver, including any
            // raised when the app quits.
            Object.FindObjectOfType<ArcadeGameManager>().OnGameOver += (sender, args) => gameOvers++;
            Wait(1f);
            // A perfect first fill scores 2 and the camera moves on to the next stove.
            Hold(0f, 2f, 1f);
            Wait(7.5f);
            Assert.Equal("2", TextOf("Score"));
            Assert.Equal(10f, Camera.main.transform.position.x);

            // Five seconds of kernels (the cap of 100) are far more than the pot holds.
            Hold(10f, 2f, 5f);
            Wait(5f);
            Assert.Equal("Too much waste", TextOf("Footer"));
            Assert.Equal("New High Score!", TextOf("Header"));
            // The leaderboard report appears as a line in Output.
            Assert.Contains("ReportScore 2 to " + Assets.Scripts.GoogleGameServices.GPGSIds.leaderboard_ghost_high_scores, Output);

            // The coins row pays for a watched video.
            Wait(3f);
            Click("EarnCoinsRowButton");
            Assert.Equal("20 coins added!", TextOf("CoinsReward"));

            // Quitting the app afterwards ends nothing more.
            EngineHost.Quit();
            Assert.Equal(1, gameOvers);
            // Only the passed pot counts as filled; the 20 coins are the video reward.
            var data = PlayerManager.Instance.GetPlayerDataFromDisk();
            Assert.Equal(2, data.GhostHighScore);
            Assert.Equal(1, data.GameStatistics.PotsFilled);
            Assert.Equal(20, data.Coins);
        }

        [Fact]
        public void WithoutARetryButtonAPassedPotStillScoresAndMovesOn()
        {
            // Registered before Start, so every load of Arcade builds the example scene without
            // its Retry button.
            EngineHost.RegisterScene(2, "Arcade", () =>
            {
                Example.Scenes.ArcadeScene.Build();
                Object.FindObjectOfType<ArcadeGameManager>().RetryBtn = null;
            });
            Start();
            Click("PlayBtn");
            Wait(1f);
            Hold(0f, 2f, 1f);
            Wait(7.5f);
            Assert.Equal("2", TextOf("Score"));
            Assert.Equal(10f, Camera.main.transform.position.x);
        }

        [Fact]
        public void ACheatDetectedBeforeTheGameEndsSavesNeitherScoreNorStatistics()
        {
            Start();
            Click("PlayBtn");
            Wait(1f);
            Hold(0f, 2f, 1f);
            Wait(7.5f);
            Assert.Equal("2", TextOf("Score"));

            // Fires cheat detection by hand after a scored pot; leaving by Back must then keep the
            // 2 off disk and off the leaderboard.
            InjectionDetectorManager.Instance.DetectionCallback();
            Click("Back");
            Assert.Equal("Main", SceneName);
            var data = PlayerManager.Instance.GetPlayerDataFromDisk();
            Assert.Equal(0, data.GhostHighScore);
            Assert.Equal(0, data.GameStatistics.PotsFilled);
            Assert.DoesNotContain(Assets.Scripts.GoogleGameServices.GPGSIds.leaderboard_ghost_high_scores, Output);
        }

        [Fact]
        public void RetryShowsThePanelWhosePlayStartsANewRound()
        {
            Start();
            Click("PlayBtn");
            Wait(1f);
            Hold(0f, 2f, 1f);
            Wait(1f);
            // Retry one second after the fill brings up a panel with an empty Footer. Play on that
            // panel reloads Arcade with the score back at 0.
            Click("Retry");
            Wait(2f);
            Assert.Equal("", TextOf("Footer"));

            Click("Play");
            Assert.Equal("Arcade", SceneName);
            Assert.Null(Find("Footer"));
            Assert.Equal("0", TextOf("Score"));
        }
    }
}

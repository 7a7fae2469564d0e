/*
 * Checks the game rules with real components found in the Arcade scene: the fill judge, scoring,
 * statistics, the pot spawner and the game-over rows. The one exception is ScoreManager, which
 * runs as a bare component. Fill results arrive through the LevelFinished event, which each test
 * captures into a local. Kernels are placed by hand with HeldKernel, and EngineHost.Step runs
 * after each move so the detectors and the table register every position. Elapsed times are driven
 * by Wait, and each assertion is timed against the detection and stability windows.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.ArcadeUtils;
using Assets.Scripts.Data;
using Assets.Scripts.Game;
using Assets.Scripts.GameOverRowUtils;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using GameOverRowsPresenter = Assets.Scripts.GameOverUtils.GameOverRowsPresenter;
using PotFillResult = Assets.Scripts.Data.PotFillResult;

namespace Tests
{
    /// <summary>
    /// The rules the game modes rest on: the fill judge, scoring, statistics, the arcade pot pool and
    /// the game-over rows, through the Arcade scene the example builds where they need a scene.
    /// </summary>
    public class RulesTests : GameHost
    {
        /// <summary>
        /// Android is the default platform. The one-second wait lets Arcade load and set up its
        /// active pot before a test reads it.
        /// </summary>
        private static void PlayArcade(RuntimePlatform platform = RuntimePlatform.Android)
        {
            Start(platform);
            Click("PlayBtn");
            Wait(1f);
        }

        /// <summary>
        /// The lookup runs on every access, so after "Play" reloads the game the property returns
        /// the manager of the new scene.
        /// </summary>
        private static FillEvaluationManager FillEvaluationManager
        {
            get { return Object.FindObjectOfType<FillEvaluationManager>(); }
        }

        private static Pot ActivePot
        {
            // The pot currently in play, as held by ActivePotManager.
            get { return Object.FindObjectOfType<ActivePotManager>().Pot; }
        }

        /// <summary>
        /// A kernel the physics keeps where it is put (no gravity), so the detectors and the table
        /// see it wherever the test moves it.
        /// </summary>
        private static GameObject HeldKernel(Vector3 position)
        {
            var kernel = new GameObject("Kernel");
            kernel.tag = "Kernel";
            kernel.AddComponent<Rigidbody2D>().gravityScale = 0f;
            // Each kernel gets a small box collider so the pot detectors and the table can touch
            // it.
            kernel.AddComponent<BoxCollider2D>().size = new Vector2(0.25f, 0.3f);
            kernel.transform.position = position;
            return kernel;
        }

        [Theory]
        [InlineData(0, true, true)]
        [InlineData(1, true, false)]
        [InlineData(2, false, false)]
        public void AFullPotPassesAfterHoldingStillPerfectOnlyIfNothingSpilledAndTwoSpillsAreAnOverfill(
            int spills, bool passes, bool perfect)
        {
            PlayArcade();
            var pot = ActivePot;
            var progressBar = Object.FindObjectOfType<LevelProgressMeter>().ProgressBarImage;
            FillEvaluationResultEventArgs result = null;
            FillEvaluationManager.LevelFinished += (sender, args) => result = args;
            // One kernel sits on every detector, so the pot counts as full from the start.
            var kernels = pot.PopcornDetectors.Select(detector => HeldKernel(detector.transform.position)).ToList();
            FillEvaluationManager.BeginDetection(pot);
            Wait(2f);
            // Two seconds after detection begins, every detector is covered, so the judge is
            // checking stability and has given no result.
            Assert.Equal(FillEvaluationManagerState.CheckingStability, FillEvaluationManager.State);

            // A spill: up out of the pot, then onto the table beside the stove.
            for (var i = 0; i < spills; i++)
            {
                // The kernel leaves through the top of the pot first, then lands on the table at
                // (4, -0.85). A Step after each move lets physics see both positions.
                kernels[i].transform.position = pot.transform.position + new Vector3(0f, 10f, 0f);
                EngineHost.Step();
                kernels[i].transform.position = pot.transform.position + new Vector3(4f, -0.85f, 0f);
                EngineHost.Step();
            }
            // Passed only once every detector has held its popcorn for the stability time (5 s),
            // counted again from the last spill; two spills fail at once.
            Wait(3.4f);
            // `passes == (result == null)` holds here. A passing pot has no result 3.4 s after the
            // spills because its stability time has not run out. Two spills have already ended the
            // level.
            Assert.Equal(passes, result == null);
            Wait(2f);
            // 5.4 s after the spills, a passing pot has finished. With one spill it still passes
            // but is not perfect, and the spill count matches the number moved.
            Assert.Equal(passes, result.DidPassEvaluation);
            Assert.Equal(perfect, result.IsPerfectFill);
            Assert.Equal(spills, result.SpilledPopcorns);
            if (!passes)
            {
                Assert.Equal(FillFailReason.Overfill, result.FillFailReason);
            }
            // A passed pot shows the full bar while its success animation plays.
            Assert.Equal(passes ? 1f : 0f, progressBar.fillAmount);
        }

        [Fact]
        public void AnUnfilledPotFailsAsUnderfillWhenDetectionTimesOutOrSoonerOnceAllPoppedCornSleeps()
        {
            PlayArcade();
            FillEvaluationResultEventArgs result = null;
            FillEvaluationManager.LevelFinished += (sender, args) => result = args;
            FillEvaluationManager.BeginDetection(ActivePot);
            // With no kernels there is no result at 4.9 s, but there is one by 5.1 s, so detection
            // times out at about 5 s as an Underfill.
            Wait(4.9f);
            Assert.Null(result);
            Wait(0.2f);
            Assert.Equal(FillFailReason.Underfill, result.FillFailReason);

            // A few kernels pop and settle under the detectors: nothing more can fill the pot, and the
            // fill fails before the detection time is up.
            Wait(2f);
            Click("Play");
            Wait(1f);
            result = null;
            // The handler is attached again through a fresh lookup, because the restarted game has
            // its own FillEvaluationManager.
            FillEvaluationManager.LevelFinished += (sender, args) => result = args;
            // A short 0.3 s hold pours only a few kernels. The fail arrives within 2.5 s, well
            // before the 5 s timeout.
            Hold(0f, 2f, 0.3f);
            Wait(2.5f);
            Assert.False(result.DidPassEvaluation);
            Assert.Equal(FillFailReason.Underfill, result.FillFailReason);
        }

        [Fact]
        public void PerfectFillsRaiseTheMultiplierAPlainPassResetsItAndAFailScoresNothing()
        {
            // A bare ScoreManager with no scene, fed results directly.
            var scoreManager = new GameObject("ScoreManager").AddComponent<ScoreManager>();
            var scores = new List<int>();
            foreach (var fill in new[] { "perfect", "perfect", "fail", "perfect", "pass", "pass" })
            {
                // A result passes unless it is "fail" and is perfect only for "perfect". Spills
                // are 0, and the fail reason is always Underfill.
                scoreManager.EvaluateLevelScore(new FillEvaluationResultEventArgs("Pot", fill != "fail", fill == "perfect", 0,
                    FillFailReason.Underfill));
                scores.Add(scoreManager.Score);
            }
            // Traced, with the multiplier starting at 1: perfect raises it to 2 and scores 2;
            // perfect raises it to 3 and scores 3 (total 5); fail scores 0 and keeps 3; perfect
            // raises it to 4 and scores 4 (total 9); each plain pass resets it to 1 and scores 1
            // (totals 10 and 11).
            Assert.Equal(new[] { 2, 5, 5, 9, 10, 11 }, scores);
            // Coins equal the score, 11.
            Assert.Equal(11, scoreManager.Coins);
            Assert.Equal(1, scoreManager.Multiplier);
        }

        [Fact]
        public void StatisticsCountFilledPotsTheLongestPerfectStreakAndEachPotsResults()
        {
            PlayArcade();
            var tracker = Object.FindObjectOfType<GameStatsTracker>();
            // "pot" is written in lower case on purpose. The expected rows show it counted under
            // "Pot", so pot IDs are matched without regard to case.
            foreach (var fill in new[] { "Pot perfect", "pot perfect", "Pan fail", "Pan perfect", "Pot pass", "Pan perfect" })
            {
                var parts = fill.Split(' ');
                tracker.ProcessLevelFinished(new FillEvaluationResultEventArgs(parts[0], parts[1] != "fail", parts[1] == "perfect", 0,
                    FillFailReason.Underfill));
            }

            var statistics = tracker.GameStatistics;
            // Every result except the one "fail" counts as filled: 6 − 1 = 5.
            Assert.Equal(5, statistics.PotsFilled);
            // The streak is 3 because the fail does not break it: perfect, perfect, (fail),
            // perfect. The plain "Pot pass" does end it, leaving 1 for the last perfect.
            Assert.Equal(3, statistics.LongestPerfectionStreak);
            // Pots are listed in the order they were first seen.
            Assert.Equal(new[] { "Pot", "Pan" }, statistics.PotsStatistics.Select(pot => pot.PotID));
            Assert.Equal(new[] { PotFillResult.Perfected, PotFillResult.Perfected, PotFillResult.Filled },
                statistics.PotsStatistics[0].FillResults);
            Assert.Equal(new[] { PotFillResult.Failed, PotFillResult.Perfected, PotFillResult.Perfected },
                statistics.PotsStatistics[1].FillResults);
        }

        [Fact]
        public void ArcadePotsUnlockAtScores10And16And22AndNoPotComesTwiceInARow()
        {
            PlayArcade();
            var spawner = Object.FindObjectOfType<ArcadePotSpawner>();
            var spawned = new List<string>();
            // At score 9 only Pan and Pot can appear, and 10 adds TallPot. At 15 the pool is
            // unchanged because 16 is the next unlock. By 22, Cauldron and Saucepan have joined.
            var seen = SpawnPotsAtScores(spawner, new[] { 9, 10, 15, 22 }, spawned);

            Assert.Equal(new[] { "Pan", "Pot" }, seen[0]);
            Assert.Equal(new[] { "Pan", "Pot", "TallPot" }, seen[1]);
            Assert.Equal(new[] { "Pan", "Pot", "TallPot" }, seen[2]);
            Assert.Equal(new[] { "Cauldron", "Pan", "Pot", "Saucepan", "TallPot" }, seen[3]);
            // No two consecutive spawns share a name.
            for (var i = 1; i < spawned.Count; i++)
            {
                Assert.NotEqual(spawned[i - 1], spawned[i]);
            }
        }

        [Fact]
        public void TheGameOverPanelBringsInOnlyTheShownRowsOneAfterAnotherThenPlay()
        {
            // On a desktop, after a failed first pot, only the store link rows and the coins row are shown.
            PlayArcade(RuntimePlatform.WindowsPlayer);
            // No kernels are added, so after the ~5 s detection time the first pot fails and the
            // game-over panel opens.
            FillEvaluationManager.BeginDetection(ActivePot);
            Wait(5.1f);
            var rows = Object.FindObjectOfType<GameOverRowsPresenter>();
            var android = Find("AndroidLinkRow").GetComponent<OfferRow>();
            var apple = Find("AppleLinkRow").GetComponent<OfferRow>();
            var play = rows.PlayButton.GetComponent<Button>();
            // Hidden rows are not in the scene at all, not merely transparent.
            foreach (var hidden in new[] { "RateRow", "LeaderboardRow", "Share" })
            {
                Assert.Null(Find(hidden));
            }
            // At first every row is transparent, and both its offer button and Play are disabled.
            Assert.Equal(0f, android.CanvasGroup.alpha);
            Assert.False(android.OfferButton.Button.interactable);
            Assert.False(play.interactable);

            Wait(0.4f);
            // The rows fade in 0.4 s apart: the Android row is in at 0.4 s and the Apple row at
            // 0.8 s.
            Assert.Equal(1f, android.CanvasGroup.alpha);
            Assert.True(android.OfferButton.Button.interactable);
            Assert.Equal(0f, apple.CanvasGroup.alpha);
            Assert.False(apple.OfferButton.Button.interactable);
            Assert.False(play.interactable);

            Wait(0.4f);
            Assert.Equal(1f, apple.CanvasGroup.alpha);
            Assert.True(apple.OfferButton.Button.interactable);
            Assert.False(play.interactable);

            Wait(1.2f);
            // By 2.0 s the coins row is in, and only then are Play's button enabled and its group
            // fully opaque.
            Assert.Equal(1f, Find("EarnCoinsRow").GetComponent<OfferRow>().CanvasGroup.alpha);
            Assert.True(play.interactable);
            Assert.Equal(1f, rows.PlayButton.alpha);
        }
    }
}

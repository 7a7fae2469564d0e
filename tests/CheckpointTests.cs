/*
 * Plays the Checkpoint mode through GameHost's helpers and checks skin unlocks, revive offers, a
 * revive banked for the next run, analytics events and the choice of pots. A run starts from the
 * checkpoint of the saved high score. So SubmitCheckpointGameResult(10) makes runs begin at
 * checkpoint 1, which spans scores 10 to 30. Scores are reached either by real fills or by setting
 * ScoreManager.Score directly. Runs left by Back after QuitRunWithGain build up the history of
 * gains that the revive offer looks at.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.CheckpointReviveUtils;
using Assets.Scripts.CheckpointUtils;
using Assets.Scripts.Data;
using Assets.Scripts.Game;
using Assets.Scripts.SkinUtils;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The Checkpoint mode as the example builds it: checkpoint i starts at the score 10 + 20 + … + 10·i,
    /// and its skin unlocks when the score gets there (Cat at 10, Camouflage at 30).
    /// </summary>
    public class CheckpointTests : GameHost
    {
        /// <summary>
        /// Found on each use, so it always belongs to the run that is open.
        /// </summary>
        private static ScoreManager ScoreManager
        {
            get { return Object.FindObjectOfType<ScoreManager>(); }
        }

        /// <summary>
        /// Opens a checkpoint run from the menu, gains the points and leaves by the Back button.
        /// </summary>
        private static void QuitRunWithGain(int gain)
        {
            Click("CheckpointBtn");
            // Scene loads happen at the end of a frame, so one Step is needed before the run's
            // ScoreManager exists.
            EngineHost.Step();
            ScoreManager.Score += gain;
            Click("Back");
        }

        /// <summary>
        /// Pours a few kernels into the pot at x and gives it up with the Retry button, which offers a
        /// revive where one can be had and otherwise ends the run as a failure. The random draw that
        /// holds back 15 % of the offers below checkpoint 20 is seeded to let the offer through.
        /// </summary>
        private static void GiveUpPot(float x)
        {
            Hold(x, 2f, 0.3f);
            EngineHost.Step();
            UnityEngine.Random.InitState(1);
            Click("Retry");
        }

        [Fact]
        public void CrossingACheckpointUnlocksItsSkinARevivedRunGoesOnAndTheHighScoreIsKept()
        {
            Start();
            Click("CheckpointBtn");
            Wait(1f);
            // Four perfect fills score 2 + 3 + 4 + 5 = 14, past checkpoint 1 at 10.
            for (var pot = 0; pot < 4; pot++)
            {
                // Pot n stands at x = 10·n, and 7.5 s is long enough for the score to rise and the
                // camera to move on.
                Hold(10f * pot, 2f, 1f);
                Wait(7.5f);
            }
            Assert.Equal("14", TextOf("Score"));
            Assert.Equal("Cat unlocked", TextOf("SkinNameText"));
            var data = PlayerManager.Instance.GetPlayerDataFromDisk();
            Assert.Equal(new[] { "Cat" }, data.UnlockedSkins);
            Assert.Equal("Cat", data.ActiveSkinID);
            Click("PackPlayBtn");

            // Giving up a pot 20-70 % into the checkpoint offers a revive; with the video watched the
            // run goes on with the next pot.
            GiveUpPot(40f);
            // The fifth pot stands at x = 40. Score 14 is (14 − 10) / 20 = 20 % into checkpoint 1,
            // the lowest share still offered. 30 − 14 leaves 16 to go, and Camouflage, the skin at
            // 30, is previewed.
            Assert.Equal("16 to go!", TextOf("ReviveInfo"));
            Assert.Equal("CamouflagePreview", Find("SmallPopcornImage").GetComponent<UnityEngine.UI.Image>().sprite.name);
            Click("ReviveButton");
            Wait(1f);
            Assert.Equal("Revived!", TextOf("ReviveText"));
            // After the revive, the sixth pot at x = 50 adds 2, taking the score to 16.
            Hold(50f, 2f, 1f);
            Wait(7.5f);
            Assert.Equal("16", TextOf("Score"));

            // One revive a run: giving up again ends it.
            GiveUpPot(60f);
            Assert.Null(Object.FindObjectOfType<CheckpointReviveScreen>());
            Assert.Equal("New High Score!", TextOf("Header"));
            Assert.Equal(16, PlayerManager.Instance.GetPlayerDataFromDisk().CheckpointHighScore);

            // The next run starts at the checkpoint reached.
            Wait(2f);
            Click("Play");
            EngineHost.Step();
            // The high score of 16 lies in checkpoint 1, so the new run opens at its start, 10.
            Assert.Equal("10", TextOf("Score"));
            // It plays the skin made active.
            Hold(0f, 2f, 0.5f);
            Assert.NotNull(Find("CatPopcorn(Clone)"));
        }

        [Fact]
        public void WithoutARetryButtonAPassedPotStillScoresAndMovesOn()
        {
            // Index 4 is the Checkpoint scene; its builder is swapped before Start, so the run has
            // no Retry button.
            EngineHost.RegisterScene(4, "Checkpoint", () =>
            {
                Example.Scenes.CheckpointScene.Build();
                Object.FindObjectOfType<CheckpointGameManager>().RetryBtn = null;
            });
            Start();
            Click("CheckpointBtn");
            Wait(1f);
            Hold(0f, 2f, 1f);
            Wait(7.5f);
            Assert.Equal("2", TextOf("Score"));
            Assert.Equal(10f, Camera.main.transform.position.x);
        }

        [Fact]
        public void TheCamouflageSkinInPlayChangesItsPopcornWithTheScore()
        {
            Start();
            PlayerManager.Instance.SetActiveSkin("Camouflage");
            Click("PlayBtn");
            var skin = Object.FindObjectOfType<SkinAssetsManager>().ActiveInstantiator.PopcornSpawner;
            var names = new HashSet<string>();
            for (var score = 1; score <= 6; score++)
            {
                ScoreManager.Score = score;
                names.Add(skin.GetPopcornInstance().name);
            }
            Assert.Equal(new[] { "Camouflage1Popcorn(Clone)", "Camouflage2Popcorn(Clone)" }, names.OrderBy(n => n));
        }

        [Fact]
        public void TheCheckpointsOfOneRunUnlockTheSkinsInSequenceAndGhostModeOnce()
        {
            Start();
            Click("CheckpointBtn");
            Wait(1f);
            var ghostDialogs = 0;
            // 10, 30, 60 and 100 are the starts of checkpoints 1 to 4. Each jump may open several
            // screens in turn, and the loop dismisses them while counting the ghost ones.
            foreach (var score in new[] { 10, 30, 60, 100 })
            {
                ScoreManager.Score = score;
                Wait(1f);
                while (Find("PackPlayBtn") != null || Find("GhostOkBtn") != null)
                {
                    ghostDialogs += Find("GhostOkBtn") != null ? 1 : 0;
                    Click(Find("GhostOkBtn") != null ? "GhostOkBtn" : "PackPlayBtn");
                    Wait(1f);
                }
            }

            Assert.Equal(new[] { "Cat", "Camouflage", "Gold" }, PlayerManager.Instance.GetPlayerDataFromDisk().UnlockedSkins);
            Assert.Equal(1, ghostDialogs);
        }

        [Fact]
        public void AVideoWatchedAtGameOverBanksAReviveThatTheNextRunSpendsOnItsFirstFailedFill()
        {
            Start();
            // Three runs at checkpoint 0, each left with a gain of 4, form the modest history that
            // lets the game-over panel offer a revive for later.
            QuitRunWithGain(4);
            QuitRunWithGain(4);
            QuitRunWithGain(4);
            Click("CheckpointBtn");
            Wait(1f);
            ScoreManager.Score = 2;
            // A 0.2 s pour fails the fill, and with no revive offered at checkpoint 0 the run ends
            // on the panel.
            Hold(0f, 2f, 0.2f);
            Wait(10f);
            Click("ReviveRowButton");
            Assert.Equal("Revive ready for your next run", TextOf("ReviveReward"));
            Assert.Null(Find("ReviveRowButton"));

            // The banked revive saves the next run's first failed fill; the second failed fill, at
            // x = 10, ends the run.
            Click("Play");
            Wait(1f);
            Assert.Equal("+1 revive", TextOf("ReviveIconText"));
            Hold(0f, 2f, 0.2f);
            Wait(8f);
            Assert.Equal("Revived!", TextOf("ReviveText"));
            Assert.Null(Find("ReviveIconText"));
            Assert.Null(Find("GameOverPanel"));
            Hold(10f, 2f, 0.2f);
            Wait(8f);
            Assert.NotNull(Find("GameOverPanel"));
        }

        [Fact]
        public void PackStartedIsSentOncePerCheckpointAndCheckpointReachedCountsTheFailedRuns()
        {
            Start();
            Click("CheckpointBtn");
            Wait(1f);
            // No revive is offered at checkpoint 0, so giving up ends the first run, and Play
            // starts a second run at the same checkpoint.
            GiveUpPot(0f);
            Wait(2f);
            Click("Play");
            EngineHost.Step();
            ScoreManager.Score = 10;

            // packStarted goes out only once for both runs of pack 0. Reaching 10 sends
            // checkpointReached for index 0 with one retry, the failed run, and then packStarted
            // for pack 1.
            var sent = UnityEngine.Analytics.Analytics.Sent;
            Assert.Equal(new[] { "packStarted", "checkpointReached", "packStarted" }, sent.Select(e => e.Name));
            Assert.Equal(0, sent[0].Data["packIndex"]);
            Assert.Equal(0, sent[1].Data["checkpointIndex"]);
            Assert.Equal(1, sent[1].Data["retries"]);
            Assert.Equal(1, sent[2].Data["packIndex"]);
        }

        /// <summary>
        /// From a high score of 10 a run starts at checkpoint 1, which spans 10 to 30. A score of
        /// 15 is 25 % in and gets the offer on Android with a video. Each other row removes one
        /// condition: a desktop platform, no video, the first checkpoint (high score 0, score 5),
        /// 13 at 15 %, or 25 at 75 %.
        /// </summary>
        [Theory]
        [InlineData(RuntimePlatform.Android, false, 10, 15, true)]
        [InlineData(RuntimePlatform.WindowsPlayer, false, 10, 15, false)]
        [InlineData(RuntimePlatform.Android, true, 10, 15, false)]
        [InlineData(RuntimePlatform.Android, false, 0, 5, false)]
        [InlineData(RuntimePlatform.Android, false, 10, 13, false)]
        [InlineData(RuntimePlatform.Android, false, 10, 25, false)]
        public void AReviveIsOfferedOnAPhoneWithAVideoFrom20To70PercentIntoACheckpointAfterTheFirst(
            RuntimePlatform platform, bool noVideo, int highScore, int score, bool offered)
        {
            Start(platform);
            Advertisement.NoFill = noVideo;
            PlayerManager.Instance.SubmitCheckpointGameResult(highScore);
            Click("CheckpointBtn");
            Wait(1f);
            ScoreManager.Score = score;
            GiveUpPot(0f);
            Assert.Equal(offered, Object.FindObjectOfType<CheckpointReviveScreen>() != null);
            Assert.Equal(!offered, Find("GameOverPanel") != null);
        }

        [Fact]
        public void RetryOnTheReviveOfferEndsTheRunWithItsGainOnThePanel()
        {
            Start();
            PlayerManager.Instance.SubmitCheckpointGameResult(10);
            Click("CheckpointBtn");
            Wait(1f);
            ScoreManager.Score = 15;
            GiveUpPot(0f);
            // Retry on the offer declines it, and the panel shows the run's gain, 15 − 10 = 5, not
            // the score.
            Click("Retry");
            Assert.Equal("5", TextOf("FinalScore"));
        }

        [Fact]
        public void AReviveIsOfferedForLaterAfterThreeModestRunsAtTheSameCheckpoint()
        {
            Start();
            // The gains of runs at checkpoint 1 are counted afresh after one at checkpoint 0.
            QuitRunWithGain(5);
            PlayerManager.Instance.SubmitCheckpointGameResult(10);
            QuitRunWithGain(4);
            QuitRunWithGain(6);
            Click("CheckpointBtn");
            EngineHost.Step();
            var reviveManager = Object.FindObjectOfType<ReviveManager>();
            // Only two gains, 4 and 6, are kept for checkpoint 1 so far, so no offer is made;
            // leaving at 18 records a third gain of 8.
            ScoreManager.Score = 11;
            Assert.False(reviveManager.CanOfferRevive());
            ScoreManager.Score = 18;
            Click("Back");

            // Gains 4, 6, 8: a revive is offered from 5 % into the checkpoint, with a video, unless one
            // is kept already.
            Click("CheckpointBtn");
            EngineHost.Step();
            reviveManager = Object.FindObjectOfType<ReviveManager>();
            // At 10 the run is 0 % in, below the 5 % start; 11 is 1 / 20 = 5 % in.
            Assert.False(reviveManager.CanOfferRevive());
            ScoreManager.Score = 11;
            Assert.True(reviveManager.CanOfferRevive());
            Advertisement.NoFill = true;
            Assert.False(reviveManager.CanOfferRevive());
            Advertisement.NoFill = false;
            // A revive kept for use blocks the offer; ActivateRevive spends it and returns true,
            // and the offer comes back.
            reviveManager.SetReviveAvailableForUse();
            Assert.False(reviveManager.CanOfferRevive());
            Assert.True(reviveManager.ActivateRevive());
            Assert.True(reviveManager.CanOfferRevive());
            Click("Back");

            // Not for players who gain more than half a checkpoint on average.
            QuitRunWithGain(19);
            QuitRunWithGain(19);
            QuitRunWithGain(19);
            Click("CheckpointBtn");
            EngineHost.Step();
            // Six gains are now kept, 4, 6, 8, 19, 19 and 19, averaging 75 / 6 = 12.5, which is
            // above 10.
            ScoreManager.Score = 11;
            Assert.False(Object.FindObjectOfType<ReviveManager>().CanOfferRevive());
        }

        [Fact]
        public void AGainBeyondAFullHistoryTakesThePlaceOfTheClosestLowerGain()
        {
            Start();
            PlayerManager.Instance.SubmitCheckpointGameResult(10);
            // The first six gains fill the history. Had the 19 replaced the 1, the gains would sum
            // to 9 × 5 + 19 = 64, averaging 10.7, above 10, and no revive would be offered.
            foreach (var gain in new[] { 9, 9, 9, 9, 9, 1, 19 })
            {
                QuitRunWithGain(gain);
            }

            // 19 replaces a 9, not the 1: gains 9, 9, 9, 9, 1, 19 average under half the span (10).
            Click("CheckpointBtn");
            EngineHost.Step();
            ScoreManager.Score = 11;
            Assert.True(Object.FindObjectOfType<ReviveManager>().CanOfferRevive());
        }

        [Fact]
        public void CheckpointPotsComeFromTheCheckpointsReachedAndANewCheckpointBeginsWithItsOwnPot()
        {
            Start();
            // The run starts at checkpoint 1. Pan, Pot and TallPot form the choice at first, and
            // each later checkpoint adds its own pot, spawned first as that checkpoint begins.
            PlayerManager.Instance.SubmitCheckpointGameResult(10);
            Click("CheckpointBtn");
            EngineHost.Step();
            var spawner = Object.FindObjectOfType<CheckpointPotSpawner>();
            var spawned = new List<string>();
            var seen = SpawnPotsAtScores(spawner, new[] { 10, 30, 60 }, spawned);

            Assert.Equal(new[] { "Pan", "Pot", "TallPot" }, seen[0]);
            Assert.Equal("Cauldron", spawned[20]);
            Assert.Equal(new[] { "Cauldron", "Pan", "Pot", "TallPot" }, seen[1]);
            Assert.Equal("Saucepan", spawned[40]);
            // No pot follows another of the same name, even across a checkpoint change.
            for (var i = 1; i < spawned.Count; i++)
            {
                Assert.NotEqual(spawned[i - 1], spawned[i]);
            }
        }
    }
}

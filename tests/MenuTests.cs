/*
 * Drives the Main scene through the GameHost helpers. Start and Restart launch the game, Click and
 * Escape feed input, and TextOf, Find, SceneName and Output read what came of it. The tests cover
 * the high-score label, the sound and music switches, the coin counter, the quit dialog, the
 * button mapping of MessageBoxLauncher, and which screen takes the back button.
 */
using System.Collections.Generic;
using Assets.Scripts.Common;
using Assets.Scripts.Data;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The main menu as the example builds it: scores, settings, coins, dialogs and the back button.
    /// </summary>
    public class MenuTests : GameHost
    {
        [Fact]
        public void TheMenuShowsTheScoreOfTheLastCheckpointReachedAndPlayStartsArcade()
        {
            Start();
            Assert.Equal("0", TextOf("HighScoreText"));
            // 65 is submitted but the menu shows "60", the last checkpoint reached at or below
            // that score.
            PlayerManager.Instance.SubmitCheckpointGameResult(65);
            // The label is checked only after a Restart, so the value comes from the saved data
            // read on a new launch.
            Restart();
            Assert.Equal("60", TextOf("HighScoreText"));

            Click("PlayBtn");
            Assert.Equal("Arcade", SceneName);
        }

        [Fact]
        public void SoundAndMusicSwitchesAreKeptAfterARestart()
        {
            Start();
            Click("SettingsBtn");
            Assert.Equal("Sound is On", TextOf("SoundBtn"));
            Click("SoundBtn");
            // One click flips the switch and its label from On to Off.
            Assert.Equal("Sound is Off", TextOf("SoundBtn"));

            Restart();
            Click("SettingsBtn");
            // Sound stays Off after the restart while Music, never touched, stays On, so each
            // switch is stored on its own.
            Assert.Equal("Sound is Off", TextOf("SoundBtn"));
            Assert.Equal("Music is On", TextOf("MusicBtn"));
        }

        [Fact]
        public void AddedCoinsAreSavedAndTheCounterCountsUpToThem()
        {
            Start();
            Assert.Equal("0", TextOf("CoinsText"));
            Click("DebugAddCoinsBtn");
            // The saved total is 100 at once, before the label has finished counting.
            Assert.Equal(100, PlayerManager.Instance.GetPlayerDataFromDisk().Coins);
            Wait(1f);
            // One second in, the label is strictly between 0 and 100. Seven seconds in, it has
            // reached the full 100.
            Assert.InRange(int.Parse(TextOf("CoinsText")), 1, 99);
            Wait(6f);
            Assert.Equal("100", TextOf("CoinsText"));

            // A new launch shows the saved total at once.
            Restart();
            Assert.Equal("100", TextOf("CoinsText"));
        }

        [Fact]
        public void BackOnTheMenuAsksToQuitAndOnlyYesQuits()
        {
            Start();
            Escape();
            // The first Escape opens the quit dialog with No on the left. The second Escape closes
            // it as if answered No.
            Assert.Equal("Quit?", TextOf("Message"));
            Assert.Equal("No", TextOf("LeftButton"));
            Escape();
            Assert.Null(Find("Message"));

            Escape();
            Click("LeftButton");
            Assert.Null(Find("Message"));
            // "[Application] Quit" in Output marks a real quit. It must not appear after No, and
            // must appear after the right-hand Yes.
            Assert.DoesNotContain("[Application] Quit", Output);

            Escape();
            Click("RightButton");
            Assert.Contains("[Application] Quit", Output);
        }

        [Theory]
        [InlineData(MessageBoxButtons.YesNo, MessageBoxButtonOrder.NegativePositive, "No", "Yes", DialogResult.Negative)]
        [InlineData(MessageBoxButtons.OKCancel, MessageBoxButtonOrder.PositiveNegative, "Ok", "Cancel", DialogResult.Positive)]
        public void EachMessageBoxButtonGivesItsAnswer(MessageBoxButtons buttons, MessageBoxButtonOrder order,
            string leftLabel, string rightLabel, DialogResult leftAnswer)
        {
            Start();
            var answers = new List<DialogResult>();
            foreach (var button in new[] { "LeftButton", "RightButton" })
            {
                // The dialog is shown anew for each button. answers.Add is the callback, so each
                // click leaves the result it produced.
                MessageBoxLauncher.Instance.Show("Sure?", buttons, answers.Add, order);
                Assert.Equal(leftLabel, TextOf("LeftButton"));
                Assert.Equal(rightLabel, TextOf("RightButton"));
                Click(button);
            }
            // The right button always gives the opposite answer. YesNo with NegativePositive puts
            // No (Negative) on the left and Yes (Positive) on the right. OKCancel with
            // PositiveNegative puts Ok (Positive) on the left.
            var rightAnswer = leftAnswer == DialogResult.Positive ? DialogResult.Negative : DialogResult.Positive;
            Assert.Equal(new[] { leftAnswer, rightAnswer }, answers);
            // Answering either button closes the dialog.
            Assert.Null(Find("Message"));
        }

        [Fact]
        public void TheBackButtonGoesToTheTopmostReceiverOnly()
        {
            Start();
            Click("SettingsBtn");
            Click("TutorialBtn");
            // Opening the tutorial from Settings changes scene, so the menu is no longer a
            // back-button receiver.
            Assert.Equal("Tutorial", SceneName);

            // The dialog on top takes the next press; once it is gone the game beneath has it again.
            Escape();
            Assert.Equal("Quit to main?", TextOf("Message"));
            Escape();
            Assert.Null(Find("Message"));
            // A third Escape opens the dialog again. The right button confirms and returns to
            // Main.
            Escape();
            Click("RightButton");
            Assert.Equal("Main", SceneName);
        }
    }
}

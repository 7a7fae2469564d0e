/*
 * Plays the Tutorial by holding the stove for set times, then checks the tips, the examples panel,
 * the return to Main and GlobalSettings.ViewedTutorial. A 3 s hold overfills, 0.8 s fills the pot
 * well, and 0.2 s underfills.
 */
using Assets.Scripts.Data;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The Tutorial as the example builds it, opened from Settings; a press on the stove pours kernels.
    /// </summary>
    public class TutorialTests : GameHost
    {
        private static void OpenTutorial()
        {
            Start();
            Click("SettingsBtn");
            Click("TutorialBtn");
            // The wait lets the Tutorial load. The examples panel is then dismissed so the stove
            // takes presses.
            Wait(1f);
            Click("ExamplesOkBtn");
        }

        [Fact]
        public void AnOverfilledPotGivesItsHintAndAWellFilledOneEndsTheTutorialInTheMenuMarkedViewed()
        {
            // A fresh launch starts with the tutorial not yet marked viewed.
            Assert.False(GlobalSettings.ViewedTutorial);
            OpenTutorial();
            Hold(0f, -0.5f, 3f);
            Wait(8f);
            Assert.Equal("Too much popcorn. Add fewer kernels", TextOf("AddKernelsTip"));
            // After the overfill hint, the next pot is filled properly and leads to the success
            // and outro dialogs.
            Hold(0f, -0.5f, 0.8f);
            Wait(8f);
            Click("SuccessOkBtn");
            Click("OutroOkBtn");
            Assert.Equal("Main", SceneName);
            Assert.True(GlobalSettings.ViewedTutorial);
        }

        [Fact]
        public void AFailedFillGivesANewPotWithAHintAndTheSecondShowsTheExamplesAgain()
        {
            OpenTutorial();
            Assert.Equal("Touch and hold the stove to add kernels", TextOf("AddKernelsTip"));
            Hold(0f, -0.5f, 0.2f);
            Wait(8f);
            // The first failed fill gives a new pot with the underfill hint instead of the
            // examples.
            Assert.Equal("Not enough popcorn. Add more kernels", TextOf("AddKernelsTip"));
            Assert.Null(Find("Examples"));

            Hold(0f, -0.5f, 0.2f);
            Wait(6f);
            // The second failure hides the tip and brings the examples back. Dismissing them
            // restores the opening tip.
            Assert.Null(Find("AddKernelsTip"));
            Click("ExamplesOkBtn");
            Assert.Equal("Touch and hold the stove to add kernels", TextOf("AddKernelsTip"));
        }
    }
}

/*
 * Checks the services around the menu, each through a fake that the test can switch or read. These
 * are PlayGamesPlatform sign-in and ReportScore lines in Output, the build index of Main per
 * platform, and rewarded-video dialogs driven by Application.offline and Advertisement.NoFill. The
 * rest are the single VolumeManager and its mixer values, and the events collected in
 * Analytics.Sent. Each test turns offline and NoFill back off before the step that needs them off.
 */
using System.Collections.Generic;
using Assets.Scripts.Ads;
using Assets.Scripts.Data;
using Assets.Scripts.Game;
using Assets.Scripts.General;
using Assets.Scripts.GoogleGameServices;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The services around the menu: Play Games, banners, rewarded videos, volume and analytics.
    /// </summary>
    public class ServicesTests : GameHost
    {
        [Fact]
        public void TheFirstMainLoadSignsInAndReportsTheSavedScores()
        {
            Start();
            // The score is saved before the restart, so reporting happens on the first Main load
            // of the new launch.
            PlayerManager.Instance.SubmitCheckpointGameResult(65);
            Restart();
            Assert.True(PlayGamesPlatform.Instance.IsAuthenticated());
            // The raw 65 is reported, not the 60 checkpoint the menu shows.
            Assert.Contains("ReportScore 65 to " + Assets.Scripts.GoogleGameServices.GPGSIds.leaderboard_checkpoint_high_scores, Output);
        }

        [Fact]
        public void AFailedSignInIsNotRetriedOnLaterLaunches()
        {
            // Being offline makes the first sign-in fail. Although the restart is back online, it
            // must neither sign in nor report.
            Application.offline = true;
            Start();
            Application.offline = false;
            Restart();
            Assert.False(PlayGamesPlatform.Instance.IsAuthenticated());
            Assert.DoesNotContain("ReportScore", Output);
        }

        [Theory]
        [InlineData(RuntimePlatform.Android, 1)]
        [InlineData(RuntimePlatform.WindowsPlayer, 5)]
        public void MainIsTheBannerSceneOnlyWhereBannersAreSupported(RuntimePlatform platform, int mainIndex)
        {
            Start(platform);
            // Android gets Main at build index 1 and the desktop at 5.
            Assert.Equal(mainIndex, SceneManager.GetActiveScene().buildIndex);
        }

        [Fact]
        public void ARewardedVideoSaysWhyItCannotPlayOrReportsHowItEnded()
        {
            Start();
            var results = new List<VideoWatchResult>();
            Application.offline = true;
            GameHelper.TryShowVideoAdVerbose(results.Add);
            // When offline, the message gives the no-internet text and has only a right button to
            // close it.
            Assert.Equal(GlobalConstants.NoInternetMsg, TextOf("Message"));
            Assert.Null(Find("LeftButton"));
            Click("RightButton");

            Application.offline = false;
            Advertisement.NoFill = true;
            GameHelper.TryShowVideoAdVerbose(results.Add);
            // NoFill simulates an ad network with no video to offer.
            Assert.Equal("No videos currently available. Please try again later.", TextOf("Message"));
            Click("RightButton");

            Advertisement.NoFill = false;
            GameHelper.TryShowVideoAdVerbose(results.Add);
            // Only the third attempt reached the callback. The two refused attempts added no
            // result, and a finished video leaves no dialog open.
            Assert.Equal(new[] { VideoWatchResult.Finished }, results);
            Assert.Null(Find("Message"));
        }

        [Fact]
        public void OneVolumeManagerFollowsTheSoundAndMusicSwitches()
        {
            Start();
            var manager = VolumeManager.Instance;
            Click("SettingsBtn");
            // Music is switched off before Init loads a second time.
            Click("MusicBtn");

            // Init loaded again: its new VolumeManager removes itself.
            Start();
            Assert.Single(Object.FindObjectsOfType<VolumeManager>());
            // The duplicate from the second Init is gone, and the first manager is still the
            // instance.
            Assert.Same(manager, VolumeManager.Instance);
            // -90 means muted and 0 means full volume. The surviving manager keeps music muted and
            // general sound at full.
            Assert.Equal(-90f, Volume(manager.MusicAudioMixer, "MusicVolume"));
            Assert.Equal(0f, Volume(manager.GeneralSFXAudioMixer, "GeneralSFXVolume"));

            Click("SettingsBtn");
            Click("MusicBtn");
            // With Music back on and Sound off, Sound mutes both the popcorn mixer and the general
            // SFX mixer.
            Click("SoundBtn");
            Assert.Equal(0f, Volume(manager.MusicAudioMixer, "MusicVolume"));
            Assert.Equal(-90f, Volume(manager.PopcornAudioMixer, "PopcornSFXVolume"));
            Assert.Equal(-90f, Volume(manager.GeneralSFXAudioMixer, "GeneralSFXVolume"));
        }

        [Fact]
        public void SkippingTheFirstTutorialIsReported()
        {
            Start();
            Click("SettingsBtn");
            Click("TutorialBtn");
            Click("Back");
            Assert.Equal("Main", SceneName);
            // Leaving the first tutorial with Back returns to Main and sends exactly one
            // firstTutorialSkipped event.
            Assert.Single(UnityEngine.Analytics.Analytics.Sent, e => e.Name == "firstTutorialSkipped");
        }

        private static float Volume(AudioMixer mixer, string parameter)
        {
            float volume;
            // GetFloat returns false when the mixer has no exposed parameter of that name. The
            // assert makes a misspelt name fail the test.
            Assert.True(mixer.GetFloat(parameter, out volume));
            return volume;
        }
    }
}

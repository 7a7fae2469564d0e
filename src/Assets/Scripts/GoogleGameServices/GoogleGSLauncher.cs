/*
 * Wires the leaderboard and achievements buttons to Google Play Games and, once internet
 * reachability has been checked, tries one automatic sign-in. The "GoogleGSDismissed" preference
 * links both paths. A failed automatic sign-in sets it, so later launches skip auto sign-in, and
 * pressing either button clears it, which re-enables auto sign-in on the next launch. Until the
 * Initialize coroutine finishes, button presses only play the click sound.
 */
using System.Collections;
using Assets.Scripts.Common;
using Assets.Scripts.Data;
using Assets.Scripts.Game;
using Assets.Scripts.General;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using MessageBoxButtons = Assets.Scripts.Common.MessageBoxButtons;

namespace Assets.Scripts.GoogleGameServices
{
    class GoogleGSLauncher : MonoBehaviour
    {
        public Button LeaderboardsButton;
        public Button AchievementsButton;

        /// <summary>
        /// Set once at the end of Initialize. It guards both buttons so that PlayGamesPlatform is
        /// activated before either one touches it.
        /// </summary>
        private bool _isInitialized;

        public void Start()
        {
            LeaderboardsButton.gameObject.SetActive(true);
            AchievementsButton.gameObject.SetActive(true);
            LeaderboardsButton.onClick.AddListener(LeaderboardBtnOnClick);
            AchievementsButton.onClick.AddListener(AchievementsBtnOnClick);
            StartCoroutine(Initialize());
        }

        private void AchievementsBtnOnClick()
        {
            Click.Instance.Play();
            if (!_isInitialized)
            {
                return;
            }

            if (PlayerPrefs.HasKey("GoogleGSDismissed"))
            {
                PlayerPrefs.DeleteKey("GoogleGSDismissed");
            }

            if (Helper.IsInternetAvailable())
            {
                if (PlayGamesPlatform.Instance.IsAuthenticated())
                {
                    Social.ShowAchievementsUI();
                }
                else
                {
                    // If this sign-in fails, the UI simply stays closed, and unlike Initialize,
                    // the dismissed flag is not set here.
                    PlayGamesPlatform.Instance.Authenticate(success =>
                    {
                        if (success)
                        {
                            Social.ShowAchievementsUI();
                        }
                    });
                }
            }
            else
            {
                // Without internet, no sign-in is tried and a one-button message box explains why.
                MessageBoxLauncher.Instance.Show(GlobalConstants.NoInternetMsg, MessageBoxButtons.OK, null);
            }
        }

        private void LeaderboardBtnOnClick()
        {
            Click.Instance.Play();
            if (!_isInitialized)
            {
                return;
            }

            if (PlayerPrefs.HasKey("GoogleGSDismissed"))
            {
                PlayerPrefs.DeleteKey("GoogleGSDismissed");
            }

            if (Helper.IsInternetAvailable())
            {
                if (PlayGamesPlatform.Instance.IsAuthenticated())
                {
                    Social.ShowLeaderboardUI();
                }
                else
                {
                    PlayGamesPlatform.Instance.Authenticate(success =>
                    {
                        if (success)
                        {
                            Social.ShowLeaderboardUI();
                        }
                    });
                }
            }
            else
            {
                MessageBoxLauncher.Instance.Show(GlobalConstants.NoInternetMsg, MessageBoxButtons.OK, null);
            }
        }

        private IEnumerator Initialize()
        {
            // Polls every 0.3 s so the internet check below sees a settled reachability status
            // rather than a pending one.
            while (InternetReachabilityVerifier.Instance.status == InternetReachabilityVerifier.Status.PendingVerification)
            {
                yield return new WaitForSeconds(0.3f);
            }

            // Activation happens whatever the conditions below, so the button handlers can
            // authenticate on demand later.
            PlayGamesPlatform.Activate();
            // Auto sign-in also waits until the tutorial has been viewed, and is skipped if an
            // earlier attempt failed or the player signed out.
            if (Helper.IsInternetAvailable() && !PlayGamesPlatform.Instance.IsAuthenticated()
                && !PlayerPrefs.HasKey("GoogleGSDismissed") && GlobalSettings.ViewedTutorial)
            {
                PlayGamesPlatform.Instance.Authenticate(success =>
                {
                    if (success)
                    {
                        PlayerData playerData = PlayerManager.Instance.GetPlayerDataFromDisk();
                        // On success, the high score saved on disk is reported to the leaderboard.
                        GoogleGSHelper.ReportScore(playerData.HighScore);
                    }
                    else
                    {
                        PlayerPrefs.SetInt("GoogleGSDismissed", 1);
                    }
                });
            }

            // Set right after the Authenticate call without waiting for its callback, so the
            // buttons become usable while sign-in may still be in progress.
            _isInitialized = true;
        }
    }
}

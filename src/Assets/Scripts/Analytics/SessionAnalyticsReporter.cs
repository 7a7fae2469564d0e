/*
 * Totals gameplay across one app session on non-desktop platforms and reports it when the app
 * loses focus or quits. One instance survives scene loads, and each load of scene 1 rewires it to
 * that scene's GameManager. Its GameOver handler adds each finished game to running totals.
 * ReportSession sends a summary and three range events outside debug builds, then destroys the
 * reporter.
 */
using System.Collections.Generic;
using Assets.Scripts.Game;
using Assets.Scripts.GameOver;
using UnityEngine;
using UnityEngine.Analytics;

namespace Assets.Scripts.Analytics
{
    class SessionAnalyticsReporter : MonoBehaviour
    {
        /// <summary>
        /// Holds the first reporter to wake; later copies destroy themselves, so the totals are
        /// counted once.
        /// </summary>
        private static SessionAnalyticsReporter _instance;

        private GameManager _gameManager;

        private int _completedGamesPerSessionCounter = 0;
        /// <summary>
        /// Set from unscaled time, so the session duration keeps running while the game's time
        /// scale is paused or slowed.
        /// </summary>
        private float _sessionStartTime;
        private int _popcornsPopped;
        private int _potsFilled;
        private int _totalPoints;
        private int _longestPerfectStreak;

        public void Awake()
        {
            if (GameHelper.IsOnDesktopPlatform())
            {
                enabled = false;
                return;
            }

            // Only the first instance records the start time and is kept across scene loads; any
            // other copy that arrives with a reloaded scene removes its own GameObject.
            if (_instance == null)
            {
                _instance = this;
                _sessionStartTime = Time.unscaledTime;
                DontDestroyOnLoad(this);
            }
            else if (this != _instance)
            {
                Destroy(gameObject);
            }
        }

        public void OnLevelWasLoaded(int level)
        {
            // Drops the previous scene's subscription first, so a manager is never handled twice
            // after reloads.
            if (_gameManager != null)
            {
                _gameManager.GameOver -= GameManagerOnGameOver;
            }

            // Expects the scene at build index 1 to hold a GameManager; other scenes leave the
            // reporter unsubscribed.
            if (level == 1)
            {
                _gameManager = FindObjectOfType<GameManager>();
                _gameManager.GameOver += GameManagerOnGameOver;
            }
        }

        private void GameManagerOnGameOver(object sender, GameOverEventArgs gameOverEventArgs)
        {
            _completedGamesPerSessionCounter++;
            _potsFilled += gameOverEventArgs.GameResult.PotsFilled;
            _popcornsPopped += gameOverEventArgs.GameResult.PopcornsPopped;
            _totalPoints += gameOverEventArgs.GameResult.Score;
            // Unlike the other totals, the streak keeps the best single game rather than a sum:
            // games with streaks 4 and 9 give 9.
            _longestPerfectStreak = Mathf.Max(_longestPerfectStreak, gameOverEventArgs.GameResult.LongestPerfectionStreak);
        }

        private void ReportSession()
        {
            if (!Debug.isDebugBuild)
            {
                UnityEngine.Analytics.Analytics.CustomEvent(
                    "session",
                    new Dictionary<string, object>
                    {
                        { "duration", Time.unscaledTime - _sessionStartTime },
                        { "completedGames", _completedGamesPerSessionCounter },
                        { "potsFilled", _potsFilled },
                        { "popcornPopped", _popcornsPopped },
                        { "totalPoints", _totalPoints }
                    });
            }

            //report perfect streak bins
            int streakBinsStep = 3; //bins in steps of 3: 0-3, 3-6, 6-9, etc.
            // A longest streak of 7 gives 7 / 3 * 3 = 6, so "perfectStreak 6-9"; anything from 100
            // up lands in "99-102".
            int streakScoredMax = Mathf.Min(100, _longestPerfectStreak); //we limit our bins for the performance and so we won't create more bins than users per day
            int streakBinStart = streakScoredMax / streakBinsStep * streakBinsStep; //to find which bin it belongs to we limit it to array bounds and multiply by steps again
            string perfectStreakBinsEvent = string.Format("perfectStreak {0}-{1}", streakBinStart, streakBinStart + streakBinsStep);

            if (!Debug.isDebugBuild)
            {
                UnityEngine.Analytics.Analytics.CustomEvent(perfectStreakBinsEvent, new Dictionary<string, object>());
            }

            //report popcorn popped bins
            int popcornPoppedBinsStep = 1000;
            // Uncapped: 2500 popped popcorns give "popcorn popped 2000-3000".
            int popcornPoppedBinStart = _popcornsPopped / popcornPoppedBinsStep * popcornPoppedBinsStep;

            if (!Debug.isDebugBuild)
            {
                UnityEngine.Analytics.Analytics.CustomEvent(string.Format("popcorn popped {0}-{1}", popcornPoppedBinStart, popcornPoppedBinStart + popcornPoppedBinsStep), new Dictionary<string, object>());
            }

            //report pots filled bins
            int potsFilledBinsStep = 10;
            // 23 filled pots give "pots filled 20-30".
            int potsFilledBinStart = _potsFilled / potsFilledBinsStep * potsFilledBinsStep;

            if (!Debug.isDebugBuild)
            {
                UnityEngine.Analytics.Analytics.CustomEvent(string.Format("pots filled {0}-{1}", potsFilledBinStart, potsFilledBinStart + potsFilledBinsStep), new Dictionary<string, object>());
            }

            // Clearing the static before destroying lets the next reporter that wakes become the
            // instance and start a new session.
            _instance = null; //for safety
            Destroy(gameObject);
        }

        public void OnApplicationFocus(bool focus)
        {
            if (GameHelper.IsOnDesktopPlatform())
            {
                return;
            }

            // Reports and destroys the reporter when focus is lost, so leaving the app ends the
            // current session's tracking.
            if (!focus)
            {
                ReportSession();
            }
        }

        /// <summary>
        /// Quitting also sends the session report; desktop platforms send nothing.
        /// </summary>
        public void OnApplicationQuit()
        {
            if (GameHelper.IsOnDesktopPlatform())
            {
                return;
            }

            ReportSession();
        }
    }
}

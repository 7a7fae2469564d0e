/*
 * Counts failed fills during the first tutorial and reports them when the tutorial exits or the
 * player leaves it with the back button. It runs only on a first launch in release builds;
 * otherwise it deactivates in Awake and subscribes to nothing. The three counters are filled from
 * LevelFinished events and read by both reporting handlers, so each report carries the totals up
 * to that moment.
 */
using System.Collections.Generic;
using Assets.Scripts.Data;
using Assets.Scripts.Game;
using Assets.Scripts.Tutorial;
using UnityEngine.Analytics;

namespace Assets.Scripts.Analytics
{
    using UnityEngine;

    internal class TutorialAnalytics : MonoBehaviour
    {
        public TutorialGameManager TutorialGameManager;
        /// <summary>
        /// Counts every failed fill. Overflows and underflows count only failures with that reason,
        /// so a failure with any other reason raises just this total.
        /// </summary>
        private int _failedFillCounter;
        private int _overflowCounter;
        private int _underflowCounter;

        public void Awake()
        {
            if (!GlobalSettings.IsFirstLaunch || Debug.isDebugBuild || Application.isEditor)
            {
                gameObject.SetActive(false);
            }
            else
            {
                TutorialGameManager.StateChanged += TutorialGameManagerOnStateChanged;
                TutorialGameManager.BackBtn.onClick.AddListener(TutorialBackBtnOnClicked);
                TutorialGameManager.FillEvaluationManager.LevelFinished +=
                    FillEvaluationManagerOnFillFinished;

            }
        }

        private void FillEvaluationManagerOnFillFinished(object sender, FillEvaluationResultEventArgs args)
        {
            if (!args.DidPassEvaluation)
            {
                _failedFillCounter++;
                if (args.FillFailReason == FillFailReason.Underfill)
                {
                    _underflowCounter++;
                }
                else if (args.FillFailReason == FillFailReason.Overfill)
                {
                    _overflowCounter++;
                }
            }
        }

        private void TutorialGameManagerOnStateChanged(object sender, System.EventArgs eventArgs)
        {
            // Every state change arrives here, but only the change to Exit sends
            // firstTutorialFinished.
            if (TutorialGameManager.State == TutorialState.Exit)
            {
                var customEvent = new Dictionary<string, object>
                {
                    { "versionName", GlobalConstants.VersionName },
                    { "versionCode", GlobalConstants.VersionCode },
                    { "failedAttempts", _failedFillCounter },
                    { "overflows", _overflowCounter },
                    { "underflows", _underflowCounter }
                };

                UnityEngine.Analytics.Analytics.CustomEvent("firstTutorialFinished", customEvent);
            }
        }

        private void TutorialBackBtnOnClicked()
        {
            if (Debug.isDebugBuild)
            {
                return;
            }

            // The tutorialStage entry records the state name at the moment of the click, showing
            // where the tutorial was left.
            var customEvent = new Dictionary<string, object>
            {
                { "versionName", GlobalConstants.VersionName },
                { "versionCode", GlobalConstants.VersionCode },
                { "tutorialStage", TutorialGameManager.State.ToString() },
                { "failedAttempts", _failedFillCounter },
                { "overflows", _overflowCounter },
                { "underflows", _underflowCounter }
            };

            UnityEngine.Analytics.Analytics.CustomEvent("firstTutorialSkipped", customEvent);
        }
    }
}

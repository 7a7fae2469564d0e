/*
 * Tracks tutorial attempts on a first launch on non-desktop platforms and reports how the tutorial
 * ended. Awake subscribes to the tutorial manager's state changes, its back button and its level
 * results. Level results feed three counters. Those counters are sent with "firstTutorialFinished"
 * when the state reaches Exit, or with "firstTutorialSkipped" when the back button is clicked.
 * Debug builds send neither.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Data;
using Assets.Scripts.Game;
using Assets.Scripts.Tutorial;
using UnityEngine;
using UnityEngine.Analytics;

namespace Assets.Scripts.Analytics
{
    class TutorialAnalyticsReporter : MonoBehaviour
    {
        public TutorialGameManager TutorialGameManager;

        private int _failedFillCounter = 0;
        private int _overflowCounter = 0;
        private int _underflowCounter = 0;

        public void Awake()
        {
            // On any launch other than the first, or on desktop, the object is deactivated before
            // it subscribes to anything, so nothing is counted.
            if (GameHelper.IsOnDesktopPlatform() || !GlobalSettings.IsFirstLaunch)
            {
                gameObject.SetActive(false);
                return;
            }

            TutorialGameManager.StateChanged += TutorialGameManagerOnStateChanged;
            TutorialGameManager.BackBtn.onClick.AddListener(TutorialBackBtnOnClicked);
            TutorialGameManager.LevelEvaluationManager.LevelFinished += LevelEvaluationManagerOnLevelFinished;
        }

        private void LevelEvaluationManagerOnLevelFinished(object sender, LevelEvaluationResultEventArgs levelEvaluationResultEventArgs)
        {
            // Every lost level counts as a failed attempt, but only the two named reasons add to
            // overflows or underflows, so failedAttempts can exceed their sum.
            if (!levelEvaluationResultEventArgs.IsLevelWon)
            {
                _failedFillCounter++;

                if (levelEvaluationResultEventArgs.GameOverReason == GameOverReason.InsuffiecentPopcorn)
                {
                    _underflowCounter++;
                }
                else if (levelEvaluationResultEventArgs.GameOverReason == GameOverReason.PopcornOverflow)
                {
                    _overflowCounter++;
                }
            }
        }

        private void TutorialGameManagerOnStateChanged(object sender, EventArgs eventArgs)
        {
            if (TutorialGameManager.State == TutorialState.Exit && !Debug.isDebugBuild)
            {
                UnityEngine.Analytics.Analytics.CustomEvent(
                    "firstTutorialFinished",
                    new Dictionary<string, object>
                    {
                        { "failedAttempts", _failedFillCounter },
                        { "overflows", _overflowCounter },
                        { "underflows", _underflowCounter }
                    });
            }
        }

        private void TutorialBackBtnOnClicked()
        {
            if (Debug.isDebugBuild)
            {
                return;
            }

            // The stage is the enum name of the tutorial state at the moment of the click,
            // recording where the player left.
            UnityEngine.Analytics.Analytics.CustomEvent(
                "firstTutorialSkipped",
                new Dictionary<string, object>
                {
                    { "tutorialStage", TutorialGameManager.State.ToString() },
                    { "failedAttempts", _failedFillCounter },
                    { "overflows", _overflowCounter },
                    { "underflows", _underflowCounter }
                });
        }
    }
}

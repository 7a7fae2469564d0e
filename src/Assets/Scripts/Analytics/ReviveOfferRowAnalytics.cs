/*
 * Reports whether a revive offer was accepted. The report is sent when the play button is clicked
 * while the offer row is active. Clicking the revive button only sets a flag, and the play click
 * sends a reviveOffer event with 1 or 0 plus the current checkpoint index. In debug builds Start
 * returns before adding listeners, so nothing is sent.
 */
using System.Collections.Generic;
using Assets.Scripts.CheckpointUtils;
using Assets.Scripts.Data;
using Assets.Scripts.GameOverUtils;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;

namespace Assets.Scripts.Analytics
{
    internal class ReviveOfferRowAnalytics : MonoBehaviour
    {
        public ReviveOfferRow ReviveOfferRow;
        public Button PlayButton;
        public CheckpointManager CheckpointManager;

        /// <summary>
        /// Set by the revive button and never cleared in this component, so after one revive click
        /// every later report sends accepted 1.
        /// </summary>
        private bool _reviveClicked;

        public void Start()
        {
            if (Debug.isDebugBuild)
            {
                return;
            }

            ReviveOfferRow.OfferButton.Button.onClick.AddListener(OnReviveButtonClick);
            PlayButton.onClick.AddListener(OnPlayButtonClick);
        }

        private void OnPlayButtonClick()
        {
            // Rounds where the offer row is not active send no reviveOffer event.
            if (ReviveOfferRow.gameObject.activeSelf)
            {
                Debug.Log($"Analytics -> sending if revive offer accepted, value {_reviveClicked}");
                UnityEngine.Analytics.Analytics.CustomEvent(
                    "reviveOffer",
                    new Dictionary<string, object>
                    {
                        {"versionName", GlobalConstants.VersionName},
                        {"versionCode", GlobalConstants.VersionCode},
                        {"accepted", _reviveClicked ? 1 : 0},
                        {"checkpointIndex", CheckpointManager.CurrentCheckpointIndex}
                    });
            }
        }

        private void OnReviveButtonClick()
        {
            _reviveClicked = true;
        }
    }
}

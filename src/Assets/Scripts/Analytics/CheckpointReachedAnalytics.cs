/*
 * Reports checkpoint progress to Unity Analytics outside debug builds and the editor, and keeps a
 * small on-disk record of retries and revives for one checkpoint. Game-over events add to the
 * record for the current checkpoint index. Checkpoint-reached events read the record back and send
 * it under the index one below the current one, so failures logged at index N are reported once
 * the handler sees index N+1. A separate reviveSuccess event tells whether a revive at that
 * checkpoint led to the reach (1) or ended in game over (0). Awake must run before either event
 * fires, because it creates the storage and subscribes both handlers.
 */
using System.Collections.Generic;
using Assets.Scripts.CheckpointUtils;
using Assets.Scripts.Common;
using Assets.Scripts.Data;
using Assets.Scripts.Game;
using UnityEngine;
using UnityEngine.Analytics;

namespace Assets.Scripts.Analytics
{
    internal class CheckpointReachedAnalytics : MonoBehaviour
    {
        public CheckpointManager CheckpointManager;
        public CheckpointGameManager GameManager;

        /// <summary>
        /// Holds a single CheckpointAnalyticsData record under the key "LastCheckpointAnalytics".
        /// Both handlers read and write it, so it links game overs to the next checkpoint reach.
        /// </summary>
        private BasicDataStorage<CheckpointAnalyticsData> _dataStorage;

        // Initialization
        // ---------------------------------------------------------------------
        #region Initialization
        public void Awake()
        {
            // Turning off the GameObject here means neither handler is ever subscribed, so debug
            // and editor sessions send no analytics.
            if (Debug.isDebugBuild || Application.isEditor)
            {
                Debug.Log("Checkpoint Reached analytics is disabled");
                gameObject.SetActive(false);
                return;
            }

            Debug.Log("Checkpoint Reached analytics is enabled");
            _dataStorage = new BasicDataStorage<CheckpointAnalyticsData>("LastCheckpointAnalytics");
            GameManager.OnGameOver += OnGameOver;
            CheckpointManager.NewCheckpointReached += OnNewCheckpointReached;
        }
        #endregion
        #region Event Handling
        private void OnNewCheckpointReached(object sender, CheckpointReachedEventArgs args)
        {
            CheckpointAnalyticsData dataFromDisk = _dataStorage.GetDataFromDisk();
            bool reviveActivated;
            // The stored record only counts if it belongs to the checkpoint just reported. For
            // example, two failures stored as index 4 match when CurrentCheckpointIndex is 5, and
            // the event then sends retries 2. With no record, or a record for another index, zero
            // retries and revives are sent.
            if (dataFromDisk == null || dataFromDisk.CheckpointIndex != CheckpointManager.CurrentCheckpointIndex - 1)
            {
                // A revive counts as used only if it was activated on the checkpoint being
                // reported (current index minus one).
                reviveActivated = GameManager.RevivedActivated && GameManager.ReviveCheckpointIndex == CheckpointManager.CurrentCheckpointIndex - 1;
                UnityEngine.Analytics.Analytics.CustomEvent(
                    "checkpointReached",
                    new Dictionary<string, object>
                    {
                        {"versionName", GlobalConstants.VersionName},
                        {"versionCode", GlobalConstants.VersionCode},
                        {"checkpointIndex", CheckpointManager.CurrentCheckpointIndex - 1},
                        {"retries", 0},
                        {"revives", 0},
                        {"reviveUsed", reviveActivated ? 1 : 0},
                    });
            }
            else
            {
                // Here the record's own index is the checkpoint being reported, so the revive is
                // matched against it.
                reviveActivated = GameManager.RevivedActivated && GameManager.ReviveCheckpointIndex == dataFromDisk.CheckpointIndex;
                UnityEngine.Analytics.Analytics.CustomEvent(
                    "checkpointReached",
                    new Dictionary<string, object>
                    {
                        {"versionName", GlobalConstants.VersionName},
                        {"versionCode", GlobalConstants.VersionCode},
                        {"checkpointIndex", dataFromDisk.CheckpointIndex},
                        {"retries", dataFromDisk.Retries},
                        {"revives", dataFromDisk.Revives},
                        {"reviveUsed", reviveActivated ? 1 : 0},
                    });
            }

            _dataStorage.SaveData();
            // A revive that was followed by reaching a checkpoint is reported as a success (1).
            // OnGameOver reports the failure case as 0.
            if (reviveActivated)
            {
                UnityEngine.Analytics.Analytics.CustomEvent(
                    "reviveSuccess",
                    new Dictionary<string, object>
                    {
                        {"versionName", GlobalConstants.VersionName},
                        {"versionCode", GlobalConstants.VersionCode},
                        {"Success", 1},
                    });
            }
        }

        private void OnGameOver(object sender, GameOverEventArgs eventArgs)
        {
            // Unsubscribing comes before the early return, so even a quit or cheated round removes
            // this handler. No later game over on this manager is counted.
            GameManager.OnGameOver -= OnGameOver;
            // Cheated rounds and quit rounds don't count as a retry.
            if (eventArgs.WasCheatingDetected || eventArgs.GameOverReason == GameOverReason.Quit)
            {
                return;
            }

            CheckpointAnalyticsData checkpointAnalyticsData = _dataStorage.GetDataFromDisk();
            // A missing record, or one left from another checkpoint, is replaced by a fresh record
            // keyed to the current index with zero counts.
            if (checkpointAnalyticsData == null || checkpointAnalyticsData.CheckpointIndex != CheckpointManager.CurrentCheckpointIndex)
            {
                checkpointAnalyticsData = new CheckpointAnalyticsData {CheckpointIndex = CheckpointManager.CurrentCheckpointIndex};
            }

            checkpointAnalyticsData.Retries++;
            // A revive used at this checkpoint that still ended in game over counts as a revive
            // and is reported with Success 0.
            if (GameManager.RevivedActivated && GameManager.ReviveCheckpointIndex == checkpointAnalyticsData.CheckpointIndex)
            {
                checkpointAnalyticsData.Revives++;
                UnityEngine.Analytics.Analytics.CustomEvent(
                    "reviveSuccess",
                    new Dictionary<string, object>
                    {
                        {"versionName", GlobalConstants.VersionName},
                        {"versionCode", GlobalConstants.VersionCode},
                        {"Success", 0},
                    });
            }

            // Saves the updated record so the next checkpoint-reached event can send these retry
            // and revive counts.
            _dataStorage.SaveData(checkpointAnalyticsData);
        }
        #endregion
    }
}

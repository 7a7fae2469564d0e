/*
 * Sends a packStarted analytics event the first time the player's current checkpoint index exceeds
 * the highest index already reported, and only in release builds. The highest reported index is
 * kept in ObscuredPrefs, so each index is sent at most once across sessions. Start checks once
 * when the object starts, and each NewCheckpointReached event checks again.
 */
using System.Collections.Generic;
using Assets.Scripts.CheckpointUtils;
using Assets.Scripts.Data;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Assets.Scripts.Analytics
{
    using UnityEngine;

    internal class PackStartedAnalytics : MonoBehaviour
    {
        public CheckpointManager CheckpointManager;

        private string _lastStartedPackKey = "LastStartedPack";

        public void Awake()
        {
            // Debug and editor runs deactivate the object before subscribing, so Start never runs
            // there and nothing is sent.
            if (Debug.isDebugBuild || Application.isEditor)
            {
                Debug.Log("Pack Started analytics is disabled");
                this.gameObject.SetActive(false);
            }
            else
            {
                Debug.Log("Pack Started analytics is enabled");
                CheckpointManager.NewCheckpointReached += OnNewCheckpointReached;
            }
        }


        public void Start()
        {
            Refresh();
        }

        private void OnNewCheckpointReached(object sender, CheckpointReachedEventArgs args)
        {
            Refresh();
        }

        private void Refresh()
        {
            int packIndex = CheckpointManager.CurrentCheckpointIndex;
            // Only a strictly higher index is reported. With 3 stored, reaching 3 again sends
            // nothing, while reaching 4 stores 4 and sends one event.
            if (!ObscuredPrefs.HasKey(_lastStartedPackKey) || ObscuredPrefs.GetInt(_lastStartedPackKey) < packIndex)
            {
                ObscuredPrefs.SetInt(_lastStartedPackKey, packIndex);

                var customEvent = new Dictionary<string, object>
                {
                    { "versionName", GlobalConstants.VersionName },
                    { "versionCode", GlobalConstants.VersionCode },
                    { "packIndex", packIndex }

                };

                UnityEngine.Analytics.Analytics.CustomEvent("packStarted", customEvent);
            }
        }
    }
}

/*
 * Sends one potDifficulty event per pot, giving the share of its recorded fills that did not fail,
 * once that pot has enough history. A static instance with DontDestroyOnLoad keeps the first copy
 * alive across scenes and destroys later ones. Start does the whole job in one pass. It remembers
 * reported pot IDs in disk-backed ReportedPotsData so later launches skip them, then deactivates
 * the object.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Common;
using Assets.Scripts.Data;
using UnityEngine.Analytics;

namespace Assets.Scripts.Analytics
{
    using UnityEngine;

    internal class PotDifficultyAnalytics : MonoBehaviour
    {
        private static PotDifficultyAnalytics _instance;
        private BasicDataStorage<ReportedPotsData> _dataStorage;
        public void Awake()
        {
            if (_instance == null)
            {
                _instance = this;
                DontDestroyOnLoad(gameObject);
            }
            else if (_instance != this)
            {
                Destroy(gameObject);
            }
        }

        public void Start()
        {
            // Debug and editor runs return here before any disk access and leave the object
            // active.
            if (Debug.isDebugBuild || Application.isEditor)
            {
                return;
            }

            _dataStorage = new BasicDataStorage<ReportedPotsData>("ReportedPotAnalytics");
            PlayerData playerData = PlayerManager.Instance.GetPlayerDataFromDisk();
            if (playerData != null)
            {
                ReportedPotsData reportedPotsData = _dataStorage.GetDataFromDisk() ?? new ReportedPotsData();

                // A pot needs at least min(15, MaxPotStatsHistory) fill results, so the threshold
                // stays reachable when the history limit is below 15.
                int countToBeReported = Mathf.Min(15, GlobalConstants.MaxPotStatsHistory);
                foreach (PotStatistics potStatistics in playerData.GameStatistics.PotsStatistics)
                {
                    if (!reportedPotsData.PotIDs.Contains(potStatistics.PotID)
                            && potStatistics.FillResults.Count >= countToBeReported)
                    {
                        // Float counts keep the ratio fractional: 12 non-failed fills out of 15
                        // give 0.8.
                        float succeededFills = potStatistics.FillResults.Count(result => result != PotFillResult.Failed);
                        float winRatio = succeededFills / potStatistics.FillResults.Count;
                        
                        reportedPotsData.PotIDs.Add(potStatistics.PotID);

                        var customEvent = new Dictionary<string, object>
                        {
                            { "versionName", GlobalConstants.VersionName },
                            { "versionCode", GlobalConstants.VersionCode },
                            { "PotID", potStatistics.PotID },
                            { "WinRatio", winRatio }
                        };

                        UnityEngine.Analytics.Analytics.CustomEvent("potDifficulty", customEvent);
                    }
                }

                // Saved once after the loop, even when nothing new was reported, so IDs added in
                // this pass are remembered.
                _dataStorage.SaveData(reportedPotsData);
            }

            gameObject.SetActive(false);
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Ads;
using Assets.Scripts.CheckpointUtils;
using Assets.Scripts.Common;
using Assets.Scripts.Data;
using Assets.Scripts.Game;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

namespace Assets.Scripts.CheckpointReviveUtils
{
    /// <summary>
    /// Lives on a component, but its gain history is static, so it survives scene reloads.
    /// </summary>
    internal class ReviveManager : MonoBehaviour
    {
        public CheckpointGameManager GameManager;

        public CheckpointManager CheckpointManager;

        public ScoreManager ScoreManager;

        public event EventHandler ReviveActivated;

        /// <summary>
        /// At least this many recorded gains for the current checkpoint are needed before a revive
        /// can be offered.
        /// </summary>
        private readonly int _minScoresBeforeOffer = 3;
        private readonly int _minReviveCheckpointIndex;
        /// <summary>
        /// The gain history for one checkpoint holds at most this many entries.
        /// </summary>
        private int _maxHistorySize = 6;
        /// <summary>
        /// Static, so the gain history outlives this component across scene reloads while the
        /// process runs.
        /// </summary>
        private static List<int> _currentCheckpointGains = new List<int>(10);

        /// <summary>
        /// The checkpoint index the gain history belongs to. It is also static and is compared with
        /// the live index on every offer check.
        /// </summary>
        private static int _currentCheckpointIndex;

        // Initialization
        // ---------------------------------------------------------------------
        #region Initialization
        public void Start()
        {
            GameManager.OnGameOver += OnGameOver;
        }
        #endregion

        // Public methods
        // ---------------------------------------------------------------------
        #region Public methods
        public bool CanOfferRevive()
        {
            int currentIndexScore = GameHelper.ConvertCheckpointIndexToScore(CheckpointManager.CurrentCheckpointIndex);
            int nextIndexScore = GameHelper.ConvertCheckpointIndexToScore(CheckpointManager.CurrentCheckpointIndex + 1);
            // No offer is made when any of these holds: the history is for another checkpoint, a
            // revive is already stored, fewer than three gains are recorded, no video ad is ready,
            // or the score has covered less than 5% of the span to the next checkpoint. For
            // example, with checkpoint scores 100 and 200 the player needs at least 105.
            if (_currentCheckpointIndex != CheckpointManager.CurrentCheckpointIndex
                || (ObscuredPrefs.HasKey(GlobalConstants.ReviveStorageKey) && ObscuredPrefs.GetBool(GlobalConstants.ReviveStorageKey)
                    || _currentCheckpointGains.Count < _minScoresBeforeOffer
                    || !VideoAdsManager.Instance.IsAdReady()
                    || ScoreManager.Score - currentIndexScore < (nextIndexScore - currentIndexScore) * 0.05f))
            {
                return false;
            }

            // The chance of refusing rises with the checkpoint index. It is 0 at index 20 or
            // below, 47.5 at index 25 and 95 at index 30 or above. Since Range(0, 100) returns 0
            // to 99, index 25 refuses on 48 of the 100 values.
            float probability = Mathf.Lerp(0, 95, Mathf.Clamp01((CheckpointManager.CurrentCheckpointIndex - 20) / 10f));
            if (UnityEngine.Random.Range(0, 100) < probability)
            {
                return false;
            }

            // An offer needs the average gain to be at most half the checkpoint span. For example,
            // with a span of 100 the average of the recorded gains must be 50 or less.
            float maxAverageGain = (nextIndexScore - currentIndexScore) * 0.5f;
            return _currentCheckpointGains.Average() <= maxAverageGain;
        }


        public bool IsReviveAvailableForUse()
        {
            return ObscuredPrefs.HasKey(GlobalConstants.ReviveStorageKey) && ObscuredPrefs.GetBool(GlobalConstants.ReviveStorageKey);
        }

        public void SetReviveAvailableForUse()
        {
            ObscuredPrefs.SetBool(GlobalConstants.ReviveStorageKey, true);
        }

        public bool ActivateRevive()
        {
            if (!IsReviveAvailableForUse())
            {
                return false;
            }

            // The key is removed before the event is raised, so handlers such as the icon see no
            // revive available.
            ObscuredPrefs.DeleteKey(GlobalConstants.ReviveStorageKey);
            ReviveActivated?.Invoke(this, EventArgs.Empty);
            return true;
        }
        #endregion
        #region Event Handling
        private void OnGameOver(object sender, GameOverEventArgs gameOverEventArgs)
        {
            CheckpointGameResult gameResult = GameManager.GetResult();
            // Rounds after a revive, rounds with no result, rounds with no score gain and cheated
            // rounds add nothing to the history.
            if (GameManager.RevivedActivated || gameResult == null || gameResult.Score - gameResult.StartScore == 0 || gameOverEventArgs.WasCheatingDetected)
            {
                return;
            }

            int deltaScore = gameResult.Score - gameResult.StartScore;
            // Reaching a new checkpoint index throws away the old gains, so the history only
            // describes the current checkpoint.
            if (_currentCheckpointIndex != CheckpointManager.CurrentCheckpointIndex)
            {
                _currentCheckpointIndex = CheckpointManager.CurrentCheckpointIndex;
                _currentCheckpointGains.Clear();
            }

            // store history
            if (_currentCheckpointGains.Count < _maxHistorySize)
            {
                _currentCheckpointGains.Add(deltaScore);
            }
            else
            {
                // When the history is full, the new gain replaces the largest stored gain that is
                // below it. For example, with [5, 8, 12, 3, 9, 20] and a gain of 10, the 9 is
                // removed and 10 appended. If no stored gain is lower, the history stays as it is.
                bool canRemove = false;
                int bestLowerScore = 0;
                for (int i = 0; i < _currentCheckpointGains.Count; i++)
                {
                    if (deltaScore <= _currentCheckpointGains[i])
                    {
                        continue;
                    }

                    if (canRemove && deltaScore - bestLowerScore < deltaScore - _currentCheckpointGains[i])
                    {
                        continue;
                    }
                    else
                    {
                        canRemove = true;
                        bestLowerScore = _currentCheckpointGains[i];
                    }
                }

                if (canRemove)
                {
                    // Remove takes out the first entry equal to that value, which matters only
                    // when duplicates exist.
                    _currentCheckpointGains.Remove(bestLowerScore);
                    _currentCheckpointGains.Add(deltaScore);
                }
            }

            // In debug builds and the editor, the gain and the history are logged.
            if (Debug.isDebugBuild || Helper.IsOnEditor())
            {
                Debug.Log("Delta score is " + deltaScore);
                string history = String.Empty;
                for (int i = 0; i < _currentCheckpointGains.Count; i++)
                {
                    history += _currentCheckpointGains[i] + "-";
                }

                Debug.Log(history);
                if (_currentCheckpointGains.Count > 0)
                {
                    Debug.Log("avg is " + _currentCheckpointGains.Average());
                }
            }
        }
        #endregion
    }
}

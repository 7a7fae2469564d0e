using System;
using System.Linq;
using System.Text.Json;
using Assets.Scripts.ArcadeUtils;
using UnityEngine;

namespace Assets.Scripts.Data
{
    /// <summary>
    /// Keeps the player's data as JSON in PlayerPrefs and a loaded copy in memory; every change is
    /// saved at once and raises PlayerDataChanged. Lives in the Init scene and is kept across
    /// scene loads; later copies destroy themselves.
    /// </summary>
    internal class PlayerManager : MonoBehaviour
    {
        private const string PlayerDataKey = "PlayerData";

        private static readonly JsonSerializerOptions _jsonOptions = new JsonSerializerOptions { IncludeFields = true };

        private PlayerData _playerData;

        public static PlayerManager Instance { get; private set; }

        public event EventHandler PlayerDataChanged;

        /// <summary>
        /// A copy of the data in memory; changing it changes nothing saved.
        /// </summary>
        public PlayerData CachedPlayerDataCopy
        {
            get { return Deserialize(Serialize(_playerData)); }
        }

        public void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
                DontDestroyOnLoad(gameObject);
                _playerData = GetPlayerDataFromDisk();
            }
            else if (Instance != this)
            {
                Destroy(gameObject);
            }
        }

        /// <summary>
        /// Reads the saved data again; a new player gets empty data.
        /// </summary>
        public PlayerData GetPlayerDataFromDisk()
        {
            if (!PlayerPrefs.HasKey(PlayerDataKey))
            {
                return new PlayerData();
            }

            return Deserialize(PlayerPrefs.GetString(PlayerDataKey));
        }

        /// <summary>
        /// Adds one game's statistics to the totals. Per pot only the latest MaxPotStatsHistory
        /// results are kept; pot IDs match ignoring case.
        /// </summary>
        public void SubmitGameStatistics(GameStatistics gameStatistics)
        {
            GameStatistics totals = _playerData.GameStatistics;
            totals.PopcornsPopped += gameStatistics.PopcornsPopped;
            totals.PotsFilled += gameStatistics.PotsFilled;
            totals.LongestPerfectionStreak = Math.Max(totals.LongestPerfectionStreak, gameStatistics.LongestPerfectionStreak);

            foreach (PotStatistics potStatistics in gameStatistics.PotsStatistics)
            {
                PotStatistics potTotals = totals.PotsStatistics.FirstOrDefault(
                    stats => string.Equals(stats.PotID, potStatistics.PotID, StringComparison.InvariantCultureIgnoreCase));
                if (potTotals == null)
                {
                    potTotals = new PotStatistics(potStatistics.PotID);
                    totals.PotsStatistics.Add(potTotals);
                }

                potTotals.FillResults.AddRange(potStatistics.FillResults);
                if (potTotals.FillResults.Count > GlobalConstants.MaxPotStatsHistory)
                {
                    potTotals.FillResults.RemoveRange(0, potTotals.FillResults.Count - GlobalConstants.MaxPotStatsHistory);
                }
            }

            Save();
        }

        /// <summary>
        /// Keeps the better of the saved and the new ghost score.
        /// </summary>
        public void SubmitGhostGameResult(ArcadeGameResult gameResult)
        {
            if (gameResult.Score > _playerData.GhostHighScore)
            {
                _playerData.GhostHighScore = gameResult.Score;
                Save();
            }
        }

        /// <summary>
        /// Keeps the better of the saved and the new checkpoint score.
        /// </summary>
        public void SubmitCheckpointGameResult(int score)
        {
            if (score > _playerData.CheckpointHighScore)
            {
                _playerData.CheckpointHighScore = score;
                Save();
            }
        }

        /// <summary>
        /// False when the skin was unlocked already.
        /// </summary>
        public bool UnlockSkin(string skinID)
        {
            if (_playerData.UnlockedSkins.Contains(skinID))
            {
                return false;
            }

            _playerData.UnlockedSkins.Add(skinID);
            Save();
            return true;
        }

        public void SetActiveSkin(string skinID)
        {
            _playerData.ActiveSkinID = skinID;
            Save();
        }

        public void UnlockGhostMode()
        {
            _playerData.GhostModeUnlocked = true;
            Save();
        }

        public void AddCoins(int coins)
        {
            _playerData.Coins += coins;
            Save();
        }

        private void Save()
        {
            PlayerPrefs.SetString(PlayerDataKey, Serialize(_playerData));
            PlayerPrefs.Save();
            if (PlayerDataChanged != null)
            {
                PlayerDataChanged(this, EventArgs.Empty);
            }
        }

        private static string Serialize(PlayerData playerData)
        {
            return JsonSerializer.Serialize(playerData, _jsonOptions);
        }

        private static PlayerData Deserialize(string json)
        {
            return JsonSerializer.Deserialize<PlayerData>(json, _jsonOptions);
        }
    }
}

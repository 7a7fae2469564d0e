/*
 * Shows the score needed to reach the next checkpoint, refreshing once on start and again whenever
 * a new checkpoint is reached.
 */
using System.Globalization;
using Assets.Scripts.Game;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.CheckpointUtils
{
    internal class NextCheckpointText : MonoBehaviour
    {
        public CheckpointManager CheckpointManager;

        private Text _text;

        public void Awake()
        {
            _text = GetComponent<Text>();
        }

        public void Start()
        {
            CheckpointManager.NewCheckpointReached += (sender, args) =>
            {
                RefreshText();
            };

            RefreshText();
        }

        private void RefreshText()
        {
            // Invariant culture keeps the number's formatting independent of the device locale.
            _text.text = GameHelper.ConvertCheckpointIndexToScore(CheckpointManager.CurrentCheckpointIndex + 1).ToString(CultureInfo.InvariantCulture);
        }
    }
}

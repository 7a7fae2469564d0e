/*
 * Tracks which checkpoint the score has reached and unlocks and applies a skin on entering a new
 * one. Awake resumes at the checkpoint containing the saved high score, sets the score to that
 * checkpoint's base score, and listens for score changes. When a change lands in a higher
 * checkpoint, it picks that checkpoint's skin, unlocks and activates it, then raises
 * NewCheckpointReached with the index, skin ID and whether the unlock was new.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Common;
using Assets.Scripts.Game;
using UnityEngine;
using Assets.Scripts.Data;
using Assets.Scripts.SkinUtils;

namespace Assets.Scripts.CheckpointUtils
{
    internal class CheckpointManager : MonoBehaviour
    {
        public ScoreManager ScoreManager;
        public CheckpointGameManager GameManager;
        public SkinAssetsManager SkinAssetsManager;

        public int CurrentCheckpointIndex { get; private set; }

        /// <summary>
        /// The locked skins as numbered at the start of the run; a skin unlocked during the run is
        /// saved at once, so numbering them again would shift the later ones back a checkpoint.
        /// </summary>
        public List<LockedCheckpointSkin> LockedCheckpointSkins { get; private set; }

        public event EventHandler<CheckpointReachedEventArgs> NewCheckpointReached;

        public void Awake()
        {
            int checkpointHighScore = PlayerManager.Instance.GetPlayerDataFromDisk().CheckpointHighScore;
            CurrentCheckpointIndex = GameHelper.ConvertScoreToCheckpointIndex(checkpointHighScore);
            // The run starts at the checkpoint's base score, not at the high score itself.
            ScoreManager.Score = GameHelper.ConvertCheckpointIndexToScore(CurrentCheckpointIndex);
            LockedCheckpointSkins = GameHelper.GetLockedCheckpointSkins();
            ScoreManager.ScoreChanged += ScoreManagerOnScoreChanged;
        }

        private void ScoreManagerOnScoreChanged(object sender, ValueChangedEventArgs valueChangedEventArgs)
        {
            int newPackIndex = GameHelper.ConvertScoreToCheckpointIndex(ScoreManager.Score);

            // Only upward moves count, and a falling score never lowers the index. A jump over
            // several checkpoints reports and unlocks only the last one reached.
            if (newPackIndex > CurrentCheckpointIndex)
            {
                CurrentCheckpointIndex = newPackIndex;

                bool isNewSkin = false;
                LockedCheckpointSkin packSkin = LockedCheckpointSkins.FirstOrDefault(skin => skin.CheckpointIndex == newPackIndex);
                string unlockedSkinID = string.Empty;

                // The locked-skin list is checked first; otherwise the sequence entry at this
                // index is used; past the end of the sequence no skin is applied and the event
                // carries an empty ID.
                if (packSkin != null)
                {
                    unlockedSkinID = packSkin.SkinID;
                }
                else if (newPackIndex < SkinsDirectory.Instance.CheckpointSkinSequence.SkinIDSequence.Count)
                {
                    unlockedSkinID = SkinsDirectory.Instance.CheckpointSkinSequence.SkinIDSequence[newPackIndex];
                }

                if (!string.IsNullOrEmpty(unlockedSkinID))
                {
                    // UnlockSkin returning true marks the skin as new; the skin is made active
                    // even if it was already owned.
                    if (PlayerManager.Instance.UnlockSkin(unlockedSkinID))
                        isNewSkin = true;

                    PlayerManager.Instance.SetActiveSkin(unlockedSkinID);

                    // The ID lookup ignores case; when no entry matches, the assets are not
                    // activated.
                    Skin skin = SkinsDirectory.Instance.Skins.Entries.FirstOrDefault(
                        entry => entry.ID.Equals(unlockedSkinID, StringComparison.InvariantCultureIgnoreCase));

                    if (skin != null)
                        SkinAssetsManager.ActivateSkin(skin.AssetsInstantiator);
                }

                if (NewCheckpointReached != null)
                    NewCheckpointReached(this, new CheckpointReachedEventArgs(CurrentCheckpointIndex, unlockedSkinID, isNewSkin));
            }
        }
    }

    class CheckpointReachedEventArgs : EventArgs
    {
        public CheckpointReachedEventArgs(int checkpointIndex, string checkpointSkinID,
            bool isNewSkin)
        {
            CheckpointIndex = checkpointIndex;
            CheckpointSkinID = checkpointSkinID;
            IsNewSkin = isNewSkin;
        }

        public int CheckpointIndex { get; private set; }
        public string CheckpointSkinID { get; private set; }
        public bool IsNewSkin { get; private set; }
    }
}

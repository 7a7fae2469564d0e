/*
 * Unlocks ghost mode once a checkpoint at or past GhostModeUnlockPackIndex is reached, and shows
 * the unlock dialog. If the cached player data already has ghost mode unlocked, the object
 * deactivates in Start and never subscribes.
 */
using Assets.Scripts.CheckpointUtils;
using Assets.Scripts.Common;
using Assets.Scripts.Data;
using Assets.Scripts.Game;
using Assets.Scripts.General;
using UnityEngine.UI;

namespace Assets.Scripts.ArcadeUtils
{
    using UnityEngine;

    internal class GhostModeUnlockManager : MonoBehaviour
    {
        public CheckpointManager CheckpointManager;

        public GameObject GhostModeUnlockedDialogPrefab;

        public GameDialogManager GameDialogManager;
        // Use this for initialization
        public void Start()
        {
            if (PlayerManager.Instance.CachedPlayerDataCopy.GhostModeUnlocked)
            {
                gameObject.SetActive(false);
            }
            else
            {
                CheckpointManager.NewCheckpointReached += OnNewCheckpointReached;
            }
        }

        private void OnNewCheckpointReached(object sender, CheckpointReachedEventArgs args)
        {
            if (args.CheckpointIndex >= GlobalConstants.GhostModeUnlockPackIndex)
            {
                PlayerManager.Instance.UnlockGhostMode();

                GameObject dialog = Instantiate(GhostModeUnlockedDialogPrefab);
                GameDialogManager.ShowDialog(dialog);
                
                // Unsubscribing and deactivating after the first unlock keep later checkpoints
                // from unlocking again or opening more dialogs.
                CheckpointManager.NewCheckpointReached -= OnNewCheckpointReached;
                gameObject.SetActive(false);
            }
        }
    }

}

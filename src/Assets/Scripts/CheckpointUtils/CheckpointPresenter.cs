/*
 * Shows the score goal for the next checkpoint and a completion dialog at each new checkpoint.
 * Start shows the first goal after Delay seconds; on NewCheckpointReached a dialog shows the
 * checkpoint's skin and score, and closing it shows the next goal after one second.
 */
using System;
using System.Collections;
using System.Linq;
using Assets.Scripts.Game;
using Assets.Scripts.GameMessageUtils;
using Assets.Scripts.SkinUtils;
using UnityEngine;

namespace Assets.Scripts.CheckpointUtils
{
    internal class CheckpointPresenter : MonoBehaviour
    {
        public GameMessageManager GameMessageManager;
        public CheckpointManager CheckpointManager;
        public float Delay = 0.3f;
        public PackCompletedDialog PackCompletedDialogPrefab;
        public ReachCheckpointMessage CheckpointMessagePrefab;
        public GameDialogManager GameDialogManager;

        public void Start()
        {
            CheckpointManager.NewCheckpointReached += OnNewCheckpointReached;

            // The coroutine is started by name with one argument, which becomes its delay.
            StartCoroutine("ShowNextCheckpointMsg", Delay);
        }

        private void OnNewCheckpointReached(object sender, CheckpointReachedEventArgs args)
        {
            Skin skin = null;

            // With an empty skin ID the dialog receives a null skin.
            if (!string.IsNullOrEmpty(args.CheckpointSkinID))
            {
                skin = SkinsDirectory.Instance.Skins.Entries.FirstOrDefault(
                    entry => entry.ID.Equals(args.CheckpointSkinID, StringComparison.InvariantCulture));
            }

            PackCompletedDialog dialog = Instantiate(PackCompletedDialogPrefab);
            // The score passed is the base score of the checkpoint just reached.
            dialog.Initialize(skin, GameHelper.ConvertCheckpointIndexToScore(CheckpointManager.CurrentCheckpointIndex), args.IsNewSkin);
            dialog.Closed += (o, eventArgs) => StartCoroutine("ShowNextCheckpointMsg", 1f);

            GameDialogManager.ShowDialog(dialog.gameObject);
        }

        private IEnumerator ShowNextCheckpointMsg(float delay)
        {
            // A zero delay shows the message without waiting.
            if (delay > 0)
                yield return new WaitForSeconds(delay);

            // The goal is the base score of the next checkpoint.
            ShowMessage(string.Format("Score {0} to reach", GameHelper.ConvertCheckpointIndexToScore(CheckpointManager.CurrentCheckpointIndex + 1)));
        }

        private void ShowMessage(string text)
        {
            ReachCheckpointMessage msg = Instantiate(CheckpointMessagePrefab);
            msg.Text.text = text;

            GameMessageManager.ShowMessage(msg, false);
        }
    }
}

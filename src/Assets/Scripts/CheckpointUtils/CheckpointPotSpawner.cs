/*
 * Picks and instantiates the next pot from the pools of every checkpoint reached so far. Each call
 * adds newly reachable pots to a growing list. On a call after the first, the first newly added
 * pot is spawned so a new checkpoint shows its pot at once; otherwise a random loaded pot is
 * chosen, avoiding the previous one. The spawned pot then gets a random height and scale.
 */
using System.Collections.Generic;
using Assets.Scripts.Common;
using Assets.Scripts.Data;
using Assets.Scripts.Game;
using UnityEngine;

namespace Assets.Scripts.CheckpointUtils
{
    class CheckpointPotSpawner : PotSpawnerBase
    {
        public CheckpointManager CheckpointManager;
        public float MaxPotHeight = 8.4f;
        public ScoreManager ScoreManager;

        private List<Pot> _loadedPots = new List<Pot>(30);

        /// <summary>
        /// Index into _loadedPots of the last spawned pot; being static, it is shared by all
        /// spawners and kept across scene loads.
        /// </summary>
        private static int _lastSpawnedPotIndex = -1;

        public override Pot SpawnNewPot(float xPos)
        {
            int lastCheckpointReached = CheckpointManager.CurrentCheckpointIndex;
            // The first call only fills the list and forces no pot, so the run starts on a random
            // one.
            bool isTransitionToNewCheckpoint = _loadedPots.Count > 0;
            Pot potToLoadNext = null;

            // Checkpoints 0 through the current index are scanned, capped at the number defined.
            for (int i = 0; i <= lastCheckpointReached && i < CheckpointDirectory.Instance.CheckpointSequence.Checkpoints.Count; i++)
            {
                foreach (Pot pot in CheckpointDirectory.Instance.CheckpointSequence.Checkpoints[i].Pots)
                {
                    if (pot == null)
                        continue;

                    // Contains keeps a pot shared by several checkpoints to one entry.
                    if (!_loadedPots.Contains(pot))
                    {
                        _loadedPots.Add(pot);

                        if (isTransitionToNewCheckpoint && potToLoadNext == null)
                            potToLoadNext = pot;
                    }
                }
            }

            Pot spawnedPot;
            if (potToLoadNext != null)
            {
                _lastSpawnedPotIndex = _loadedPots.IndexOf(potToLoadNext);
                spawnedPot = Instantiate(potToLoadNext, new Vector3(xPos, 0f, 0f), Quaternion.identity);
            }
            else
            {
                int attemptsToPickDifferentPot = 0;
                Pot pickedPot;
                // Up to 10 draws try to avoid repeating the last pot; with a single pot, or after
                // 10 draws, a repeat stands.
                do
                {
                    pickedPot = _loadedPots.PickRandomValue();
                    attemptsToPickDifferentPot++;
                } while (_loadedPots.Count > 1 && _loadedPots.IndexOf(pickedPot) == _lastSpawnedPotIndex && attemptsToPickDifferentPot < 10);

                _lastSpawnedPotIndex = _loadedPots.IndexOf(pickedPot);

                spawnedPot = Instantiate(pickedPot, new Vector3(xPos, 0f, 0f), Quaternion.identity);
            }

            // Height is random between the global minimum and MaxPotHeight, and scale is random
            // between the larger of the pot's and the global minimum and 1.
            GameHelper.SetupPotSizeAndPosition(spawnedPot, MaxPotHeight, Random.Range(GlobalConstants.MinPotHeight, MaxPotHeight), Random.Range(Mathf.Max(spawnedPot.MinScaleMultiplier, GlobalConstants.MinPotScale), 1f));

            return spawnedPot;
        }
    }
}

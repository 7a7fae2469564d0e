/*
 * Picks each arcade pot by weighted random choice, trying to avoid repeating the previous pick.
 * InitialPots start at weight 1, and UnlockablePots join the pool one at a time as the score
 * rises. Each spawned pot gets a random height and scale within the configured limits.
 */
using System.Collections.Generic;
using Assets.Scripts.Common;
using Assets.Scripts.Game;
using Assets.Scripts.Data;
using Newtonsoft.Json.Utilities;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Assets.Scripts.ArcadeUtils
{
    internal class ArcadePotSpawner : PotSpawnerBase
    {
        public ScoreManager ScoreManager;

        public List<Pot> InitialPots;
        public List<Pot> UnlockablePots;

        public int UnlockStart = 10;
        public int UnlockInterval = 6;

        public float MaxPotHeight = 8.4f;

        private int _unlockedPots;

        private Dictionary<Pot, int> _weights;

        public void Awake()
        {
            _weights = new Dictionary<Pot, int>();
            foreach (Pot pot in InitialPots)
            {
                _weights.Add(pot, 1);
            }

            ScoreManager.ScoreChanged += ScoreManagerOnScoreChanged;
        }

        /// <summary>
        /// This field is static, so the last spawned index carries over to later spawner instances.
        /// </summary>
        private static int _lastSpawnedPotIndex = -1;

        public override Pot SpawnNewPot(float xPos)
        {
            Pot pot = null;
            // Draws up to five times the initial pot count looking for an index other than the
            // last one. If every draw repeats, a final draw is used as is.
            int tryCount = InitialPots.Count * 5;
            for (int i = 0; i < tryCount; i++)
            {
                Pot potPrefab = WeightedRandomizer.From(_weights).TakeOne();
                int index = _weights.IndexOf(pair => pair.Key == potPrefab);
                
                if (index != _lastSpawnedPotIndex)
                {
                    _lastSpawnedPotIndex = index;
                    pot = Instantiate(potPrefab, new Vector3(xPos, 0, 0), Quaternion.identity);
                    // Resets the chosen pot's weight to 1, so an unlocked pot's higher weight
                    // lasts only until it first spawns.
                    _weights[potPrefab] = 1;
                    break;
                }
            }

            if (pot == null)
            {
                pot = Instantiate(WeightedRandomizer.From(_weights).TakeOne(), new Vector3(xPos, 0, 0), Quaternion.identity);
            }

            GameHelper.SetupPotSizeAndPosition(pot, MaxPotHeight, 
                                               Random.Range(GlobalConstants.MinPotHeight, MaxPotHeight),
                                               Random.Range(Mathf.Max(pot.MinScaleMultiplier, GlobalConstants.MinPotScale), 1f));
            return pot;
        }

        private void ScoreManagerOnScoreChanged(object sender, ValueChangedEventArgs valueChangedEventArgs)
        {
            // With the defaults 10 and 6, pots unlock at scores 10, 16, 22 and so on. The loop
            // catches up if the score jumps several steps at once.
            while (ScoreManager.Score >= UnlockStart
                   && ScoreManager.Score - UnlockStart - _unlockedPots * UnlockInterval >= 0
                    && UnlockablePots.Count > 0)
            {
                // The weight is 20% of the pool size after adding, rounded up, with a minimum of
                // 1: with 2 pots it is ceil(0.6) = 1, and with 6 it is ceil(1.4) = 2.
                int weight = Mathf.Max(1, Mathf.CeilToInt((_weights.Count + 1) * 0.2f));
                _weights.Add(UnlockablePots[0], weight);
                UnlockablePots.RemoveAt(0);

                _unlockedPots++;
            }

        }
    }
}

/*
 * Skin assets that pick popcorn at random from several prefabs. The pick is kept until the score
 * changes, so all popcorn spawned at one score uses the same prefab.
 */
using System.Collections.Generic;
using Assets.Scripts.Game;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Assets.Scripts.SkinUtils
{
    internal class CamouflageSkinAssets : SkinAssets
    {
        public List<Popcorn> PopcornPrefabs;

        /// <summary>
        /// Index into PopcornPrefabs, redrawn whenever CurrentScore differs from _prevScore.
        /// </summary>
        private int _activePopcornPrefabIndex;
        private int _prevScore;

        public void Awake()
        {
            // Takes the score at Awake as the baseline, so calls before the score changes keep the
            // initial random pick.
            _prevScore = CurrentScore;
            _activePopcornPrefabIndex = Random.Range(0, PopcornPrefabs.Count);
        }

        public override Popcorn GetPopcornInstance()
        {
            if (_prevScore != CurrentScore)
            {
                _prevScore = CurrentScore;
                _activePopcornPrefabIndex = Random.Range(0, PopcornPrefabs.Count);
            }
            return Instantiate(PopcornPrefabs[_activePopcornPrefabIndex]);
        }
    }
}

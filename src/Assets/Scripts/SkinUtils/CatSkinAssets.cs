/*
 * Cat skin assets that roll, on each score change, whether to spawn the real-cat popcorn instead
 * of the normal prefab.
 */
using Assets.Scripts.Game;
using UnityEngine;

namespace Assets.Scripts.SkinUtils
{
    internal class CatSkinAssets : SkinAssets
    {
        public Popcorn RealCatPopcorn;
        /// <summary>
        /// The roll hits with a chance of 1 in RealCatChance; the default 150 gives 1 in 150.
        /// </summary>
        public int RealCatChance = 150;

        private int _lastScore;
        private bool _realCatsActivated;

        public override Popcorn GetPopcornInstance()
        {
            if (_lastScore != CurrentScore)
            {
                _lastScore = CurrentScore;
                // Random.Range(0, 150) returns 0 to 149, so only 0, one value of 150, activates
                // real cats. _lastScore starts at 0, so at score 0 no roll happens and real cats
                // stay off.
                _realCatsActivated = Random.Range(0, RealCatChance) == 0;
            }
            return Instantiate(_realCatsActivated ? RealCatPopcorn : PopcornPrefab);
        }
    }
}

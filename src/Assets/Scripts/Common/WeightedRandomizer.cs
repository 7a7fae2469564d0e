using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Common
{
    /// <summary>
    /// Entry point: WeightedRandomizer.From(weights).TakeOne().
    /// </summary>
    public static class WeightedRandomizer
    {
        public static WeightedRandomizer<T> From<T>(Dictionary<T, int> weights)
        {
            return new WeightedRandomizer<T>(weights);
        }
    }

    /// <summary>
    /// Picks a key with a chance proportional to its weight; with weights 1 and 3 the second key
    /// comes up three times in four.
    /// </summary>
    public class WeightedRandomizer<T>
    {
        private readonly Dictionary<T, int> _weights;

        public WeightedRandomizer(Dictionary<T, int> weights)
        {
            _weights = weights;
        }

        public T TakeOne()
        {
            int totalWeight = 0;
            foreach (KeyValuePair<T, int> pair in _weights)
            {
                totalWeight += pair.Value;
            }

            // A roll in [0, total) walks the keys in order until it falls inside one's weight.
            int roll = Random.Range(0, totalWeight);
            foreach (KeyValuePair<T, int> pair in _weights)
            {
                if (roll < pair.Value)
                {
                    return pair.Key;
                }

                roll -= pair.Value;
            }

            return default(T);
        }
    }
}

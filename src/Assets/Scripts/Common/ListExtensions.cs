using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Common
{
    public static class ListExtensions
    {
        /// <summary>
        /// Any element with equal chance; an empty list gives the default value.
        /// </summary>
        public static T PickRandomValue<T>(this IList<T> list)
        {
            if (list.Count == 0)
            {
                return default(T);
            }

            return list[Random.Range(0, list.Count)];
        }
    }
}

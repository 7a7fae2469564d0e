// Stands in for Newtonsoft.Json.Utilities.CollectionUtils.IndexOf of the Unity JSON .NET asset, which two
// game files call; in the NuGet package of Newtonsoft.Json that class is internal, so it cannot be used from there.
using System;
using System.Collections.Generic;

namespace Newtonsoft.Json.Utilities
{
    public static class CollectionUtils
    {
        /// <summary>
        /// The index of the first item that matches, or -1.
        /// </summary>
        public static int IndexOf<T>(this IEnumerable<T> collection, Func<T, bool> predicate)
        {
            int index = 0;
            foreach (T item in collection)
            {
                if (predicate(item))
                {
                    return index;
                }
                index++;
            }
            return -1;
        }
    }
}

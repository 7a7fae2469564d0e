// Stand-in for UnityEngine.Analytics.Analytics: custom events are printed and kept in a list instead of being sent.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        /// <summary>
        /// Every event sent, in order, with a copy of its data (for tests).
        /// </summary>
        internal static readonly List<(string Name, Dictionary<string, object> Data)> Sent = new List<(string Name, Dictionary<string, object> Data)>();

        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            var data = eventData == null ? new Dictionary<string, object>() : new Dictionary<string, object>(eventData);
            Sent.Add((customEventName, data));
            Console.WriteLine("[Analytics] " + customEventName + " {" + string.Join(", ", data.Select(pair => pair.Key + "=" + pair.Value)) + "}");
            return AnalyticsResult.Ok;
        }
    }
}

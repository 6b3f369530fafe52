// Stand-in of Unity's Analytics (UnityEngine.Analytics), written from the scripts' use (never from Unity's source).
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
    /// <summary>
    /// The outcome of sending an analytics event.
    /// </summary>
    public enum AnalyticsResult
    {
        Ok
    }

    /// <summary>
    /// Sends nothing: keeps each custom event in customEvents and answers Ok.
    /// </summary>
    public static class Analytics
    {
        /// <summary>Not Unity's: the stand-in's record of the events sent, in order (name, copy of the data).</summary>
        public static readonly List<KeyValuePair<string, IDictionary<string, object>>> customEvents =
            new List<KeyValuePair<string, IDictionary<string, object>>>();

        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            customEvents.Add(new KeyValuePair<string, IDictionary<string, object>>(
                customEventName, new Dictionary<string, object>(eventData)));
            return AnalyticsResult.Ok;
        }

        /// <summary>Forgets the events sent; called by Host.Reset.</summary>
        internal static void Reset()
        {
            customEvents.Clear();
        }
    }
}

// Stand-in for UnityEngine.Analytics' Analytics and AnalyticsResult: CustomEvent keeps each event in sentEvents and logs it.
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok }

    public static class Analytics
    {
        public static readonly List<KeyValuePair<string, IDictionary<string, object>>> sentEvents = new List<KeyValuePair<string, IDictionary<string, object>>>();

        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            sentEvents.Add(new KeyValuePair<string, IDictionary<string, object>>(customEventName, eventData));
            Debug.Log("Analytics " + customEventName + " " + string.Join(", ", eventData));
            return AnalyticsResult.Ok;
        }
    }
}

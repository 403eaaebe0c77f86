// Stand-in for UnityEngine.Analytics' Analytics and AnalyticsResult: CustomEvent logs each event.
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok }

    public static class Analytics
    {
        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            Debug.Log("Analytics " + customEventName + " " + string.Join(", ", eventData));
            return AnalyticsResult.Ok;
        }
    }
}
